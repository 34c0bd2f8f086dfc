/*
 * Renders one card model through a child camera into a 256×256 render texture that a UITexture can
 * display. Awake connects the camera to the texture and finds the CardModelPos holder. Init looks
 * up the card's table row, and LoadModel replaces the model under that holder. OnDestroy releases
 * the texture.
 */
using UnityEngine;

public class ArenaOnLineModel : MonoBehaviour
{
    private RenderTexture rtModelTexture = null;    //模型图片

    private Camera mCamera;

	private GameObject roleParent;

    public int cardid;

    public bool isActive
    {
        get
        {
            return roleParent != null ? roleParent.activeSelf : false;
        }
    }

	public void Awake () 
	{
        mCamera = GetComponentInChildren<Camera>();//获取摄像机
        if (rtModelTexture == null)
        {
            rtModelTexture = new RenderTexture(256, 256, 8);//创建放置模型的图片
        }
        mCamera.targetTexture = rtModelTexture;//将创建的图片放到摄像机上
        roleParent = transform.FindChild("CardModelPos").gameObject;//模型
	}

    private void OnDestroy()
    {
        if (rtModelTexture != null)
        {
            // The camera is detached first, so it no longer targets a texture that is about to be
            // released.
            if (mCamera != null && mCamera.targetTexture == rtModelTexture)
            {
                mCamera.targetTexture = null;
            }
            rtModelTexture.Release();
            Destroy(rtModelTexture);
            rtModelTexture = null;
        }
    }

    /// <summary>
    /// 初始化卡牌模型
    /// </summary>
    /// <param name="cardid"></param>
    public void Init(int cardid)
    {
        // Awake is rerun when the texture or camera is missing, for example if Init is called
        // before Awake has run. This ensures LoadModel has a holder and a render target.
        if (rtModelTexture == null || mCamera == null)
        {
            Awake();
        }

        this.cardid = cardid;//卡牌id
        LoadModel(Singleton<Table<CardTableData>>.me.GetById(cardid));
    }

    /// <summary>
    /// 将texture赋给某个UITexture
    /// </summary>
    /// <param name="_texture">UITexture</param>
    public void SetTexture(UITexture _texture)
    {
        // The texture is read from the camera, so it is set only after Awake has assigned the
        // camera's target.
        _texture.mainTexture = mCamera.targetTexture;
    }

    /// <summary>
	/// 加载模型
	/// </summary>
	public void LoadModel(CardTableData _carddata) 
    {
        if (roleParent.transform.childCount > 0)
        {
            // Destroy takes effect at the end of the frame, so childCount stays fixed during the
            // loop and every old model is reached by index.
            for (int i = 0; i < roleParent.transform.childCount; i++)
            {
                Destroy(roleParent.transform.GetChild(i).gameObject);
            }
        }

        GameObject mynode = Singleton<ResourcesPoolMgr>.me.InstantiateObjectFromPathName("Actor/", _carddata.ModelName[0], false);//加载模型
        // The new model is reset to the holder's origin with unit scale and put on layer 9.
        mynode.transform.parent = roleParent.transform;
        mynode.transform.localScale = Vector3.one;
        mynode.transform.localPosition = Vector3.zero;
        mynode.transform.ResetRotation();
        mynode.layer = 9;
        ParameterDef.SetChildLayer(mynode.transform, 9);

        mynode.AddComponent<GotoPlay>();
    }
}
