/*
 * Shows a notice panel whose body text comes from a download started each time it is shown. The
 * noticeShowing flag set on show and cleared in onHide decides whether a download result is
 * applied to the label.
 */
using UnityEngine;
using UI;
using System.Collections.Generic;

public class UiNotice : PanelBase
{
    UILabel gonggaoLabel;
    UILabel biaotiLabel;
    const PanelID id = PanelID.NoticePanel;
    bool noticeShowing;

    public UiNotice()
    { 
    
    }

    public override string GetResPath()
    {
		return "UiNoticeMain.prefab";
    }

    public override PanelID GetPanelID()
    {
        return PanelID.NoticePanel;
    }

    protected override void Initimp(List<GameObject> prefabs)
    {
		m_clostBtn = PanelTools.FindChild(Root, "SureBtn");
		gonggaoLabel = PanelTools.Find<UILabel>(Root, "ScrollViewBody/ScrollView/NeiRong");
		biaotiLabel = PanelTools.FindChild<UILabel>(Root, "BiaoTi");
		SetVisible(false);
    }

	protected override void OnCloseBtnClick (GameObject go)
	{
		SetVisible (false);
	}

    protected override void onShow()
	{ 
		// Runs only once Initimp has found the labels. It clears the old text and raises the panel
		// and its scroll parts to depths 5 to 7 before starting the download.
		if(isInit)
		{
			noticeShowing = true;
			gonggaoLabel.text = string.Empty;
			mDepthCount = 0;
			Common.GameUIManager.me.SetTopPanelDepth(Root, 5);
			Common.GameUIManager.me.SetTopPanelDepth(PanelTools.Find(Root, "ScrollViewBody/ScrollView"), 6);
			Common.GameUIManager.me.SetTopPanelDepth(PanelTools.Find(Root, "ScrollViewBody/ScrollBar"), 7);
			SingletonMonoBehaviour<DownloadManager>.me.DownNotifyload(DownloadManager.ResourceType.Texture, string.Empty,OnPostHandle);
		}
	}  


	void OnPostHandle(DownloadManager.ResourceType type, string name, WWW w)
	{

		// Results that arrive after the panel is hidden are dropped.
		if (!noticeShowing)
			return;
		Debug.Log ("OnPostHandle:" + w.text);
		gonggaoLabel.text = w.text;
	}

    protected override void onHide()
    {
        base.onHide();
		// Hiding makes a pending notice download's result be ignored; other downloads on the
		// shared download manager keep running.
		noticeShowing = false;
    }
}
