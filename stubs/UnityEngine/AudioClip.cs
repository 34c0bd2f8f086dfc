// Stand-in for the Unity engine's AudioClip: a plain class that keeps what is set on it; a clip not on disk is blank and 0 s long
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }
}
