/*
 * Shows the rows of the recharge-total reward round for the current event and a countdown to the
 * activity's end. Initimp reads the title and description, keeps the row template and hides the
 * panel; onShow finds the player's event, takes its reward round, rebuilds the rows, subscribes
 * the countdown to the game's timer and fills the rows. itemList and listData are built in step,
 * and UpdateList sorts listData and hands entry i to row i. onHide removes the countdown
 * subscription and hides any open tip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Client;
using Client.Data;
using Common;
using System;
using LitJson;
using Net;
using DataMgr;
using SLG;

namespace UI
{
    public class UIDiamondRewardTotal : PanelBase
    {
        public override PanelID GetPanelID() { return id; }
        private const PanelID id = PanelID.DiamondRechargeTotal;
        GameObject rewardItem;
        UIGrid mGrid;
        GameObject mScrollView;
        private UILabel cdTime;
        int eventId;
        int rewardLunCount;
        private UiItemTips tips;
        private UiHeadTips tipscard;
        /// <summary>
        /// itemList, _ObjList and listData grow together in CreatList, one entry per row, and
        /// ClearGameobjects empties them together.
        /// </summary>
        private List<CallChargeDiamondRewardItem> itemList = new List<CallChargeDiamondRewardItem>();

        public List<RechargeRewardData> listData = new List<RechargeRewardData>();
        /// <summary>
        /// Table rows matching the current reward round, collected before being copied into
        /// listData.
        /// </summary>
        List<RechargeRewardData> rechageDataList = new List<RechargeRewardData>();
        List<GameObject> _ObjList = new List<GameObject>();
        public UIDiamondRewardTotal()
        {
        }

        public override string GetResPath()
        {
            return "UiDiamondCallReward.prefab";
        }


        protected override void Initimp(List<GameObject> prefabs)
        {
            // Title and description come from the RechargeTotal entry of the activity data,
            // indexed by the enum's integer value.
            PanelTools.Find<UILabel>(Root, "Bg /Label").text = DataManager.getNewActivityData().activityIds[(int)ActivityType.RechargeTotal].mData.Name;
            PanelTools.Find<UILabel>(Root, "MiaoShu").text = DataManager.getNewActivityData().activityIds[(int)ActivityType.RechargeTotal].mData.Desc;
            cdTime = PanelTools.Find<UILabel>(Root, "Time");
            m_clostBtn = PanelTools.Find(Root, "CloseButton");
            Debuger.Log(prefabs.Count + "~~~~" + prefabs[0]);
            // prefabs[1] is the row template and the log reads prefabs[0], so fewer than two
            // prefabs makes this throw.
            rewardItem = prefabs[1];
            mGrid = PanelTools.Find<UIGrid>(Root, "ScrollViewBody/ScrollView/Grid");
            mScrollView = PanelTools.Find(Root, "ScrollViewBody/ScrollView");
            SetVisible(false);
        }
        protected override void onShow()
        {
            base.onShow();
            // If the player has no RechargeTotal event, TryGetValue leaves eventId at 0 and that
            // id is looked up.
            Singleton<UserData>.me.player.Event.EventIds.TryGetValue((int)ActivityType.RechargeTotal, out eventId);
            EventData events = Singleton<Table<EventData>>.me.GetById(eventId);
            rewardLunCount = events.RewardParam;
            CreatList();
            // Removing before adding keeps a single subscription even when onShow runs twice
            // without a hide between.
            Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
            Game.Ins.UpdateCDTimeDo += UpdateActivityTime;
            Game.Ins.InvokeRepet();
            Singleton<GameUIManager>.me.SetUIPanelDepth(mScrollView);
            UpdateList();
        }
        void CreatList()
        {
            // Rows and data from an earlier show are destroyed and cleared first, so reopening
            // doesn't duplicate them.
            ClearGameobjects();
            ArrayList datas = Singleton<Table<RechargeRewardData>>.me.GetAllData();
            for (int i = 0; i < datas.Count; i++)
            {
                // Example: with rewardLunCount 2, only table rows whose RewardParam is 2 are kept,
                // in table order.
                if ((datas[i] as RechargeRewardData).RewardParam == rewardLunCount)
                {
                    rechageDataList.Add((datas[i] as RechargeRewardData));
                }
            }
            for (int i = 0; i < rechageDataList.Count; i++)
            {
                GameObject ob = PanelTools.AddChild(mGrid.gameObject, rewardItem);
               
                _ObjList.Add(ob);
                CallChargeDiamondRewardItem call = new CallChargeDiamondRewardItem();
                call.Init(ob, OnItemPress);
                listData.Add(rechageDataList[i]);
                itemList.Add(call);
            }
            // Scroll position and grid layout are reset after all rows are added so the new
            // children are placed.
            mScrollView.GetComponent<UIScrollView>().ResetPosition();
            mGrid.Reposition();
        }

        public void SetCallBack()
        {
            DataManager.getNewActivityData().SetCallBack(UpdateList);
        }

        public void ClearGameobjects()
        {
            for (int i = 0; i < _ObjList.Count; i++)
            {
                // DestroyImmediate removes the rows at once, so the grid no longer holds them when
                // CreatList adds new ones in the same call.
                UnityEngine.GameObject.DestroyImmediate(_ObjList[i]);
            }
            itemList.Clear();
            _ObjList.Clear();
            listData.Clear();
            rechageDataList.Clear();
        }
        private void UpdateList()
        {
            // Only listData is reordered; row i shows the i-th sorted entry, which needs itemList
            // and listData to have the same count.
            listData.Sort(Utils.CompareByRechargeDiam);
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].UpdateRewardData(listData[i]);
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
            // The countdown stops updating while the panel is hidden; onShow subscribes it again.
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
        void OnItemPress(GameObject go, bool boolen)
        {
            // The pressed object must carry a BagItem; its item decides which tip is shown.
            Client.Data.Item item = go.GetComponent<BagItem>().ItemData;
            tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
            tipscard = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
            if (boolen)
            {
                // A card with count exactly 1 gets the card tip at its table level; anything else
                // gets the item tip with the player's bag count, 0 when the bag lacks the id.
                if (item.IsCard && item.count == 1)
                {
                    CardTableData cardData = Singleton<Table<CardTableData>>.me.GetById(item.item.Id);
                    tipscard.Display(cardData, cardData.Level, go, 120);

                }
                else
                {
                    int countNum = Singleton<UserData>.me.player.Bag.Item.ContainsKey(item.item.Id) ? Singleton<UserData>.me.player.Bag.Item[item.item.Id] : 0;
                    tips.Display(countNum, item.item, go);
                }

            }
            else
            {
                // Release hides both tips, whichever was shown.
                tips.Hide();
                tipscard.Hide();
            }

        }
        void UpdateActivityTime()
        {
            // Remaining seconds = EndTime[0] × 3600 + OpenTime − server time; e.g. 72, 1000 and
            // 200000 give 259200 + 1000 − 200000 = 60200.
            long timeCt = DataManager.getNewActivityData().activityIds[(int)ActivityType.RechargeTotal].mData.EndTime[0] * 60 * 60 + Singleton<UserData>.me.player.OpenTime - Singleton<ServerTime>.me.serverTime;
            if (timeCt > 0)
            {
                cdTime.text = Utils.GetTimeActivity(timeCt);
            }
            else
            {
                cdTime.text = Utils.GetTimeActivity(timeCt);
                // At zero or below the label is written a last time and the handler unsubscribes
                // itself, so the countdown stops until the next onShow.
                Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
            }
        }
    }
}
