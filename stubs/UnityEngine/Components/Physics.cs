// Plain stand-in of the engine's physics queries and contact messages. No shapes beyond world bounds:
// rays and spheres are tested against the bounds of live colliders, and after each FixedUpdate pass
// overlapping bounds send the trigger and collision messages, as the engine does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct RaycastHit
    {
        Collider m_Collider;
        public Vector3 point;
        public Vector3 normal;
        public float distance;

        internal RaycastHit(Collider c, Vector3 point, Vector3 normal, float distance)
        {
            m_Collider = c; this.point = point; this.normal = normal; this.distance = distance;
        }

        public Collider collider { get { return m_Collider; } }
        public Transform transform { get { return m_Collider == null ? null : m_Collider.transform; } }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public Collider collider;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts;

        public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static partial class Physics
    {
        internal const int IgnoreRaycastLayer = 1 << 2;
        internal const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        internal const int AllLayers = ~0;

        static readonly List<Collider> s_colliders = new List<Collider>();
        static readonly List<Rigidbody> s_bodies = new List<Rigidbody>();
        static readonly HashSet<(int, int)> s_ignored = new HashSet<(int, int)>();
        static Dictionary<(int, int), Contact> s_contacts = new Dictionary<(int, int), Contact>();

        sealed class Contact { public Collider a, b; public bool trigger; }

        internal static void Register(Collider c) { if (!s_colliders.Contains(c)) s_colliders.Add(c); }
        internal static void Unregister(Collider c) { s_colliders.Remove(c); }
        internal static void Register(Rigidbody r) { if (!s_bodies.Contains(r)) s_bodies.Add(r); }
        internal static void Unregister(Rigidbody r) { s_bodies.Remove(r); }

        static (int, int) Key(Collider a, Collider b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? (x, y) : (y, x);
        }

        static List<Collider> Queryable(int layerMask)
        {
            s_colliders.RemoveAll(c => c.IsDestroyed);
            return s_colliders.Where(c => c.Live && !(c is WheelCollider) && (layerMask & (1 << c.gameObject.layer)) != 0).ToList();
        }

        // Ray against a box: entry distance and the face normal. A ray that starts inside the box does
        // not hit it, as the engine's queries do not report a collider that contains the origin.
        internal static bool RayBox(Bounds b, Vector3 origin, Vector3 direction, float maxDistance, out float distance, out Vector3 normal)
        {
            distance = 0f; normal = Vector3.zero;
            Vector3 d = direction.normalized, lo = b.min, hi = b.max;
            if (d == Vector3.zero || b.Contains(origin)) return false;
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-12f)
                {
                    if (origin[i] < lo[i] || origin[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - origin[i]) / d[i], t2 = (hi[i] - origin[i]) / d[i];
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                if (t1 > tMin) { tMin = t1; axis = i; }
                if (t2 < tMax) tMax = t2;
                if (tMin > tMax) return false;
            }
            if (axis < 0 || tMin < 0f || tMin > maxDistance) return false;
            distance = tMin;
            normal = Vector3.zero;
            normal[axis] = d[axis] > 0 ? -1f : 1f;
            return true;
        }

        static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            Vector3 dir = direction.normalized;
            foreach (var c in Queryable(layerMask))
            {
                Bounds b = c.WorldBounds();
                // A sphere cast is tested as a ray against the bounds grown by the radius on every
                // side, so its corners are square, whereas Unity sweeps the true sphere against
                // each collider's real shape.
                if (radius > 0f) b.Expand(radius * 2f);
                float d; Vector3 n;
                if (!RayBox(b, origin, dir, maxDistance, out d, out n)) continue;
                Vector3 p = origin + dir * d;
                if (radius > 0f) p = c.WorldBounds().ClosestPoint(p);
                hits.Add(new RaycastHit(c, p, n, d));
            }
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            return hits;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = Cast(origin, direction, 0f, maxDistance, layerMask);
            hitInfo = hits.Count > 0 ? hits[0] : default(RaycastHit);
            return hits.Count > 0;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            // The hits come back sorted from nearest to farthest, whereas Unity's RaycastAll gives
            // them in no guaranteed order.
            return Cast(origin, direction, 0f, maxDistance, layerMask).ToArray();
        }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = Cast(origin, direction, Mathf.Max(radius, 0f), maxDistance, layerMask);
            hitInfo = hits.Count > 0 ? hits[0] : default(RaycastHit);
            return hits.Count > 0;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            return Queryable(layerMask).Where(c => c.WorldBounds().SqrDistance(position) <= radius * radius).ToArray();
        }

        // Colliders that block `self`: live, solid, on another object, not ignored with it.
        internal static List<Collider> Solids(Collider self)
        {
            s_colliders.RemoveAll(c => c.IsDestroyed);
            return s_colliders.Where(c => c != self && c.Live && !c.isTrigger && !(c is WheelCollider) && c.gameObject != self.gameObject
                && !s_ignored.Contains(Key(c, self))).ToList();
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
            if (collider1 == null || collider2 == null) return;
            if (ignore) s_ignored.Add(Key(collider1, collider2)); else s_ignored.Remove(Key(collider1, collider2));
        }

        // ---- the physics step (called by the player loop after each FixedUpdate pass) ----
        internal static void FixedStep()
        {
            float dt = Time.fixedDeltaTime;
            s_bodies.RemoveAll(r => r.IsDestroyed);
            foreach (var rb in s_bodies.ToList()) rb.Integrate(dt);
            s_colliders.RemoveAll(c => c.IsDestroyed);
            foreach (var w in s_colliders.OfType<WheelCollider>().ToList()) if (w.Live) w.Spin(dt);
            Contacts();
        }

        static bool HasBody(Collider c)
        {
            // A CharacterController counts as a body here, so it gets OnCollision messages like a
            // Rigidbody. In Unity, a controller without a Rigidbody reports its hits through
            // OnControllerColliderHit instead, though its triggers still fire.
            return c.attachedRigidbody != null || c is CharacterController || c.GetComponent<CharacterController>() != null;
        }

        static void Contacts()
        {
            var live = s_colliders.Where(c => c.Live && !(c is WheelCollider)).ToList();
            var bounds = live.Select(c => c.WorldBounds()).ToList();
            var bodies = live.Select(HasBody).ToList();
            var now = new Dictionary<(int, int), Contact>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (a.gameObject == b.gameObject || (!bodies[i] && !bodies[j])) continue;
                    Rigidbody ra = a.attachedRigidbody;
                    if (ra != null && ra == b.attachedRigidbody) continue;
                    var key = Key(a, b);
                    if (s_ignored.Contains(key) || !bounds[i].Intersects(bounds[j])) continue;
                    now[key] = new Contact { a = a, b = b, trigger = a.isTrigger || b.isTrigger };
                }

            var before = s_contacts;
            s_contacts = now;
            foreach (var pair in before)
            {
                Contact old = pair.Value;
                Contact cur;
                bool still = now.TryGetValue(pair.Key, out cur) && cur.trigger == old.trigger;
                if (!still && old.a.Live && old.b.Live) Send(old, old.trigger ? "OnTriggerExit" : "OnCollisionExit");
            }
            foreach (var pair in now)
            {
                Contact c = pair.Value, old;
                bool stay = before.TryGetValue(pair.Key, out old) && old.trigger == c.trigger;
                if (!c.a.Live || !c.b.Live) continue;
                Send(c, c.trigger ? (stay ? "OnTriggerStay" : "OnTriggerEnter") : (stay ? "OnCollisionStay" : "OnCollisionEnter"));
            }
        }

        static void Send(Contact c, string message)
        {
            bool trigger = message.StartsWith("OnTrigger", StringComparison.Ordinal);
            Deliver(c.a, message, trigger ? (object)c.b : MakeCollision(c.a, c.b));
            Deliver(c.b, message, trigger ? (object)c.a : MakeCollision(c.b, c.a));
        }

        static void Deliver(Collider target, string message, object arg)
        {
            if (target.IsDestroyed || target.gameObject == null) return;
            GameObject go = target.gameObject;
            go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            Rigidbody rb = target.attachedRigidbody;
            if (rb != null && rb.gameObject != go) rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        // The collision as seen by `self`: the other collider, the relative velocity and one contact at
        // the middle of the overlap, its normal pointing from the other collider towards self.
        static Collision MakeCollision(Collider self, Collider other)
        {
            Bounds bs = self.WorldBounds(), bo = other.WorldBounds();
            Vector3 lo = Vector3.Max(bs.min, bo.min), hi = Vector3.Min(bs.max, bo.max);
            Vector3 overlap = hi - lo, away = bs.center - bo.center;
            int axis = 0;
            for (int i = 1; i < 3; i++) if (overlap[i] < overlap[axis]) axis = i;
            Vector3 normal = Vector3.zero;
            normal[axis] = away[axis] >= 0f ? 1f : -1f;
            Rigidbody rs = self.attachedRigidbody, ro = other.attachedRigidbody;
            Vector3 vs = rs != null ? rs.velocity : Vector3.zero, vo = ro != null ? ro.velocity : Vector3.zero;
            return new Collision
            {
                collider = other,
                relativeVelocity = vs - vo,
                contacts = new[] { new ContactPoint { point = (lo + hi) * 0.5f, normal = normal } }
            };
        }
    }
}
