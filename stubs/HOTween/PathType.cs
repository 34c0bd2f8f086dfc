// Replacement for HOTween's PathType (Holoville.HOTween): straight lines or a curve through the points.
namespace Holoville.HOTween
{
    public enum PathType
    {
        Linear,
        Curved
    }
}
