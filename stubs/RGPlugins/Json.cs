// Stand-in for the RGPlugins JSON helpers (MiniJSON style): JSON text to dictionaries, lists and plain values.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace RGPlugins.Utilities
{
    public static class Json
    {
        /// <summary>Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;; bad text gives null.</summary>
        public static object Deserialize(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            try
            {
                return ToPlain(JToken.Parse(json));
            }
            catch (Newtonsoft.Json.JsonException)
            {
                return null;
            }
        }

        static object ToPlain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    Dictionary<string, object> map = new Dictionary<string, object>();
                    foreach (JProperty property in ((JObject)token).Properties())
                    {
                        map[property.Name] = ToPlain(property.Value);
                    }
                    return map;
                case JTokenType.Array:
                    List<object> list = new List<object>();
                    foreach (JToken item in (JArray)token)
                    {
                        list.Add(ToPlain(item));
                    }
                    return list;
                case JTokenType.Null:
                    return null;
                default:
                    // Text that looks like a date becomes a DateTime here, since JToken.Parse
                    // reads dates by default; MiniJSON leaves it a string.
                    return ((JValue)token).Value;
            }
        }
    }

    public static class Util
    {
        public static string GetStringFromJson(Dictionary<string, object> map, string key, string defaultValue)
        {
            object value;
            if (map != null && map.TryGetValue(key, out value) && value != null)
            {
                return value.ToString();
            }
            return defaultValue;
        }
    }
}
