/*
 * Binds the count prefab to PanelID.LabourInsCount. Initialisation only hides the panel, and
 * showing it only runs the base behaviour, so no data or controls are wired here.
 */
using Client;
using Common;
using DataMgr;
namespace UI
{
    using Net;
    using StringIndex = global::StringIndex;
    using StringManager = global::StringManager;
    using UnityEngine;

    public class UiLabourInsCount : PanelBase
    {
        const PanelID id = PanelID.LabourInsCount;
        public UiLabourInsCount()
        {
        }
        public override string GetResPath()
        {
            return "UiLabourInstanceCount.prefab";
        }
      
        public override PanelID GetPanelID()
        {
            return PanelID.LabourInsCount;
        }
        protected override void Initimp(System.Collections.Generic.List<UnityEngine.GameObject> prefabs)
        {
            SetVisible(false);
        }
        protected override void onShow()
        {
            base.onShow();
        }
    }
}
