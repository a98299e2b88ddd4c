using UnityEngine;

/// <summary>
/// At Awake, places frequency rounds of copies of items, in order, evenly along the spline,
/// optionally facing the tangent, and parents them here.
/// </summary>
public class SplineDecorator : MonoBehaviour {

    public BezierSpline spline;

    public int frequency;

    public bool lookForward;

    public Transform[] items;

    //Contols visually object instance distribution along the SplineComponent.
    void Awake()
    {
        if (frequency <= 0 || items == null || items.Length == 0) {
            return;
        }
        // For an open spline, 2 items at frequency 2 give 4 copies with step 1/3, at t 0, 1/3, 2/3
        // and 1. Loops use 1/4 instead, so the last copy avoids the start point.
        float stepSize = frequency * items.Length;
        if (spline.Loop || stepSize == 1) {
            stepSize = 1f / stepSize;
        } else {
            stepSize = 1f / (stepSize - 1);
        }
        int instanceArrayElementsCount = items.Length;
        int stepIndex = 0;
        for(int frequencyIndex = 0; frequencyIndex < frequency; frequencyIndex++)
        {
            int instanceArrayElementIndex = 0;
            while (instanceArrayElementIndex < instanceArrayElementsCount)
            {
                float t = stepIndex * stepSize;
                Transform item = Instantiate(items[instanceArrayElementIndex]);
                Vector3 position = spline.GetPoint(t);
                // The copy has no parent yet, so this sets its world position, and setting parent
                // afterwards keeps it.
                item.transform.localPosition = position;
                if (lookForward)
                {
                    item.transform.LookAt(position + spline.GetDirection(t));
                }
                item.transform.parent = transform;

                instanceArrayElementIndex += 1;
                stepIndex += 1;
            }
        }
    }
}
