// Replacement for HOTween's EaseType (Holoville.HOTween): the easings the code asks for.
namespace Holoville.HOTween
{
    public enum EaseType
    {
        EaseOutQuad,
        EaseInOutQuart
    }
}
