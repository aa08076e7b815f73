// Stand-in for the RGPlugins remote settings and set-up: values and files read from the shipped Resources (RemoteSettings.json and named files).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace RGPlugins
{
    /// <summary>
    /// Remote variables come from Resources/RemoteSettings.json, a flat JSON object of key to value;
    /// remote files are the Resources files of that name.
    /// </summary>
    public static class PluginsManager
    {
        static Dictionary<string, string> variables;

        public static string GetVariableValue(string key)
        {
            if (variables == null)
            {
                variables = new Dictionary<string, string>();
                TextAsset asset = Resources.Load<TextAsset>("RemoteSettings");
                if (asset != null && !string.IsNullOrEmpty(asset.text))
                {
                    variables = JsonConvert.DeserializeObject<Dictionary<string, string>>(asset.text) ?? variables;
                }
            }
            string value;
            return variables.TryGetValue(key, out value) ? value : string.Empty;
        }

        public static T GetVariableValue<T>(string key)
        {
            string value = GetVariableValue(key);
            if (string.IsNullOrEmpty(value))
            {
                return default(T);
            }
            return (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>The text of the shipped file, or null when there is none.</summary>
        public static string GetFileData(string fileName)
        {
            TextAsset asset = Resources.Load<TextAsset>(fileName);
            if (asset == null || string.IsNullOrEmpty(asset.text))
            {
                asset = Resources.Load<TextAsset>(Path.GetFileNameWithoutExtension(fileName));
            }
            return asset != null && !string.IsNullOrEmpty(asset.text) ? asset.text : null;
        }
    }

    public static class RGPluginsManager
    {
        public static void InitializeUtilClasses()
        {
            Debug.Log("RGPlugins: utility classes initialised");
        }
    }
}
