/*
 * A two-button confirm dialog whose content and actions are set by SetPromopt3 before it is shown.
 * That call stores the error id, both callbacks and the close flag, and fills the message, title
 * and button labels. The confirm button runs OnClose, which hides the panel, opens the coin panel
 * for E_TO_COINHAND, then calls the confirm callback. The back button is the panel's close button,
 * handled by OnCloseBtnClick. The stored callbacks stay in place until the next SetPromopt3 call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Client.Data;
using Net;
using Common;

namespace UI
{
    /// <summary>
    /// 两个按钮...
    /// </summary>
    public class UiPrompt3 : PanelBase
    {
        const PanelID id = PanelID.PromptPanel3;
        public UILabel label;
        public UILabel TitleLabel;
        public UILabel m_lCancleBtnLabel;
        public UILabel m_lOkBtnLabel;
        public UIButton btnConfim;
        public UIButton btnClose;

        private MessageBoxMgr.ShowMessageBoxEvent m_showMessageBoxEvent;
        ErrorID errorId;
        /// <summary>
        /// 确定按钮回调
        /// </summary>
        Action mBackFUnc;
        /// <summary>
        /// 取消按钮回调
        /// </summary>
        Action mCancleBackFUnc;

        /// <summary>
        /// Starts true, so cancel hides the dialog even before any SetPromopt3 call. After that it
        /// keeps the value from the last call.
        /// </summary>
        public bool IsClose = true;
        public override string GetResPath()
        {
            // This panel uses the same prefab as UiPromptnew.
            return "UiDiamondToVigour.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            mIsCanEase = true;
            label = PanelTools.FindChild<UILabel>(Root, "ShowLbl");
            TitleLabel = PanelTools.Find<UILabel>(Root, "Bg/Label");
            m_clostBtn = PanelTools.FindChild(Root, "ButtonBack");
            // The cancel label is looked up under the back button, so m_clostBtn must be assigned
            // on the line before.
            m_lCancleBtnLabel = PanelTools.FindChild<UILabel>(m_clostBtn, "Label");
            m_lOkBtnLabel = PanelTools.Find<UILabel>(Root, "Button1/Label");
            // Only the confirm button is wired here. The back button's clicks reach
            // OnCloseBtnClick through m_clostBtn.
            UIEventListener.Get(PanelTools.FindChild(Root, "Button1")).onClick = OnClose;

            SetVisible(false);
        }

        public void SetPromopt3(string _prompt, ErrorID _id, Action back = null,Action cancleAct = null,bool isClose = true)
        {
            // Both callbacks are overwritten on each call, so a callback left out becomes null and
            // one from an earlier prompt cannot fire.
            mCancleBackFUnc = cancleAct;
            mBackFUnc = back;
            errorId = _id;
            // With isClose false, cancel only runs its callback and the dialog stays visible.
            IsClose = isClose;
            label.text = _prompt;
            // The title is always the Name479 text, whatever the error id.
            TitleLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name479);
            // A full bag gets its own button texts and a smaller 22-point font. All other errors
            // use the default texts at 25 points.
            if (errorId == ErrorID.E_BAG_FULL)
            {
                m_lOkBtnLabel.fontSize = 22;
                m_lCancleBtnLabel.fontSize = 22;
                m_lOkBtnLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name669);
                m_lCancleBtnLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name670);
            }
            else
            {
                m_lOkBtnLabel.fontSize = 25;
                m_lCancleBtnLabel.fontSize = 25;
                m_lCancleBtnLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name671);
                m_lOkBtnLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name672);
            }
        }

        void OnClose(GameObject go)
        {
            //隐藏界面
            if (errorId == ErrorID.E_TO_COINHAND)
            {
                SetVisible(false);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChangeToCoin,null,true);
            }
            else
            {
                SetVisible(false);
            }

            // The callback runs after the panel is hidden, so it is free to open another dialog.
            if (mBackFUnc != null)
            {
                mBackFUnc();
            }
        }
        protected override void OnCloseBtnClick(GameObject go)
        {
            if (IsClose)
            {
                SetVisible(false);
            }
            // The cancel callback runs whether or not the dialog was hidden.
            if (mCancleBackFUnc != null)
            {
                mCancleBackFUnc();
            }
        }
    }
}
