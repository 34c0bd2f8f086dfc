// Stand-in for the Unity engine's TrailRenderer: a plain class that keeps what is set on it; it draws nothing
namespace UnityEngine
{
    public class TrailRenderer : Renderer
    {
    }
}
