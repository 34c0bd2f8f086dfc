using System.Collections.Generic;
using Client.Data;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The artifact picker of a card's artifact slot (prefab UiArtifact/UiArtifactSelect): the bag
    /// artifacts no card wears, one ArtifactSelectItem each (its button puts it on).
    /// </summary>
    public class UIArtifactSelect : PanelBase
    {
        const PanelID id = PanelID.ArtifactSelect;

        private GameObject m_itemPrefab;
        private GameObject m_grid;
        private List<GameObject> m_items = new List<GameObject>();

        public override string GetResPath()
        {
            return "UiArtifactSelect.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_itemPrefab = prefabs[1];
            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");
            m_grid = PanelTools.Find(Root, "ScrollView/Grid");
            m_IsCanSetDepth = true;
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            PanelTools.DestroyGameObject(m_items);
            m_items.Clear();
            List<Item> artifacts = Singleton<UiBagData>.me.GetAllArtifactFromBag();
            for (int i = 0; i < artifacts.Count; i++)
            {
                Artifact artifact = artifacts[i] as Artifact;
                if (artifact == null || artifact.artifect.CardId != 0)
                {
                    continue;
                }
                GameObject go = PanelTools.AddChild(m_grid, m_itemPrefab);
                go.GetComponent<ArtifactSelectItem>().UpdateShow(artifact);
                m_items.Add(go);
            }
            m_grid.GetComponent<UIGrid>().Reposition();
        }
    }
}
