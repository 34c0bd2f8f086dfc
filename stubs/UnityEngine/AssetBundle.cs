// Stand-in for the Unity engine's AssetBundle: a plain class that keeps what is set on it
namespace UnityEngine
{
    public class AssetBundle : Object
    {
    }
}
