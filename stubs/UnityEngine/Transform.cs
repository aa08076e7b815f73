// Stand-in for Unity's engine (UnityEngine): Transform, the hierarchy and position of a GameObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>World position is the parent's position plus the local offset; rotation composes, scale is kept per level.</summary>
    public class Transform : Component, IEnumerable
    {
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.position + localPos; }
            set { localPos = parentTransform == null ? value : value - parentTransform.position; }
        }
        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        // ---- hierarchy ----
        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.parentTransform != null) t = t.parentTransform; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index)
        {
            // Unity throws UnityException with this message; this stub throws
            // ArgumentOutOfRangeException instead, so a catch for one type does not catch the
            // other.
            if (index < 0 || index >= children.Count) throw new ArgumentOutOfRangeException(nameof(index), "Transform child out of bounds");
            return children[index];
        }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (ReferenceEquals(newParent, parentTransform)) return;
            if (newParent != null && newParent.IsChildOf(this))
            {
                Debug.LogError("Cannot make " + name + " a child of its own descendant " + newParent.name);
                return;
            }
            Vector3 world = position;
            Quaternion worldRot = rotation;
            gameObject.ChangeActivation(() =>
            {
                AttachTo(newParent);
                if (worldPositionStays) { position = world; rotation = worldRot; }
            });
        }

        /// <summary>Moves this transform under another without activation messages (used while building copies).</summary>
        internal void AttachTo(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public bool IsChildOf(Transform other)
        {
            for (Transform t = this; t != null; t = t.parentTransform) if (ReferenceEquals(t, other)) return true;
            return false;
        }

        /// <summary>The world position taken off (rotation and scale are left out).</summary>
        public Matrix4x4 worldToLocalMatrix { get { return Matrix4x4.TRS(-position, Quaternion.identity, Vector3.one); } }

        internal void CopyLocal(Transform from)
        {
            localPos = from.localPos;
            localRot = from.localRot;
            localScl = from.localScl;
        }

        /// <summary>Takes the place of another transform of the same object (AddComponent of a RectTransform).</summary>
        internal void TakeOver(Transform old)
        {
            CopyLocal(old);
            parentTransform = old.parentTransform;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(old)] = this;
            foreach (Transform c in old.children) { c.parentTransform = this; children.Add(c); }
            old.children.Clear();
        }
    }
}
