/*
 * Holds a downloaded AssetBundle and builds it from a finished WWW download, either straight from
 * the download or through an in-memory decrypt-and-load step. For encrypted resources,
 * loadCompletedHandler depends on IsDecryptedCompleted having already been called with the raw
 * bytes, because it takes the bundle from the async request that call started. Any failure calls
 * ResetResource, which re-randomises the version entry, starts the retry delay and re-queues the
 * same object with the load manager. On success the raw bytes are kept for TextContent and can be
 * saved locally.
 */
using UnityEngine;

/// <summary>
/// AssetBundle资源
/// </summary>
public class AssemblyResource : Resource
{
    public AssetBundle bundle;
    protected bool isDone = false;
    //资源字节内容
    private byte[] m_aResContent;
    //是否已开始解密加载
    private bool m_bDecryptedReady = false;
    /// <summary>
    /// Pending async load of the decrypted bytes; IsDecryptedCompleted sets it and ResetResource
    /// clears it.
    /// </summary>
    private AssetBundleCreateRequest m_acrBundle;

    public AssemblyResource()
    {
    }

    public override string URL
    {
        get { return ResourceLoadConfig.GetURL(type, name); }
    }

    public override bool readyToUse()
    {
        return bundle != null;
    }

    public UnityEngine.Object mainData
    {
        get
        {
            if (readyToUse())
            {
                // The first name from GetAllAssetNames is taken as the main asset; a bundle with
                // no assets makes the index throw, and each read of mainData calls LoadAsset
                // again.
                string[] aAssetNames = bundle.GetAllAssetNames();
                return bundle.LoadAsset(aAssetNames[0]);
            }
            return null;
        }
    }

    public UnityEngine.Object createPrefab()
    {
        // mainData is evaluated twice here, so the asset is looked up twice; Unity's bool
        // conversion also treats a destroyed object as false.
        if (mainData)
        {
            return UnityEngine.Object.Instantiate(mainData);
        }
        return null;
    }

    //资源加载完成
    public override void loadCompletedHandler(WWW www)
    {
        if (www != null)
        {
            if (www.error != null)
            {
                Debug.LogError(www.error + "_url(" + www.url + ")");
                // A download error starts a retry instead of setting the error flag.
                ResetResource();
            }
            else
            {
                bool bIsSuccess = true;
                if (IsEncrypted())
                {
                    if (m_acrBundle != null && m_acrBundle.assetBundle != null)
                    {
                        bundle = m_acrBundle.assetBundle;
                        bundle.LoadAllAssets();
                    }
                    else
                    {
                        Debug.LogWarning("loadCompletedHandler:m_acrBundle.assetBundle == null!_" + www.url);
                        bIsSuccess = false;
                    }
                }
                else if (www.assetBundle != null)
                {
                    bundle = www.assetBundle;
                }
                else
                {
                    Debug.LogWarning("loadCompletedHandler:www.assetBundle == null!_" + www.url);
                    bIsSuccess = false;
                }

                if (bIsSuccess)
                {
                    // The raw downloaded bytes are stored, which for encrypted resources means the
                    // still-encrypted data; TextContent returns these and they are what gets saved
                    // locally.
                    m_aResContent = www.bytes;
                    ResourceClientEvent.DoDownloadCountDec(GetFileNameContainPrefix());
                    if (ResourceLoadConfig.IsDownloadToLocal())
                    {
                        ResourceLoadConfig.SaveDownloadToLocal(type, name, m_aResContent);
                    }
                }
                else
                {
                    ResetResource();
                }
            }
        }
        else
        {
            bundle = null;
            Debug.Log("loadCompletedHandler:www == null");
            ResetResource();
        }
    }

    public override void loadErrorHandler()
    {
        // The base call sets the error flag so Resource.update reports the resource as finished;
        // clearing bundle keeps readyToUse false.
        base.loadErrorHandler();
        bundle = null;
    }

    public byte[] TextContent
    {
        get
        {
            if (readyToUse())
            {
                return m_aResContent;
            }
            return null;
        }
    }

    //解密并异步创建AssetBundle，返回是否完成
    public override bool IsDecryptedCompleted(byte[] aEncryptedData)
    {
        // Decryption and LoadFromMemoryAsync run only on the first call; later calls just poll the
        // same request until ResetResource clears the flag.
        if (!m_bDecryptedReady)
        {
            byte[] aDecryptedData = Decryption(aEncryptedData);
            m_acrBundle = AssetBundle.LoadFromMemoryAsync(aDecryptedData);
            m_bDecryptedReady = true;
        }
        if (m_acrBundle == null)
        {
            Debug.LogWarning("IsDecryptedCompleted:m_acrBundle == null!");
            // Returning true lets loading go on; loadCompletedHandler then finds no bundle and
            // resets the resource.
            return true;
        }
        return m_acrBundle.isDone && m_acrBundle.progress >= 1.0f;
    }

    //去掉末尾两个字节，其余按位取反
    private byte[] Decryption(byte[] data)
    {
        // Input shorter than two bytes gives a negative array size and throws; for example, bytes
        // 0x00,0xFF,0x0F followed by two more become 0xFF,0x00,0xF0.
        byte[] aResult = new byte[data.Length - 2];
        for (int i = 0; i < data.Length - 2; ++i)
        {
            aResult[i] = (byte)~data[i];
        }
        return aResult;
    }

    //重置资源，重新下载
    public override void ResetResource()
    {
        // The version entry is re-randomised before the URL is logged and before the resource is
        // re-queued.
        ResourceLoadConfig.ResetResource(type, name);
        ResourceLoadConfig.SetResourceVersionRand(GetFileNameContainPrefix());
        Debug.LogWarning("loadCompletedHandler:Re_download(" + URL + ")");
        SetDelay();
        Singleton<ResourceLoadManager>.me.addResource(this);
        // Clearing these lets the next IsDecryptedCompleted call decrypt the new download from
        // scratch.
        m_bDecryptedReady = false;
        m_acrBundle = null;
    }
}
