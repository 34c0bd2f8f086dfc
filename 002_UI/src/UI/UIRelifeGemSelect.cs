using System.Collections.Generic;
using Client.Data;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The gem choice of the smelting screen (prefab UiCard/UiGemstoneChoose): the bag gems set
    /// on no card; the one clicked becomes the gem to break down and the smelting screen returns.
    /// </summary>
    public class UIRelifeGemSelect : PanelBase
    {
        const PanelID id = PanelID.RelifeGemSelect;

        private GameObject m_gemPrefab;
        private GameObject m_grid;
        private List<GameObject> m_items = new List<GameObject>();

        public override string GetResPath()
        {
            return "UiGemstoneChoose.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_gemPrefab = prefabs[1];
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
            List<GemStone> gems = DataMgr.DataManager.getGemData().GetRelifeGemList();
            for (int i = 0; i < gems.Count; i++)
            {
                GemStone gem = gems[i];
                GameObject go = PanelTools.AddChild(m_grid, m_gemPrefab);
                RelifeGemItem row = new RelifeGemItem();
                row.Init(go);
                row.UpdateItem(gem);
                UIEventListener.Get(go).onClick = delegate (GameObject b) { OnSelect(gem); };
                m_items.Add(go);
            }
            m_grid.GetComponent<UIGrid>().Reposition();
        }

        private void OnSelect(GemStone gem)
        {
            DataMgr.DataManager.getRelifiData().gemStoneData = gem;
            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIRelifeMaster, null);
        }
    }
}
