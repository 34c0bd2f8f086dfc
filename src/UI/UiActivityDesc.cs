using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The description of an activity instance (prefab UiActivityInstance/UiActivityInstanceDesc), opened over the activity screen; only its back button acts.
    /// </summary>
    public class UiActivityDesc : PanelBase
    {
        const PanelID id = PanelID.ActivityDescPanel;

        public override string GetResPath()
        {
            return "UiActivityInstanceDesc.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.FindChild(Root, "Button_Back");
            SetVisible(false);
        }
    }
}
