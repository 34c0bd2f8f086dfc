// Stand-in for the Unity engine's SkinnedMeshRenderer: a plain class that keeps what is set on it; it draws and plays nothing
namespace UnityEngine
{
    public class SkinnedMeshRenderer : Renderer
    {
    }
}
