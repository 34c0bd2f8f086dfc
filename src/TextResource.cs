using UnityEngine;

public class TextResource : Resource
{
	public string text;
	protected bool isDone = false;
    /// <summary>
    /// 资源的字节内容
    /// </summary>
    private byte[] m_aResContent;
	public override string URL
	{
		get
		{
            // Text files are always requested by a random-version URL.
            return ResourceLoadConfig.GetURLWithRandomVer(type, name);
		}
	}

	public override bool readyToUse()
	{
		// An empty download counts as not ready, just like one that never arrived.
		return text != null && text != string.Empty; 
	}

	public string Text
	{ 
		get { 
			if (readyToUse()) {
				return text;
			} else {
				return null; 
			}
		} 
	}

	public override void loadCompletedHandler(WWW www)
	{ 
		if (www != null)
		{
			text = www.text;
            m_aResContent = www.bytes;
		}
		else
		{
            text = null;
		}
	}
	
	public override void loadErrorHandler()
	{
		base.loadErrorHandler();
		text = null;
	}

    public byte[] TextContent
    {
        get
        {
            if (readyToUse())
            {
                return m_aResContent;
            }
            else
            {
                return null;
            }
        }
    }

    //重置资源
    public override void ResetResource()
    {
        // Unlike the bundle version, this does not mark the stored version stale; it only queues
        // the file again after the delay.
        Debug.LogWarning("loadCompletedHandler:Re_download(" + URL + ")");
        SetDelay();
        Singleton<ResourceLoadManager>.me.addResource(this);
    }
}
