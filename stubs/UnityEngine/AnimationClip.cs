// Stand-in for the Unity engine's AnimationClip: a plain class that keeps what is set on it
namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }
}
