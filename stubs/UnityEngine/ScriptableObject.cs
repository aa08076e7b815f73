// Stand-in for Unity's engine (UnityEngine): ScriptableObject, a data object outside the scene.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        /// <summary>Makes the object and sends it Awake and OnEnable, as Unity does.</summary>
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = Create<ScriptableObject>(type);
            so.name = "";
            foreach (string message in new[] { "Awake", "OnEnable" })
                for (Type t = type; t != typeof(ScriptableObject); t = t.BaseType)
                {
                    MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    if (m == null) continue;
                    try { m.Invoke(so, BindingFlags.DoNotWrapExceptions, null, new object[0], null); }
                    catch (Exception e) { Messages.Report(e); }
                    break;
                }
            return so;
        }
    }
}
