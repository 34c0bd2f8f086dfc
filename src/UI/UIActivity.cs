/*
 * Gives the panel system this panel's prefab path and id; on init it binds the "Button_Back" child
 * as the close button and starts hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using UI;

namespace UI
{
    /// <summary>
    /// Activity panel shell that only wires up its back button.
    /// </summary>
    public class UIActivity : PanelBase
    {
        const PanelID id = PanelID.ActivityPanel;

       
        public override string GetResPath()
        {
            return "UiActivityInstanceMain.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.ActivityPanel;
        }
        protected override void Initimp(List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.FindChild(Root, "Button_Back");
            // Kept hidden after setup until the panel is shown.
            SetVisible(false); 
        }
        
    }
}
