// Stand-in for the Unity engine's Animation: a plain class that keeps what is set on it; it moves nothing: a state asked for by name is made on demand with a blank clip, and a played state counts as playing for its clip's length
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour, IEnumerable
    {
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
            this[animation].time = 0f;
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
        public IEnumerator GetEnumerator() { return new List<AnimationState>(m_states).GetEnumerator(); }
    }
}
