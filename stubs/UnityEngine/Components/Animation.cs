// Plain stand-in of the engine's animation: the Animator keeps its parameters and the state it was
// told to play, and the legacy Animation plays, cross-fades and ends its states over time. The art
// is not here, so a state named by the code is made on first use with a placeholder clip of 1 s,
// as long as an empty state of the engine lasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        internal float m_length = 1f;
        public float length { get { return m_length; } }
    }

    public struct AnimatorStateInfo
    {
        internal string m_name;
        internal float m_normalizedTime, m_length;
        public bool IsName(string name) { return name == m_name || name.EndsWith("." + m_name, StringComparison.Ordinal); }
        public float normalizedTime { get { return m_normalizedTime; } }
        public float length { get { return m_length; } }
    }

    public class Animator : Behaviour
    {
        internal Dictionary<string, float> m_floats = new Dictionary<string, float>();
        internal Dictionary<string, int> m_ints = new Dictionary<string, int>();
        internal Dictionary<string, bool> m_bools = new Dictionary<string, bool>();
        internal string m_state = "";
        internal float m_stateTime;
        public float speed = 1f;
        public bool applyRootMotion;

        public void SetFloat(string name, float value) { m_floats[name] = value; }
        public float GetFloat(string name) { float v; return m_floats.TryGetValue(name, out v) ? v : 0f; }
        public void SetInteger(string name, int value) { m_ints[name] = value; }
        public int GetInteger(string name) { int v; return m_ints.TryGetValue(name, out v) ? v : 0; }
        public void SetBool(string name, bool value) { m_bools[name] = value; }
        public bool GetBool(string name) { bool v; return m_bools.TryGetValue(name, out v) && v; }
        // A trigger is a bool that stays set until a transition (none here) uses it.
        public void SetTrigger(string name) { m_bools[name] = true; }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            m_state = stateName;
            m_stateTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { m_name = m_state, m_normalizedTime = m_stateTime, m_length = 1f };
        }

        // No clips, so no root motion: the root stays where the transform is.
        public Vector3 deltaPosition { get { return Vector3.zero; } }
        public Quaternion rootRotation { get { return transform.rotation; } }

        protected internal override void OnEngineAwake()
        {
            m_floats = new Dictionary<string, float>(m_floats);
            m_ints = new Dictionary<string, int>(m_ints);
            m_bools = new Dictionary<string, bool>(m_bools);
        }

        protected internal override void OnEngineUpdate()
        {
            m_stateTime += Time.deltaTime * speed;   // state length 1 s: normalized time is seconds
            gameObject.SendMessage("OnAnimatorMove", SendMessageOptions.DontRequireReceiver);
        }
    }

    internal sealed class AnimationState
    {
        internal string name;
        internal AnimationClip clip;
        internal bool enabled;
        internal float time, weight, targetWeight, fadeSpeed;
        internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        internal List<AnimationState> m_states = new List<AnimationState>();

        internal AnimationState State(string name)
        {
            var s = m_states.FirstOrDefault(x => x.name == name);
            if (s != null) return s;
            var c = clip != null && clip.name == name ? clip : new AnimationClip { name = name };
            s = new AnimationState { name = name, clip = c };
            m_states.Add(s);
            if (clip == null) clip = c;
            return s;
        }

        public bool IsPlaying(string name) { return m_states.Any(s => s.name == name && s.enabled); }

        public bool Play() { return clip != null && Play(clip.name); }

        public bool Play(string animation)
        {
            var target = State(animation);
            foreach (var s in m_states)
                if (s != target) { s.enabled = false; s.weight = 0f; s.time = 0f; }
            target.enabled = true; target.weight = target.targetWeight = 1f; target.fadeSpeed = 0f;
            target.time = 0f;
            return true;
        }

        public void CrossFade(string animation, float fadeLength = 0.3f)
        {
            var target = State(animation);
            float rate = fadeLength > 0f ? 1f / fadeLength : float.PositiveInfinity;
            foreach (var s in m_states)
                if (s != target && s.enabled) { s.targetWeight = 0f; s.fadeSpeed = rate; }
            if (!target.enabled) { target.enabled = true; target.weight = 0f; }
            target.targetWeight = 1f; target.fadeSpeed = rate;
        }

        protected internal override void OnEngineAwake() { m_states = m_states.Select(s => s.Copy()).ToList(); }

        // Faded-out states stop; a state plays once through its clip and then stops.
        protected internal override void OnEngineUpdate()
        {
            float dt = Time.deltaTime;
            foreach (var s in m_states)
            {
                if (!s.enabled) continue;
                s.weight = Mathf.MoveTowards(s.weight, s.targetWeight, s.fadeSpeed * dt);
                s.time += dt;
                if ((s.targetWeight <= 0f && s.weight <= 0f) || s.time >= s.clip.length) { s.enabled = false; s.time = 0f; s.weight = 0f; }
            }
        }
    }
}
