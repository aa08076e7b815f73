// Stand-in for Unity's engine (UnityEngine): Resources (files under <app>/Resources) and TextAsset.
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes) { data = bytes; }

        /// <summary>The file's text (UTF-8, without a byte-order mark).</summary>
        public string text { get { return new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF'); } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly string[] textExtensions = { ".xml", ".json", ".txt", ".bytes", ".csv", ".html", ".htm", ".yaml" };

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        /// <summary>"X" finds X.xml, X.json, X.txt, ... (or "X.json" given whole), under the Resources folder.</summary>
        static string FindFile(string path)
        {
            string full = Path.Combine(Root, path.Replace('\\', '/'));
            // Unlike Unity, which takes paths without an extension, this also finds a path that
            // names the file in full.
            if (File.Exists(full)) return full;
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string stem = Path.GetFileName(full);
            return Directory.GetFiles(dir)
                .Where(f => Path.GetFileNameWithoutExtension(f) == stem && !f.EndsWith(".meta"))
                .OrderBy(f => { int i = Array.IndexOf(textExtensions, Path.GetExtension(f).ToLowerInvariant()); return i < 0 ? int.MaxValue : i; })
                .FirstOrDefault();
        }

        public static Object Load(string path) { return Load(path, null); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        /// <summary>A file gives a TextAsset; an asked type with no file behind it is a blank placeholder with the asset's name.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = FindFile(path);
            string assetName = Path.GetFileNameWithoutExtension(path);
            bool wantsText = systemTypeInstance == null || systemTypeInstance.IsAssignableFrom(typeof(TextAsset));
            if (file != null && wantsText) return new TextAsset(File.ReadAllBytes(file)) { name = assetName };
            if (systemTypeInstance == null || wantsText) return null;
            // Unlike Unity, which gives null when no asset is at the path, this gives a GameObject
            // or any other concrete, non-component asset type a blank placeholder, whether or not
            // a file exists.
            if (systemTypeInstance == typeof(GameObject)) return new GameObject(assetName, false, typeof(Transform));
            if (!typeof(Object).IsAssignableFrom(systemTypeInstance) || typeof(Component).IsAssignableFrom(systemTypeInstance) || systemTypeInstance.IsAbstract)
                return null;
            Object placeholder = typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance)
                ? ScriptableObject.CreateInstance(systemTypeInstance)
                : Object.Create<Object>(systemTypeInstance);
            placeholder.name = assetName;
            return placeholder;
        }
    }
}
