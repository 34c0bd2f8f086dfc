/*
 * Shows the information panel for the CfGwelfareInfo activity. onShow writes the start and end
 * month and day into a format string and the description from the activity record, then subscribes
 * a countdown to the end time. The countdown handler unsubscribes itself at expiry and onHide
 * unsubscribes too, so it runs only while the panel is visible and time remains.
 */
using System.Collections.Generic;
using UnityEngine;
using UI;
using Net;
using Net.Data;
using Common;
using Client.Data;

namespace UI
{
    public class UiCfGwelfareInfoPanel : PanelBase
    {
        private UILabel desc;
        private UILabel m_activityTime;
        private UILabel overTime;

        private const PanelID id = PanelID.CfGwelfare;


        #region override function
        public override PanelID GetPanelID()
        {
            return id;
        }

        public override string GetResPath()
        {
            return string.Empty;
        }
        #endregion

        #region override func
        protected override void Initimp(List<GameObject> prefabs)
        {
            desc = PanelTools.Find<UILabel>(Root, "MiaoShu/MiaoShuWenZi");
            m_activityTime = PanelTools.Find<UILabel>(Root, "Date");
            overTime = PanelTools.Find<UILabel>(Root, "Time");
            m_clostBtn = PanelTools.Find(Root, "CloseButton");
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            // Removing before adding keeps a single subscription across repeated shows.
            Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
            Game.Ins.UpdateCDTimeDo += UpdateActivityTime;
            Game.Ins.InvokeRepet();
            // Start and end times go through their string form into Utils.GetTime; only month and
            // day are used afterwards, so no year is shown.
            var start = Utils.GetTime(DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.CfGwelfareInfo].startTime.ToString());
            var end = Utils.GetTime(DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.CfGwelfareInfo].endTime.ToString());
            // Name974 receives four values in order: start month, start day, end month, end day.
            m_activityTime.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name974), start.Month, start.Day, end.Month, end.Day);
            desc.text = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.CfGwelfareInfo].mData.Desc;
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
            PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).Close();

        }
        #endregion

        #region     
        /// <summary>
        /// 更新活动倒计时
        /// </summary>
        void UpdateActivityTime()
        {
            // Remaining time is the end time minus server time; at zero or below the label is
            // written once more and the handler detaches itself.
            long ec = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.CfGwelfareInfo].endTime - Singleton<ServerTime>.me.serverTime;
            if (ec > 0)
            {
                overTime.text = Utils.GetTimeActivity(ec);
            }
            else
            {
                overTime.text = Utils.GetTimeActivity(ec);
                Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
            }

        }

        protected override void onHide()
        {
            base.onHide();
            // Detaches the countdown so it does not keep writing the label while hidden.
            Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;

        }
        #endregion


    }
}
