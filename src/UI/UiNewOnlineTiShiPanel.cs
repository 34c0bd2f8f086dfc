/*
 * Confirmation popup. SetPromopt3 stores the prompt text, an error id and two callbacks. "Botton2"
 * runs OnClose, which hides the panel, opens the coin exchange panel when the id is E_TO_COINHAND,
 * and then calls the confirm callback. "Button1" hides the panel and calls the cancel callback.
 */
using Client.Data;
using Net;
using Net.Data;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class UiNewOnlineTiShiPanel : PanelBase
    {
        public UILabel label;//提示
        public UILabel TitleLabel;//物品名称
        public UILabel m_lCancleBtnLabel;
        public UILabel m_lOkBtnLabel;
        public UIButton btnConfim;
        public UIButton btnClose;
        private MessageBoxMgr.ShowMessageBoxEvent m_showMessageBoxEvent;

        private ErrorID errorId;
        private const PanelID id = PanelID.NewOnLineThiShi;

        public bool IsClose = true;

        private System.Action mBackFUnc;
        private System.Action mCancleBackFUnc;

        public override string GetResPath()
        {
            return string.Empty;
        }

        public override PanelID GetPanelID()
        {
            return PanelID.NewOnLineThiShi;
        }

        protected override void Initimp(List<UnityEngine.GameObject> prefabs)
        {
            mIsCanEase = true;
            label = PanelTools.FindChild<UILabel>(Root, "ShowLbl");
            TitleLabel = PanelTools.Find<UILabel>(Root, "Bg/Label");
            m_clostBtn = PanelTools.FindChild(Root, "CloseButton");
            // The button wired here calls the cancel callback, not the confirm one.
            UIEventListener.Get(PanelTools.FindChild(Root, "Button1")).onClick = GotoChongZhi;
            UIEventListener.Get(PanelTools.Find(Root, "Botton2")).onClick = OnClose;
            SetVisible(false);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }
        public void SetPromopt3(string _prompt, ErrorID _id, System.Action back = null, System.Action cancleAct = null, bool isClose = true)
        {
            // Each call replaces both callbacks; a null callback is skipped when its button is
            // pressed.
            mCancleBackFUnc = cancleAct;
            mBackFUnc = back;
            errorId = _id;

            IsClose = isClose;

            label.text = _prompt;
        }
        private void OnClose(GameObject go)
        {
            // The panel is hidden in both branches; only E_TO_COINHAND also switches to the coin
            // exchange panel, before the confirm callback runs.
            if (errorId == ErrorID.E_TO_COINHAND)
            {
                SetVisible(false);
                //铜币兑换
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChangeToCoin);
            }
            else
            {
                SetVisible(false);
            }

            if (mBackFUnc != null)
                mBackFUnc();
        }

        private void GotoChongZhi(GameObject go)
        {
            // Hiding happens before the callback, so a callback that opens another panel is not
            // hidden by this one.
            SetVisible(false);
            if (mCancleBackFUnc != null)
                mCancleBackFUnc();
        }
    }
}
