// Stand-in for the Unity engine's AssetBundleCreateRequest: an async load that is done at once
namespace UnityEngine
{
    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }
}
