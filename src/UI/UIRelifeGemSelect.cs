using System.Collections.Generic;
using Client.Data;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The gem choice of the smelting screen (prefab UiCard/UiGemstoneChoose): the bag gems set
    /// on no card; the one clicked becomes the gem to break down and the smelting screen returns.
    /// </summary>
    public class UIRelifeGemSelect : UIListPopup
    {
        public UIRelifeGemSelect()
            : base(PanelID.RelifeGemSelect, "UiGemstoneChoose.prefab")
        {
        }

        protected override void onShow()
        {
            base.onShow();
            ClearRows();
            List<GemStone> gems = DataMgr.DataManager.getGemData().GetRelifeGemList();
            for (int i = 0; i < gems.Count; i++)
            {
                GemStone gem = gems[i];
                GameObject go = AddRow(m_itemPrefab);
                RelifeGemItem row = new RelifeGemItem();
                row.Init(go);
                row.UpdateItem(gem);
                UIEventListener.Get(go).onClick = delegate (GameObject b) { OnSelect(gem); };
            }
            Reposition();
        }

        private void OnSelect(GemStone gem)
        {
            DataMgr.DataManager.getRelifiData().gemStoneData = gem;
            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIRelifeMaster, null);
        }
    }
}
