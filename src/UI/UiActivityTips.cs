using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The tips of the activity instance screen (prefab UiActivityInstance/UiActivityInstanceMainTips); only its close button acts.
    /// </summary>
    public class UiActivityTips : PanelBase
    {
        const PanelID id = PanelID.ActivityTipsPanel;

        public override string GetResPath()
        {
            return "UiActivityInstanceMainTips.prefab";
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
