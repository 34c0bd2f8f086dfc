/*
 * Shows the CFLoginTotal activity's reward list. Rows of type CFTotalLoginAcItem are built once
 * from cfLoginTop.Reward, with their gifts kept in conData at matching indices. Each refresh sorts
 * conData with Utils.CompareByCFLoginTitalData and pushes gift i into row i. Each refresh also
 * updates the action panel's red point for this activity. The title and description are set once
 * in Initimp, and a countdown to the activity end runs while the panel is visible.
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
    public class UiCfLoginTotal : PanelBase
    {
        private const PanelID id = PanelID.cfTotalLogin;
        private GameObject rewardItem;
        private UIGrid mGrid;
        private GameObject mScrollView;

        List<CFTotalLoginAcItem> itemList = new List<CFTotalLoginAcItem>();
        private UILabel cdTime;
        private List<ConsumGift> conData = new List<ConsumGift>();
        private UiItemTips tips;
        private UiHeadTips tipscard;

        public UiCfLoginTotal()
        {
          

        }

        public override string GetResPath()
        {
            return "UiDiamondCallReward.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // Title and description are written once at init, not on each show.
            PanelTools.Find<UILabel>(Root, "Bg /Label").text = Singleton<StringManager>.me.GetById(StringIndex.Name1390);
            PanelTools.Find<UILabel>(Root, "MiaoShu").text = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.CFLoginTotal].mData.Desc;
            cdTime = PanelTools.Find<UILabel>(Root, "Time");
            m_clostBtn = PanelTools.Find(Root, "CloseButton");
            Debuger.Log(prefabs.Count + "~~~~" + prefabs[0]);
            // prefabs[1] is the row prefab cloned once per reward entry.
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
            // One row per Reward entry; conData receives the gift at the same index as its row in
            // itemList.
            foreach (var item in DataMgr.DataManager.getNewActivityData().cfLoginTop.Reward)
            {
                var a = PanelTools.AddChild(mGrid.gameObject, rewardItem);
                CFTotalLoginAcItem re = new CFTotalLoginAcItem();
                itemList.Add(re);
                re.Init(a, OnItemPress);
                conData.Add(item.Value);
            }
            UpdateList();
            // After filling, the scroll view is reset and the grid repositioned so new children
            // are laid out from the top.
            mScrollView.GetComponent<UIScrollView>().ResetPosition();
            mGrid.Reposition();

        }

        void UpdateList()
        {
            // Sorting moves gifts between existing rows rather than reordering the row objects.
            conData.Sort(Utils.CompareByCFLoginTitalData);
            for (int i = 0; i < conData.Count; i++)
            {
                itemList[i].UpdateRewardData(conData[i]);
            }
            // The red point is refreshed after every list update, including updates run through
            // SetCallBack.
            PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).UpdateSingleRedPoint(Client.Data.ActivityType.CFLoginTotal);
        }

        public void SetCallBack()
        {
            // Makes UpdateList the activity data's callback, so the next handled reply refreshes
            // the rows and the red point.
            DataMgr.DataManager.getNewActivityData().SetCallBack(UpdateList);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
            PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).Close();
        }

        protected override void onHide()
        {
            base.onHide();
            // Stops the countdown and hides any tip this panel opened, since a release may never
            // arrive after hiding.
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
                // Only a single card gets the card tip; anything else gets the item tip with the
                // owned count, zero when the bag has no entry.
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

        /// <summary>
        /// Resets panels, hides this one and closes the action panel in that order.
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
            // Remaining time is the end time minus server time; at zero or below the label is
            // written once more and the handler unsubscribes itself.
            long ec = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.CFLoginTotal].endTime - Singleton<ServerTime>.me.serverTime;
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
    }
}
