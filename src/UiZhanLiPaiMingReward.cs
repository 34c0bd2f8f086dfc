/*
 * Builds the rank reward list once from every EventFpData row of Type 1, and on each update
 * re-marks the row that holds the player's position. Pressing a reward slot shows a card tip for a
 * single card, or an item tip with the owned count. Releasing hides both tips, and Hide also
 * closes any tip left open.
 */
using Client.Data;
using DataMgr;
using UI;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UiZhanLiPaiMingReward : UiCommon
{
    public GameObject paiMingRewardItem;

    public UIScrollView mScrollView;
    public GameObject mGrid;

    List<PMRewardItem> mItem = new List<PMRewardItem>();

    private UiItemTips tips;
    private UiHeadTips tipscard;

    public UiZhanLiPaiMingReward()
        : base()
    {

    }

    public override void UpdateUi()
    {
        Common.GameUIManager.me.SetUIPanelDepth(mScrollView.gameObject);
        mScrollView.ResetPosition();

        for (int i = 0; i < mItem.Count; i++)
        {
            mItem[i].UpdateTab();
        }
    }

    public void CreatList()
    {
        List<EventFpData> fpData = Table<EventFpData>.me.GetAllDataList();

        // The rows are sorted with Utils.CompareByZhanLi1 before filtering, so the list order
        // follows that comparer.
        fpData.Sort(Utils.CompareByZhanLi1);

        int j = 0;
        for (int i = 0; i < fpData.Count; i++)
        {
            if (fpData[i].Type == 1)
            {
                GameObject go = PanelTools.AddChild(mGrid.gameObject, paiMingRewardItem);
                // j counts only the kept rows, so they stack 115 units apart with no gaps. For
                // example, the third Type 1 row sits at y = -230.
                go.transform.localPosition = new Vector3(0, -115 * j, 0);

                var script = new PMRewardItem();

                script.Init(go, OnItemPress);

                script.UpdateRewardData(fpData[i]);
                mItem.Add(script);

                j++;
            }
        }
    }

    public override void Hide()
    {
        base.Hide();

        if (tips != null)
        {
            tips.Hide();
        }
        if (tipscard != null)
        {
            tipscard.Hide();
        }
    }

    void OnItemPress(GameObject go, bool boolen)
    {
        Item data = go.GetComponent<BagItem>().ItemData;

        // Both tip panels are fetched on every press so that Hide and the release branch can close
        // them later.
        tips = UI.PanelManage.me.GetPanel<UI.UiItemTips>(UI.PanelID.ItemTips);
        tipscard = UI.PanelManage.me.GetPanel<UI.UiHeadTips>(UI.PanelID.HeadTips);

        if (boolen)
        {
            // Only a single card uses the card tip. A stack of cards or any other item uses the
            // item tip.
            if (data.IsCard && data.count == 1)
            {
                CardTableData cd = Table<CardTableData>.me.GetById(data.item.Id);
                tipscard.Display(cd, cd.Level, go, 120);
            }
            else
            {
                // A missing bag entry counts as 0 owned.
                int value = UserData.me.player.Bag.Item.ContainsKey(data.item.Id) ? UserData.me.player.Bag.Item[data.item.Id] : 0;
                
                tips.Display(value, data.item,go,0,40,false);
            }
        }
        else
        {
            tips.Hide();
            tipscard.Hide();
        }
    }
}
