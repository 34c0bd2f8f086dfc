// Stand-in for the Unity engine's Resources: reads Assets/Resources/<path>.<ext> where the file is there
// (TextAsset for text and bytes); a prefab or other art that is not on disk is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
        static readonly HashSet<string> s_textExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { ".txt", ".bytes", ".json", ".xml", ".csv", ".tsv", ".html", ".htm", ".yaml", ".fnt", ".md" };

        internal static string Root { get { return Path.Combine(Application.dataPath, "Resources"); } }

        /// <summary>The file for a Resources path; like Unity, the path's case does not matter.</summary>
        static string FindFile(string path)
        {
            string dir = Root;
            string[] parts = path.Replace('\\', '/').Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                if (!Directory.Exists(dir)) return null;
                bool last = i == parts.Length - 1;
                string found = null;
                foreach (var entry in last ? Directory.GetFiles(dir) : Directory.GetDirectories(dir))
                {
                    string n = last ? Path.GetFileNameWithoutExtension(entry) : Path.GetFileName(entry);
                    if (string.Equals(n, parts[i], StringComparison.OrdinalIgnoreCase) && !entry.EndsWith(".meta"))
                    {
                        found = entry;
                        if (n == parts[i]) break;
                    }
                }
                if (found == null) return null;
                dir = found;
            }
            return dir;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + ":" + path;
            if (s_cache.TryGetValue(key, out var cached) && cached) return cached;
            Object asset = LoadUncached(path, systemTypeInstance);
            if (asset != null) s_cache[key] = asset;
            return asset;
        }

        static Object LoadUncached(string path, Type type)
        {
            string name = Path.GetFileName(path);
            string file = FindFile(path);
            if (file != null && s_textExtensions.Contains(Path.GetExtension(file)) && type.IsAssignableFrom(typeof(TextAsset)))
                return new TextAsset(File.ReadAllBytes(file)) { name = name };
            if (type == typeof(TextAsset)) return null;
            // Unity gives null when nothing is found; here a missing or non-text asset still comes
            // back as a placeholder GameObject, its component of that type, or a blank instance
            // named after the last path part, so only TextAsset and abstract types give null.
            if (type == typeof(Object) || type == typeof(GameObject))
                return GameObject.Placeholder(name);
            if (typeof(Component).IsAssignableFrom(type))
                return GameObject.Placeholder(name).GetComponent(type);
            if (type.IsAbstract) return null;
            var blank = (Object)Activator.CreateInstance(type, true);
            blank.name = name;
            return blank;
        }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
        /// <summary>
        /// Loads synchronously before the request is returned, where Unity loads in the background
        /// over later frames.
        /// </summary>
        public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest { asset = Load(path, type) }; }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var list = new List<T>();
            string dir = Path.Combine(Root, path);
            if (Directory.Exists(dir))
                foreach (var f in Directory.GetFiles(dir))
                    if (!f.EndsWith(".meta") && Load(path + "/" + Path.GetFileNameWithoutExtension(f), typeof(T)) is T t) list.Add(t);
            return list.ToArray();
        }
        public static Object[] LoadAll(string path) { return LoadAll<Object>(path); }

        /// <summary>
        /// Both do nothing here, where Unity frees the asset, or all unused assets, from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
}
