/*
 * Loads one table resource by name and signals when it is ready. StartUp takes effect only once
 * per instance: it subscribes onDateLoaded to the download manager before requesting the table.
 * The callback ignores other types and names; for the match it stores the TableResource,
 * unsubscribes and sets the flag that IsEnd reports. GetTableResource returns null until then, and
 * also if the fetched resource is not a TableResource.
 */
using UnityEngine;

/// <summary>
/// 表格资源加载控制
/// </summary>
public class TableResourceCtrl
{
    private bool m_bIsStart;
    private bool m_bIsEnd;

    private string m_strName;
    private TableResource m_resTable;

	public TableResourceCtrl()
	{
        m_bIsStart = false;
        m_bIsEnd = false;
        m_strName = string.Empty;
	}

    public void StartUp(string strName)
    {
        if (!m_bIsStart)
        {
            m_strName = strName;

            m_bIsStart = true;
            Singleton<ResourceDownManager>.me.addEvent(onDateLoaded);
            Singleton<ResourceDownManager>.me.getResource(ResourceLoadType.Table, m_strName);
        }
    }

    public bool IsEnd()
    {
        return m_bIsEnd;
    }

    public void onDateLoaded(ResourceLoadType eType, string strName)
    {
        if (eType == ResourceLoadType.Table && m_strName == strName)
        {
            m_resTable = Singleton<ResourceDownManager>.me.getResource(ResourceLoadType.Table, strName) as TableResource;
            Singleton<ResourceDownManager>.me.removeEvent(onDateLoaded);
            m_bIsEnd = true;
        }
    }

    public TableResource GetTableResource()
    {
        return m_resTable;
    }
}
