// Stand-in for the Unity engine's MonoBehaviour: the message methods (Awake, OnEnable, Start, Update ...)
// are found by name, private or public, and called as Unity calls them; coroutines and Invoke timers
// run in FrameLoop.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_onEnabled, m_started, m_dead;
        internal List<Coroutine> m_coroutines = new List<Coroutine>();
        internal List<InvokeEntry> m_invokes = new List<InvokeEntry>();

        internal sealed class InvokeEntry
        {
            public string method;
            public float next;
            public float rate;
        }

        public bool useGUILayout { get; set; }
        public static void print(object message) { Debug.Log(message); }

        // ---- life cycle
        internal void Wake()
        {
            if (m_destroyed || m_dead) return;
            if (!m_awoken)
            {
                m_awoken = true;
                FrameLoop.Register(this);
                CallMessage("Awake", null);
                if (m_destroyed || m_gameObject == null || !m_gameObject.Live) return;
            }
            if (enabled && !m_onEnabled)
            {
                m_onEnabled = true;
                CallMessage("OnEnable", null);
            }
        }
        internal void Sleep()
        {
            if (m_onEnabled)
            {
                m_onEnabled = false;
                CallMessage("OnDisable", null);
            }
            if (m_gameObject == null || !m_gameObject.Live) StopAllCoroutines();
        }
        internal void Die()
        {
            if (m_dead) return;
            m_dead = true;
            if (m_awoken) CallMessage("OnDestroy", null);
            StopAllCoroutines();
            m_invokes.Clear();
            FrameLoop.Unregister(this);
        }

        // ---- messages by name
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

        internal static MethodInfo[] FindMethods(Type type, string name)
        {
            if (!s_methods.TryGetValue(type, out var byName)) s_methods[type] = byName = new Dictionary<string, MethodInfo[]>();
            if (byName.TryGetValue(name, out var found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
                if (list.Count > 0) break;
            }
            return byName[name] = list.ToArray();
        }

        internal bool HasMessage(string name) { return FindMethods(GetType(), name).Length > 0; }

        /// <summary>Calls the method of that name (with the value if it takes one); false if there is none.</summary>
        internal bool CallMessage(string name, object value)
        {
            var methods = FindMethods(GetType(), name);
            if (methods.Length == 0) return false;
            MethodInfo pick = null;
            foreach (var m in methods)
            {
                var ps = m.GetParameters();
                if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) { pick = m; break; }
            }
            if (pick == null)
                foreach (var m in methods) if (m.GetParameters().Length == 0) { pick = m; break; }
            if (pick == null) pick = methods[0];
            object[] args = pick.GetParameters().Length == 0 ? null : new[] { value };
            object result = null;
            try { result = pick.Invoke(this, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
            if (result is IEnumerator routine && !m_destroyed) StartCoroutine(routine, name);
            return true;
        }

        // ---- coroutines
        public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            foreach (var m in FindMethods(GetType(), methodName))
            {
                object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
                if (m.Invoke(this, args) is IEnumerator routine) return StartCoroutine(routine, methodName);
            }
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }

        Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_gameObject == null || !m_gameObject.Live)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine, methodName);
            m_coroutines.Add(co);
            co.Advance(false);
            if (co.done) m_coroutines.Remove(co);
            return co;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var co in m_coroutines.ToArray()) if (co.root == routine) Stop(co);
        }
        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && m_coroutines.Contains(routine)) Stop(routine);
        }
        public void StopCoroutine(string methodName)
        {
            foreach (var co in m_coroutines.ToArray()) if (co.methodName == methodName) Stop(co);
        }
        public void StopAllCoroutines()
        {
            foreach (var co in m_coroutines.ToArray()) Stop(co);
        }
        void Stop(Coroutine co)
        {
            co.done = true;
            m_coroutines.Remove(co);
        }

        internal void StepCoroutines(bool endOfFrame)
        {
            if (m_coroutines.Count == 0) return;
            foreach (var co in m_coroutines.ToArray())
            {
                if (!co.done) co.Advance(endOfFrame);
                if (co.done) m_coroutines.Remove(co);
                if (m_destroyed) return;
            }
        }

        // ---- Invoke timers
        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }
        /// <summary>
        /// Unity's InvokeRepeating throws a UnityException for a repeat rate that is no larger than
        /// 0.00001 and not exactly zero. This stub accepts any rate: a rate of zero or less calls
        /// the method once, and a small positive rate repeats it.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            m_invokes.Add(new InvokeEntry { method = methodName, next = Time.time + time, rate = repeatRate });
        }
        public void CancelInvoke() { m_invokes.Clear(); }
        public void CancelInvoke(string methodName) { m_invokes.RemoveAll(e => e.method == methodName); }
        public bool IsInvoking() { return m_invokes.Count > 0; }
        public bool IsInvoking(string methodName) { return m_invokes.Exists(e => e.method == methodName); }

        internal void StepInvokes()
        {
            if (m_invokes.Count == 0) return;
            foreach (var e in m_invokes.ToArray())
            {
                if (m_destroyed) return;
                if (!m_invokes.Contains(e) || Time.time + 1e-4f < e.next) continue;
                if (e.rate > 0f) e.next += e.rate; else m_invokes.Remove(e);
                CallMessage(e.method, null);
            }
        }
    }
}
