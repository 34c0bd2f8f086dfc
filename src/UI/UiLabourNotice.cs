/*
 * Builds the labour notice panel from its prefab. Initimp looks up the text input under
 * ShuruKuang/Bg, registers ButtonClose as the close button and sends SureBtn clicks to SureClick.
 * It then hides the panel until a switch shows it.
 */
namespace UI
{
    using System.Collections.Generic;
    using UnityEngine;

    public class UiLabourNotice : PanelBase
    {
        private UIButton SureBtn;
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
            this.inputField = PanelTools.Find(this.Root, "ShuruKuang/Bg").GetComponent<UIInput>();
            // Stored in the base panel's close-button field, the same field UiLabourShopRef pairs
            // with its OnCloseBtnClick override.
            this.m_clostBtn = PanelTools.FindChild(this.Root, "ButtonClose");
            UIEventListener.Get(PanelTools.FindChild(this.Root, "SureBtn").gameObject).onClick = new UIEventListener.VoidDelegate(this.SureClick);
            if (this.inputField != null)
            {
            }
            this.SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
        }

        private void SureClick(GameObject go)
        {
        }
    }
}
