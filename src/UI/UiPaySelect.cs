/*
 * Payment-method chooser. Initimp finds the close button, wires both click handlers and hides the
 * panel. Each onShow decides again whether the molObj option is offered.
 */
using UnityEngine;

namespace UI
{
    public class UiPaySelect : PanelBase
    {
        private const PanelID id = PanelID.PaySelectPanel;

        GameObject molObj;

        public UiPaySelect()
        {
        }

        public override string GetResPath()
        {
            return "UiSelectionMethod.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.PaySelectPanel;
        }

        protected override void Initimp(System.Collections.Generic.List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.FindChild(Root, "CloseButton");       
            molObj = PanelTools.FindChild(Root, "Mol");
            UIEventListener.Get(PanelTools.FindChild(Root, "Google")).onClick = OnGooglePayClick;
            UIEventListener.Get(PanelTools.FindChild(Root, "Mol")).onClick = OnMolPayClick;

            SetVisible(false);
        }

        void OnGooglePayClick(GameObject go)
        {
        }

        void OnMolPayClick(GameObject go)
        {
        }

        protected override void onShow()
        {
            base.onShow();    
            // molObj shows only when isOpenMol is set and TeamLevel is at least ThaiMolLevel. For
            // example, level 20 against a threshold of 25 keeps it hidden.
            molObj.SetActive(GameData.Ins.isOpenMol && (Singleton<Client.Data.UserData>.me.player.TeamLevel >=Game.Ins.ThaiMolLevel));
        }
    }
}
