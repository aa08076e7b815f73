// Stand-in for Unity's engine (UnityEngine): GameObject, its components, activation and messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        bool selfActive = true;
        internal bool dontDestroyOnLoad;
        readonly bool isAsset;

        /// <summary>
        /// Any string is accepted as a tag here, where Unity throws when the tag is not defined in
        /// the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is stored as the layer here; Unity refuses layers outside 0 to 31 and logs an
        /// error.
        /// </summary>
        public int layer { get; set; }
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && !isAsset && selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        internal IList<Component> ComponentList { get { return components; } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true, typeof(Transform)) { }
        /// <summary>An unregistered object is an asset (a loaded prefab): never active in the scene, only copied.</summary>
        internal GameObject(string name, bool register, Type transformType)
        {
            this.name = name;
            isAsset = !register;
            transform = Create<Transform>(transformType);
            transform.go = this;
            components.Add(transform);
            if (register) EngineLoop.Register(this);
        }

        // ---- activation ----
        public void SetActive(bool value)
        {
            if (selfActive == value || destroyed) return;
            ChangeActivation(() => selfActive = value);
        }

        internal IEnumerable<GameObject> Subtree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject go in child.gameObject.Subtree(includeInactive)) yield return go;
        }

        /// <summary>Applies a change that may switch this subtree on or off in the hierarchy, then sends the messages.</summary>
        internal void ChangeActivation(Action change)
        {
            var before = new HashSet<GameObject>(Subtree(false));
            change();
            foreach (GameObject go in before) if (!go.activeInHierarchy) go.OnDeactivated();
            foreach (GameObject go in Subtree(false).ToList())
                if (!before.Contains(go) && go.activeInHierarchy) go.OnActivated();
        }

        internal void ActivateIfNeeded()
        {
            foreach (GameObject go in Subtree(false).ToList()) if (go.activeInHierarchy) go.OnActivated();
        }

        internal void OnActivated()
        {
            if (EngineLoop.loading) return;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && activeInHierarchy) mb.Activate();
        }

        void OnDeactivated()
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) mb.Deactivate(true);
        }

        internal void DestroyHierarchy(bool messages)
        {
            if (destroyed) return;
            List<GameObject> all = Subtree(true).ToList();
            if (messages)
            {
                foreach (GameObject go in all) if (go.activeInHierarchy) go.OnDeactivated();
                foreach (GameObject go in all)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awakened && !mb.destroyed) Messages.Call(mb, "OnDestroy");
            }
            transform.parent?.children.Remove(transform);
            foreach (GameObject go in all)
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb) mb.StopEverything();
                    c.destroyed = true;
                }
                go.destroyed = true;
                EngineLoop.Unregister(go);
            }
        }

        internal void RemoveComponent(Component c, bool messages)
        {
            if (c is MonoBehaviour mb)
            {
                if (messages && mb.awakened)
                {
                    if (activeInHierarchy && mb.enabled) Messages.Call(mb, "OnDisable");
                    Messages.Call(mb, "OnDestroy");
                }
                mb.StopEverything();
            }
            components.Remove(c);
            c.destroyed = true;
        }

        internal GameObject CloneTree(Dictionary<object, object> map)
        {
            var copy = new GameObject(name, true, transform.GetType()) { tag = tag, layer = layer, selfActive = selfActive };
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                Component componentCopy = Create<Component>(c.GetType());
                componentCopy.go = copy;
                copy.components.Add(componentCopy);
                map[c] = componentCopy;
            }
            foreach (Transform child in transform.children)
            {
                GameObject childCopy = child.gameObject.CloneTree(map);
                childCopy.transform.AttachTo(copy.transform);
            }
            return copy;
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            // A destroyed GameObject throws InvalidOperationException in this stub, where Unity
            // throws MissingReferenceException.
            if (destroyed) throw new InvalidOperationException("AddComponent on a destroyed GameObject");
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == transform.GetType() || !componentType.IsSubclassOf(transform.GetType())) return null;
                Transform replacement = Create<Transform>(componentType);
                replacement.go = this;
                replacement.TakeOver(transform);
                transform.destroyed = true;
                components[0] = transform = replacement;
                return replacement;
            }
            foreach (Attribute a in componentType.GetCustomAttributes(true))
            {
                if (a.GetType().Name != "RequireComponent") continue;
                foreach (FieldInfo f in a.GetType().GetFields().Where(f => f.FieldType == typeof(Type)))
                    if (f.GetValue(a) is Type needed && GetComponent(needed) == null) AddComponent(needed);
                foreach (PropertyInfo p in a.GetType().GetProperties().Where(p => p.PropertyType == typeof(Type)))
                    if (p.GetValue(a) is Type needed && GetComponent(needed) == null) AddComponent(needed);
            }
            Component c = Create<Component>(componentType);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy && !EngineLoop.loading) mb.Activate();
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default(T);
        }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return Subtree(includeInactive).SelectMany(go => go.components).OfType<T>().FirstOrDefault();
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Subtree(includeInactive).SelectMany(go => go.components).OfType<T>().ToArray();
        }

        /// <summary>
        /// A tag that is not defined just compares unequal in this stub, while Unity reports it as
        /// not defined.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        // ---- messages ----
        public void SendMessage(string methodName, SendMessageOptions options) { Deliver(new[] { this }, methodName, null, false, options); }
        /// <summary>
        /// Only the overloads that take SendMessageOptions exist here; Unity also has
        /// SendMessage(name) and SendMessage(name, value), which require a receiver, as well as
        /// BroadcastMessage and SendMessageUpwards.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options) { Deliver(new[] { this }, methodName, value, true, options); }

        void Deliver(IEnumerable<GameObject> targets, string methodName, object value, bool hasValue, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject go in targets.ToList())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && Messages.Send(mb, methodName, value, hasValue)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
