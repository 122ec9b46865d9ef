// Plain stand-in of the engine's Camera and Screen: the real perspective (or orthographic) mapping
// between world, viewport and screen points, against Screen.width/height. Nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Screen
    {
        internal static int s_width = 1280, s_height = 720;
        public static int width { get { return s_width; } }
        public static int height { get { return s_height; } }

        // The host (or a test) sets the resolution, as on a device.
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_width = Math.Max(1, width); s_height = Math.Max(1, height);
        }
    }

    public sealed class Camera : Behaviour
    {
        static readonly List<Camera> s_cameras = new List<Camera>();

        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public bool orthographic;
        public float orthographicSize = 5f;

        [Obsolete("Use farClipPlane")] public float far { get { return farClipPlane; } set { farClipPlane = value; } }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        static IEnumerable<Camera> Live()
        {
            s_cameras.RemoveAll(c => c.IsDestroyed);
            return s_cameras.Where(c => c.isActiveAndEnabled);
        }

        public static Camera main { get { return Live().FirstOrDefault(c => c.CompareTag("MainCamera")); } }

        protected internal override void OnEngineAwake() { if (!s_cameras.Contains(this)) s_cameras.Add(this); }
        protected internal override void OnEngineDestroy() { s_cameras.Remove(this); }

        // Half the view's height and width at one unit of depth (perspective) or in world units (orthographic).
        float HalfHeight { get { return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        internal Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight, depth = orthographic ? 1f : v.z;
            if (!orthographic && Mathf.Abs(depth) < 1e-7f) depth = 1e-7f;
            return new Vector3(0.5f + v.x / (depth * h * aspect) * 0.5f, 0.5f + v.y / (depth * h) * 0.5f, v.z);
        }

        internal Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = HalfHeight, depth = orthographic ? 1f : position.z;
            var v = new Vector3((position.x - 0.5f) * 2f * depth * h * aspect, (position.y - 0.5f) * 2f * depth * h, position.z);
            return transform.position + transform.rotation * v;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }

        // From the near plane through the screen point, as the engine casts it.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 start = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 dir = orthographic ? transform.forward : start - transform.position;
            return new Ray(start, dir);
        }
    }
}
