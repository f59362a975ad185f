using UnityEngine;

/// <summary>
/// Easing curves for the UI animations.
/// </summary>
public static class UIAnimationEasing
{
    public enum EaseType
    {
        Linear,
        EaseInQuad,
        EaseOutQuad,
        EaseInOutQuad
    }

    /// <summary>
    /// Value runs from 0 to 1 and the result from start to end.
    /// </summary>
    public static float CalculateEasing(EaseType type, float start, float end, float value)
    {
        float t = value;
        switch (type)
        {
            case EaseType.EaseInQuad:
                t = value * value;
                break;
            case EaseType.EaseOutQuad:
                t = 1 - (1 - value) * (1 - value);
                break;
            case EaseType.EaseInOutQuad:
                t = value < 0.5f ? 2 * value * value : 1 - 2 * (1 - value) * (1 - value);
                break;
        }
        return start + (end - start) * t;
    }

    /// <summary>
    /// A swing of the given amplitude that decays to rest: 0 at value 0 and at value 1.
    /// </summary>
    public static float punch(float amplitude, float value)
    {
        return amplitude * (1 - value) * Mathf.Sin(value * Mathf.PI * 6);
    }
}
