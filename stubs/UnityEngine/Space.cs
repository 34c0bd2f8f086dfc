// Stand-in for the Unity engine's Space.
namespace UnityEngine
{
    public enum Space { World, Self }
}
