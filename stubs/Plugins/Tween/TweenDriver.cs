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
