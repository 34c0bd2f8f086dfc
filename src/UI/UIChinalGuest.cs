/*
 * Shows the stored guest GUID and offers three ways on: the server list, the create screen in form
 * 2, or back to the China main panel. Each button switches panel first and then hides this one.
 * The label is refilled from PlayerPrefs on every show, so it reflects the account last stored by
 * KeepAccount.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The guest account of the China release (prefab UiChinaLoginGuest): go on to the server
    /// list as the guest, or bind the guest to a phone (the create screen in form 2).
    /// </summary>
    public class UIChinalGuest : PanelBase
    {
        private UILabel _guestLbl;

        public override string GetResPath()
        {
            return "UiChinaLoginGuest.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.ChinaGuestPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            UIEventListener.Get(PanelTools.FindChild(Root, "JinRu")).onClick = OnEnterClick;
            UIEventListener.Get(PanelTools.FindChild(Root, "BangDing")).onClick = OnBindClick;
            UIEventListener.Get(PanelTools.FindChild(Root, "QuXiao")).onClick = OnCancleClick;
            _guestLbl = PanelTools.FindChild<UILabel>(Root, "GuestLabel");
            PanelManage.me.LoginAnimLoad(Root);
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            // An empty label means no GUID is stored, because GetString returns an empty string
            // for a missing key.
            _guestLbl.text = PlayerPrefs.GetString(SDKParams.PLAYER_LOGIN_GUID_TAG);
        }

        private void OnEnterClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChinaSelectServerPanel, null);
            SetVisible(false);
        }

        private void OnBindClick(GameObject go)
        {
            // Set before the switch, so the value is already in GameData when the create screen
            // opens.
            GameData.Ins.m_cnAccountType = 2;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChinaRegisterPanel, null);
            SetVisible(false);
        }

        private void OnCancleClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChinaMainPanel, null);
            SetVisible(false);
        }
    }
}
