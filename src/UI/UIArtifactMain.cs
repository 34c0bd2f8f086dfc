/*
 * Builds a card's artifact screen. Initimp wires the slot list, three tab views, the empty-slot
 * button and the tab toggles once. Each onShow points the shared ArtifactData at the current card,
 * then picks a view. UpdateTag is the one switch between views: onShow and tab clicks both go
 * through it. It writes the chosen type back to ArtifactData.mType, so the next show reopens that
 * tab.
 */
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The artifact screen of a card (prefab UiArtifact/UiArtifactMain): the card's artifact slots
    /// (baseInfoCommon) and three tabs for the chosen artifact: details, up-star and
    /// strengthening; with no artifact in the slot the tabs give way to the empty-slot view.
    /// </summary>
    public class UIArtifactMain : PanelBase
    {
        const PanelID id = PanelID.ArtifactMain;

        /// <summary>
        /// Order must match m_commons and ArtifactType values 0 to 2, since tab i calls
        /// UpdateTag((ArtifactType)i).
        /// </summary>
        private static readonly string[] s_tabNames = { "XiangQing", "ShengXing", "QiangHua" };

        public ArtifactBaseInfoCommon baseInfoCommon;
        public ArtifactDetialsCommon detialsCommon;
        public ArtifactUpStarCommon upstarCommon;
        public ArtifactEnchantCommon enchantCommon;
        public UIToggle[] tabToggles = new UIToggle[3];

        private UiCommon[] m_commons;
        private GameObject m_noArtifact;

        public override string GetResPath()
        {
            return "UiArtifactMain.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
            baseInfoCommon = Add<ArtifactBaseInfoCommon>("ArtifactTalent");
            detialsCommon = Add<ArtifactDetialsCommon>("XiangQing");
            upstarCommon = Add<ArtifactUpStarCommon>("ShengXing");
            enchantCommon = Add<ArtifactEnchantCommon>("QiangHua");
            // An index in this array is the ArtifactType value that shows that part;
            // baseInfoCommon stays out, so it is visible on every tab.
            m_commons = new UiCommon[] { detialsCommon, upstarCommon, enchantCommon };
            m_noArtifact = PanelTools.FindChild(Root, "Unequipped");
            UIEventListener.Get(PanelTools.FindChild(m_noArtifact, "Add")).onClick = delegate (GameObject go)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArtifactSelect, null, true);
            };
            for (int i = 0; i < tabToggles.Length; i++)
            {
                tabToggles[i] = PanelTools.Find<UIToggle>(Root, "Tab/" + s_tabNames[i]);
                // Copying i into a local gives each click delegate its own type; capturing the
                // loop variable itself would give every delegate the final value 3.
                ArtifactType type = (ArtifactType)i;
                UIEventListener.Get(tabToggles[i].gameObject).onClick = delegate (GameObject go) { UpdateTag(type); };
            }
            SetVisible(false);
        }

        private T Add<T>(string path) where T : UiCommon
        {
            GameObject go = PanelTools.FindChild(Root, path);
            // Reuses a component already on the prefab, else adds one; Init runs in either case.
            T common = go.GetComponent<T>() ?? go.AddComponent<T>();
            common.Init();
            return common;
        }

        protected override void onShow()
        {
            base.onShow();
            ArtifactData data = DataManager.getArtifaceData();
            // The card is set before mRedType, _detailData and mType are read below.
            data.SetCard(Singleton<UiCardData>.me.card);
            baseInfoCommon.UpdateItemData(data.mRedType);
            UpdateTag(data._detailData == null ? ArtifactType.nohaveArtifact : data.mType);
        }

        /// <summary>Shows the tab of the given kind (or the empty-slot view).</summary>
        public void UpdateTag(ArtifactType type)
        {
            ArtifactData data = DataManager.getArtifaceData();
            if (type != ArtifactType.nohaveArtifact)
            {
                // The empty-slot type is never stored, so mType keeps the last real tab.
                data.mType = type;
            }
            m_noArtifact.SetActive(type == ArtifactType.nohaveArtifact);
            for (int i = 0; i < m_commons.Length; i++)
            {
                // Example: clicking tab 1 (ShengXing) passes type 1, so only upstarCommon is
                // activated, checked and refreshed.
                bool show = (int)type == i;
                m_commons[i].gameObject.SetActive(show);
                tabToggles[i].value = show;
                if (show)
                {
                    m_commons[i].UpdateUi();
                }
            }
        }
    }
}
