// Stand-in for the Unity engine's RenderTexture: a plain class that keeps what is set on it; nothing is rendered into it
namespace UnityEngine
{
    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        public int depth { get; set; }
        public bool Create() { return true; }
        public void Release() { }
    }
}
