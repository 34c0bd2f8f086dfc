/*
 * Rules panel for PanelID.TwGameAgree, built from UiManagementRules.prefab and closed through
 * ButtonBack. Each time it is shown, it asks DownloadManager for a texture-type resource with an
 * empty name. OnPostHandle receives the WWW result and logs its text.
 */
using System.Collections.Generic;
using Common;
using UnityEngine;
using Net;

/// <summary>
/// 遊戲規則
/// /UiManagementRules
/// </summary>
public class UiTwGameAgree : UI.PanelBase
{
    private const UI.PanelID id = UI.PanelID.TwGameAgree;
    private UILabel LogLbl;
    public UiTwGameAgree()
    {

    }

    public override string GetResPath()
    {
        return "UiManagementRules.prefab";
    }

    public override UI.PanelID GetPanelID()
    {
        return UI.PanelID.TwGameAgree;
    }

    protected override void Initimp(List<GameObject> prefabs)
    {
        LogLbl = UI.PanelTools.Find<UILabel>(this.Root, "ScrollViewBody/ScrollView/Log");
        UIEventListener.Get(UI.PanelTools.FindChild(this.Root, "ButtonBack")).onClick = OnCloseHandle;
        SetVisible(false);
    }

    void OnCloseHandle(GameObject go)
    {
        SetVisible(false);
    }

    protected override void onShow()
    {
        base.onShow();
        // Because this sits in onShow, a new request is made on every opening, not once at init.
        SingletonMonoBehaviour<DownloadManager>.me.DownTWNotifyload(DownloadManager.ResourceType.Texture, string.Empty, OnPostHandle);
    }

    void OnPostHandle(DownloadManager.ResourceType type, string name, WWW w)
    {
        Debuger.Log(w.text);
        string s = w.text;
        LogLbl.text = "aaa test aaa";
    }
}
