// Stand-in for the Unity engine (UnityEngine.dll): not the engine, only the members the game's code calls.
// Object: the base of every engine object; a destroyed object compares equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int s_nextId;
        internal int m_id = ++s_nextId;
        internal bool m_destroyed;
        string m_name;

        public virtual string name { get { return m_name; } set { m_name = value; } }
        public HideFlags hideFlags { get; set; }
        public int GetInstanceID() { return m_id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override int GetHashCode() { return m_id; }
        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && m_destroyed); }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(b, null)) return IsNull(a);
            if (ReferenceEquals(a, null)) return IsNull(b);
            return false;
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        internal static int NextId() { return ++s_nextId; }
        internal Object Clone() { return (Object)MemberwiseClone(); }

        // ---- Instantiate: a deep copy of a GameObject's tree and its components' fields.
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Instantiate(original, position, rotation, null);
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return InstantiateCore(original, parent, go => { go.transform.position = position; go.transform.rotation = rotation; }, false);
        }
        public static Object Instantiate(Object original) { return InstantiateCore(original, null, null, true); }
        public static Object Instantiate(Object original, Transform parent) { return Instantiate(original, parent, false); }
        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            return InstantiateCore(original, parent, null, worldPositionStays);
        }

        static Object InstantiateCore(Object original, Transform parent, Action<GameObject> place, bool worldPositionStays)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // An original that is neither a GameObject nor a Component gets only a shallow
                // member-wise copy, so its reference fields are shared with the original; Unity
                // copies such an object's serialized data.
                Object copy = original.Clone();
                copy.m_id = NextId();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone = GameObject.CloneTree(srcGo, map);
            clone.name = srcGo.name + "(Clone)";
            foreach (var kv in map)
                if (kv.Key is Component c && !(c is Transform)) InstanceCopier.CopyFields(c, kv.Value, map);
            if (parent != null) clone.transform.SetParentInternal(parent, worldPositionStays, false);
            else if (srcGo.transform.parent != null)
            {
                clone.transform.localPosition = srcGo.transform.position;
                clone.transform.localRotation = srcGo.transform.rotation;
            }
            place?.Invoke(clone);
            clone.EnterScene();
            return original is GameObject ? clone : map[original];
        }

        // ---- Destroy: at the end of the frame (or after t seconds); DestroyImmediate at once.
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            FrameLoop.ScheduleDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj) { DestroyNow(obj); }
        /// <summary>
        /// allowDestroyingAssets is ignored and the object is destroyed either way; Unity refuses
        /// to destroy an asset unless this argument is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { DestroyNow(obj); }
        public static void DestroyObject(Object obj) { Destroy(obj); }
        public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

        internal static void DestroyNow(Object obj)
        {
            if (IsNull(obj)) return;
            // A Transform passed here destroys its whole GameObject tree; Unity refuses to destroy
            // a Transform component and logs an error instead.
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Transform tr) tr.gameObject.DestroyTree();
            else if (obj is Component c && c.m_gameObject != null) c.m_gameObject.RemoveComponent(c);
            else obj.m_destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.m_dontDestroy = true;
        }

        // ---- Finding loaded objects (the scene's active components).
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            foreach (var o in FindAll(type)) return o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (var o in FindAll(typeof(T))) list.Add((T)o);
            return list.ToArray();
        }
        public static Object[] FindObjectsOfType(Type type) { return new List<Object>(FindAll(type)).ToArray(); }

        static IEnumerable<Object> FindAll(Type type)
        {
            foreach (var root in GameObject.SceneRoots())
                foreach (var go in root.SelfAndDescendants())
                {
                    if (!go.activeInHierarchy) continue;
                    if (type.IsInstanceOfType(go)) { yield return go; continue; }
                    foreach (var c in go.ComponentsSnapshot())
                        if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) yield return c;
                }
        }
    }
}
