// Stand-in for the Unity engine's BoxCollider: a plain class that keeps what is set on it
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }
}
