/*
 * Shows the training part for the card that UiCardData currently holds. Initimp finds the back
 * button and the UiPeiYang child, reuses its UiChallengePanel or adds one, initialises it and
 * hides the panel. Each show hands the current card to the challenge data, sets isFromChanlenge
 * and redraws the part. Hiding clears the flag again, so it is true only while this panel is
 * shown.
 */
using System.Collections.Generic;
using Client.Data;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The aptitude training of a card (prefab UiCard/UiChallengeMain): the training part
    /// (UiChallengePanel) for the card the card screen shows.
    /// </summary>
    public class UIChanllengeMain : PanelBase
    {
        const PanelID id = PanelID.AptitudeMain;

        private UiChallengePanel m_challenge;

        public override string GetResPath()
        {
            return "UiChallengeMain.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/Button_Back");
            GameObject part = PanelTools.FindChild(Root, "UiPeiYang");
            m_challenge = part.GetComponent<UiChallengePanel>() ?? part.AddComponent<UiChallengePanel>();
            m_challenge.Init();
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            // The card is handed over before UpdateUi, so the part draws the card selected now and
            // not the one from an earlier show.
            DataMgr.DataManager.getChallengeData().SetCardData(Singleton<UiCardData>.me.card);
            DataMgr.DataManager.getChallengeData().isFromChanlenge = true;
            m_challenge.UpdateUi();
        }

        protected override void onHide()
        {
            base.onHide();
            DataMgr.DataManager.getChallengeData().isFromChanlenge = false;
        }
    }
}
