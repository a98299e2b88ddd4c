using UnityEngine;

/// <summary>
/// A cubic curve from four local control points, returning world points and directions via this
/// transform.
/// </summary>
public class BezierCurve : MonoBehaviour {

    public Vector3[] points;

    public Vector3 GetPoint (float t) {
        return transform.TransformPoint(Bezier.GetPoint(points[0], points[1], points[2], points[3], t));
    }
	
    public Vector3 GetVelocity (float t) {
		// The derivative is transformed as a point, then the position is subtracted, leaving
		// rotation and scale only.
		return transform.TransformPoint(Bezier.GetFirstDerivative(points[0], points[1], points[2], points[3], t)) -
			transform.position;
	}

    public Vector3 GetDirection(float t)
    {
		return GetVelocity(t).normalized;
	}

    /// <summary>
    /// Unity calls Reset when the component is added or reset, placing points along the X axis.
    /// </summary>
    public void Reset(){
        points = new[]
        {
            new Vector3(1f, 0f, 0f),
            new Vector3(2f, 0f, 0f),
            new Vector3(3f, 0f, 0f),
            new Vector3(4f, 0f, 0f)
        };
    }


}
