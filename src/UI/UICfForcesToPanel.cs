/*
 * Runs the CFForcesTo reward panel, a scrolling grid with one CFForcesToRewardItem row per
 * ConsumGift in cfForcesTo.Reward. The rows and gift list are built once, on the first show. Every
 * later show, and every reward reply registered through SetCallBack, calls UpdateList. UpdateList
 * re-sorts the gifts and rebinds them to rows by position, so row i always shows the i-th gift in
 * sort order. A CD tick subscribed in onShow keeps the activity countdown label current until the
 * activity ends or the panel hides.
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

    public class UICfForcesToPanel : PanelBase
    {
        /// <summary>
        /// Rows are created in the same loop as conData, so both lists have the same length.
        /// UpdateList relies on this when it indexes itemList by position in conData.
        /// </summary>
        private List<CFForcesToRewardItem> itemList = new List<CFForcesToRewardItem>();
        private List<ConsumGift> conData = new List<ConsumGift>();
        private const UI.PanelID id = UI.PanelID.CfForcesToPanel;
        /// <summary>
        /// The row template, taken from prefabs[1], so the loaded prefab list must hold at least
        /// two entries.
        /// </summary>
        private GameObject rewardItem;
        private UIGrid mGrid;
        private UiHeadTips tipscard;
        private UiItemTips tips;
        /// <summary>
        /// The scroll view is enabled only when there are more than three rows, and its depth is
        /// reset on each show.
        /// </summary>
        private GameObject mScrollView;
        private UILabel cdTime;

        public override PanelID GetPanelID()
        {
            return UI.PanelID.CfForcesToPanel;
        }

        public override string GetResPath()
        {
            return "UiZhanLiJiangLi.prefab";
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            PanelTools.Find<UILabel>(this.Root, "MiaoShu").text = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.CFForcesTo].mData.Desc;
            this.cdTime = PanelTools.Find<UILabel>(this.Root, "Time");
            this.m_clostBtn = PanelTools.Find(this.Root, "CloseButton");
            Debuger.Log(prefabs.Count + "~~~~" + prefabs[0]);
            this.rewardItem = prefabs[1];
            this.mGrid = PanelTools.Find<UIGrid>(this.Root, "ScrollViewBody/ScrollView/Grid");
            this.mScrollView = PanelTools.Find(this.Root, "ScrollViewBody/ScrollView");
            this.SetVisible(false);
        }

        private void OnItemPress(GameObject go, bool boolen)
        {
            // On press, a single card opens card tips. Any other item opens item tips with the
            // owned count, which is 0 if the bag lacks the id. On release, both tips close.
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

        protected override void onHide()
        {
            base.onHide();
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

        protected override void onShow()
        {
            base.onShow();
            // Removing first leaves exactly one subscription however many times the panel is
            // shown.
            Game.Ins.UpdateCDTimeDo -= new Game.UpdateCD(this.UpdateActivityTime);
            Game.Ins.UpdateCDTimeDo += new Game.UpdateCD(this.UpdateActivityTime);
            Game.Ins.InvokeRepet();
            Singleton<GameUIManager>.me.SetUIPanelDepth(this.mScrollView);
            // An empty itemList means the rows were never built. After that, each show only
            // re-sorts and rebinds the existing rows.
            if (this.itemList.Count == 0)
            {
                this.CreatList();
            }
            else
            {
                this.UpdateList();
            }
        }

        public void ClosePanel()
        {
            // Calls Game.Ins.RestPanel, hides the panel and closes the action panel. A row's click
            // in state 3 uses this path.
            Game.Ins.RestPanel();
            this.SetVisible(false);
            PanelManage.me.GetPanel<UiActionPanel>(UI.PanelID.ActionPanel).Close();
        }

        private void CreatList()
        {
            // Creates one grid child and one row per dictionary entry, in dictionary order. The
            // order is fixed afterwards by the sort in UpdateList.
            foreach (KeyValuePair<int, ConsumGift> pair in DataMgr.DataManager.getNewActivityData().cfForcesTo.Reward)
            {
                GameObject go = PanelTools.AddChild(this.mGrid.gameObject, this.rewardItem);
                CFForcesToRewardItem item = new CFForcesToRewardItem();
                this.itemList.Add(item);
                item.Init(go, new UIEventListener.BoolDelegate(this.OnItemPress));
                this.conData.Add(pair.Value);
            }
            this.UpdateList();
            // The scroll position reset and grid reposition run after UpdateList so the layout
            // uses the filled rows.
            this.mScrollView.GetComponent<UIScrollView>().ResetPosition();
            this.mGrid.Reposition();
        }

        public void SetCallBack()
        {
            // Rows call this before sending their reward request, so UpdateList is registered to
            // re-sort and refresh after the reply.
            DataMgr.DataManager.getNewActivityData().SetCallBack(new Action(this.UpdateList));
        }

        private void UpdateActivityTime()
        {
            long actTime = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.CFForcesTo].endTime - Singleton<Client.Data.ServerTime>.me.serverTime;
            // The text is written even when no time remains. The handler then removes itself so
            // the label stops changing.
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
            // Sorting moves gifts rather than rows, so after a state change a gift can appear in a
            // different row than before.
            this.conData.Sort(new Comparison<ConsumGift>(Utils.CompareByCFForcesTo));
            for (int i = 0; i < this.conData.Count; i++)
            {
                this.itemList[i].UpdateRewardData(this.conData[i]);
            }
            // With three or fewer gifts the list does not scroll.
            this.mScrollView.GetComponent<UIScrollView>().enabled = (this.conData.Count <= 3) ? false : true;
            // Recomputes this activity's red dot on the action panel after every refresh.
            PanelManage.me.GetPanel<UiActionPanel>(UI.PanelID.ActionPanel).UpdateSingleRedPoint(ActivityType.CFForcesTo);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            // Besides the base close handling, this also closes the action panel.
            base.OnCloseBtnClick(go);
            PanelManage.me.GetPanel<UiActionPanel>(UI.PanelID.ActionPanel).Close();
        }
    }
}
