/*
 * Loads assets through Unity's Resources folder, or through ResourceDownManager when
 * ResourceLoadConfig.IsUseBundle is true. In bundle mode the lookup uses strName as an Images
 * resource; otherwise it uses strPath as the Resources path. SetTexture also resizes a fixed set
 * of background textures, but only in Resources mode.
 */
using UnityEngine;

public class ResourceManager : Singleton<ResourceManager> {
    public T Load<T>(string path) where T : Object {
        return Resources.Load<T>(path);
    }

    public T LoadPicture<T>(string path) where T : Object {
        return Resources.Load<T>(path);
    }

    public void SetTexture(UITexture ut, string strPath, string strName) {
        Debuger.Log("SetTexture:ut(" + ut.name + "),strPath(" + strPath + ")");
        if (ResourceLoadConfig.IsUseBundle()) {
            // If the lookup result is not an ImagesResource, the "as" cast yields null and reading
            // mainData throws.
            ut.mainTexture = (ResourceDownManager.me.getResource(ResourceLoadType.Images, strName) as ImagesResource)
                .mainData as Texture2D;
        }
        else {
            var tex = Resources.Load<Texture2D>(strPath);
            ut.mainTexture = tex;
            // This resize applies only to these five names and only in the Resources branch;
            // bundle-loaded textures keep their widget size.
            if (strName == "BgTrial" || strName == "BgMission" || strName == "DiTu01" || strName == "BgPic" ||
                strName == "ShopBg1") {
                var lResizeTex = ut.gameObject.GetComponent<UITexture>();
                if (lResizeTex != null) {
                    lResizeTex.width = 1138;
                    lResizeTex.height = 1184;
                }
                var uiStretch = Utils.getComponentSingleton<UIStretch>(ut.gameObject);
                if (uiStretch != null) {
                    uiStretch.relativeSize = new Vector2(1f, 1.85f);
                    uiStretch.enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Makes the same source choice as SetTexture but only returns the texture, without touching
    /// any widget.
    /// </summary>
    public Texture2D GetTexture(string strPath, string strName) {
        Texture2D tex = null;
        if (ResourceLoadConfig.IsUseBundle()) {
            var img = ResourceDownManager.me.getResource(ResourceLoadType.Images, strName) as ImagesResource;
            tex = img.mainData as Texture2D;
        }
        else {
            tex = Resources.Load<Texture2D>(strPath);
        }
        return tex;
    }
}
