/*
 * Base state for every loadable resource: its type and name, the load-result flags and a short
 * retry delay. update() reports the resource as finished once readyToUse() or the error flag is
 * true, and subclasses override the virtual handlers to fill in their own data. The delay is a
 * one-second timer: SetDelay starts it and UpdateDelayTime advances it, and GetDelay stays true
 * until the accumulated time reaches DELAY_TIME.
 */
using UnityEngine;

public class Resource : IResource
{
	public ResourceLoadType type;
	/// <summary>
	/// Only the base readyToUse reads this; subclasses override readyToUse to check their own
	/// field.
	/// </summary>
	protected byte[] _data;
	protected bool assetLoadError = false;
	public string name;
	protected bool m_bIsEncrypted = false;  //是否加密资源
    protected bool m_bIsPrior = false;      //是否分类下载优先资源
    //下载异常的延时器
    private const float DELAY_TIME = 1.0f;
    protected bool m_bDelay = false;         //是否正在延时
    protected float m_fDelayTime = 0.0f;
    public Resource()
	{
	}

	public bool error
	{
		get{ return assetLoadError;}
	}

	public virtual bool readyToUse()
	{
		return _data != null;
	}

	public virtual bool update()
	{
		// Finished means either usable or failed, so callers must check error to tell the two
		// apart.
		return readyToUse() || assetLoadError;
	}
	public virtual string URL
	{
		get{return ResourceLoadConfig.GetURL(type,name);}
	}
	//资源加载完成
	public virtual void loadCompletedHandler(WWW www)
	{
	}

	public virtual void loadErrorHandler()
	{
		_data = null;
		assetLoadError = true;
	}

    //获取包含前缀的文件全名
    public string GetFileNameContainPrefix()
    {
        return ResourceLoadConfig.GetFileNameContainPrefix(type, name);
    }

    //获取是否需要解密
    public virtual bool IsEncrypted()
    {
        return m_bIsEncrypted;
    }

    //获取解密是否完成
    public virtual bool IsDecryptedCompleted(byte[] aEncryptedData)
    {
        return true;
    }

    //重置资源逻辑  纹理和模型不相同
    public virtual void ResetResource()
    {
    }

    //分类下载资源是否优先
    public bool IsPrior()
    {
        return m_bIsPrior;
    }

    //设置等待
    public void SetDelay()
    {
        // Restarts the timer from zero even if a delay is already running.
        m_bDelay = true;
        m_fDelayTime = 0.0f;
    }

    //每帧进行调用，判断是否需要设置DELAY_TIME
    public bool GetDelay()
    {
        return m_bDelay;
    }

    //更新等待的时间
    public void UpdateDelayTime(float fDelta)
    {
        if (m_bDelay)
        {
            m_fDelayTime += fDelta;
            // Example: with frame deltas of 0.4, the third call brings the time to about 1.2 and
            // ends the delay.
            if (m_fDelayTime >= DELAY_TIME)
            {
                m_bDelay = false;
            }
        }
    }
}
