// Stand-in for Unity's engine (UnityEngine): Debug, printing one line a message to the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>A release build unless the environment variable UNITY_DEBUG_BUILD is 1 or true.</summary>
        public static bool isDebugBuild
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("UNITY_DEBUG_BUILD");
                return env == "1" || string.Equals(env, "true", StringComparison.OrdinalIgnoreCase);
            }
        }

        public static void Log(object message) { Print("", message); }
        public static void LogWarning(object message) { Print("Warning: ", message); }
        public static void LogError(object message) { Print("Error: ", message); }

        static void Print(string prefix, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Out.WriteLine(prefix + text.Replace("\r\n", " ").Replace('\n', ' '));
        }
    }
}
