// Stand-in for the Unity engine's PrimitiveType.
namespace UnityEngine
{
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
}
