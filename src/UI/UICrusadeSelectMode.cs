/*
 * Lets the player restart the expedition in normal or hard mode. Both choices send a reset request
 * with a hard flag, and once it is answered they hide this panel, step back one panel and clear
 * the jump state. A lock overlay, refreshed on each show, blocks the hard choice. Closing hides
 * the expedition pages and their role models.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UI
{
    public class UICrusadeSelectMode : PanelBase // 探险选择部分
    {
        private const PanelID id = PanelID.CrusadeModeSelectPanel;
        GameObject hardModeToggle;
        public UICrusadeSelectMode() { }

        public override string GetResPath()
        {
            return "UISelectMode.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.CrusadeModeSelectPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
            hardModeToggle = PanelTools.Find(Root, "Mode2/Lock");
            UIEventListener.Get(PanelTools.Find(Root, "Mode1/Bg/Tu")).onClick = OnNormalClick;
            UIEventListener.Get(PanelTools.Find(Root, "Mode2/Bg/Tu")).onClick = OnHardClick;
            SetVisible(false);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
            // The expedition main page and the crusade list are hidden along with this panel, and
            // the role models are cleared.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.ExpedPanel, null, false);
            PanelManage.me.GetPanel<UIExpedMain>(PanelID.ExpedPanel).Hide();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.CrusadeListPanel, null, true);
            Singleton<ExpedBeforeBattle>.me.ClearRoleModels();
            Game.Ins.SetMainSceneShow(false);
        }
        protected override void onHide()
        {
            base.onHide();

        }
        protected override void onShow()
        {
            base.onShow();
            // The lock is hidden when TeamLevel is at least 50 or VIP is at least 8; for example,
            // level 45 with VIP 8 unlocks hard mode, while level 49 with VIP 7 keeps it locked.
            hardModeToggle.SetActive(Client.Data.UserData.me.player.TeamLevel >= 50 || Client.Data.UserData.me.player.Vip >= 8 ? false : true);
        }


        private void OnNormalClick(GameObject go)
        {
            // False in the second argument asks for a reset in normal mode.
            DataMgr.DataManager.getCrusadeData().SendResetMsg(() =>
            {
                SetVisible(false);
                PanelManage.me.BackPrevPanelDel(1);
                Game.Ins.BackJumpInitNull();
            }, false);
        }
        void OnHardClick(GameObject go)
        {
            // While the lock object is active, hard clicks do nothing, so the lock set in onShow
            // is the only gate.
            if (!hardModeToggle.activeSelf)
            {
                DataMgr.DataManager.getCrusadeData().SendResetMsg(() =>
                {
                    SetVisible(false);
                    PanelManage.me.BackPrevPanelDel(1);
                    Game.Ins.BackJumpInitNull();
                }, true);
            }
        }
    }
}
