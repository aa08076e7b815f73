// Stand-in for Unity's engine (UnityEngine): Component, Behaviour and MonoBehaviour (messages, coroutines, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        public bool CompareTag(string tag) { return go.CompareTag(tag); }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (this is MonoBehaviour mb && go != null && mb.awakened && go.activeInHierarchy)
                {
                    if (value) mb.OnSwitchedOn();
                    else Messages.Call(mb, "OnDisable");
                }
            }
        }
        public bool isActiveAndEnabled { get { return enabledFlag && go != null && go.activeInHierarchy; } }

        internal void SetEnabledSilently(bool value) { enabledFlag = value; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awakened, started;

        public static void print(object message) { Debug.Log(message); }

        // ---- lifecycle (driven by GameObject and EngineLoop) ----
        internal void Activate()
        {
            if (!awakened)
            {
                awakened = true;
                Messages.Call(this, "Awake");
            }
            if (enabled && !destroyed && go.activeInHierarchy) OnSwitchedOn();
        }

        internal void OnSwitchedOn()
        {
            Messages.Call(this, "OnEnable");
            if (!started) EngineLoop.QueueStart(this);
        }

        internal void Deactivate(bool messages)
        {
            if (messages && awakened && enabled) Messages.Call(this, "OnDisable");
            EngineLoop.StopCoroutines(this, null);
        }

        internal void StopEverything()
        {
            EngineLoop.StopCoroutines(this, null);
            EngineLoop.CancelInvokes(this, null);
        }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine) { return StartRoutine(routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, value != null ? 1 : -1);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = m.GetParameters().Length == 1 ? new[] { value } : new object[0];
            IEnumerator routine;
            try { routine = (IEnumerator)m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Messages.Report(e); return null; }
            return StartRoutine(routine, methodName);
        }

        Coroutine StartRoutine(IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (destroyed || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return EngineLoop.StartRoutine(this, routine, methodName);
        }

        public void StopCoroutine(IEnumerator routine) { if (routine != null) EngineLoop.StopCoroutines(this, c => c.routine == routine); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) EngineLoop.StopCoroutines(this, c => c == routine); }
        public void StopCoroutine(string methodName) { EngineLoop.StopCoroutines(this, c => c.methodName == methodName); }

        // ---- Invoke ----
        public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time); }
    }

    /// <summary>Finds and calls message methods by reflection (private ones too), and reports their exceptions as Unity does.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Finds a method by name in the type or its bases; parameters: 0, 1, or -1 for "0 preferred, else 1".</summary>
        internal static MethodInfo Find(Type type, string name, int parameters)
        {
            var key = (type, name, parameters);
            if (cache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
            {
                MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1).ToArray();
                found = parameters == 0
                    ? candidates.FirstOrDefault(m => m.GetParameters().Length == 0)
                    : candidates.OrderBy(m => parameters == 1 ? -m.GetParameters().Length : m.GetParameters().Length).FirstOrDefault();
            }
            cache[key] = found;
            return found;
        }

        /// <summary>Calls a parameterless message if the behaviour has it. A Start that returns IEnumerator runs as a coroutine.</summary>
        internal static bool Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name, 0);
            if (m == null) return false;
            Invoke(mb, m, new object[0]);
            return true;
        }

        internal static bool Has(MonoBehaviour mb, string name) { return Find(mb.GetType(), name, 0) != null; }

        /// <summary>SendMessage: a method with one parameter receives the value (or its default), one with none is called bare.</summary>
        internal static bool Send(MonoBehaviour mb, string name, object value, bool hasValue)
        {
            MethodInfo m = Find(mb.GetType(), name, hasValue ? 1 : -1);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = new object[0];
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                object arg = value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null);
                if (arg != null && !pt.IsInstanceOfType(arg))
                {
                    Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": wrong parameter type");
                    return true;
                }
                args = new[] { arg };
            }
            Invoke(mb, m, args);
            return true;
        }

        static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                object result = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
                // Any message whose method returns IEnumerator, Awake and Update included, is
                // started as a coroutine here; Unity lets only some messages, such as Start, be
                // coroutines and reports an error for Awake or Update written as one.
                if (result is IEnumerator routine && !mb.destroyed && mb.gameObject.activeInHierarchy) mb.StartCoroutine(routine);
            }
            catch (Exception e) { Report(e); }
        }

        internal static void Report(Exception e)
        {
            string where = (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0);
            // Only the exception's type, its message and the first line of its stack trace are
            // printed, on one line; Unity's console keeps the whole stack trace.
            Debug.LogError(e.GetType().Name + ": " + e.Message + (where != null ? " " + where : ""));
        }
    }
}
