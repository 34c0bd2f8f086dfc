/*
 * Lists the power rewards. CreatList builds one ZLRewardItem for each EventFpData table row of
 * Type 2, stacks the items 115 units apart and keeps the rows in mdataList at matching indices.
 * UpdateUi resets the scroll view, refreshes the rows and shows the player's HistoryFp in a
 * localized format. CreatList must run before UpdateList, and calling it again appends a second
 * set.
 */
using System.Collections.Generic;
using UnityEngine;
using UI;
using Client;
using Client.Data;
using Common;
using DataMgr;

public class UiZhanLiReward : UiCommon
{

    public GameObject fpRewardItem;
    public UIScrollView mScrollView;
    public GameObject mGrid;
    public UILabel mFp;

    private List<ZLRewardItem> mItem = new List<ZLRewardItem>();
    private UI.UiItemTips tips;
    private UI.UiHeadTips tipscard;

    private List<EventFpData> mdataList = new List<EventFpData>();

    public override void UpdateUi()
    {
        GameUIManager.me.SetUIPanelDepth(mScrollView.gameObject);
        mScrollView.ResetPosition();
        UpdateList();
        mFp.text = string.Format(StringManager.me.GetById(StringIndex.Name878), UserData.me.player.HistoryFp);
    }

    public void UpdateList()
    {
        // Nothing refreshes while the object is inactive, and that includes the red point below.
        if (!this.gameObject.activeSelf)
            return;
        // After sorting, item i shows the i-th row in CompareByZhanLi order rather than in
        // creation order, and both lists have the same count because CreatList adds to them
        // together.
        mdataList.Sort(Utils.CompareByZhanLi);
        for (int i = 0; i < mItem.Count; i++)
        {
            mItem[i].UpdateRewardData(mdataList[i]);
        }
        PanelManage.me.GetPanel<ZhanLiBiPinPanel>(PanelID.ZhanLiBiPin).UpdateRedPoint();
    }

    public void CallBackDo()
    {
        DataManager.getNewActivityData().SetCallBack(() =>
        {
            UpdateList();
        });
    }

    public void CreatList()
    {
        List<EventFpData> datas = Singleton<Table<EventFpData>>.me.GetAllDataList();
        int count = 0;
        for (int i = 0; i < datas.Count; i++)
        {
            if (datas[i].Type == 2)
            {
                GameObject Item = PanelTools.AddChild(mGrid.gameObject, fpRewardItem);
                // The third row (count 2) sits at y = -230.
                Item.transform.localPosition = new Vector3(0, -115 * count);
                ZLRewardItem tm = new ZLRewardItem();
                tm.Init(Item, OnItemPress);
                mItem.Add(tm);

                mdataList.Add(datas[i]);
                count++;
            }
        }
    }

    public override void Hide()
    {
        base.Hide();
        if (tips != null)
            tips.Hide();
        if (tipscard != null)
            tipscard.Hide();
    }

    void OnItemPress(GameObject go, bool boolen)
    {
        Client.Data.Item item = go.GetComponent<BagItem>().ItemData;
        tips = PanelManage.me.GetPanel<UI.UiItemTips>(PanelID.ItemTips);
        tipscard = PanelManage.me.GetPanel<UI.UiHeadTips>(PanelID.HeadTips);
        if (boolen)
        {
            if (item.IsCard && item.count == 1)
            {
                CardTableData temCarddata = Singleton<Table<CardTableData>>.me.GetById(item.item.Id);
                tipscard.Display(temCarddata, temCarddata.Level, go, 120);
            }
            else
            {
                // Items that are not cards, and cards whose count is not one, show the item tip
                // with the player's owned count, or 0 when the bag lacks that id.
                int tag = UserData.me.player.Bag.Item.ContainsKey(item.item.Id) ? UserData.me.player.Bag.Item[item.item.Id] : 0;
                tips.Display(tag, item.item, go, 0, 40, false);
            }
        }
        else
        {
            tips.Hide();
            tipscard.Hide();
        }
    }
}
