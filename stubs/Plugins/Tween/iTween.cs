// Stand-in for the iTween tweening plug-in: MoveTo/MoveBy/RotateTo/RotateBy/ScaleTo driven by an argument
// hash (iTween.Hash), PutOnPath and Stop. Tweens run each frame through TweenDriver, wait while their
// object is inactive, and on completion send the "oncomplete" message.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class iTween
{
    public enum EaseType { easeOutExpo, easeInOutSine, easeInOutBounce, linear }
    public enum LoopType { none, loop, pingPong }

    enum Kind { MoveTo, MoveBy, RotateTo, RotateBy, ScaleTo }

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(args.Length / 2);
        // With an odd count the unpaired last argument is dropped and the pairs before it are
        // still returned; iTween's Hash logs a similar error but then returns null.
        if (args.Length % 2 != 0) Debug.LogError("iTween.Hash needs an even number of arguments (key, value pairs).");
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.MoveTo, args); }
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, Kind.MoveBy, args); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.RotateTo, args); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, Kind.RotateBy, args); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.ScaleTo, args); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, Kind.ScaleTo, Hash("scale", scale, "time", time)); }

    public static void Stop(GameObject target)
    {
        foreach (var job in TweenDriver.Running(target))
            if (job is Tween) job.End();
    }

    // Places the object at a fraction of a smooth curve (Catmull-Rom) through the nodes' positions.
    public static void PutOnPath(GameObject target, Transform[] path, float percent)
    {
        var nodes = new Vector3[path.Length];
        for (int i = 0; i < path.Length; i++) nodes[i] = path[i].position;
        target.transform.position = PathPoint(nodes, percent);
    }

    static Vector3 PathPoint(Vector3[] nodes, float percent)
    {
        int n = nodes.Length;
        if (n == 1) return nodes[0];
        int segments = n - 1;
        float u = Mathf.Clamp01(percent) * segments;
        int i = Math.Min((int)u, segments - 1);
        float t = u - i, t2 = t * t, t3 = t2 * t;
        // The first and last nodes are repeated as outer control points, so the curve's tangent at
        // each end is half the chord to its neighbour; iTween mirrors the neighbour past the end,
        // which gives the full chord.
        Vector3 p0 = nodes[Math.Max(i - 1, 0)], p1 = nodes[i], p2 = nodes[i + 1], p3 = nodes[Math.Min(i + 2, n - 1)];
        return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
    }

    static void Launch(GameObject target, Kind kind, Hashtable hash)
    {
        if (target == null) throw new ArgumentNullException(nameof(target));
        var args = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry entry in hash) args[entry.Key.ToString()] = entry.Value;
        // A new tween of the same kind takes over from one still running on the object.
        foreach (var job in TweenDriver.Running(target))
            if (job is Tween running && Family(running.kind) == Family(kind)) job.End();
        TweenDriver.Add(new Tween(target, kind, args));
    }

    static int Family(Kind kind) { return kind == Kind.MoveTo || kind == Kind.MoveBy ? 0 : kind == Kind.ScaleTo ? 2 : 1; }

    static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.linear: return TweenEase.Linear(t);
            case EaseType.easeInOutSine: return TweenEase.InOutSine(t);
            case EaseType.easeInOutBounce: return TweenEase.InOutBounce(t);
            default: return TweenEase.OutExpo(t);
        }
    }

    static T EnumArg<T>(object value, T fallback) where T : struct
    {
        if (value is T typed) return typed;
        if (value is string s && Enum.TryParse(s, true, out T parsed)) return parsed;
        return fallback;
    }

    sealed class Tween : ITweenJob
    {
        internal readonly Kind kind;
        readonly GameObject target;
        readonly Dictionary<string, object> args;
        readonly bool local, realTime;
        readonly EaseType ease;
        readonly LoopType loop;
        readonly TweenClock clock = new TweenClock();
        float lastEased;
        bool finished;
        Vector3 from, to;

        internal Tween(GameObject target, Kind kind, Dictionary<string, object> args)
        {
            this.target = target; this.kind = kind; this.args = args;
            // A "speed" argument is not read here, so time falls back to 1 s; iTween would instead
            // work the time out from the speed and the distance.
            clock.time = Float("time", 1f);
            clock.delay = Float("delay", 0f);
            local = Bool("islocal");
            realTime = Bool("ignoretimescale");
            ease = EnumArg(Get("easetype"), EaseType.easeOutExpo);
            loop = EnumArg(Get("looptype"), LoopType.none);   // "isloop" adds nothing: the loop type decides
        }

        object Get(string key) { object v; return args.TryGetValue(key, out v) ? v : null; }
        float Float(string key, float fallback) { object v = Get(key); return v == null ? fallback : Convert.ToSingle(v); }
        bool Bool(string key) { object v = Get(key); return v != null && Convert.ToBoolean(v); }

        GameObject ITweenJob.Target { get { return target; } }
        bool ITweenJob.Finished { get { return finished; } }
        void ITweenJob.End() { finished = true; }

        void ITweenJob.Step(float deltaTime, float unscaledDeltaTime)
        {
            if (finished || !target.activeInHierarchy) return;
            float t; bool legDone;
            if (!clock.Advance(realTime ? unscaledDeltaTime : deltaTime, Init, out t, out legDone)) return;
            Apply(Ease(ease, t));
            if (!legDone) return;
            if (loop == LoopType.none)
            {
                finished = true;
                SendComplete();
                return;
            }
            clock.NextLeg(loop == LoopType.pingPong);
        }

        void Init()
        {
            Transform tr = target.transform;
            switch (kind)
            {
                case Kind.MoveTo:
                    from = local ? tr.localPosition : tr.position;
                    to = Target("position", from);
                    break;
                case Kind.RotateTo:
                    from = local ? tr.localEulerAngles : tr.eulerAngles;
                    Vector3 goal = Target("rotation", from);
                    to = new Vector3(from.x + Mathf.DeltaAngle(from.x, goal.x), from.y + Mathf.DeltaAngle(from.y, goal.y), from.z + Mathf.DeltaAngle(from.z, goal.z));
                    break;
                case Kind.ScaleTo:
                    from = tr.localScale;
                    to = Target("scale", from);
                    break;
                default:   // MoveBy / RotateBy: an amount, RotateBy in whole turns
                    to = Target("amount", Vector3.zero);
                    if (kind == Kind.RotateBy) to *= 360f;
                    break;
            }
        }

        // The full vector under `key`, else the current value with any "x", "y", "z" given replaced.
        Vector3 Target(string key, Vector3 current)
        {
            object v = Get(key);
            if (v is Vector3 vector) return vector;
            if (v is Transform tr) return kind == Kind.ScaleTo ? tr.localScale : kind == Kind.RotateTo ? (local ? tr.localEulerAngles : tr.eulerAngles) : (local ? tr.localPosition : tr.position);
            return new Vector3(Float("x", current.x), Float("y", current.y), Float("z", current.z));
        }

        void Apply(float eased)
        {
            Transform tr = target.transform;
            switch (kind)
            {
                case Kind.MoveTo:
                    Vector3 p = from + (to - from) * eased;
                    if (local) tr.localPosition = p; else tr.position = p;
                    break;
                case Kind.RotateTo:
                    Vector3 r = from + (to - from) * eased;
                    if (local) tr.localEulerAngles = r; else tr.eulerAngles = r;
                    break;
                case Kind.ScaleTo:
                    tr.localScale = from + (to - from) * eased;
                    break;
                case Kind.MoveBy:     // moved by the change since last frame, along the object's own axes
                    // Space.Self is fixed here for MoveBy and RotateBy and a "space" argument is
                    // ignored, while iTween honours that argument and only defaults to Space.Self.
                    tr.Translate(to * (eased - lastEased), Space.Self);
                    lastEased = eased;
                    break;
                case Kind.RotateBy:
                    tr.Rotate(to * (eased - lastEased), Space.Self);
                    lastEased = eased;
                    break;
            }
        }

        void SendComplete()
        {
            var name = Get("oncomplete") as string;
            if (string.IsNullOrEmpty(name)) return;
            var receiver = Get("oncompletetarget") as GameObject ?? target;
            if (receiver == null) return;
            receiver.SendMessage(name, Get("oncompleteparams"), SendMessageOptions.DontRequireReceiver);
        }
    }
}
