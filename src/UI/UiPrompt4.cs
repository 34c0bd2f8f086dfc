/*
 * A confirm dialog built from the same UiPromopt2.prefab as UiPrompt2, but registered under
 * PromptPanel4. SetPromopt2 stores the message and error id. Confirming always hides the dialog
 * and sends PormoptCloseMsg unless the id is E_TO_COINHAND. The close button only hides it.
 */
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
using Net;
using Common;
 
namespace UI
{
    public class UiPrompt4 : PanelBase
    {
        const PanelID id = PanelID.PromptPanel4;
        public UILabel label;
        public UIButton btnConfim;
        public UIButton btnClose;

        private MessageBoxMgr.ShowMessageBoxEvent m_showMessageBoxEvent;
        ErrorID errorId;

        public override string GetResPath()
        {
            return "UiPromopt2.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            mIsCanEase = true;
            label = PanelTools.Find<UILabel>(Root, "Sprite/TipsLabel");
            m_clostBtn = PanelTools.Find(Root, "Sprite/ButtonClose");
            UIEventListener.Get(PanelTools.Find(Root, "Sprite/ButtonConfirm")).onClick = OnClose;

            SetVisible(false);
        }

        public void SetPromopt2(string _prompt, ErrorID _id)
        {
            errorId = _id;
            label.text = _prompt;
        }


        void OnClose(GameObject go)
        {
            // Unlike UiPrompt2, E_TO_COINHAND here only hides the dialog and opens no other panel.
            if (errorId == ErrorID.E_TO_COINHAND)
            {
                SetVisible(false);
            }
            else
            {
                SetVisible(false);
                ObserverEvent.SendEvent(SLG.eEventType.PormoptCloseMsg, null);
            }
        }
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }
        protected override void onShow()
        {
            // Once the panel is initialised, each show resets the depth counter and puts the panel
            // on top at depth 25.
            if (isInit)
            {
                mDepthCount = 0;
                Singleton<GameUIManager>.me.SetTopPanelDepth(Root,25);
            }
        }
    }
}
