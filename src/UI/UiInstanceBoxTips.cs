using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The preview of a star chest of the stage map (prefab instance/InstanceBaoXiangTips): while
    /// a chest is pressed it lists the rewards the chest holds, one bag item each.
    /// </summary>
    public class UiInstanceBoxTips : PanelBase
    {
        const PanelID id = PanelID.InstanceBoxTips;

        private GameObject m_bagItemPrefab;
        private GameObject m_grid;
        private List<GameObject> m_items = new List<GameObject>();

        public override string GetResPath()
        {
            return "InstanceBaoXiangTips.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_bagItemPrefab = prefabs[1];
            m_grid = PanelTools.FindChild(Root, "Grid");
            m_IsCanSetDepth = true;
            SetVisible(false);
        }

        /// <summary>Shows the rewards of the pressed chest.</summary>
        public void UpdateUIList(List<Client.Data.Item> items)
        {
            PanelTools.DestroyGameObject(m_items);
            m_items.Clear();
            for (int i = 0; i < items.Count; i++)
            {
                GameObject go = PanelTools.AddChild(m_grid, m_bagItemPrefab);
                go.GetComponent<BagItem>().InitShow(items[i], false);
                m_items.Add(go);
            }
            m_grid.GetComponent<UIGrid>().Reposition();
            SetVisible(true);
        }
    }
}
