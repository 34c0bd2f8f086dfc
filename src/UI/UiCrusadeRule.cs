/*
 * Static rules panel whose only behavior is a close button; it stays hidden after setup until the
 * panel system shows it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UI
{
    public class UiCrusadeRule : PanelBase // 探险-军龙币规则
    {
        private const PanelID id = PanelID.CrusadeRulePanel;

        public UiCrusadeRule() { }
        public override string GetResPath()
        {
            return "UiCrusadeRule.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.CrusadeRulePanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            mIsCanEase = true;
            // This close button is found with FindChild, while the other expedition panels use
            // Find with a path.
            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
        }
    }
}
