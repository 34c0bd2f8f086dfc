// Stand-in for the Unity engine's AnimationEvent: a plain class that keeps what is set on it; the clip that holds it raises it (Animation)
namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
        public string stringParameter { get; set; }
    }
}
