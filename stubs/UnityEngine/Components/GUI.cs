// Plain stand-in of the engine's immediate-mode GUI and Gizmos: nothing is drawn, each call is
// recorded (the calls of the latest frame that drew) so that a host or a test can read what was shown.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ScaleMode { StretchToFill = 0, ScaleAndCrop = 1, ScaleToFit = 2 }

    public static class GUI
    {
        public sealed class Drawn
        {
            public string call;
            public Rect position;
            public string text;
            public Texture image;
            public ScaleMode scaleMode;
            public Color color;
        }

        static readonly List<Drawn> s_drawn = new List<Drawn>();
        static int s_frame = -1;

        public static IReadOnlyList<Drawn> drawn { get { return s_drawn; } }

        internal static void Record(List<Drawn> list, ref int frame, Drawn d)
        {
            if (frame != Time.frameCount) { list.Clear(); frame = Time.frameCount; }
            list.Add(d);
        }

        public static void Box(Rect position, string text)
        {
            Record(s_drawn, ref s_frame, new Drawn { call = "Box", position = position, text = text });
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect = 0f)
        {
            Record(s_drawn, ref s_frame, new Drawn { call = "DrawTexture", position = position, image = image, scaleMode = scaleMode });
        }

        // Nothing is typed here, so the text comes back as it went in.
        public static string TextArea(Rect position, string text)
        {
            Record(s_drawn, ref s_frame, new Drawn { call = "TextArea", position = position, text = text });
            return text;
        }

        internal static void Clear() { s_drawn.Clear(); s_frame = -1; }
    }

    public static class Gizmos
    {
        static readonly List<GUI.Drawn> s_drawn = new List<GUI.Drawn>();
        static int s_frame = -1;

        public static Color color = Color.white;
        public static IReadOnlyList<GUI.Drawn> drawn { get { return s_drawn; } }

        public static void DrawSphere(Vector3 center, float radius)
        {
            GUI.Record(s_drawn, ref s_frame, new GUI.Drawn { call = "DrawSphere", text = center + " r=" + radius, color = color });
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            GUI.Record(s_drawn, ref s_frame, new GUI.Drawn { call = "DrawLine", text = from + " -> " + to, color = color });
        }

        internal static void Clear() { s_drawn.Clear(); s_frame = -1; color = Color.white; }
    }
}
