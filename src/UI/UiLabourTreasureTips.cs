/*
 * A help panel that starts hidden and hides itself again when its Container object, used as the
 * close button, is clicked.
 */
using UnityEngine;

namespace UI
{
    public class UiLabourTreasureTips : PanelBase
    {
        private const PanelID id = PanelID.LabourTreasureTips;
        public UiLabourTreasureTips()
        {

        }

        public override string GetResPath()
        {
            return "UiLabourTips.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.LabourTreasureTips;
        }

        protected override void Initimp(System.Collections.Generic.List<GameObject> prefabs)
        {
            
            m_clostBtn = PanelTools.Find(Root, "Container");
            SetVisible(false);
        }

        /// <summary>
        /// Only hides the panel, replacing the base close handling.
        /// </summary>
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }
    }
}
