using UnityEngine;

/// <summary>
/// A chain of cubic Bezier segments: points 0-3 make the first, 3-6 the second and so on.
/// Control points are local to this object, and results are in world space, as in BezierCurve.
/// </summary>
public class BezierSpline : MonoBehaviour {

    public Vector3[] points;

    [SerializeField] private bool loop;

    /// <summary>
    /// A looped spline ends where it starts; turning it on moves the last point onto the first.
    /// </summary>
    public bool Loop {
        get { return loop; }
        set {
            loop = value;
            if (value) {
                points[points.Length - 1] = points[0];
            }
        }
    }

    private int CurveCount {
        get { return (points.Length - 1) / 3; }
    }

    public Vector3 GetPoint (float t) {
        int i = GetCurveStart(ref t);
        return transform.TransformPoint(Bezier.GetPoint(points[i], points[i + 1], points[i + 2], points[i + 3], t));
    }

    private Vector3 GetVelocity (float t) {
        int i = GetCurveStart(ref t);
        return transform.TransformPoint(Bezier.GetFirstDerivative(points[i], points[i + 1], points[i + 2], points[i + 3], t)) -
            transform.position;
    }

    public Vector3 GetDirection (float t) {
        return GetVelocity(t).normalized;
    }

    /// <summary>
    /// Turns t over the whole spline into the first point of its segment and t within it.
    /// </summary>
    private int GetCurveStart (ref float t) {
        if (t >= 1f) {
            t = 1f;
            return points.Length - 4;
        }
        t = Mathf.Clamp01(t) * CurveCount;
        int curve = (int)t;
        t -= curve;
        return curve * 3;
    }
}
