/*
 * Shows the KOF rules in a scroll view: the panel starts hidden, closes through ButtonClose, and
 * on every showing asks GameUIManager to set the depth of the scroll view's UI panel.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class UIKOFRule : PanelBase
    {
        const PanelID id = PanelID.KOFRulePanel;

        private GameObject m_scollView;

        public override string GetResPath()
        {
            return "UiKOF/UiKOFRule.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.KOFRulePanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");
            m_scollView = PanelTools.Find(Root, "ScrollViewBody/ScrollView");
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            // This runs on every showing, not once in Initimp, so the scroll view's depth follows
            // the panel each time it opens.
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(m_scollView);
        }

        //bottom 关闭
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }
    }
}
