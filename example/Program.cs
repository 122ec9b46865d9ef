// The host's part: the boot scene holds one GameObject carrying GameState; the engine stand-in runs
// the frames and the log shows the boot reaching the "Menu" scene.
using System;
using UnityEngine;

static class Program
{
    static void Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture) : 4f;
        StandIn.SceneBuilder = scene => Debug.Log("[host] scene loaded: " + scene);
        var boot = new GameObject("GameState");
        boot.AddComponent<GameState>();
        StandIn.Run(seconds);
        Debug.Log("[host] after " + seconds + " s: scene " + Application.loadedLevelName
            + ", GameState kept: " + (boot != null) + ", Social.Active: " + Social.Active.GetType().Name);
        StandIn.Quit();
    }
}
