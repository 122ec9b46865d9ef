// Stand-in for the LeanTween tweening plug-in: starts tweens of a GameObject's transform or of a value
// (run each frame by TweenDriver), and pauses, cancels or asks about the tweens of an object.
using System;
using UnityEngine;

public static class LeanTween
{
    static LTDescr Start(GameObject gameObject, LTDescr.Kind kind, float time, int axis = 0)
    {
        var descr = new LTDescr(gameObject, kind, time, axis);
        TweenDriver.Add(descr);
        return descr;
    }

    static LTDescr Start(GameObject gameObject, LTDescr.Kind kind, Vector3 to, float time)
    {
        var descr = Start(gameObject, kind, time);
        descr.to = to;
        return descr;
    }

    static LTDescr Start(GameObject gameObject, LTDescr.Kind kind, int axis, float to, float time)
    {
        var descr = Start(gameObject, kind, time, axis);
        descr.toF = to;
        return descr;
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time) { return Start(gameObject, LTDescr.Kind.Move, to, time); }

    public static LTDescr move(GameObject gameObject, Vector3[] to, float time)
    {
        var descr = Start(gameObject, LTDescr.Kind.MoveCurved, time);
        descr.path = new LTBezierPath(to);
        return descr;
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) { return Start(gameObject, LTDescr.Kind.MoveLocal, to, time); }
    public static LTDescr moveX(GameObject gameObject, float to, float time) { return Start(gameObject, LTDescr.Kind.MoveAxis, 0, to, time); }
    public static LTDescr moveY(GameObject gameObject, float to, float time) { return Start(gameObject, LTDescr.Kind.MoveAxis, 1, to, time); }
    public static LTDescr moveLocalX(GameObject gameObject, float to, float time) { return Start(gameObject, LTDescr.Kind.MoveLocalAxis, 0, to, time); }
    public static LTDescr moveLocalY(GameObject gameObject, float to, float time) { return Start(gameObject, LTDescr.Kind.MoveLocalAxis, 1, to, time); }
    public static LTDescr moveLocalZ(GameObject gameObject, float to, float time) { return Start(gameObject, LTDescr.Kind.MoveLocalAxis, 2, to, time); }

    // Angles are tweened as plain numbers, so -500 turns past a full circle.
    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time) { return Start(gameObject, LTDescr.Kind.Rotate, to, time); }
    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time) { return Start(gameObject, LTDescr.Kind.RotateLocal, to, time); }
    public static LTDescr rotateX(GameObject gameObject, float to, float time) { return Start(gameObject, LTDescr.Kind.RotateAxis, 0, to, time); }
    public static LTDescr rotateY(GameObject gameObject, float to, float time) { return Start(gameObject, LTDescr.Kind.RotateAxis, 1, to, time); }
    public static LTDescr rotateZ(GameObject gameObject, float to, float time) { return Start(gameObject, LTDescr.Kind.RotateAxis, 2, to, time); }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) { return Start(gameObject, LTDescr.Kind.Scale, to, time); }
    public static LTDescr scaleX(GameObject gameObject, float to, float time) { return Start(gameObject, LTDescr.Kind.ScaleAxis, 0, to, time); }

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        var descr = Start(gameObject, LTDescr.Kind.ValueFloat, 0, to, time);
        descr.fromF = from; descr.onUpdateFloat = callOnUpdate;
        return descr;
    }

    public static LTDescr value(GameObject gameObject, Action<float, object> callOnUpdate, float from, float to, float time)
    {
        var descr = Start(gameObject, LTDescr.Kind.ValueFloat, 0, to, time);
        descr.fromF = from; descr.onUpdateFloatObject = callOnUpdate;
        return descr;
    }

    public static LTDescr value(GameObject gameObject, Action<Color> callOnUpdate, Color from, Color to, float time)
    {
        var descr = Start(gameObject, LTDescr.Kind.ValueColor, time);
        descr.fromC = from; descr.toC = to; descr.onUpdateColor = callOnUpdate;
        return descr;
    }

    /// <summary>
    /// A tween paused here stays paused until it is canceled, because this stub has no counterpart
    /// to LeanTween.resume.
    /// </summary>
    public static void pause(GameObject gameObject)
    {
        foreach (var job in TweenDriver.Running(gameObject))
            if (job is LTDescr descr) descr.paused = true;
    }

    public static void cancel(GameObject gameObject)
    {
        foreach (var job in TweenDriver.Running(gameObject))
            if (job is LTDescr) job.End();
    }

    public static bool isTweening(GameObject gameObject)
    {
        foreach (var job in TweenDriver.Running(gameObject))
            if (job is LTDescr) return true;
        return false;
    }
}
