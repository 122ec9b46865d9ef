// Stand-in for the easing curves of the tweening plug-ins (LeanTween, iTween): t in [0,1] to eased ratio.
using UnityEngine;

internal static class TweenEase
{
    const float Back = 1.70158f;

    internal static float Linear(float t) { return t; }
    internal static float OutQuad(float t) { return t * (2f - t); }
    internal static float InOutSine(float t) { return 0.5f * (1f - Mathf.Cos(Mathf.PI * t)); }
    /// <summary>
    /// At t = 1 this returns exactly 1, whereas iTween's easeOutExpo has no such case and ends at 1
    /// − 2^−10, about 0.999.
    /// </summary>
    internal static float OutExpo(float t) { return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t); }

    internal static float InOutExpo(float t)
    {
        if (t <= 0f) return 0f;
        if (t >= 1f) return 1f;
        return t < 0.5f ? 0.5f * Mathf.Pow(2f, 20f * t - 10f) : 1f - 0.5f * Mathf.Pow(2f, 10f - 20f * t);
    }

    internal static float InBack(float t) { return t * t * ((Back + 1f) * t - Back); }
    internal static float OutBack(float t) { float u = t - 1f; return 1f + u * u * ((Back + 1f) * u + Back); }

    internal static float OutElastic(float t)
    {
        if (t <= 0f) return 0f;
        if (t >= 1f) return 1f;
        return Mathf.Pow(2f, -10f * t) * Mathf.Sin((10f * t - 0.75f) * (2f * Mathf.PI / 3f)) + 1f;
    }

    // A spring: overshoots the end and settles on it with a shrinking wobble.
    internal static float Spring(float t)
    {
        if (t >= 1f) return 1f;
        float u = 1f - t;
        return 1f - u * u * u * Mathf.Cos(3.5f * Mathf.PI * t);
    }

    internal static float OutBounce(float t)
    {
        const float k = 7.5625f, d = 2.75f;
        if (t < 1f / d) return k * t * t;
        if (t < 2f / d) { t -= 1.5f / d; return k * t * t + 0.75f; }
        if (t < 2.5f / d) { t -= 2.25f / d; return k * t * t + 0.9375f; }
        t -= 2.625f / d; return k * t * t + 0.984375f;
    }

    internal static float InOutBounce(float t)
    {
        return t < 0.5f ? 0.5f * (1f - OutBounce(1f - 2f * t)) : 0.5f * (1f + OutBounce(2f * t - 1f));
    }
}
