// The driver of the engine stand-in (not an engine API): the host and the tests advance frames,
// set input, send pause/resume/quit, set the scene builder and reset everything between tests.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class StandIn
    {
        // Builds the objects of a scene when it is loaded (scenes are not written; none set: empty scene).
        public static Action<string> SceneBuilder;

        public static void Frame(float dt = 1f / 60f) { Engine.Frame(dt); }
        public static void Run(float seconds, float dt = 1f / 60f)
        {
            for (float t = 0; t < seconds - 1e-5f; t += dt) Engine.Frame(dt);
        }

        public static void Key(KeyCode key, bool down) { Input.pendingKeys[key] = down; }
        public static void Mouse(int button, bool down) { Input.pendingKeys[KeyCode.Mouse0 + button] = down; }
        public static void MousePosition(Vector3 position) { Input.pendingMouse = position; }
        public static void Touches(params Touch[] touches) { Input.pendingTouches = touches.ToList(); }
        public static void Axis(string name, float value) { Input.axes[name] = value; }
        public static void Acceleration(Vector3 value) { Input.acceleration = value; }

        public static void Pause(bool paused) { Engine.Broadcast("OnApplicationPause", paused); }
        public static void Quit() { Application.Quit(); }

        public static void RegisterResource(string path, Object obj)
        {
            if (obj is GameObject go) MakeAsset(go);
            Resources.registered[path] = obj;
        }
        // A prefab: kept out of the scene, cloned by Instantiate.
        public static GameObject MakeAsset(GameObject go)
        {
            foreach (var t in go.GetComponentsInChildren<Transform>(true)) { t.gameObject.isAsset = true; Engine.objects.Remove(t.gameObject); }
            return go;
        }

        public static List<Debug.Entry> Errors { get { return Debug.Entries.Where(e => e.type == LogType.Error || e.type == LogType.Exception).ToList(); } }

        public static void Reset()
        {
            Engine.Reset();
            Time.Reset();
            Input.Reset();
            Application.Reset();
            Resources.Reset();
            PlayerPrefs.Clear(false);
            Debug.Entries.Clear();
            SceneBuilder = null;
            ComponentsStandIn.Reset();
            ResetHooks?.Invoke();
        }
        // Other parts of the stand-in (and plug-in stand-ins) clear their own state here.
        public static event Action ResetHooks;
        public static void ReloadPlayerPrefs() { PlayerPrefs.Load(); }
    }
}
