// Stand-in for the Unity engine's AudioClip: a plain class that keeps what is set on it
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
