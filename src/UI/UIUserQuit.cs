/*
 * Two-button prompt panel. SetPromopt3 stores a confirm callback and a cancel callback and sets
 * the text, and each button hides the panel before running its own callback.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace UI
{
    public class UIUserQuit : PanelBase
    {
        public UILabel label;

        const PanelID id = PanelID.promptPanelQuit;

        private Action mBackFUnc;

        private Action mCancleBackFUnc;

        public UIUserQuit()
        {
        }

        public override string GetResPath()
        {
            return "UiDiamondToVigour.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.promptPanelQuit;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            label = this.Root.Find<UILabel>("Bg/Sprite");
            m_clostBtn = this.Root.FindChild("QuXiaoButton");

            UIEventListener.Get(this.Root.FindChild("QueDingButton")).onClick = OnClose;
            this.SetVisible(false);
        }

        public void SetPromopt3(string _prompt, Action back = null, Action cancleAct = null)
        {
            // Callbacks stay stored after firing and are replaced only by the next SetPromopt3
            // call.
            mCancleBackFUnc = cancleAct;
            mBackFUnc = back;
            // An empty prompt keeps the label's current text.
            label.text = _prompt.Equals(string.Empty) ? label.text : _prompt;
        }

        private void OnClose(GameObject go)
        {
            // The panel is hidden first, so a callback that shows the panel again is not undone.
            this.SetVisible(false);
            if (mBackFUnc != null)
            {
                mBackFUnc();
            }
        }
        /// <summary>
        /// Close-button handler; it runs the cancel callback instead of the confirm one.
        /// </summary>
        protected override void OnCloseBtnClick(GameObject go)
        {
            this.SetVisible(false);
            if (mCancleBackFUnc != null)
            {
                mCancleBackFUnc();
            }
        }
    }
}
