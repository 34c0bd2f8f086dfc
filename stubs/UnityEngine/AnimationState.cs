// Stand-in for the Unity engine's AnimationState: a plain class that keeps what is set on it; a state plays for its clip's length in game time
namespace UnityEngine
{
    public class AnimationState
    {
        internal float m_start = -1f;
        /// <summary>The clip time up to which its events have been raised.</summary>
        internal float m_raisedTo = -1f;
        public string name { get; set; }
        public AnimationClip clip { get; set; }
        public float length { get { return clip == null ? 0f : clip.length; } }
        public float speed { get; set; } = 1f;
        public float weight { get; set; }
        public bool enabled { get; set; }
        public WrapMode wrapMode { get; set; }
        public float time
        {
            get { return m_start < 0f ? 0f : (Time.time - m_start) * speed; }
            set { m_start = Time.time - (speed == 0f ? 0f : value / speed); }
        }
        public float normalizedTime { get { return length == 0f ? 1f : time / length; } set { time = value * length; } }
        internal bool playing { get { return m_start >= 0f && (wrapMode == WrapMode.Loop || time < length); } }
    }
}
