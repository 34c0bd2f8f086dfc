/*
 * Shows the recharge-rebate activity stored under key 104 in the new-activity data: a date range
 * from the player's open time to the event end, the event description, the player's VIP experience
 * and a countdown to the end. The countdown runs through UpdateActivityTime, which is subscribed
 * to Game.Ins.UpdateCDTimeDo on show and removed on hide or when time runs out. The recharge
 * button and the close button also close the action panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using Net;
using Net.Data;
using DataMgr;

namespace UI
{
    public class UiPayBackPanel : PanelBase
    {
        private UILabel dataTime;
        private UILabel cdTime;
        private UILabel decs;
        private UILabel dia;
        private const PanelID id = PanelID.PayBack;
        
        public override PanelID GetPanelID()
        {
            return id;
        }

        public override string GetResPath()
        {
            return "UiRechargeRebateReward.prefab";
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.FindChild(Root, "CloseButton");
            dataTime = PanelTools.Find<UILabel>(Root, "Date");
            cdTime = PanelTools.Find<UILabel>(Root, "Time");
            decs = PanelTools.Find<UILabel>(Root, "MiaoShu/MiaoShuWenZi");
            dia = PanelTools.Find<UILabel>(Root, "DangQianChongZhi/ChongZhiShu");
            SetVisible(false);
            UIEventListener.Get(PanelTools.Find(Root, "Button")).onClick = OnChongZhiClick;
        }

        void OnChongZhiClick(GameObject go)
        {
            Game.Ins.RestPanel();
            // The VIP panel opens in details mode unless the clicked object's name contains "Vip".
            PanelManage.me.GetPanel<UiVip>(PanelID.VipPanel).SetisInDetails(!go.name.Contains("Vip"));
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VipPanel);

            SetVisible(false);

            PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).Close();
        }

        protected override void onShow()
        {
            base.onShow();

            MEventData data = DataManager.getNewActivityData().activityIds[104];

            DateTime startT = Utils.GetTime(Client.Data.UserData.me.player.OpenTime.ToString());
            DateTime endT = Utils.GetTime(data.endTime.ToString());
            
            // The start and end dates use the same format string, taken from the Name860 entry.
            dataTime.text = startT.ToString(StringManager.me.GetById(StringIndex.Name860)) + "-" + endT.ToString(StringManager.me.GetById(StringIndex.Name860));

            // Removing the handler before adding it keeps a single subscription when the panel is
            // shown again without being hidden first.
            Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
            Game.Ins.UpdateCDTimeDo += UpdateActivityTime;
            Game.Ins.InvokeRepet();

            decs.text = data.mData.Desc;
            dia.text = Client.Data.UserData.me.player.VipExp + StringManager.me.GetById(StringIndex.Name173);
        }

        void UpdateActivityTime()
        {
            // The remaining time is the event end minus the current server time, so it reaches
            // zero or less once the end has passed.
            long cdT = DataManager.getNewActivityData().activityIds[104].endTime - Client.Data.ServerTime.me.serverTime;
            if (cdT > 0)
            {
                cdTime.text = Utils.GetTimeActivity(cdT);
            }
            else
            {
                // The label is still updated one last time, and then the handler unsubscribes
                // itself so the countdown stops.
                cdTime.text = Utils.GetTimeActivity(cdT);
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
            // Unsubscribing here stops the countdown from writing to the label while the panel is
            // hidden.
            Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
        }
    }
}
