// Stand-in for Unity's engine (UnityEngine): Animator, Animation, AnimationClip and ParticleSystem, kept as plain state (nothing moves).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }

    /// <summary>
    /// Remembers the parameters the game sets (triggers stay set, as no state machine consumes
    /// them) and the playback speed.
    /// </summary>
    public class Animator : Behaviour
    {
        // Runtime state (NonSerialized): a copy made by Instantiate starts fresh, as in Unity.
        /// <summary>Every parameter by name: bool for bools and triggers.</summary>
        [NonSerialized] public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1f;

        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }

        public void SetBool(string name, bool value) { parameters[name] = value; }
    }

    /// <summary>Legacy animation: plays its default clip.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool playAutomatically = true;

        /// <summary>Plays the default clip; false when there is none.</summary>
        public bool Play()
        {
            return clip != null;
        }
    }

    /// <summary>Plays until stopped; Play, Stop and Pause reach the child systems too, as in Unity.</summary>
    public class ParticleSystem : Component
    {
        [NonSerialized] private bool m_Playing;
        [NonSerialized] private bool m_Paused;

        public bool isPlaying { get { return m_Playing && !m_Paused; } }
        public bool isPaused { get { return m_Paused; } }

        public void Play()
        {
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
            {
                ps.m_Playing = true;
                ps.m_Paused = false;
            }
        }

        public void Stop()
        {
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
            {
                ps.m_Playing = false;
                ps.m_Paused = false;
            }
        }

        public void Pause()
        {
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
            {
                if (ps.m_Playing)
                {
                    ps.m_Playing = false;
                    ps.m_Paused = true;
                }
            }
        }
    }
}
