// Plain stand-in of the engine's Input: keys, mouse, touches, axes and acceleration read from the
// state that the host or a test sets for the coming frame (StandIn.Key, StandIn.Mouse, ...).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// Only these codes exist in this stub; the engine's enum also has function keys, keypad keys,
    /// joystick buttons and more.
    /// </summary>
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Menu = 319
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static readonly Dictionary<KeyCode, bool> pendingKeys = new Dictionary<KeyCode, bool>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static List<Touch> pendingTouches;
        static Touch[] current = new Touch[0];
        internal static Vector3 pendingMouse;
        public static Vector3 mousePosition { get; private set; }
        public static Vector3 acceleration { get; internal set; }
        public static bool multiTouchEnabled = true;

        internal static void BeginFrame()
        {
            down.Clear(); up.Clear();
            foreach (var k in pendingKeys)
            {
                if (k.Value && held.Add(k.Key)) down.Add(k.Key);
                if (!k.Value && held.Remove(k.Key)) up.Add(k.Key);
            }
            pendingKeys.Clear();
            mousePosition = pendingMouse;
            current = pendingTouches != null ? pendingTouches.ToArray() : new Touch[0];
            pendingTouches = null;
        }

        internal static void Reset()
        {
            held.Clear(); down.Clear(); up.Clear(); pendingKeys.Clear(); axes.Clear();
            pendingTouches = null; current = new Touch[0]; pendingMouse = mousePosition = Vector3.zero; acceleration = Vector3.zero;
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        // key names as the engine's input manager writes them: "space", "escape", "up", "a" ...
        public static bool GetKeyDown(string name)
        {
            string n = name.ToLowerInvariant();
            // An unknown name gives KeyCode.None and so false in this stub, unlike the engine,
            // which throws an ArgumentException.
            KeyCode key = n == "space" ? KeyCode.Space : n == "escape" ? KeyCode.Escape : n == "return" ? KeyCode.Return
                : n == "up" ? KeyCode.UpArrow : n == "down" ? KeyCode.DownArrow : n == "left" ? KeyCode.LeftArrow : n == "right" ? KeyCode.RightArrow
                : n.Length == 1 ? (KeyCode)n[0] : KeyCode.None;
            return GetKeyDown(key);
        }

        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

        public static int touchCount { get { return current.Length; } }
        public static Touch GetTouch(int index) { return current[index]; }

        /// <summary>
        /// An axis that was never set gives 0 in this stub, unlike the engine, which throws for an
        /// axis not set up in the input manager.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0f; }
        // the host sets each axis as the device reports it: no smoothing to take off
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
    }
}
