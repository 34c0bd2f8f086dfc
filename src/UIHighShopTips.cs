/*
 * Tip panel loaded from UiHighShop.prefab with a close button and a go-to button. Close only hides
 * this panel. Go-to hides it, calls PanelManage.HideAll, and then opens the high shop through the
 * shop data manager.
 */
using System.Collections.Generic;
using UnityEngine;
using UI;
using Client;
using Client.Data;
using DataMgr;
using Common;



using Net;

public class UIHighShopTips : UI.PanelBase
{
    private GameObject closeBtn;
    private GameObject goToBtn;
    public int count;

    private UI.PanelID id = UI.PanelID.UIHighShopTip;

    public override string GetResPath()
    {
        return "UiHighShop.prefab";
    }

    public override PanelID GetPanelID()
    {
        return id;
    }
    protected override void Initimp(List<GameObject> prefabs)
    {
        goToBtn = PanelTools.Find(Root,"Button");
        closeBtn = PanelTools.Find(Root, "ButtonClose");
        UIEventListener.Get(closeBtn).onClick = OnBackHandle;
        UIEventListener.Get(goToBtn).onClick = OnGoToHandle;
        SetVisible(false);
    }

    protected override void onShow()
    {
        base.onShow();
    }

    private void OnGoToHandle(GameObject go)
    {
        // Both hides run before OpenShop, so HideAll is done before the shop opens rather than
        // after.
        SetVisible(false);
        PanelManage.me.HideAll();
        DataMgr.DataManager.getShopDataManager().OpenShop(NewShopType.GAOJISHOP);
    }

    private void OnBackHandle(GameObject go)
    {
        SetVisible(false);
    }
}
