/*
 * Fetches the "version" text resource once and feeds it into version tracking. StartUp subscribes
 * before making the request. The callback parses the loaded text as the current version list first
 * and only then loads the local version file, so both maps are filled before anything compares
 * them. Afterwards it unsubscribes and marks the controller done.
 */
using UnityEngine;

/// <summary>
/// 资源下载版本控制
/// </summary>
public class VersionResourceCtrl
{
    private const string VERSION_FILE = "version";

    private bool m_bIsStart;
    private bool m_bIsEnd;

	public VersionResourceCtrl()
	{
        m_bIsStart = false;
        m_bIsEnd = false;
	}

    public void StartUp()
    {
        if (!m_bIsStart)
        {
            m_bIsStart = true;
            Singleton<ResourceDownManager>.me.addEvent(onDateLoaded);
            Singleton<ResourceDownManager>.me.getResource(ResourceLoadType.Text, VERSION_FILE);
        }
    }

    public bool IsEnd()
    {
        return m_bIsEnd;
    }

    public void onDateLoaded(ResourceLoadType eType, string strName)
    {
        // Only the type is checked, not the name, so the first Text resource reported to this
        // callback is taken as the version list.
        if (eType == ResourceLoadType.Text)
        {
            Debug.Log("onDateLoaded:type(" + eType + "),strName(" + strName + ")");

            TextResource textResource = Singleton<ResourceDownManager>.me.getResource(ResourceLoadType.Text, strName) as TextResource;
            ResourceLoadConfig.ProcessCurVerInfo(textResource.Text);
            ResourceLoadConfig.LoadVerFile();
            Singleton<ResourceDownManager>.me.removeEvent(onDateLoaded);
            m_bIsEnd = true;
        }
    }
}
