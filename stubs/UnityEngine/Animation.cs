// Stand-in for the Unity engine's Animation: a plain class that keeps what is set on it; it moves nothing: its default clip (playAutomatically) plays as its object comes alive; a state asked for by name is made on demand with a blank clip, and a played state counts as playing for its clip's length; each frame a played clip raises the events (AnimationEvent) whose time it has reached, as a message to the scripts of its object
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour, IEnumerable
    {
        static readonly List<Animation> s_played = new List<Animation>();
        readonly List<AnimationState> m_states = new List<AnimationState>();
        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool playAutomatically { get; set; } = true;
        public AnimationCullingType cullingType { get; set; }

        public AnimationState this[string name]
        {
            get
            {
                foreach (var s in m_states) if (s.name == name) return s;
                var state = new AnimationState { name = name, clip = new AnimationClip { name = name }, wrapMode = wrapMode };
                m_states.Add(state);
                return state;
            }
        }
        public AnimationClip GetClip(string name) { return this[name].clip; }
        public void AddClip(AnimationClip c, string newName) { this[newName].clip = c; }
        public int GetClipCount() { return m_states.Count; }
        public bool isPlaying { get { foreach (var s in m_states) if (s.playing) return true; return false; } }
        public bool IsPlaying(string name) { foreach (var s in m_states) if (s.name == name && s.playing) return true; return false; }
        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string animation)
        {
            foreach (var s in m_states) s.m_start = -1f;
            AnimationState state = this[animation];
            state.time = 0f;
            state.m_raisedTo = -1f;
            if (!s_played.Contains(this)) s_played.Add(this);
            return true;
        }
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string animation, PlayMode mode) { return Play(animation); }
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation); }
        public void Stop() { foreach (var s in m_states) s.m_start = -1f; }
        public void Stop(string name) { foreach (var s in m_states) if (s.name == name) s.m_start = -1f; }
        public void Sample() { }
        bool m_live;
        /// <summary>Called as its object comes alive or goes: with playAutomatically, the default clip plays each time it does.</summary>
        internal void SetLive(bool live)
        {
            if (live && !m_live && playAutomatically) Play();
            m_live = live;
        }
        /// <summary>Called by the frame loop after Update: each played clip of an active object raises the events whose
        /// time it has passed since the last frame (a looping clip once in each of its rounds), its function called
        /// with the event's string parameter on the object's scripts.</summary>
        internal static void RaiseEvents()
        {
            foreach (var animation in s_played.ToArray())
            {
                bool playing = false;
                foreach (var s in animation.m_states)
                {
                    if (s.m_start < 0f || s.clip == null) continue;
                    playing |= s.playing;
                    if (!animation.isActiveAndEnabled) continue;
                    bool loop = s.wrapMode == WrapMode.Loop && s.length > 0f;
                    float from = s.m_raisedTo, to = loop ? s.time : Mathf.Min(s.time, s.length);
                    s.m_raisedTo = to;
                    foreach (var e in s.clip.events)
                        for (float t = e.time; t <= to; t += s.length)
                        {
                            if (t > from) animation.gameObject.SendMessage(e.functionName, e.stringParameter, SendMessageOptions.RequireReceiver);
                            if (!loop) break;
                        }
                }
                if (!playing || animation.m_destroyed) s_played.Remove(animation);
            }
        }
        public IEnumerator GetEnumerator() { return new List<AnimationState>(m_states).GetEnumerator(); }
    }
}
