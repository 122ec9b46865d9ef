// Plain stand-in of the engine's audio: nothing is heard, but a source plays its clip for the clip's
// length (in real time, as audio ignores the time scale), loops, pauses and stops, and stops
// when it is switched off.
// The art is not here: a placeholder clip lasts 1 s.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal float m_length = 1f;
        internal AudioClip() { }
        public float length { get { return m_length; } }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        internal float m_time;
        internal bool m_playing, m_paused;
        internal int m_lastFrame = -1;
        internal List<float> m_oneShots = new List<float>();   // time left of each one-shot voice

        public bool isPlaying { get { return isActiveAndEnabled && !m_paused && (m_playing || m_oneShots.Count > 0); } }

        bool CanPlay()
        {
            if (isActiveAndEnabled) { m_lastFrame = Time.frameCount; return true; }
            Debug.LogWarning("Can not play a disabled audio source");
            return false;
        }

        public void Play()
        {
            if (!CanPlay()) return;
            m_paused = false;
            m_playing = clip != null;
            m_time = 0f;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip == null || !CanPlay()) return;
            m_paused = false;
            m_oneShots.Add(clip.length);
        }

        public void Stop() { m_playing = false; m_paused = false; m_time = 0f; m_oneShots.Clear(); }
        public void Pause() { if (m_playing || m_oneShots.Count > 0) m_paused = true; }

        protected internal override void OnEngineAwake() { m_oneShots = new List<float>(m_oneShots); }

        protected internal override void OnEngineUpdate()
        {
            // A source that was switched off (or its object deactivated) for a frame has stopped.
            if (m_lastFrame >= 0 && Time.frameCount - m_lastFrame > 1) Stop();
            m_lastFrame = Time.frameCount;
            if (m_paused) return;
            float dt = Time.unscaledDeltaTime;
            for (int i = m_oneShots.Count - 1; i >= 0; i--)
            {
                m_oneShots[i] -= dt;
                if (m_oneShots[i] <= 0f) m_oneShots.RemoveAt(i);
            }
            if (!m_playing || clip == null) return;
            m_time += dt;
            if (m_time < clip.length) return;
            if (loop && clip.length > 0f) m_time %= clip.length;
            else { m_playing = false; m_time = 0f; }
        }
    }
}
