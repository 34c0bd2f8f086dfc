// Stand-in for the Unity engine's Rigidbody: a plain class that keeps what is set on it; nothing is simulated
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool freezeRotation { get; set; }
    }
}
