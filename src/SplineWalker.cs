using System.Collections;
using UnityEngine;

/// <summary>
/// Moves this transform along _spline, advancing _progress by frame time over _duration each frame
/// until the end of the frame. Once stops at the end, Loop wraps, and any other mode ping-pongs.
/// Initialize must run before StartWalking, since it caches the transform used each frame.
/// </summary>
public class SplineWalker : MonoBehaviour {

    [SerializeField] private BezierSpline _spline;

    [SerializeField] private float _duration;

    [SerializeField] private bool _lookForward;

    [SerializeField] private SplineWalkerMode _mode;

    private bool _goingForward = true;

    private float _progress;

    private Transform _transform;

    public BezierSpline Spline
    {
        get { return _spline; }
    }

    public void Initialize()
    {
        _transform = transform;
    }

    public void StartWalking()
    {
        // Each call starts another coroutine sharing _progress, so two running ones advance it
        // twice per frame.
        StartCoroutine(WalkCoroutine());
    }

    /// <summary>
    /// Moving or turning the spline's transform changes the path, which the next frame follows
    /// since points are read each frame.
    /// </summary>
    public void SetSplineParentsPosition(Vector3 positionValue){
        _spline.transform.position = positionValue;
    }

    public void SetSplineParentsRotation(Transform targetTransform){
        _spline.transform.LookAt(targetTransform);
    }

    private IEnumerator WalkCoroutine()
    {
        while (true)
        {
            if (_goingForward)
            {
                _progress += Time.deltaTime / _duration;
                if (_progress > 1f)
                {
                    if (_mode == SplineWalkerMode.Once)
                    {
                        // Moves to the end, then resets progress so a later StartWalking starts
                        // from the beginning.
                        _transform.localPosition = _spline.GetPoint(1f);
                        _progress = 0f;
                        yield break;
                    }
                    else if (_mode == SplineWalkerMode.Loop)
                    {
                        // A progress of 1.02 wraps to 0.02.
                        _progress -= 1f;
                    }
                    else
                    {
                        // Overshoot reflects back: 1.03 becomes 0.97 and the walker turns back.
                        _progress = 2f - _progress;
                        _goingForward = false;
                    }
                }
            }
            else
            {
                _progress -= Time.deltaTime / _duration;
                if (_progress < 0f)
                {
                    // Likewise -0.02 becomes 0.02 and the walker heads forward again.
                    _progress = -_progress;
                    _goingForward = true;
                }
            }
            var position = _spline.GetPoint(_progress);
            _transform.localPosition = position;
            if (_lookForward)
            {
                _transform.LookAt(position + _spline.GetDirection(_progress)); 
            }

            yield return new WaitForEndOfFrame();
        }
    }

}
