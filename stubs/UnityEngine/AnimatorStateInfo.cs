// Stand-in for the Unity engine's AnimatorStateInfo: the state an Animator was last told to play
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        readonly string m_name;
        internal AnimatorStateInfo(string name) { m_name = name; }
        public bool IsName(string name) { return m_name == name; }
        public float normalizedTime { get { return 1f; } }
        public float length { get { return 0f; } }
    }
}
