// Stand-in for the Unity engine's Font: a plain class that keeps what is set on it
namespace UnityEngine
{
    public class Font : Object
    {
    }
}
