// Stand-in for the LeanTween tweening plug-in's LTBezierPath: cubic bezier curves, each given by four
// points (start, control, control, end); a longer path is several such groups one after another.
using System;
using UnityEngine;

public class LTBezierPath
{
    public Vector3[] pts;

    public LTBezierPath(Vector3[] pts)
    {
        if (pts == null || pts.Length < 4 || pts.Length % 4 != 0)
            throw new ArgumentException("LTBezierPath needs points in groups of four (start, control, control, end).");
        this.pts = pts;
    }

    public Vector3 point(float ratio)
    {
        int curves = pts.Length / 4;
        float u = Mathf.Clamp01(ratio) * curves;
        int i = Math.Min((int)u, curves - 1);
        float t = u - i, s = 1f - t;
        Vector3 a = pts[4 * i], b = pts[4 * i + 1], c = pts[4 * i + 2], d = pts[4 * i + 3];
        return a * (s * s * s) + b * (3f * s * s * t) + c * (3f * s * t * t) + d * (t * t * t);
    }
}
