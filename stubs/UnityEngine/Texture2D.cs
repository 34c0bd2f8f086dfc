// Stand-in for the Unity engine's Texture2D: a plain class that keeps its size; it draws nothing.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
}
