// Stand-in for the Unify-wiki Interpolate utility: the easing functions the scripts use.
using UnityEngine;

public static class Interpolate
{
    public enum EaseType
    {
        EaseInSine,
    }

    /// <summary>Eases from start to end as elapsedTime runs from 0 to duration.</summary>
    public delegate float Function(float start, float end, float elapsedTime, float duration);

    public static Function Ease(EaseType type)
    {
        return EaseInSine;
    }

    /// <summary>Sine ease-in: slow at first, 1 - cos(t·π/2) of the way from start to end.</summary>
    private static float EaseInSine(float start, float end, float elapsedTime, float duration)
    {
        float t = elapsedTime >= duration ? 1f : elapsedTime / duration;
        return start + (end - start) * (1f - Mathf.Cos(t * Mathf.PI / 2f));
    }
}
