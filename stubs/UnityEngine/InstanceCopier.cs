// Part of the engine stand-in: how Instantiate copies a component, as Unity's serialization does. The copy
// is made fresh (constructor and field initializers run), then takes the original's serialized fields:
// public or [SerializeField] fields of serializable types (primitives, strings, enums, structs, engine
// objects, arrays and List<T> of them, [Serializable] classes, copied deeply), and auto-property values.
// Delegates, [NonSerialized], readonly and other private fields keep the fresh value. References to
// objects inside the copied tree point at their copies. The engine's own components are copied whole.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class InstanceCopier
    {
        static readonly Assembly s_engine = typeof(Object).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();
        const int MaxDepth = 7;

        internal static object NewInstance(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (Exception) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        /// <summary>The fields that Instantiate copies, from the type down to (not including) the engine's base classes.</summary>
        static FieldInfo[] CopiedFields(Type type)
        {
            lock (s_fields)
            {
                if (s_fields.TryGetValue(type, out var found)) return found;
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (t.Assembly == s_engine || IsSerialized(f)) list.Add(f);
                return s_fields[type] = list.ToArray();
            }
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            if (f.Name.StartsWith("<") && f.Name.EndsWith("k__BackingField")) return true;
            return (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType, 0);
        }

        static bool IsSerializable(Type t, int depth)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializable(t.GetElementType(), depth);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0], depth);
            if (t.Assembly == s_engine) return t.IsValueType || t.IsSerializable;
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            return t.IsSerializable && !t.IsAbstract && !t.IsInterface && depth < MaxDepth;
        }

        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).m_enabled = b.m_enabled;
            foreach (var f in CopiedFields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string || depth > MaxDepth) return v;
            if (v is Array arr)
            {
                var copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) copy.Add(CopyValue(e, map, depth + 1));
                return copy;
            }
            if (t.IsGenericType && (v is IDictionary || t.GetGenericTypeDefinition() == typeof(HashSet<>)))
                return Activator.CreateInstance(t, v);
            if (t.Assembly == s_engine || (t.IsSerializable && (t.Namespace == null || !t.Namespace.StartsWith("System"))))
            {
                object copy = NewInstance(t);
                for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                    foreach (var f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (bt.Assembly == s_engine || IsSerialized(f)) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
                return copy;
            }
            return v;
        }
    }
}
