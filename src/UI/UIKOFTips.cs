/*
 * Prompt panel with a title and body text that InitTitleContent fills from a pair of string-table
 * entries; its Button hides the panel again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class UIKOFTips : PanelBase
    {
        const PanelID id = PanelID.KOFPromotionBeforePanel;

        private UILabel m_lContent;
        private UILabel m_lTitle;

        public override string GetResPath()
        {
            return "UiKOF/UiKOFPrompt.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.KOFPromotionBeforePanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_lContent = PanelTools.FindChild<UILabel>(Root, "WenZi");
            m_lTitle = PanelTools.FindChild<UILabel>(Root, "BiSaiLeiXing");

            UIEventListener.Get(PanelTools.FindChild(Root, "Button")).onClick = OnBackHandle;
            SetVisible(false);
        }

        void OnBackHandle(GameObject go)
        {
            SetVisible(false);

        }

        /// <summary>
        /// Index 1 and index 2 each select a title and content string pair. Any other value leaves
        /// both labels as they were, either from the prefab or from an earlier call. The labels are
        /// found in Initimp, so this must be called after that has run.
        /// </summary>
        public void InitTitleContent(int index)
        {

            if (index == 1)
            {
                m_lTitle.text = Singleton<StringManager>.me.GetById(StringIndex.Name798);
                m_lContent.text = Singleton<StringManager>.me.GetById(StringIndex.Name799);
            }
            else if (index == 2)
            {
                m_lTitle.text = Singleton<StringManager>.me.GetById(StringIndex.Name800);
                m_lContent.text = Singleton<StringManager>.me.GetById(StringIndex.Name801);
            }
        }
    }
}
