// Stand-in for the frame loop of the tweening plug-ins (LeanTween, iTween): one hidden, kept-on-load
// GameObject whose MonoBehaviour advances every running tween each frame; made again after a reset.
using System;
using System.Collections.Generic;
using UnityEngine;

internal interface ITweenJob
{
    GameObject Target { get; }
    bool Finished { get; }
    void End();
    void Step(float deltaTime, float unscaledDeltaTime);
}

// The timing both plug-ins share: a delay, then legs of `time` seconds, forwards or (ping-pong) back.
internal sealed class TweenClock
{
    internal float time, delay, passed;
    bool forward = true, started;

    // Moves the clock on; false while the delay runs. t is this leg's progress (reversed going back).
    internal bool Advance(float dt, Action init, out float t, out bool legDone)
    {
        t = 0f; legDone = false;
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f) return false;
            dt = -delay; delay = 0f;
        }
        if (!started) { started = true; init(); }
        passed += dt;
        legDone = passed >= time;
        t = time > 0f ? Mathf.Clamp01(passed / time) : 1f;
        if (!forward) t = 1f - t;
        return true;
    }

    internal void NextLeg(bool pingPong)
    {
        passed = time > 0f ? Mathf.Min(passed - time, time) : 0f;
        if (pingPong) forward = !forward;
    }
}

internal sealed class TweenDriver : MonoBehaviour
{
    static TweenDriver instance;
    readonly List<ITweenJob> jobs = new List<ITweenJob>();

    internal static void Add(ITweenJob job)
    {
        if (instance == null)
        {
            var go = new GameObject("~TweenDriver");
            go.hideFlags = HideFlags.HideAndDontSave;
            DontDestroyOnLoad(go);
            instance = go.AddComponent<TweenDriver>();
        }
        instance.jobs.Add(job);
    }

    internal static List<ITweenJob> Running(GameObject target)
    {
        var found = new List<ITweenJob>();
        if (instance == null || target is null) return found;
        foreach (var job in instance.jobs)
            if (!job.Finished && ReferenceEquals(job.Target, target)) found.Add(job);
        return found;
    }

    void Update()
    {
        float dt = Time.deltaTime, udt = Time.unscaledDeltaTime;
        int count = jobs.Count;   // tweens started by a callback begin next frame
        for (int i = 0; i < count; i++)
        {
            var job = jobs[i];
            if (job.Finished) continue;
            if (job.Target == null) { job.End(); continue; }
            try { job.Step(dt, udt); }
            catch (Exception e) { job.End(); Debug.LogException(e); }
        }
        jobs.RemoveAll(j => j.Finished);
    }
}
