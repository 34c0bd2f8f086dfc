// Stand-in for the Unity engine's UnityEngine.UI.Text: a plain component that keeps its text; it draws nothing.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; }
        public Color color { get; set; } = Color.white;
    }
}
