/*
 * Code-exchange panel with a text input, an OK button that passes the input text to the team
 * data's GetTeamEncode, and a rules button that shows a tips object. Tapping the tips sprite
 * closes the tips. When the reply arrives, the team data handler hides this panel and opens the
 * reward panel.
 */
using System.Collections.Generic;
using UnityEngine;
using DataMgr;

namespace UI
{
	public class UiTeamExchange : PanelBase
	{
        private UIInput idInput;
        private GameObject tips;
        private const PanelID id = PanelID.TeamExchangePanel;
		
		public override string GetResPath()
        {
            return "UiExchangeCode.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.TeamExchangePanel;
        }


        protected override void Initimp(List<GameObject> prefabs)
        {
            // The tips object is kept so the rules button and the tips sprite can toggle it.
            tips = PanelTools.Find( Root , "UiExchangeTips");
            UIEventListener.Get( PanelTools.Find( Root , "UiExchangeTips/Sprite") ).onClick = CloseTips;
            UIEventListener.Get( PanelTools.Find( Root , "GuiZeButton") ).onClick = TipsClickHandle;
            mIsCanEase = true;
            m_clostBtn = PanelTools.FindChild(Root, "QuXiaoButton");
            idInput = PanelTools.FindChild<UIInput>(Root, "Input");
            UIEventListener.Get(PanelTools.FindChild(Root, "QueDingButton")).onClick = OnOkClick;
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            // Depth for the tips object is reapplied on every show.
            Common.GameUIManager.me.SetUIPanelDepth( tips );
        }
        
        private void TipsClickHandle( GameObject go){
            tips.SetActive( true );
        }
        
        private void CloseTips( GameObject go){
            tips.SetActive( false );
        }

        private void OnOkClick(GameObject go)
        {
            // The label text is sent as is; no trimming or empty check is done here.
            string code = idInput.label.text;
            DataMgr.DataManager.getUiTeamData().GetTeamEncode( code );
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }
	}
}
