// Stand-in for Unity's engine (UnityEngine): AnimationCurve and Keyframe, evaluated as Hermite splines.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps only the time, the value and the two tangents. Unity's Keyframe also carries tangent
    /// weights and a weighted mode, so in this stub every segment is evaluated unweighted.
    /// </summary>
    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value)
        {
            this.time = time; this.value = value; inTangent = 0f; outTangent = 0f;
        }
    }

    /// <summary>
    /// Keys sorted by time. Before the first key the first value holds, after the last the last value.
    /// Keys added by AddKey(time, value) get smooth tangents (the slope between their neighbours,
    /// flat at the ends), recomputed whenever keys change.
    /// </summary>
    [Serializable]
    public class AnimationCurve
    {
        private readonly List<Keyframe> m_Keys = new List<Keyframe>();
        private readonly List<bool> m_Auto = new List<bool>();

        public AnimationCurve() { }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public Keyframe[] keys
        {
            get { return m_Keys.ToArray(); }
            set
            {
                m_Keys.Clear();
                m_Auto.Clear();
                if (value == null) return;
                foreach (Keyframe k in value) Insert(k, false);
            }
        }

        public int length { get { return m_Keys.Count; } }

        /// <summary>Adds a key with smooth tangents; returns its index, or -1 if a key already has that time.</summary>
        public int AddKey(float time, float value)
        {
            int index = Insert(new Keyframe(time, value), true);
            RecalculateAutoTangents();
            return index;
        }

        public void RemoveKey(int index)
        {
            if (index < 0 || index >= m_Keys.Count)
            {
                Debug.LogError("Index out of bounds.");
                return;
            }
            m_Keys.RemoveAt(index);
            m_Auto.RemoveAt(index);
            RecalculateAutoTangents();
        }

        /// <summary>
        /// The value is always held at the end keys before the first key and after the last. Unity
        /// does this by default, but it can also loop or ping-pong through preWrapMode and
        /// postWrapMode, which this stub lacks.
        /// </summary>
        public float Evaluate(float time)
        {
            int n = m_Keys.Count;
            if (n == 0) return 0f;
            if (n == 1 || time <= m_Keys[0].time) return m_Keys[0].value;
            if (time >= m_Keys[n - 1].time) return m_Keys[n - 1].value;
            int i = 0;
            while (i < n - 2 && time >= m_Keys[i + 1].time) i++;
            Keyframe k0 = m_Keys[i];
            Keyframe k1 = m_Keys[i + 1];
            float dt = k1.time - k0.time;
            if (dt <= 0f) return k1.value;
            if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent)) return k0.value;
            float s = (time - k0.time) / dt;
            float s2 = s * s;
            float s3 = s2 * s;
            float h00 = 2f * s3 - 3f * s2 + 1f;
            float h10 = s3 - 2f * s2 + s;
            float h01 = -2f * s3 + 3f * s2;
            float h11 = s3 - s2;
            return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
        }

        private int Insert(Keyframe key, bool auto)
        {
            int index = 0;
            while (index < m_Keys.Count && m_Keys[index].time < key.time) index++;
            if (index < m_Keys.Count && m_Keys[index].time == key.time) return -1;
            m_Keys.Insert(index, key);
            m_Auto.Insert(index, auto);
            return index;
        }

        private void RecalculateAutoTangents()
        {
            int n = m_Keys.Count;
            for (int i = 0; i < n; i++)
            {
                if (!m_Auto[i]) continue;
                Keyframe k = m_Keys[i];
                float tangent = 0f;
                if (i > 0 && i < n - 1)
                {
                    Keyframe prev = m_Keys[i - 1];
                    Keyframe next = m_Keys[i + 1];
                    float dt = next.time - prev.time;
                    if (dt > 0f) tangent = (next.value - prev.value) / dt;
                }
                k.inTangent = tangent;
                k.outTangent = tangent;
                m_Keys[i] = k;
            }
        }
    }
}
