/*
 * A popup whose listed buttons each close it. Initimp finds each name in buttonsname under
 * "Buttons/" and routes its click to buttonClick, which hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
namespace UI
{
    public class UiCallFail : PanelBase
    {
        private const PanelID id = PanelID.CallFailPanel;

        /// <summary>
        /// Button names under "Buttons/". Adding a name here wires another button that closes the
        /// panel.
        /// </summary>
        private string[] buttonsname = new string[]
        {
            "Button1"
        };

        public override string GetResPath()
        {
            return "UiCallFail.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.CallFailPanel;
        }
        protected override void Initimp(List<GameObject> prefabs)
        {
            for (int i = 0; i < buttonsname.Length; i++)
            {
                UIEventListener.Get(PanelTools.Find(Root, "Buttons/" + buttonsname[i])).onClick = buttonClick;
            }
        }

        private void Update()
        {

        }

        void buttonClick(GameObject go)
        {
            SetVisible(false);
        }
    }
}
