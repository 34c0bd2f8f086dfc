// Stand-in for the Unity engine's AnimationState: a plain class that keeps what is set on it
namespace UnityEngine
{
    public class AnimationState
    {
    }
}
