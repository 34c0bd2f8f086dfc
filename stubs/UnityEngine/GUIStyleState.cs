// Stand-in for the Unity engine's GUIStyleState: a plain class that keeps what is set on it
namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }
}
