// Plain stand-in of the engine's colliders: shapes that give world bounds from their centre, size or
// radius and the transform. No meshes are here, so every shape is tested through its world bounds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        internal bool m_enabled = true;
        public bool isTrigger;

        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
        public Rigidbody attachedRigidbody { get { return gameObject == null ? null : GetComponentInParent<Rigidbody>(); } }
        public Bounds bounds { get { return WorldBounds(); } }

        // The shape's local box (centre and size before the transform).
        internal virtual Bounds LocalBox() { return new Bounds(Vector3.zero, Vector3.one); }

        internal virtual Bounds WorldBounds()
        {
            Bounds local = LocalBox();
            Vector3 c = local.center, e = local.extents;
            Transform t = transform;
            Bounds world = new Bounds(t.TransformPoint(c), Vector3.zero);
            for (int i = 0; i < 8; i++)
            {
                var corner = new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                world.Encapsulate(t.TransformPoint(c + corner));
            }
            return world;
        }

        internal bool Live { get { return !IsDestroyed && m_enabled && gameObject != null && gameObject.activeInHierarchy; } }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            if (!Live) return false;
            float d; Vector3 n;
            if (!Physics.RayBox(WorldBounds(), ray.origin, ray.direction, maxDistance, out d, out n)) return false;
            hitInfo = new RaycastHit(this, ray.origin + ray.direction * d, n, d);
            return true;
        }

        protected internal override void OnEngineAwake() { Physics.Register(this); }
        protected internal override void OnEngineDestroy() { Physics.Unregister(this); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal override Bounds LocalBox() { return new Bounds(center, size); }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        internal override Bounds LocalBox() { return new Bounds(center, Vector3.one * (radius * 2f)); }

        // A sphere stays a sphere under rotation: its world radius grows with the largest scale axis.
        internal override Bounds WorldBounds()
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            return new Bounds(transform.TransformPoint(center), Vector3.one * (r * 2f));
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;   // 0 = x, 1 = y, 2 = z

        internal override Bounds LocalBox()
        {
            float d = radius * 2f, h = Mathf.Max(height, d);
            return new Bounds(center, new Vector3(direction == 0 ? h : d, direction == 1 ? h : d, direction == 2 ? h : d));
        }
    }

    // Without a mesh the shape is the unit box of a primitive, scaled by the transform.
    public class MeshCollider : Collider { }

    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class CharacterController : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2f;

        internal override Bounds LocalBox()
        {
            float d = radius * 2f;
            return new Bounds(center, new Vector3(d, Mathf.Max(height, d), d));
        }

        // Moves axis by axis and stops at the face of any solid collider in the way (one it did not
        // already overlap), so the controller slides along walls and stands on floors.
        public CollisionFlags Move(Vector3 motion)
        {
            if (!Live) { Debug.LogError("CharacterController.Move called on inactive controller"); return CollisionFlags.None; }
            var flags = CollisionFlags.None;
            var solids = Physics.Solids(this);
            Vector3 pos = transform.position;
            for (int axis = 0; axis < 3; axis++)
            {
                float d = motion[axis];
                if (d == 0f) continue;
                Bounds b = WorldBounds();
                bool hit = false;
                foreach (var other in solids)
                {
                    Bounds o = other.WorldBounds();
                    if (Overlap(b, o, -1) || !Overlap(b, o, axis)) continue;
                    float gap = d > 0f ? o.min[axis] - b.max[axis] : o.max[axis] - b.min[axis];
                    if (d > 0f ? gap >= -1e-5f && gap < d : gap <= 1e-5f && gap > d) { d = d > 0f ? Mathf.Max(gap, 0f) : Mathf.Min(gap, 0f); hit = true; }
                }
                if (hit) flags |= axis != 1 ? CollisionFlags.Sides : motion.y < 0f ? CollisionFlags.Below : CollisionFlags.Above;
                pos[axis] += d;
                transform.position = pos;
            }
            return flags;
        }

        // Strict overlap of two boxes on every axis except `skip` (-1: on all three).
        static bool Overlap(Bounds a, Bounds b, int skip)
        {
            for (int i = 0; i < 3; i++)
                if (i != skip && (a.max[i] <= b.min[i] + 1e-5f || b.max[i] <= a.min[i] + 1e-5f)) return false;
            return true;
        }
    }

    // The wheel's spin is integrated each physics step from its motor and brake torque
    // (the body it carries is not driven: there is no ground contact here).
    public class WheelCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float mass = 20f;
        public float wheelDampingRate = 0.25f;
        public float motorTorque;
        public float brakeTorque;
        public float steerAngle;
        internal float m_rpm;

        public float rpm { get { return m_rpm; } }

        internal override Bounds LocalBox() { return new Bounds(center, Vector3.one * (radius * 2f)); }

        internal void Spin(float dt)
        {
            float inertia = Mathf.Max(0.5f * mass * radius * radius, 1e-4f);
            float w = m_rpm * 2f * Mathf.PI / 60f;
            w += (motorTorque - wheelDampingRate * w) / inertia * dt;
            float brake = Mathf.Abs(brakeTorque) / inertia * dt;
            w = Mathf.Abs(w) <= brake ? 0f : w - Mathf.Sign(w) * brake;
            m_rpm = w * 60f / (2f * Mathf.PI);
        }
    }
}
