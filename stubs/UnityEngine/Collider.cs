// Stand-in for the Unity engine's Collider: a plain class that keeps what is set on it
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }
}
