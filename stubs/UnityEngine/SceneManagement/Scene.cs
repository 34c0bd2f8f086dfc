// Stand-in for the Unity engine's Scene: the one loaded scene, by name.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
        public string name { get; }
        public int buildIndex { get; }
        public string path { get { return "Assets/Scenes/" + name + ".unity"; } }
        public bool isLoaded { get { return name != null; } }
        public bool IsValid() { return name != null; }
        public int rootCount { get { return GetRootGameObjects().Length; } }
        public GameObject[] GetRootGameObjects()
        {
            var list = new List<GameObject>();
            foreach (var go in GameObject.SceneRoots()) if (!go.m_dontDestroy) list.Add(go);
            return list.ToArray();
        }
        /// <summary>
        /// Compares names, where Unity compares scene handles, so two scenes with one name are
        /// equal here.
        /// </summary>
        public static bool operator ==(Scene a, Scene b) { return a.name == b.name; }
        public static bool operator !=(Scene a, Scene b) { return a.name != b.name; }
        public override bool Equals(object other) { return other is Scene s && s == this; }
        public override int GetHashCode() { return name == null ? 0 : name.GetHashCode(); }
    }
}
