// Stand-in for Unity's engine (UnityEngine, UnityEngine.Audio): audio sources, clips and mixers, kept as plain state (nothing is heard).
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Length in seconds (a placeholder clip has none; the start may give it one).</summary>
        public float length { get; set; }

        public AudioClip() : this("", 0f)
        {
        }

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>
    /// A source plays its clip from Play until Stop, or until the clip's length has run out in game
    /// time (unless it loops). Pause/UnPause hold and resume the position. A disabled source plays nothing.
    /// </summary>
    public class AudioSource : Behaviour
    {
        // Runtime state (NonSerialized): a copy made by Instantiate starts stopped, as in Unity.
        [NonSerialized] private bool m_Playing;
        [NonSerialized] private bool m_Paused;
        [NonSerialized] private float m_StartClock;
        [NonSerialized] private float m_StartPosition;

        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        public bool loop;

        private static float Clock { get { return Time.realtimeSinceStartup; } }

        public bool isPlaying
        {
            get
            {
                if (!m_Playing || m_Paused || clip == null) return false;
                if (!isActiveAndEnabled) return false;
                if (loop) return true;
                return Elapsed() < clip.length;
            }
        }

        private float Elapsed()
        {
            return m_StartPosition + (Clock - m_StartClock) * Mathf.Abs(pitch);
        }

        public void Play()
        {
            if (!isActiveAndEnabled || clip == null) return;
            m_Playing = true;
            m_Paused = false;
            m_StartPosition = 0f;
            m_StartClock = Clock;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            m_StartPosition = 0f;
        }

        public void Pause()
        {
            if (!m_Playing || m_Paused) return;
            m_StartPosition = Elapsed();
            m_Paused = true;
        }

        public void UnPause()
        {
            if (!m_Paused) return;
            m_Paused = false;
            m_StartClock = Clock;
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>A mixer asset (the game only names it).</summary>
    public class AudioMixer : Object
    {
    }
}
