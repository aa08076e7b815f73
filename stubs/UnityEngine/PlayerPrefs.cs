// Stand-in for Unity's engine (UnityEngine): PlayerPrefs, kept in one JSON file (env PLAYERPREFS_PATH, default ./playerprefs.json).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
                return string.IsNullOrEmpty(env) ? Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.json") : env;
            }
        }

        /// <summary>Loads the file on first use: integers stay ints, numbers with a fraction floats, the rest strings.</summary>
        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return values;
                foreach (var pair in JObject.Parse(File.ReadAllText(FilePath)))
                {
                    JToken v = pair.Value;
                    if (v.Type == JTokenType.Integer) values[pair.Key] = v.Value<int>();
                    else if (v.Type == JTokenType.Float) values[pair.Key] = v.Value<float>();
                    else values[pair.Key] = v.Value<string>();
                }
                return values;
            }
        }

        /// <summary>
        /// Not part of Unity's PlayerPrefs: this forgets the loaded values, so the next read
        /// reloads the file and anything set since the last Save is dropped.
        /// </summary>
        internal static void DropCache() { values = null; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static void SetFloat(string key, float value) { Values[key] = value; }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }

        public static void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
        }
    }
}
