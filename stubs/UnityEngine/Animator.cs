// Stand-in for the Unity engine's Animator: a plain class that keeps what is set on it; it draws and plays nothing
namespace UnityEngine
{
    public class Animator : Behaviour
    {
    }
}
