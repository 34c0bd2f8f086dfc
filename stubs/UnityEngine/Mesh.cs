// Stand-in for the Unity engine's Mesh: a plain class that keeps what is set on it
namespace UnityEngine
{
    public class Mesh : Object
    {
    }
}
