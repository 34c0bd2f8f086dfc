// Stand-in for the Unity engine's AssetBundle: an asset bundle; the stand-in has none on disk, so a bundle holds no assets and its loads answer blank placeholders
namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public Object mainAsset { get { return null; } }
        public static AssetBundle LoadFromFile(string path) { return System.IO.File.Exists(path) ? new AssetBundle { name = System.IO.Path.GetFileName(path) } : null; }
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return new AssetBundleCreateRequest { assetBundle = new AssetBundle() }; }
        public string[] GetAllAssetNames() { return new string[0]; }
        public Object[] LoadAllAssets() { return new Object[0]; }
        public Object LoadAsset(string name) { return GameObject.Placeholder(System.IO.Path.GetFileNameWithoutExtension(name)); }
        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }
        public Object LoadAsset(string name, System.Type type) { return type.IsAssignableFrom(typeof(GameObject)) ? LoadAsset(name) : null; }
        public void Unload(bool unloadAllLoadedObjects) { }
    }
}
