// Stand-in for the Unity engine's AudioListener: a plain class that keeps what is set on it; it hears nothing
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
    }
}
