// Plain stand-in of the engine's NavMeshAgent (in namespace UnityEngine, as the old engine had it).
// There is no navigation mesh: a path is the straight line from the agent to its destination, and
// each frame the agent moves along it at `speed` until it is within `stoppingDistance`.
using System;

namespace UnityEngine
{
    public sealed class NavMeshPath
    {
        internal Vector3[] m_corners = new Vector3[0];
        public Vector3[] corners { get { return (Vector3[])m_corners.Clone(); } }
    }

    public sealed class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        /// <summary>
        /// This field is internal in this stub, whereas Unity's NavMeshAgent exposes angularSpeed
        /// as a public property that scripts can set.
        /// </summary>
        internal float angularSpeed = 120f;
        public float acceleration = 8f;
        public float stoppingDistance = 0f;
        public float baseOffset = 0f;
        public bool updateRotation = true;
        internal Vector3 m_destination;
        internal bool m_hasPath, m_hasDestination;
        internal bool m_stopped;
        internal Vector3 m_velocity;
        internal float m_appliedOffset;

        // The point on the ground under the agent: its transform sits baseOffset above it.
        Vector3 Foot { get { return transform.position - Vector3.up * baseOffset; } }

        public bool pathPending { get { return false; } }   // paths are made at once
        public bool hasPath { get { return m_hasPath; } }
        public Vector3 velocity { get { return m_velocity; } set { m_velocity = value; } }
        public float remainingDistance { get { return m_hasPath ? Vector3.Distance(Foot, m_destination) : 0f; } }

        public Vector3 desiredVelocity
        {
            get
            {
                if (!m_hasPath || m_stopped) return Vector3.zero;
                Vector3 to = m_destination - Foot;
                return to.magnitude <= stoppingDistance ? Vector3.zero : to.normalized * speed;
            }
        }

        public Vector3 destination
        {
            get { return m_hasDestination ? m_destination : Foot; }
            set { SetDestination(value); }
        }

        public NavMeshPath path
        {
            get
            {
                var p = new NavMeshPath();
                if (m_hasPath) p.m_corners = new[] { Foot, m_destination };
                return p;
            }
        }

        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
                return false;
            }
            m_destination = target;
            m_hasPath = m_hasDestination = true;
            m_stopped = false;
            return true;
        }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            if (path == null) throw new ArgumentNullException("path");
            // The corners are the straight line from the foot to the target and the call always
            // returns true, unlike Unity, which searches the navigation mesh and can return false
            // or a partial path when the target cannot be reached.
            path.m_corners = new[] { Foot, targetPosition };
            return true;
        }

        public void Stop() { m_stopped = true; m_velocity = Vector3.zero; }

        protected internal override void OnEngineAwake() { m_appliedOffset = baseOffset; }

        protected internal override void OnEngineUpdate()
        {
            if (baseOffset != m_appliedOffset)
            {
                transform.position += Vector3.up * (baseOffset - m_appliedOffset);
                m_appliedOffset = baseOffset;
            }
            float dt = Time.deltaTime;
            if (!m_hasPath || m_stopped || dt <= 0f) { if (dt > 0f) m_velocity = Vector3.zero; return; }

            Vector3 to = m_destination - Foot;
            float dist = to.magnitude;
            if (dist <= stoppingDistance || dist < 1e-4f)
            {
                m_velocity = Vector3.zero;
                if (dist < 1e-4f) m_hasPath = false;
                return;
            }
            Vector3 dir = to / dist;
            // The agent moves at full speed from its first frame, so acceleration has no effect
            // here, whereas Unity's agent builds up to speed by acceleration.
            float step = Mathf.Min(speed * dt, dist - stoppingDistance);
            transform.position += dir * step;
            m_velocity = dir * (step / dt);
            if (dist - step < 1e-4f) m_hasPath = false;

            Vector3 flat = new Vector3(dir.x, 0f, dir.z);
            if (updateRotation && flat.sqrMagnitude > 1e-8f)
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), angularSpeed * dt);
        }
    }
}
