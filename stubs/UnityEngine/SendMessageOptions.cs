// Stand-in for the Unity engine's SendMessageOptions.
namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
