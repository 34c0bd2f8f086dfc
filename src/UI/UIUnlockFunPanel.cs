/*
 * A popup panel that shows one line of text and runs a caller-supplied callback when it is
 * dismissed. setlable stores the text and the callback. On show, the panel is raised to the top
 * depth, and clicking the "Bg" object, which is wired as the close button, hides it and then calls
 * the callback.
 */
using Common;
using SLG;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace UI
{
    public class UIUnlockFunPanel : PanelBase
    {
        private const PanelID id = PanelID.UnlockFunPanel;
        UILabel mLable;
        int mCurLevel;
        /// <summary>
        /// Set by setlable and called on every close until replaced; it may be null.
        /// </summary>
        Action mBack;

        public override string GetResPath()
        {
            return "UiTeamUpdate.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.UnlockFunPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            mLable = PanelTools.FindChild(Root, "WenZi").GetComponent<UILabel>();
            // The background object acts as the close button, so a tap anywhere on it dismisses
            // the popup.
            m_clostBtn = PanelTools.FindChild(Root, "Bg");
            m_IsCanSetDepth = true;
            SetVisible(false);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);

            if( mBack != null )
            {
                mBack();
            }
        }
        
        protected override void onShow()
        {
            // Depth and save calls are skipped until the panel has been initialized.
            if (isInit)
            {
                mDepthCount = 0;
                GameUIManager.me.SetTopPanelDepth(Root, 10);
                GuideManager.me.SendToSeverSave(false);
            }
        }

        public void setlable(string lable,Action back)
        {
            // Must be called after Initimp, since mLable is only found there.
            mBack = back;
            mLable.text = lable;
        }
    }
}
