// Stand-in for the Unity engine's Shader: a plain class that keeps what is set on it; a shader found by name is a blank one of that name
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly List<string> s_ids = new List<string>();

        public static Shader Find(string name) { return new Shader { name = name }; }
        public static int PropertyToID(string name)
        {
            int i = s_ids.IndexOf(name);
            if (i < 0) { s_ids.Add(name); i = s_ids.Count - 1; }
            return i;
        }
        internal static string IdToName(int id) { return id >= 0 && id < s_ids.Count ? s_ids[id] : id.ToString(); }
    }
}
