// Stand-in for the Unity engine's PlayMode: the enum
namespace UnityEngine
{
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
}
