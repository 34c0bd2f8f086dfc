// Stand-in for the Unity engine's GUIStyle: a plain class that keeps what is set on it
namespace UnityEngine
{
    public class GUIStyle
    {
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }
}
