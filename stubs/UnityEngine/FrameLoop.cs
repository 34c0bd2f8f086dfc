// The frame loop of the engine stand-in (Unity's player loop): the start and the tests drive the game
// only through Step (one frame) and Run (frames for a span of game time).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class FrameLoop
    {
        /// <summary>The game time one frame advances.</summary>
        public const float FrameTime = 1f / 30f;

        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        static readonly List<Task> s_pending = new List<Task>();

        /// <summary>A request in flight (WWW, HTTP): the next Step waits for it (up to 30 s of real time), so
        /// game time does not run ahead of the machine's I/O.</summary>
        public static void AddPending(Task task) { lock (s_pending) s_pending.Add(task); }

        static void WaitPending()
        {
            Task[] tasks;
            lock (s_pending) { s_pending.RemoveAll(t => t.IsCompleted); tasks = s_pending.ToArray(); }
            if (tasks.Length > 0)
            {
                try { Task.WaitAll(tasks, TimeSpan.FromSeconds(30)); }
                catch (AggregateException) { }
            }
        }

        internal static void Register(MonoBehaviour mb) { s_behaviours.Add(mb); }
        internal static void Unregister(MonoBehaviour mb) { s_behaviours.Remove(mb); }
        internal static void ScheduleDestroy(Object obj, float delay) { s_destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }
        internal static List<MonoBehaviour> Behaviours() { return new List<MonoBehaviour>(s_behaviours); }

        /// <summary>One frame: Time advances; Start (once), FixedUpdate, Update, coroutines, Invoke timers, clip
        /// events, LateUpdate, OnGUI, end-of-frame coroutines, then the destroys that are due.</summary>
        public static void Step()
        {
            WaitPending();
            Time.Advance((double)1 / 30);
            var all = Behaviours();
            foreach (var mb in all)
                if (mb.m_onEnabled && !mb.m_started && !mb.m_destroyed)
                {
                    mb.m_started = true;
                    mb.CallMessage("Start", null);
                }
            Call(all, "FixedUpdate");
            Call(all, "Update");
            foreach (var mb in all) if (!mb.m_destroyed) mb.StepCoroutines(false);
            foreach (var mb in all) if (!mb.m_destroyed) mb.StepInvokes();
            Animation.RaiseEvents();
            Call(all, "LateUpdate");
            Call(all, "OnGUI");
            foreach (var mb in Behaviours()) if (!mb.m_destroyed) mb.StepCoroutines(true);
            DestroyDue();
            Input.EndFrame();
            SceneManagement.SceneManager.LoadPending();
        }

        static void Call(List<MonoBehaviour> all, string message)
        {
            foreach (var mb in all)
                if (mb.m_started && mb.m_onEnabled && !mb.m_destroyed && mb.HasMessage(message))
                    mb.CallMessage(message, null);
        }

        static void DestroyDue()
        {
            if (s_destroys.Count == 0) return;
            var due = s_destroys.FindAll(kv => kv.Value <= Time.time);
            s_destroys.RemoveAll(kv => kv.Value <= Time.time);
            foreach (var kv in due) Object.DestroyNow(kv.Key);
        }

        /// <summary>Steps frames until that much game time has passed (at least one frame).</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.Max(1, Mathf.CeilToInt(seconds / FrameTime - 0.001f));
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        /// <summary>Calls OnApplicationQuit on every behaviour, as the player does when it closes.</summary>
        public static void Quit()
        {
            foreach (var mb in Behaviours()) if (!mb.m_destroyed) mb.CallMessage("OnApplicationQuit", null);
            QuitRequested = true;
        }
    }
}
