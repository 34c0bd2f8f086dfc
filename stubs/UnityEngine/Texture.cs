// Stand-in for the Unity engine's Texture: a plain class that keeps its size; it draws nothing.
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
}
