// Stand-in for the Unity engine's AnimatorStateInfo: a plain class that keeps what is set on it
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
    }
}
