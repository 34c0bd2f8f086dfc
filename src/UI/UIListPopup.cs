using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// A pop-up that lists rows made from its second prefab in ScrollView/Grid, is closed by its
    /// ButtonClose and shows above the screens opened before it. The screens built on it differ
    /// in their PanelID, their prefab, the other parts they find (InitParts) and their rows.
    /// </summary>
    public abstract class UIListPopup : PanelBase
    {
        private readonly PanelID m_id;
        private readonly string m_resPath;

        protected GameObject m_itemPrefab;
        protected GameObject m_grid;
        protected List<GameObject> m_items = new List<GameObject>();

        protected UIListPopup(PanelID id, string resPath)
        {
            m_id = id;
            m_resPath = resPath;
        }

        public override string GetResPath()
        {
            return m_resPath;
        }

        public override PanelID GetPanelID()
        {
            return m_id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_itemPrefab = prefabs[1];
            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");
            m_grid = PanelTools.Find(Root, "ScrollView/Grid");
            InitParts(prefabs);
            m_IsCanSetDepth = true;
            SetVisible(false);
        }

        /// <summary>Finds the screen's other parts and gives its buttons their handlers.</summary>
        protected virtual void InitParts(List<GameObject> prefabs)
        {
        }

        /// <summary>Takes away the rows shown before.</summary>
        protected void ClearRows()
        {
            PanelTools.DestroyGameObject(m_items);
            m_items.Clear();
        }

        /// <summary>A new row made from prefab at the end of the list.</summary>
        protected GameObject AddRow(GameObject prefab)
        {
            GameObject go = PanelTools.AddChild(m_grid, prefab);
            m_items.Add(go);
            return go;
        }

        /// <summary>Places the rows in the grid.</summary>
        protected void Reposition()
        {
            m_grid.GetComponent<UIGrid>().Reposition();
        }
    }
}
