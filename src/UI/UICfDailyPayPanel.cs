/*
 * Runs the CfDailyPay panel, which holds two fixed CFDailyPayItem rows fed from keys 1 and 2 of
 * cfDailyRecharge.Reward. On show, the panel subscribes UpdateActivityTime to the game's CD tick,
 * builds the rows and requests event/cfgdailyrechargerefresh. The reply refreshes both rows and
 * the action panel's red dot through UpdateUi. The tick keeps the activity countdown current, plus
 * a second countdown on the first row that appears only while that row's IsChongZhi is true.
 * Hiding the panel unsubscribes the tick and closes any open tips.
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

    public class UiCfDailyPayPanel : PanelBase
    {
        private const UI.PanelID id = UI.PanelID.CfDailyPayPanel;
        /// <summary>
        /// Label for the whole activity's remaining time.
        /// </summary>
        private UILabel cdTime;
        /// <summary>
        /// Countdown label inside Task1. It is hidden at init and shown on the first tick where
        /// IsChongZhi is true and time remains.
        /// </summary>
        private UILabel daoJiShi;
        private bool isFirst;
        private UiHeadTips tipscard;
        /// <summary>
        /// Both tip panels are fetched on the first item press and kept so that onHide can close
        /// them. They stay null until a press happens.
        /// </summary>
        private UiItemTips tips;
        private CFDailyPayItem oneDayPay = new CFDailyPayItem();
        private CFDailyPayItem fiveDayPay = new CFDailyPayItem();

        private void CreatItemREwardList()
        {
            this.oneDayPay.Init(PanelTools.Find(this.Root, "Task1"), new UIEventListener.BoolDelegate(this.OnItemPress));
            // The row under Task1 uses reward key 1, and the row under Task2 uses key 2. The
            // second argument passed to UpdateRewardData matches the key.
            this.oneDayPay.UpdateRewardData(DataMgr.DataManager.getNewActivityData().cfDailyRecharge.Reward[1], 1);
            this.fiveDayPay.Init(PanelTools.Find(this.Root, "Task2"), new UIEventListener.BoolDelegate(this.OnItemPress));
            this.fiveDayPay.UpdateRewardData(DataMgr.DataManager.getNewActivityData().cfDailyRecharge.Reward[2], 2);
        }

        public override PanelID GetPanelID()
        {
            return UI.PanelID.CfDailyPayPanel;
        }

        public override string GetResPath()
        {
            return string.Empty;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // The description and title come from the CfDailyPay entry of activityIds and are read
            // once at init.
            PanelTools.Find<UILabel>(this.Root, "MiaoShu").text = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.CfDailyPay].mData.Desc;
            PanelTools.Find<UILabel>(this.Root, "Bg /Label").text = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.CfDailyPay].mData.Name;
            this.m_clostBtn = PanelTools.Find(this.Root, "CloseButton");
            this.cdTime = PanelTools.Find<UILabel>(this.Root, "Time");
            this.daoJiShi = PanelTools.Find<UILabel>(PanelTools.Find(this.Root, "Task1"), "DaoJiShi");
            this.SetVisible(false);
            this.daoJiShi.gameObject.SetActive(false);
        }

        /// <summary>
        /// A press (boolen true) opens tips and a release closes them. A reward that is a single
        /// card opens the card tips from the card table. Anything else opens item tips with the
        /// player's owned count, which is 0 when the bag has no entry for that id.
        /// </summary>
        private void OnItemPress(GameObject go, bool boolen)
        {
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
            // Unsubscribes the tick so the countdown stops updating while the panel is hidden.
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
            // Removing before adding keeps exactly one subscription even when onShow runs
            // repeatedly, because removing a handler that is not subscribed does nothing.
            Game.Ins.UpdateCDTimeDo -= new Game.UpdateCD(this.UpdateActivityTime);
            Game.Ins.UpdateCDTimeDo += new Game.UpdateCD(this.UpdateActivityTime);
            Game.Ins.InvokeRepet();
            if (!this.isFirst)
            {
                this.CreatItemREwardList();
            }
            // Sends the request with no parameters. The reply is handled by the List<MsgData>
            // overload of UpdateUi.
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("event/cfgdailyrechargerefresh", new MsgCallBackHandler(this.UpdateUi), false, new UrlParam[0]);
        }

        public void ClosePanel()
        {
            // Calls Game.Ins.RestPanel, hides this panel and closes the action panel behind it.
            Game.Ins.RestPanel();
            this.SetVisible(false);
            PanelManage.me.GetPanel<UiActionPanel>(UI.PanelID.ActionPanel).Close();
        }

        public void SetCallBack()
        {
            // Registers the parameterless UpdateUi with the activity data so a later reward reply
            // can refresh both rows.
            DataMgr.DataManager.getNewActivityData().SetCallBack(new Action(this.UpdateUi));
        }

        private void UpdateActivityTime()
        {
            long actTime = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.CfDailyPay].endTime - Singleton<Client.Data.ServerTime>.me.serverTime;
            // The remaining time is formatted whether or not it is positive. Once it reaches zero
            // or below, the text is written one last time and the tick unsubscribes itself.
            if (actTime > 0L)
            {
                this.cdTime.text = Utils.GetTimeActivity(actTime);
            }
            else
            {
                this.cdTime.text = Utils.GetTimeActivity(actTime);
                Game.Ins.UpdateCDTimeDo -= new Game.UpdateCD(this.UpdateActivityTime);
            }
            // The second countdown is blank unless the first row reports IsChongZhi.
            if (!this.oneDayPay.IsChongZhi)
            {
                this.daoJiShi.text = string.Empty;
            }
            else
            {
                long t = DataMgr.DataManager.getNewActivityData().GetActiviyEndTime(ActivityType.CfDailyPay) - Singleton<Client.Data.ServerTime>.me.serverTime;
                Debuger.Log(Singleton<UserData>.me.player.Event.CnfDailyRecharge.RetTime);
                if (t > 0L)
                {
                    if (!this.daoJiShi.gameObject.activeSelf)
                    {
                        this.daoJiShi.gameObject.SetActive(true);
                    }
                    // Only the remainder of t modulo 0x15180 is displayed. For example, a t of
                    // twice 0x15180 plus 90 shows 90.
                    long time_now = t % 0x15180L;
                    this.daoJiShi.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name879), Utils.GetTimeDiffFormatString(time_now));
                }
                else
                {
                    // Once the end time has passed, the label keeps showing a zero duration
                    // instead of being hidden.
                    this.daoJiShi.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name879), Utils.GetTimeDiffFormatString(0L));
                }
            }
        }

        /// <summary>
        /// One overload matches the network callback signature and the other matches the Action
        /// passed in SetCallBack. Both refresh the two rows and the red dot.
        /// </summary>
        private void UpdateUi(List<MsgData> data)
        {
            this.oneDayPay.UpdateState();
            this.fiveDayPay.UpdateState();
            PanelManage.me.GetPanel<UiActionPanel>(UI.PanelID.ActionPanel).UpdateSingleRedPoint(ActivityType.CfDailyPay);
        }

        private void UpdateUi()
        {
            this.oneDayPay.UpdateState();
            this.fiveDayPay.UpdateState();
            PanelManage.me.GetPanel<UiActionPanel>(UI.PanelID.ActionPanel).UpdateSingleRedPoint(ActivityType.CfDailyPay);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            // Besides the base close handling, this also closes the action panel.
            base.OnCloseBtnClick(go);
            PanelManage.me.GetPanel<UiActionPanel>(UI.PanelID.ActionPanel).Close();
        }
    }
}
