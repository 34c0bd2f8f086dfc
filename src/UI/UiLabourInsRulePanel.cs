/*
 * Shows a static rules text panel. Initimp looks up the scroll view and close button and hides the
 * panel. Each time the panel is shown, the scroll view gets its panel depth through GameUIManager,
 * and the close button hides the panel again.
 */
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using Client;
using Net.Data;
using Net;
using BattleClient;

namespace UI
{
    public class UiLabourInsRulePanel : PanelBase
    {
        private GameObject mScroll;
        private PanelID id = PanelID.LabourInsRulePanel;
        public UiLabourInsRulePanel() : base()
        {
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        public override string GetResPath()
        {
            return "UiLabourInstanceRule";
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            mScroll = PanelTools.Find(Root, "GuiZeShuoMing/ScrollView");
            m_clostBtn = PanelTools.Find(Root, "ButtonClose");

            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(mScroll);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }
    }
}
