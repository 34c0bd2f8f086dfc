/*
 * Confirms a worship action for the worship target stored in the labour data. Claiming hides the
 * panel and then calls GetLabourWorship with mWorshipPid, so that field must be set before this
 * panel is shown.
 */
using System.Collections.Generic;
using DataMgr;
using UnityEngine;

namespace UI
{
    public class UiLabourWorshipGet : PanelBase
    {
        private const PanelID id = PanelID.LabourWorshipGetPanel;

        public UiLabourWorshipGet()
        {
            
        }

        public override string GetResPath()
        {
            return "UiLabourWorshipGet.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.LabourWorshipGetPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.FindChild(Root, "GuanBi");
            UIEventListener.Get(PanelTools.FindChild(Root, "LingQuButton")).onClick = OnGetClick;
            SetVisible(false);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
        }

        private void OnGetClick(GameObject go)
        {
            // The panel is hidden before the request is sent, so it is already closed whatever the
            // request does.
            SetVisible(false);
            DataManager.getLabourData().GetLabourWorship(DataManager.getLabourData().mWorshipPid);
        }
    }
}
