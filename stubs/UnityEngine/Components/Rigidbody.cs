// Plain stand-in of the engine's Rigidbody: it holds its values, forces change its velocity, and each
// physics step moves a non-kinematic body by its velocity and spin (with drag and the frozen axes).
// No gravity is applied: there is no ground here to stop a fall.
using System;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public class Rigidbody : Component
    {
        internal Vector3 m_velocity, m_angularVelocity;
        internal Vector3 m_inertiaTensor;
        internal bool m_inertiaSet;
        internal bool m_sleeping;
        /// <summary>
        /// Unity exposes angularDrag and maxAngularVelocity as public properties; here they are
        /// internal, so only engine code can change these defaults.
        /// </summary>
        internal float angularDrag = 0.05f;
        internal float maxAngularVelocity = 7f;
        public float mass = 1f;
        public float drag = 0f;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        /// <summary>
        /// centerOfMass is only stored: Integrate turns the body about its transform position,
        /// while Unity turns a body about its center of mass.
        /// </summary>
        public Vector3 centerOfMass;

        public Vector3 velocity { get { return m_velocity; } set { m_velocity = value; m_sleeping = false; } }

        // Set explicitly, or computed as the solid box of the body's collider bounds (unit cube without one).
        public Vector3 inertiaTensor
        {
            get
            {
                if (m_inertiaSet) return m_inertiaTensor;
                Vector3 s = Vector3.one;
                var cols = GetComponents<Collider>();
                if (cols.Length > 0)
                {
                    Bounds b = cols[0].WorldBounds();
                    for (int i = 1; i < cols.Length; i++) b.Encapsulate(cols[i].WorldBounds());
                    s = b.size;
                }
                float k = mass / 12f;
                return new Vector3(k * (s.y * s.y + s.z * s.z), k * (s.x * s.x + s.z * s.z), k * (s.x * s.x + s.y * s.y));
            }
            set { m_inertiaTensor = value; m_inertiaSet = true; }
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            float dt = Time.fixedDeltaTime, m = Mathf.Max(mass, 1e-7f);
            switch (mode)
            {
                case ForceMode.Force: m_velocity += force / m * dt; break;
                case ForceMode.Acceleration: m_velocity += force * dt; break;
                case ForceMode.Impulse: m_velocity += force / m; break;
                case ForceMode.VelocityChange: m_velocity += force; break;
            }
            m_sleeping = false;
        }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            Vector3 inertia = inertiaTensor, change = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                float inv = mode == ForceMode.Acceleration || mode == ForceMode.VelocityChange ? 1f : 1f / Mathf.Max(inertia[i], 1e-7f);
                float step = mode == ForceMode.Force || mode == ForceMode.Acceleration ? Time.fixedDeltaTime : 1f;
                change[i] = torque[i] * inv * step;
            }
            m_angularVelocity += change;
            m_sleeping = false;
        }

        public void WakeUp() { m_sleeping = false; }

        static float Free(RigidbodyConstraints c, RigidbodyConstraints flag, float v) { return (c & flag) != 0 ? 0f : v; }

        internal void Integrate(float dt)
        {
            if (isKinematic || m_sleeping || gameObject == null || !gameObject.activeInHierarchy) return;
            var c = constraints;
            Vector3 v = m_velocity * Mathf.Clamp01(1f - drag * dt);
            v = new Vector3(Free(c, RigidbodyConstraints.FreezePositionX, v.x), Free(c, RigidbodyConstraints.FreezePositionY, v.y), Free(c, RigidbodyConstraints.FreezePositionZ, v.z));
            Vector3 w = m_angularVelocity * Mathf.Clamp01(1f - angularDrag * dt);
            w = new Vector3(Free(c, RigidbodyConstraints.FreezeRotationX, w.x), Free(c, RigidbodyConstraints.FreezeRotationY, w.y), Free(c, RigidbodyConstraints.FreezeRotationZ, w.z));
            w = Vector3.ClampMagnitude(w, maxAngularVelocity);
            m_velocity = v; m_angularVelocity = w;
            if (v.sqrMagnitude > 0f) transform.position += v * dt;
            float speed = w.magnitude;
            if (speed > 0f) transform.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, w / speed) * transform.rotation;
            if (v.sqrMagnitude < 1e-8f && w.sqrMagnitude < 1e-8f) { m_velocity = Vector3.zero; m_angularVelocity = Vector3.zero; m_sleeping = true; }
        }

        protected internal override void OnEngineAwake() { Physics.Register(this); }
        protected internal override void OnEngineDestroy() { Physics.Unregister(this); }
    }
}

namespace UnityEngine
{
    // A hinge ties its body to a point; without a simulation it only marks that the body is held.
    public class HingeJoint : Component { }
}
