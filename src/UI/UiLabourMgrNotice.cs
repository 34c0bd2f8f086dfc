/*
 * Shows a text input filled with the team's stored Claim text and, on confirm, passes the label's
 * text to GetLabourClaim on the labour data manager. Each show overwrites whatever was typed
 * before, so an unsent edit is lost when the panel is reopened. Confirming sends the request but
 * does not hide the panel.
 */
using DataMgr;
using Common;
using UnityEngine;
using System.Collections.Generic;
using Client;
using Client.Data;
using SLG;

namespace UI
{
    /// <summary>
    /// Edits the team notice. The input is prefilled from the current Claim text when shown.
    /// </summary>
    public class UiLabourMgrNotice : PanelBase
    {
        private UIInput inputField;
        private const PanelID id = PanelID.LabourMgrNoticePanel;

        public override string GetResPath()
        {
            return "UiLabourMgrNotice.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.LabourMgrNoticePanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            inputField = PanelTools.Find(Root, "ShuruKuang/Input").GetComponent<UIInput>();
            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");
            UIEventListener.Get(PanelTools.FindChild(Root, "SureBtn").gameObject).onClick = SureClick;
            SetVisible(false);
        } 
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }
       
        protected override void onShow()
        {
            base.onShow();
            // SureClick reads this same label, so the stored Claim is sent back unchanged if the
            // user confirms without typing.
            inputField.label.text = Singleton<UserData>.me.player.Labour.Claim;
        }
        private void SureClick(GameObject go)
        {
            // Checks only for null, so an empty notice is still sent.
            if (inputField.label.text != null)
            {
                DataManager.getLabourData().GetLabourClaim(inputField.label.text);
            }
        }
    }

}
