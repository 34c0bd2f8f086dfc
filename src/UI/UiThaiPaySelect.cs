/*
 * Payment-method chooser with its own prefab and panel ID. It finds its nodes once in Initimp and
 * re-evaluates which options are visible on every show, so flag changes take effect the next time
 * it opens.
 */
using UnityEngine;

namespace UI
{
    public class UiThaiPaySelect : PanelBase
    {
        private const PanelID id = PanelID.ThaiPaySelectPanel;

        GameObject molObj;
        GameObject googleObj;

        public UiThaiPaySelect()
        {
        }

        public override string GetResPath()
        {
            return "UiSelectionMethodThai.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.ThaiPaySelectPanel;
        }

        protected override void Initimp(System.Collections.Generic.List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.FindChild(Root, "CloseButton");
            molObj = PanelTools.FindChild(Root, "Mol");
            googleObj = PanelTools.FindChild(Root, "Google");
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
            // Uses the same gate as UiPaySelect: molObj needs the isOpenMol flag and a TeamLevel
            // at or above ThaiMolLevel.
            molObj.SetActive(GameData.Ins.isOpenMol && (Singleton<Client.Data.UserData>.me.player.TeamLevel >=Game.Ins.ThaiMolLevel));
            // googleObj's visibility depends only on ThaiisUseGoogle, regardless of the player's
            // level.
            googleObj.SetActive(Game.Ins.ThaiisUseGoogle);
        }
    }
}
