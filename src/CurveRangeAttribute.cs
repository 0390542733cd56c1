/*
 * Inspector attribute holding time and value limits for a curve field, which Ranges packs into a
 * Rect.
 */
using UnityEngine;

public class CurveRangeAttribute : PropertyAttribute
{
    public float minTime = float.MinValue;
    public float maxTime = float.MaxValue;
    public float minValue = float.MinValue;
    public float maxValue = float.MaxValue;

    public CurveRangeAttribute(float minTime, float maxTime, float minValue, float maxValue)
    {
        this.minTime = minTime;
        this.maxTime = maxTime;
        this.minValue = minValue;
        this.maxValue = maxValue;
    }

    public CurveRangeAttribute() {}

    public Rect Ranges
    {
        // With limits 0, 1, -1, 1 this gives Rect(0, -1, 1, 2); with the float defaults, width and
        // height come out as positive infinity.
        get { return new Rect(minTime, minValue, maxTime - minTime, maxValue - minValue); }
    }
}
