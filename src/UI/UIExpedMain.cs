/*
 * Main expedition page: shows the player's expedition score, stage progress, the current mode, the
 * reward line for the next stage and the remaining daily attempts. Each show also refreshes the
 * drop list on the instance description panel, turns on the scene camera and, unless the final
 * stage is reached, opens the crusade list over this page. Buttons open the rules panel, the
 * exchange shop and a restart prompt. Confirming the restart prompt either opens mode selection or
 * sends a normal-mode reset.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SLG;
using Net;
using Common;

namespace UI
{
    /// <summary>
    /// 探险-主界面
    /// </summary>
    public class UIExpedMain : PanelBase //UI-征伐-主界面
    {
        private const PanelID id = PanelID.ExpedPanel;

        private UILabel lTimeCount;
        private UILabel lScore;
        private UILabel lProgress;
        private UILabel ldisplayMode;
        private UILabel lJulongbi;
        private GameObject objJuLongbi;
        /// <summary>
        /// Daily attempt total recomputed in UpdateUI; only the difference from the used count is
        /// shown.
        /// </summary>
        private int DaiytTime;
        public UIExpedMain() { }
        public override string GetResPath()
        {
            return "UiCursadeMain2.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.ExpedPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {

            lTimeCount = PanelTools.Find<UILabel>(Root, "AnNiuQu/ShenYuCiShu");
            lScore = PanelTools.Find<UILabel>(Root, "AnNiuQu/ScoreLabelBg/ScoreLabel");
            lProgress = PanelTools.Find<UILabel>(Root, "JinDu/Label1");
            ldisplayMode = PanelTools.Find<UILabel>(Root, "MoShi/ModeLabel");
            lJulongbi = PanelTools.Find<UILabel>(Root,"JuLongBi/ModeLabel");
            objJuLongbi= PanelTools.Find(Root,"JuLongBi");
            UIEventListener.Get(PanelTools.Find(Root, "AnNiuQu/ChaKanGuiZe")).onClick = OnClickGuiZe;
            UIEventListener.Get(PanelTools.Find(Root, "AnNiuQu/DuiHuanJiangLi")).onClick = OnClickDuiHuan;
            UIEventListener.Get(PanelTools.Find(Root, "AnNiuQu/ChongXinKaiShi")).onClick = OnClickChongXing;
            // Assigning the base close button makes a click on it run OnCloseBtnClick below.
            m_clostBtn = PanelTools.Find(Root, "AnNiuQu/AnchorTopLeft/ButtonBack");

            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            /* 显示奖励 */
            PanelManage.me.GetPanel<UiInstanceDesc>(PanelID.InstanceDescPanel).UpdateExtDrop();
            Singleton<ExpedBeforeBattle>.me.SetSceneCameraShow(true);
            UpdateUI();

            GuideManager.me.ActivityTextTips();
        }

        protected override void onHide()
        {
            base.onHide();
            // A restart prompt closed without confirming leaves its listener; it goes with the page,
            // so a later prompt does not reset.
            ObserverEvent.RemoveEvent(SLG.eEventType.PormoptCloseMsg);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
            // The crusade list that UpdateUI opens over this page is hidden along with it.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.CrusadeListPanel, null, true);
            Singleton<ExpedBeforeBattle>.me.ClearRoleModels();
            Game.Ins.SetMainSceneShow(false);
        }

        private void OnClickChongXing(GameObject go)
        {
            PanelManage.me.ShowCommonTips_2(StringManager.me.GetById(StringIndex.Name295), ErrorID.Def);
            // The listener is removed before it is added, so a repeated click registers it once.
            ObserverEvent.RemoveEvent(SLG.eEventType.PormoptCloseMsg);
            ObserverEvent.AddEventListener(SLG.eEventType.PormoptCloseMsg, OnOkHandle);
        }

        /// <summary>
        /// Runs when the restart prompt reports that it closed.
        /// </summary>
        void OnOkHandle(ObserverEventArgs args)
        {
            // The global event with id 39 is removed before either branch runs.
            SLG.GlobalEventSet.me.removeEvent(39);
            // After the expedition boss has been defeated, the player picks a mode in the mode
            // select panel, which sends its own reset; otherwise a normal-mode reset is sent from
            // here.
            if (Client.Data.UserData.me.player.OneTime.DefeatExpdBoss == true)
            {
                Hide();
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.CrusadeListPanel, null, true);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CrusadeModeSelectPanel, null, true);
            }
            else
            {
                DataMgr.DataManager.getCrusadeData().SendResetMsg(() =>
                {
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.CrusadeListPanel, null, true);
                    Hide();
                    Game.Ins.BackJumpInitNull();
                }, false);
            }
        }

        private void OnClickDuiHuan(GameObject go)
        {
            SetVisible(false);
            // Both callbacks refresh the score label after a shop refresh or purchase, since those
            // change the score.
            DataMgr.DataManager.getShopDataManager().AddRefItemBackAction(UpdateJiFen);
            DataMgr.DataManager.getShopDataManager().AddBuyItemBackAction(UpdateJiFen);
            DataMgr.DataManager.getShopDataManager().OpenShop(Client.Data.NewShopType.YIJISHOP);
        }

        private void OnClickGuiZe(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CrusadeRulePanel, null, true);
        }

        private void OnBackHandle(GameObject go)
        {
            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ActivityMainScenePanel,null, true);
        }
        /// <summary>
        /// Reads the score straight from player data, so it reflects whatever the last server
        /// update wrote there.
        /// </summary>
        private void UpdateJiFen()
        {
            //用户当前拥有的征伐点
            lScore.text = Client.Data.UserData.me.player.ExpdScore.ToString();
        }
        public void UpdateUI()
        {
            UpdateJiFen();
            // Stage row id is mode times 100 plus the next stage; hard mode at Progress 3 gives
            // 2*100+4 = 204, and normal mode at Progress 0 gives 101.
            int _id = (Client.Data.UserData.me.player.Expd.HardMode == true ? 2 : 1) * 100 + Client.Data.UserData.me.player.Expd.Progress + 1;
            ExpdData _data = Table<ExpdData>.me.GetById(_id);
            // With no row for that id, for example past the last stage, the reward line is hidden.
            if (_data == null)
            {
                objJuLongbi.SetActive(false);
            }
            else
            {
                objJuLongbi.SetActive(true);
                // A row with no score, or Sign 0, shows a fixed message instead of the formatted
                // reward amount.
                if (_data.Score == 0 || Client.Data.UserData.me.player.Expd.Sign == 0)
                {
                    lJulongbi.text = StringManager.me.GetById(StringIndex.Name1127);
                }
                else
                {
                    lJulongbi.text = string.Format(StringManager.me.GetById(StringIndex.Name1123), _data.Score);
                }   
            }
            int _pro = Client.Data.UserData.me.player.Expd.Progress + 1;
            // Progress 10 gives 11 and shows the finished text; Progress 4 shows stage 5 through
            // the format string.
            lProgress.text = _pro == 11 ? StringManager.me.GetById(StringIndex.Name705) : string.Format(StringManager.me.GetById(StringIndex.Name707), _pro);

            DaiytTime = Client.Data.UserData.me.GetRelationExtTimes(5);
            // Adds the Expd bonus from each VIP row whose Level equals the player's VIP; a base of
            // 2 plus a matching row with Expd 1 gives 3.
            for (int i = 0; i < Table<VipData>.me.GetAllData().Count; i++)
            {
                // The level is read from GetAllData but the bonus from datas at the same index, so
                // the two lists are expected to be in the same order.
                VipData vd = Table<VipData>.me.GetAllData()[i] as VipData;
                if (vd.Level == Client.Data.UserData.me.player.Vip)
                {
                    DaiytTime += Table<VipData>.me.datas[i].Expd;
                }
            }
            // Remaining attempts are the total minus the count stored under refresh key 50000.
            lTimeCount.text = StringManager.me.GetById(StringIndex.Name61) + (DaiytTime - Client.Data.UserData.me.GetRelationRefTimes(50000));
            if (Client.Data.UserData.me.player.Expd.Progress == 10)
            {
            }
            else
            {
                // At Progress 10 the list panel is not opened, since there is no further enemy to
                // show.
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CrusadeListPanel, null, true);
            }
            // Both modes share the Name993 prefix, with Name714 added for hard mode and Name713
            // for normal mode.
            ldisplayMode.text = Client.Data.UserData.me.player.Expd.HardMode ? StringManager.me.GetById(StringIndex.Name993) + StringManager.me.GetById(StringIndex.Name714) : StringManager.me.GetById(StringIndex.Name993) + StringManager.me.GetById(StringIndex.Name713);
        }
    }
}
