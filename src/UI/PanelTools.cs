using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Finding, adding and removing the parts of a screen (also callable on a GameObject:
    /// Root.Find&lt;UILabel&gt;("Name")).
    /// </summary>
    public static class PanelTools
    {
        /// <summary>The object at path (names joined by '/') under root, or null.</summary>
        public static GameObject Find(this GameObject root, string path)
        {
            if (root == null)
            {
                return null;
            }
            Transform t = root.transform.Find(path);
            return t != null ? t.gameObject : null;
        }

        public static T Find<T>(this GameObject root, string path) where T : Component
        {
            GameObject go = Find(root, path);
            return go != null ? go.GetComponent<T>() : null;
        }

        /// <summary>The first object named name anywhere under root (a path also works), or null.</summary>
        public static GameObject FindChild(this GameObject root, string name)
        {
            if (root == null)
            {
                return null;
            }
            Transform t = root.transform.Find(name);
            if (t == null)
            {
                t = FindInChildren(root.transform, name);
            }
            return t != null ? t.gameObject : null;
        }

        public static T FindChild<T>(this GameObject root, string name) where T : Component
        {
            GameObject go = FindChild(root, name);
            return go != null ? go.GetComponent<T>() : null;
        }

        private static Transform FindInChildren(Transform parent, string name)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.name == name)
                {
                    return child;
                }
                Transform found = FindInChildren(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>A new instance of prefab under parent, at the parent's origin, in its layer.</summary>
        public static GameObject AddChild(GameObject parent, GameObject prefab)
        {
            GameObject go = Object.Instantiate(prefab) as GameObject;
            AddChildGameObject(parent, go);
            return go;
        }

        /// <summary>Puts go under parent, at the parent's origin, in its layer.</summary>
        public static void AddChildGameObject(GameObject parent, GameObject go)
        {
            if (go == null)
            {
                return;
            }
            if (parent != null)
            {
                Transform t = go.transform;
                t.parent = parent.transform;
                t.localPosition = Vector3.zero;
                t.localRotation = Quaternion.identity;
                t.localScale = Vector3.one;
                go.layer = parent.layer;
            }
        }

        /// <summary>Destroys every child of parent (a grid's old items); parent stays.</summary>
        public static void DestroyGameObject(GameObject parent)
        {
            if (parent == null)
            {
                return;
            }
            Transform t = parent.transform;
            for (int i = t.childCount - 1; i >= 0; i--)
            {
                GameObject child = t.GetChild(i).gameObject;
                child.transform.parent = null;
                Object.Destroy(child);
            }
        }

        /// <summary>Destroys each object of the list.</summary>
        public static void DestroyGameObject(List<GameObject> list)
        {
            if (list == null)
            {
                return;
            }
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null)
                {
                    Object.Destroy(list[i]);
                }
            }
        }

        /// <summary>Destroys each object held in the dictionary (UIGridBase's items by id).</summary>
        public static void DestroyGameObject(Dictionary<int, GameObject> items)
        {
            if (items == null)
            {
                return;
            }
            foreach (GameObject go in items.Values)
            {
                if (go != null)
                {
                    Object.Destroy(go);
                }
            }
        }

        /// <summary>Destroys go itself.</summary>
        public static void DestroyGameObjectItem(GameObject go)
        {
            if (go != null)
            {
                Object.Destroy(go);
            }
        }
    }
}
