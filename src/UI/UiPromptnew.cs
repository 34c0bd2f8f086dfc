/*
 * Shows a two-button confirm dialog from UiDiamondToVigour.prefab with a fixed title. SetPromopt3
 * stores the message, the error id and optional confirm and cancel callbacks, and sets the button
 * captions. It uses bag-full wording at size 22 or default wording at size 25. Confirm hides the
 * dialog, opens the coin exchange panel for E_TO_COINHAND, then runs the confirm callback. The
 * back button hides the dialog and runs the cancel callback. Stored callbacks stay until the next
 * SetPromopt3 call replaces them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Client.Data;
using Net;
using Common;
 
namespace UI
{
    public class UiPromptnew : PanelBase
    {
        const PanelID id = PanelID.promptPanelNew;
        public UILabel label;
        public UILabel TitleLabel;
        public UILabel m_lCancleBtnLabel;
        public UILabel m_lOkBtnLabel;
        public UIButton btnConfim;
        public UIButton btnClose;

        private MessageBoxMgr.ShowMessageBoxEvent m_showMessageBoxEvent;
        ErrorID errorId;
        Action mBackFUnc;
        Action mCancleBackFUnc;

        public override string GetResPath()
        {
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
            // The back button starts inactive. Its caption label is still looked up so that
            // SetPromopt3 can set its text.
            m_clostBtn.SetActive(false);
            m_lCancleBtnLabel = PanelTools.FindChild<UILabel>(m_clostBtn, "Label");
            m_lOkBtnLabel = PanelTools.Find<UILabel>(Root, "Button1/Label");

            UIEventListener.Get(PanelTools.FindChild(Root, "Button1")).onClick = OnClose;
            // Button1 is placed at x 0, y -100 in its parent's space.
            PanelTools.FindChild(Root, "Button1").transform.localPosition = new Vector3(0, -100, 0);
            SetVisible(false);
        }

        public void SetPromopt3(string _prompt, ErrorID _id, Action back = null , Action cancleAct = null)
        {
            mCancleBackFUnc = cancleAct;
            mBackFUnc = back;
            errorId = _id;
            label.text = _prompt;
            TitleLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name479);

            // E_BAG_FULL gets captions Name669 on confirm and Name670 on cancel at size 22. Every
            // other id gets Name672 on confirm and Name671 on cancel at size 25. Both branches set
            // both sizes, so a size from an earlier call never carries over.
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
            if (errorId == ErrorID.E_TO_COINHAND)
            {
                SetVisible(false);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChangeToCoin,null,true);
            }
            else
            {
                SetVisible(false);
            }

            // The confirm callback runs for every error id, after the dialog hides and after any
            // panel switch.
            if (mBackFUnc != null)
            {
                mBackFUnc();
            }
        }
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
            // The cancel callback runs only from the back button, never on confirm.
            if (mCancleBackFUnc != null)
            {
                mCancleBackFUnc();
            }
        }
    }
}
