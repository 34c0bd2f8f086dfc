// Stand-in for the Unity engine's ScriptableObject: a plain class that keeps what is set on it
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
