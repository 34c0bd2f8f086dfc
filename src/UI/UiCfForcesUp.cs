/*
 * Shows the reward list for the CFForcesUp activity. On first show it clones one reward row per
 * entry of cfForcesUp.Reward and keeps the ConsumGift values in conData, in the same order as
 * itemList. Each refresh sorts conData with Utils.CompareByCFForcesUp and pushes gift i into row
 * i, so row objects are reused while their contents move between them. A row's claim button calls
 * SetCallBack so the reply refreshes the list, and slot presses come back to OnItemPress for tips.
 * A countdown to the activity end runs while the panel is shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UI;
using Net;
using Net.Data;
using Common;
using Client.Data;

namespace UI
{
    public class UiCfForcesUp : PanelBase
    {
        private GameObject rewardItem;
        private UIGrid mGrid;
        private GameObject mScrollView;

        List<CFForcesUpRewardItem> itemList = new List<CFForcesUpRewardItem>();
        private UILabel cdTime;
        public PanelID id = PanelID.CFForcesUpPanel;

        private List<ConsumGift> conData = new List<ConsumGift>();
        private UiItemTips tips;
        private UiHeadTips tipscard;

        public UiCfForcesUp()
        {
          

        }

        public override string GetResPath()
        {
            return "UiTiShengZhanLiJiangLi.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // The description is written once here, not on each show.
            PanelTools.Find<UILabel>(Root, "MiaoShu").text = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.CFForcesUp].mData.Desc;
            cdTime = PanelTools.Find<UILabel>(Root, "Time");
            m_clostBtn = PanelTools.Find(Root, "CloseButton");
            Debuger.Log(prefabs.Count + "~~~~" + prefabs[0]);
            // prefabs[1] is the row prefab; the grid receives one clone per reward entry.
            rewardItem = prefabs[1];
            mGrid = PanelTools.Find<UIGrid>(Root, "ScrollViewBody/ScrollView/Grid");
            mScrollView = PanelTools.Find(Root, "ScrollViewBody/ScrollView");
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
            Game.Ins.UpdateCDTimeDo += UpdateActivityTime;
            Game.Ins.InvokeRepet();
            Singleton<GameUIManager>.me.SetUIPanelDepth(mScrollView);
            // Rows are built only while itemList is empty; later shows re-sort and refresh the
            // existing rows.
            if (itemList.Count == 0)
            {
                CreatList();
            }
            else
            {
                UpdateList();
            }

        }

        void CreatList()
        {
            foreach (var item in DataMgr.DataManager.getNewActivityData().cfForcesUp.Reward)
            {
                var a = PanelTools.AddChild(mGrid.gameObject, rewardItem);
                CFForcesUpRewardItem re = new CFForcesUpRewardItem();
                itemList.Add(re);
                re.Init(a, OnItemPress);
                // conData and itemList are appended in step, so row i always has a gift at index
                // i.
                conData.Add(item.Value);
            }
            UpdateList();
            // After the rows are filled, the scroll view is reset and the grid repositioned so the
            // new children are laid out from the top.
            mScrollView.GetComponent<UIScrollView>().ResetPosition();
            mGrid.Reposition();

        }

        public void SetCallBack()
        {
            DataMgr.DataManager.getNewActivityData().SetCallBack(UpdateList);
        }

        void UpdateList()
        {
            // Sorting reorders the data, not the rows, so the row at index i always shows the gift
            // that sorts i-th.
            conData.Sort(Utils.CompareByCFForcesUp);
            for (int i = 0; i < conData.Count; i++)
            {
                itemList[i].UpdateRewardData(conData[i]);
            }
            // Scrolling is enabled only for more than three rows, e.g. three gifts leave it
            // disabled.
            mScrollView.GetComponent<UIScrollView>().enabled = conData.Count > 3 ? true : false;
        }


        /// <summary>
        /// Called by a row in state 3 before the main panel is opened; it resets panels, hides this
        /// one and closes the action panel.
        /// </summary>
        public void ClosePanel()
        {
            Game.Ins.RestPanel();
            SetVisible(false);
            PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).Close();

        }

        /// <summary>
        /// 更新活动倒计时
        /// </summary>
        void UpdateActivityTime()
        {
            long ec = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.CFForcesUp].endTime - Singleton<ServerTime>.me.serverTime;
            if (ec > 0)
            {
                cdTime.text = Utils.GetTimeActivity(ec);
            }
            else
            {
                cdTime.text = Utils.GetTimeActivity(ec);
                Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
            }

        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
            PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).Close();

        }

        protected override void onHide()
        {
            base.onHide();
            // Stops the countdown and hides any tip opened from this panel, since a release may
            // never arrive after hiding.
            Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
            if (tips != null)
            {
                tips.Hide();
            }
            if (tipscard != null)
            {
                tipscard.Hide();
            }
        }

        /// <summary>
        /// 弹tips
        /// </summary>
        /// <param name="go"></param>
        /// <param name="boolen"></param>
        void OnItemPress(GameObject go, bool boolen)
        {
            // boolen is true on press and false on release; both tip panels are fetched each time
            // and kept in fields so onHide can hide them.
            var tempItem = go.GetComponent<BagItem>().ItemData;
            tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
            tipscard = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
            if (boolen)
            {
                // Only a single card gets the card tip with the table's level; anything else gets
                // the item tip with the owned count, zero when absent.
                if (tempItem.IsCard && tempItem.count == 1)
                {

                    var huoBan = Singleton<Table<CardTableData>>.me.GetById(tempItem.item.Id);

                    tipscard.Display(huoBan, huoBan.Level, go, 120);
                }
                else
                {
                    var temp = Singleton<UserData>.me.player.Bag.Item.ContainsKey(tempItem.item.Id) ? Singleton<UserData>.me.player.Bag.Item[tempItem.item.Id] : 0;
                    tips.Display(temp, tempItem.item, go, 0, 40);
                }

            }
            else
            {
                tips.Hide();
                tipscard.Hide();
            }
        }
    }
}
