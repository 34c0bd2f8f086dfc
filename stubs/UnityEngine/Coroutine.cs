// Stand-in for the Unity engine's Coroutine: an IEnumerator run a step at a time by FrameLoop.
// Yields: null, WaitForSeconds, WaitForSecondsRealtime, WaitForEndOfFrame, WaitForFixedUpdate, a nested
// IEnumerator, another Coroutine, a CustomYieldInstruction (WWW) or an AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly string methodName;
        internal bool done;
        readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        object m_wait;
        float m_until;
        int m_frame;
        bool m_begun;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            root = routine;
            this.methodName = methodName;
            m_stack.Push(routine);
        }

        bool Ready(bool endOfFrame)
        {
            object w = m_wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (Time.frameCount <= m_frame) return false;
            // WaitForFixedUpdate resumes at the next frame's coroutine step, which runs after
            // Update. Unity resumes it after the next FixedUpdate and physics step.
            if (w == null || w is WaitForFixedUpdate) return true;
            if (w is WaitForSeconds) return Time.time + 1e-4f >= m_until;
            if (w is WaitForSecondsRealtime) return Time.realtimeSinceStartup + 1e-4f >= m_until;
            if (w is Coroutine c) return c.done;
            if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
            if (w is AsyncOperation op) return op.isDone;
            return true;
        }

        internal void Advance(bool endOfFrame)
        {
            if (m_begun && !Ready(endOfFrame)) return;
            m_begun = true;
            while (!done)
            {
                IEnumerator top = m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (done) return;
                if (!more)
                {
                    m_stack.Pop();
                    if (m_stack.Count == 0) { done = true; return; }
                    continue;
                }
                object cur = top.Current;
                if (cur is IEnumerator nested && !(cur is CustomYieldInstruction)) { m_stack.Push(nested); continue; }
                m_wait = cur;
                m_frame = Time.frameCount;
                if (cur is WaitForSeconds ws) m_until = Time.time + ws.m_Seconds;
                else if (cur is WaitForSecondsRealtime wr) m_until = Time.realtimeSinceStartup + wr.waitTime;
                return;
            }
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        /// <summary>
        /// Always false here, because Ready checks realtimeSinceStartup against the deadline
        /// itself. Unity's WaitForSecondsRealtime reports the wait through keepWaiting.
        /// </summary>
        public override bool keepWaiting { get { return false; } }
    }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }
    public class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_predicate;
        public WaitUntil(Func<bool> predicate) { m_predicate = predicate; }
        public override bool keepWaiting { get { return !m_predicate(); } }
    }
    public class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_predicate;
        public WaitWhile(Func<bool> predicate) { m_predicate = predicate; }
        public override bool keepWaiting { get { return m_predicate(); } }
    }
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; } = true;
        /// <summary>
        /// Every operation starts done, so progress stays 1 unless isDone is cleared, and it never
        /// takes values between 0 and 1. Unity reports progress rising from 0 while it loads.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}
