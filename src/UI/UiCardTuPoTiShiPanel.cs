using System.Collections.Generic;
using Client.Data;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The breakthrough hint of the card screen (prefab UiCard/UiTalentTuPo): names the card
    /// shown and leads on to its advance screen (the guide points at that button).
    /// </summary>
    public class UiCardTuPoTiShiPanel : PanelBase
    {
        const PanelID id = PanelID.UiCardAdvanceTiShiPanel;

        /// <summary>The button that goes on to the advance screen.</summary>
        public GameObject qualityBtn;

        public override string GetResPath()
        {
            return "UiTalentTuPo.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");
            qualityBtn = PanelTools.FindChild(Root, "Button");
            UIEventListener.Get(qualityBtn).onClick = OnBtnClick;
            m_IsCanSetDepth = true;
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            Card card = Singleton<UiCardData>.me.card;
            PanelTools.FindChild<UILabel>(Root, "Name").text = card == null ? string.Empty : card.data.CardName;
        }

        /// <summary>Closes the hint and opens the card's advance screen.</summary>
        public void OnBtnClick(GameObject go)
        {
            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UICardAdvancedPanel);
        }
    }
}
