// Stand-in support for the native side of the SDK stand-ins in this folder: one hidden object,
// kept across scenes, that answers calls on a later frame as a store, ad network or service
// answers asynchronously. StandIn.Reset destroys it; it is re-created on the next use.
using System;
using System.Collections.Generic;
using UnityEngine;

internal sealed class SdkHost : MonoBehaviour
{
    static SdkHost host;
    readonly List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();

    // The component of type T on the hidden object (added on first use); it lives as long as the host.
    internal static T Get<T>() where T : Component
    {
        if (host == null)
        {
            var go = new GameObject("SdkHost");
            go.hideFlags = HideFlags.HideAndDontSave;
            DontDestroyOnLoad(go);
            host = go.AddComponent<SdkHost>();
        }
        T c = host.GetComponent<T>();
        return c != null ? c : host.gameObject.AddComponent<T>();
    }

    // Runs the answer on a frame after the current one.
    internal static void Later(Action answer)
    {
        Get<SdkHost>().pending.Add(new KeyValuePair<int, Action>(Time.frameCount, answer));
    }

    void Update()
    {
        var due = pending.FindAll(p => p.Key < Time.frameCount);
        pending.RemoveAll(p => p.Key < Time.frameCount);
        foreach (var p in due)
        {
            try { p.Value(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
