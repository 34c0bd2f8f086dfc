/*
 * Panel for PanelID.TwForgetPwd, built from UiCustomService.prefab. Initimp wires both ButtonClose
 * and Button to OnCloseHandle, which only hides the panel, and the panel starts hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;

public class UITwForgetPwd : UI.PanelBase
{
    private const UI.PanelID id = UI.PanelID.TwForgetPwd;

    public UITwForgetPwd()
    {

    }

    public override string GetResPath()
    {
        return "UiCustomService.prefab";
    }

    public override UI.PanelID GetPanelID()
    {
        return UI.PanelID.TwForgetPwd;
    }

    protected override void Initimp(List<GameObject> prefabs)
    {
        // Either button closes the panel; neither has another action.
        UIEventListener.Get(UI.PanelTools.FindChild(this.Root, "ButtonClose")).onClick = OnCloseHandle;
        UIEventListener.Get(UI.PanelTools.FindChild(this.Root, "Button")).onClick = OnCloseHandle;
        SetVisible(false);
    }

    void OnCloseHandle(GameObject go)
    {
        SetVisible(false);
    }

    protected override void onShow()
    {
        base.onShow();
    }
}
