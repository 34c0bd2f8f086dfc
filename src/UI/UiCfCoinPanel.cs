/*
 * Runs the CfCoinUse reward panel, a grid with one CfCoinRewardItem row for each ConsumGift in
 * cfCoinUse.Reward. The first show builds rows and gifts together, and every later show or
 * registered reward reply calls UpdateList. UpdateList sorts the gifts with CompareByCFUseCoin and
 * rebinds them to rows by index. The activity's name and description are read at init. A CD tick
 * keeps the remaining-time label current while the panel is shown.
 */
namespace UI
{
    using Client.Data;
    using Common;
    using DataMgr;
    using Net;
    using Net.Data;
    using Item = Client.Data.Item;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class UiCfCoinPanel : PanelBase
    {
        /// <summary>
        /// Kept the same length as conData because both are filled in one loop, so UpdateList can
        /// pair them by index.
        /// </summary>
        private List<CfCoinRewardItem> itemList = new List<CfCoinRewardItem>();
        private List<ConsumGift> conData = new List<ConsumGift>();
        private const UI.PanelID id = UI.PanelID.CfCoinRewardPanel;
        /// <summary>
        /// The row template is prefabs[1], so the prefab list needs at least two entries.
        /// </summary>
        private GameObject rewardItem;
        private UIGrid mGrid;
        /// <summary>
        /// Both tip panels are assigned on the first slot press and reused by onHide to close open
        /// tips. They are null before any press.
        /// </summary>
        private UiHeadTips tipscard;
        private UiItemTips tips;
        private GameObject mScrollView;
        private UILabel cdTime;

        public override PanelID GetPanelID()
        {
            return UI.PanelID.CfCoinRewardPanel;
        }

        public override string GetResPath()
        {
            return "UiDiamondCallReward.prefab";
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // The title and description come from the CfCoinUse entry of activityIds.
            PanelTools.Find<UILabel>(this.Root, "Bg /Label").text = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.CfCoinUse].mData.Name;
            PanelTools.Find<UILabel>(this.Root, "MiaoShu").text = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.CfCoinUse].mData.Desc;
            this.cdTime = PanelTools.Find<UILabel>(this.Root, "Time");
            this.m_clostBtn = PanelTools.Find(this.Root, "CloseButton");
            this.rewardItem = prefabs[1];
            this.mGrid = PanelTools.Find<UIGrid>(this.Root, "ScrollViewBody/ScrollView/Grid");
            this.mScrollView = PanelTools.Find(this.Root, "ScrollViewBody/ScrollView");
            this.SetVisible(false);
        }

        protected override void onHide()
        {
            base.onHide();
            // Stops the countdown tick while the panel is hidden.
            Game.Ins.UpdateCDTimeDo -= new Game.UpdateCD(this.UpdateActivityTime);
            if (this.tips != null)
            {
                this.tips.Hide();
            }
            if (this.tipscard != null)
            {
                this.tipscard.Hide();
            }
        }

        private void OnItemPress(GameObject go, bool boolen)
        {
            // A single card shows card tips. Other rewards show item tips with the owned count, or
            // 0 when the bag has no entry for the id. Releasing the slot hides both.
            Item itemData = go.GetComponent<BagItem>().ItemData;
            this.tips = PanelManage.me.GetPanel<UiItemTips>(UI.PanelID.ItemTips);
            this.tipscard = PanelManage.me.GetPanel<UiHeadTips>(UI.PanelID.HeadTips);
            if (boolen)
            {
                if (itemData.IsCard && (itemData.count == 1))
                {
                    CardTableData data = Singleton<Table<CardTableData>>.me.GetById(itemData.item.Id);
                    this.tipscard.Display(data, data.Level, go, 0x78);
                }
                else
                {
                    int count = !Singleton<UserData>.me.player.Bag.Item.ContainsKey(itemData.item.Id) ? 0 : Singleton<UserData>.me.player.Bag.Item[itemData.item.Id];
                    this.tips.Display(count, itemData.item, go, 0, 0x28, false);
                }
            }
            else
            {
                this.tips.Hide();
                this.tipscard.Hide();
            }
        }

        protected override void onShow()
        {
            base.onShow();
            // Remove-then-add guarantees a single subscription across repeated shows.
            Game.Ins.UpdateCDTimeDo -= new Game.UpdateCD(this.UpdateActivityTime);
            Game.Ins.UpdateCDTimeDo += new Game.UpdateCD(this.UpdateActivityTime);
            Game.Ins.InvokeRepet();
            Singleton<GameUIManager>.me.SetUIPanelDepth(this.mScrollView);
            // The rows are built only once. On later shows the existing rows are re-sorted and
            // refreshed.
            if (this.itemList.Count == 0)
            {
                this.CreateList();
            }
            else
            {
                this.UpdateList();
            }
        }

        public void ClosePanel()
        {
            Game.Ins.RestPanel();
            this.SetVisible(false);
            PanelManage.me.GetPanel<UiActionPanel>(UI.PanelID.ActionPanel).Close();
        }

        private void CreateList()
        {
            // Rows are created in dictionary order. UpdateList then reorders the gifts and rebinds
            // them to rows.
            foreach (KeyValuePair<int, ConsumGift> pair in DataMgr.DataManager.getNewActivityData().cfCoinUse.Reward)
            {
                GameObject go = PanelTools.AddChild(this.mGrid.gameObject, this.rewardItem);
                CfCoinRewardItem item = new CfCoinRewardItem();
                this.itemList.Add(item);
                item.Init(go, new UIEventListener.BoolDelegate(this.OnItemPress));
                this.conData.Add(pair.Value);
            }
            this.UpdateList();
            // The scroll position and grid layout are reset once, after the first fill.
            this.mScrollView.GetComponent<UIScrollView>().ResetPosition();
            this.mGrid.Reposition();
        }

        public void SetCallBack()
        {
            // Rows call this before posting event/cfgusecoin so that UpdateList is registered to
            // refresh the list after the reply.
            DataMgr.DataManager.getNewActivityData().SetCallBack(new Action(this.UpdateList));
        }

        private void UpdateActivityTime()
        {
            long actTime = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.CfCoinUse].endTime - Singleton<Client.Data.ServerTime>.me.serverTime;
            // The countdown text is always written. After the end time it is written once more and
            // the tick unsubscribes itself.
            if (actTime > 0L)
            {
                this.cdTime.text = Utils.GetTimeActivity(actTime);
            }
            else
            {
                this.cdTime.text = Utils.GetTimeActivity(actTime);
                Game.Ins.UpdateCDTimeDo -= new Game.UpdateCD(this.UpdateActivityTime);
            }
        }

        private void UpdateList()
        {
            // The gifts, not the rows, are reordered, so a gift whose state changes may move to
            // another row. Unlike the CfForcesTo panel, this panel never toggles the scroll view.
            this.conData.Sort(new Comparison<ConsumGift>(Utils.CompareByCFUseCoin));
            for (int i = 0; i < this.conData.Count; i++)
            {
                this.itemList[i].UpdateRewardData(this.conData[i]);
            }
            // Refreshes this activity's red dot on the action panel after the rows update.
            PanelManage.me.GetPanel<UiActionPanel>(UI.PanelID.ActionPanel).UpdateSingleRedPoint(ActivityType.CfCoinUse);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            // Besides the base close handling, this also closes the action panel.
            base.OnCloseBtnClick(go);
            PanelManage.me.GetPanel<UiActionPanel>(UI.PanelID.ActionPanel).Close();
        }
    }
}
