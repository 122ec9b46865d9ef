// Stand-in for the LeanTween tweening plug-in's LTDescr: one tween (what it drives, from/to, time,
// ease, delay, loops, callbacks) with the chained setters the game calls; advanced by TweenDriver.
using System;
using UnityEngine;

public class LTDescr : ITweenJob
{
    internal enum Kind { Move, MoveLocal, MoveAxis, MoveLocalAxis, MoveCurved, Rotate, RotateLocal, RotateAxis, Scale, ScaleAxis, ValueFloat, ValueColor }
    enum Loop { Once, Clamp, PingPong }

    public Action onComplete;
    Action<object> onCompleteObject;
    object onUpdateParam;
    internal Action<float> onUpdateFloat;
    internal Action<float, object> onUpdateFloatObject;
    internal Action<Color> onUpdateColor;

    readonly GameObject target;
    readonly Kind kind;
    readonly int axis;
    internal Vector3 from, to;
    internal float fromF, toF;
    internal Color fromC, toC;
    internal LTBezierPath path;
    internal bool paused;

    LeanTweenType ease = LeanTweenType.linear;
    readonly TweenClock clock = new TweenClock();
    Loop loop = Loop.Once;
    int loopsLeft = -1;   // -1: loops forever
    bool finished, useEstimatedTime, orientToPath;

    internal LTDescr(GameObject target, Kind kind, float time, int axis = 0)
    {
        this.target = target; this.kind = kind; clock.time = time; this.axis = axis;
    }

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    public LTDescr setDelay(float delay) { clock.delay = delay; return this; }
    public LTDescr setLoopPingPong() { loop = Loop.PingPong; return this; }
    public LTDescr setLoopClamp() { loop = Loop.Clamp; return this; }
    public LTDescr setLoopCount(int loopCount)
    {
        if (loop == Loop.Once) loop = Loop.Clamp;
        loopsLeft = loopCount > 0 ? loopCount : -1;   // ping-pong counts each leg
        return this;
    }
    public LTDescr setUseEstimatedTime(bool useEstimatedTime) { this.useEstimatedTime = useEstimatedTime; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnComplete(Action<object> onComplete) { onCompleteObject = onComplete; return this; }
    public LTDescr setOnUpdateParam(object onUpdateParam) { this.onUpdateParam = onUpdateParam; return this; }
    public LTDescr setOrientToPath(bool doesOrient) { orientToPath = doesOrient; return this; }

    GameObject ITweenJob.Target { get { return target; } }
    bool ITweenJob.Finished { get { return finished; } }
    void ITweenJob.End() { finished = true; }

    void ITweenJob.Step(float deltaTime, float unscaledDeltaTime)
    {
        if (finished || paused) return;
        float t; bool legDone;
        if (!clock.Advance(useEstimatedTime ? unscaledDeltaTime : deltaTime, Init, out t, out legDone)) return;
        Apply(t);
        if (!legDone) return;
        if (loop == Loop.Once || (loopsLeft > 0 && --loopsLeft == 0))
        {
            finished = true;
            if (onComplete != null) onComplete();
            // The object callback always gets null here. LeanTween passes the value set by
            // setOnCompleteParam, which this stub lacks.
            if (onCompleteObject != null) onCompleteObject(null);
            return;
        }
        clock.NextLeg(loop == Loop.PingPong);
    }

    void Init()
    {
        Transform tr = target.transform;
        switch (kind)
        {
            case Kind.Move: from = tr.position; break;
            case Kind.MoveLocal: from = tr.localPosition; break;
            case Kind.MoveAxis: fromF = Get(tr.position, axis); break;
            case Kind.MoveLocalAxis: fromF = Get(tr.localPosition, axis); break;
            case Kind.Rotate: from = tr.eulerAngles; break;
            case Kind.RotateLocal: from = tr.localEulerAngles; break;
            case Kind.RotateAxis: fromF = Get(tr.eulerAngles, axis); break;
            case Kind.Scale: from = tr.localScale; break;
            case Kind.ScaleAxis: fromF = Get(tr.localScale, axis); break;
        }
    }

    void Apply(float ratio)
    {
        float e = Ease(ease, ratio);
        Transform tr = target.transform;
        Vector3 v = from + (to - from) * e;
        float f = fromF + (toF - fromF) * e;
        switch (kind)
        {
            case Kind.Move: tr.position = v; break;
            case Kind.MoveLocal: tr.localPosition = v; break;
            case Kind.MoveAxis: tr.position = Set(tr.position, axis, f); break;
            case Kind.MoveLocalAxis: tr.localPosition = Set(tr.localPosition, axis, f); break;
            case Kind.MoveCurved:
                Vector3 p = path.point(e);
                Vector3 step = p - tr.position;
                tr.position = p;
                if (orientToPath && step.sqrMagnitude > 1e-12f) tr.LookAt(p + step);
                break;
            case Kind.Rotate: tr.eulerAngles = v; break;
            case Kind.RotateLocal: tr.localEulerAngles = v; break;
            case Kind.RotateAxis: tr.eulerAngles = Set(tr.eulerAngles, axis, f); break;
            case Kind.Scale: tr.localScale = v; break;
            case Kind.ScaleAxis: tr.localScale = Set(tr.localScale, axis, f); break;
            case Kind.ValueFloat:
                if (onUpdateFloat != null) onUpdateFloat(f);
                if (onUpdateFloatObject != null) onUpdateFloatObject(f, onUpdateParam);
                break;
            case Kind.ValueColor:
                if (onUpdateColor != null) onUpdateColor(fromC + (toC - fromC) * e);
                break;
        }
    }

    static float Ease(LeanTweenType type, float t)
    {
        switch (type)
        {
            case LeanTweenType.easeOutQuad: return TweenEase.OutQuad(t);
            case LeanTweenType.easeInOutSine: return TweenEase.InOutSine(t);
            case LeanTweenType.easeInOutExpo: return TweenEase.InOutExpo(t);
            case LeanTweenType.easeInBack: return TweenEase.InBack(t);
            case LeanTweenType.easeOutBack: return TweenEase.OutBack(t);
            case LeanTweenType.easeOutElastic: return TweenEase.OutElastic(t);
            case LeanTweenType.easeSpring: return TweenEase.Spring(t);
            // Any ease type not listed above runs linear here. LeanTween implements each of its
            // ease types, such as easeInQuad or easeOutBounce.
            default: return TweenEase.Linear(t);
        }
    }

    static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
    static Vector3 Set(Vector3 v, int axis, float value)
    {
        if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value;
        return v;
    }
}
