using System;
using System.Collections.Generic;
using System.Reflection;

namespace Play
{
    /// <summary>
    /// A new start of the program is a new process on the device: the game's and the stand-ins'
    /// static fields begin from their declared values. Tests start the game several times in one
    /// process, so the first start notes those values and every later start puts them back.
    /// </summary>
    public static class Statics
    {
        private static List<KeyValuePair<FieldInfo, object>> initial;

        public static void Reset(params Assembly[] assemblies)
        {
            if (initial == null)
            {
                initial = new List<KeyValuePair<FieldInfo, object>>();
                foreach (Assembly assembly in assemblies)
                    foreach (Type type in assembly.GetTypes())
                    {
                        if (type.ContainsGenericParameters) continue;
                        foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (!field.IsLiteral && !field.IsInitOnly) initial.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
                    }
                return;
            }
            foreach (var pair in initial) pair.Key.SetValue(null, pair.Value);
        }
    }
}
