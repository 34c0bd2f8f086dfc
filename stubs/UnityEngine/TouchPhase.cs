// Stand-in for the Unity engine's TouchPhase: the enum
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
}
