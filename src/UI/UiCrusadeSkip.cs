/*
 * Skip-or-back panel shown before an expedition battle. Skip hides it and calls the first or the
 * end skip step on ExpedBeforeBattle, depending on isFirst. Back returns to the activity main
 * scene, calls the matching back step and clears the role models.
 */
using System.Collections.Generic;
using Client;
using UnityEngine;
using DataMgr;
using Net.Data;

namespace UI
{
    public class UiCrusadeSkip : PanelBase
    {
        private const PanelID id = PanelID.CrusadeSkip;

        public override string GetResPath()
        {
            return "UiCrusadeSkip.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.CrusadeSkip;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.Find(Root,"AnchorTopLeft/ButtonBack");
            
            UIEventListener.Get(PanelTools.Find(Root,"AnchorTopRight/ButtonSkip")).onClick = OnClickSkipHandle;

            SetVisible(false);
        }

        private void OnClickSkipHandle(GameObject go)
        {
            // Hides the panel before the skip step runs.
            SetVisible(false);
            if (Singleton<ExpedBeforeBattle>.me.isFirst)
            {
                Singleton<ExpedBeforeBattle>.me.FirstSkip();
            }
            else
            {
                Singleton<ExpedBeforeBattle>.me.EndSkip();
            }
        }

        protected override void onShow()
        {
            base.onShow();
            
        }
        /// <summary>
        /// Order: hide, switch to the activity main scene, run FirstBack or EndBack, clear the role
        /// models, then hide the main scene.
        /// </summary>
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ActivityMainScenePanel);
            if (Singleton<ExpedBeforeBattle>.me.isFirst)
            {
                Singleton<ExpedBeforeBattle>.me.FirstBack();
            }
            else
            {
                Singleton<ExpedBeforeBattle>.me.EndBack();
            }
            Singleton<ExpedBeforeBattle>.me.ClearRoleModels();
            Game.Ins.SetMainSceneShow(false);
        }
    }
}
