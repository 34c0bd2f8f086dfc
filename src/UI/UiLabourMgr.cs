/*
 * Builds the labour management menu and shows only the buttons the current member's Profession
 * allows. Initimp finds the buttons, wires their click handlers and hides the panel. onShow reads
 * the member record from DataManager's labour data and switches each button on or off. Most
 * buttons open a sub-panel. JiesanBtn and QuitBtn instead show a confirmation tip and listen for
 * PormoptCloseMsg, and that handler unsubscribes, hides the panel and sends the matching request.
 */
using DataMgr;
using Common;
using UnityEngine;
using System.Collections.Generic;

namespace UI
{
    public class UiLabourMgr : PanelBase
    {
        public UIButton ApplyBtn;
        public UIButton ManageBtn;
        public UIButton GonggaoBtn;
       
        public UIButton SetBtn;
        public UIButton JiesanBtn;
        public UIButton QuitBtn;

        /// <summary>
        /// Red marker on ApplyButton; its visibility is set only by CheckRedPoint.
        /// </summary>
        private GameObject RedPointObj;
        
        private const PanelID id = PanelID.LabourMgrPanel;

        public override string GetResPath()
        {
            return "UiLabourMgr.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.LabourMgrPanel;
        }
        protected override void Initimp(List<GameObject> prefabs)
        {
            // These paths are relative to Root, so the prefab must keep this ButtonGroup hierarchy
            // for every lookup below.
            ApplyBtn = PanelTools.Find(Root, "ButtonGroup/ApplyButton").GetComponent<UIButton>();
            RedPointObj = PanelTools.Find(Root, "ButtonGroup/ApplyButton/RedPoint");
            ManageBtn = PanelTools.Find(Root, "ButtonGroup/ManagerButton").GetComponent<UIButton>();
            GonggaoBtn = PanelTools.Find(Root, "ButtonGroup/GonggaoButton").GetComponent<UIButton>();
            SetBtn = PanelTools.Find(Root, "ButtonGroup/SetButton").GetComponent<UIButton>();
            JiesanBtn = PanelTools.Find(Root, "ButtonGroup/JiesanButton").GetComponent<UIButton>();
            QuitBtn = PanelTools.Find(Root, "ButtonGroup/QuitButton").GetComponent<UIButton>();

            // Assigned to the inherited close-button field; closing is handled by the
            // OnCloseBtnClick override.
            m_clostBtn = PanelTools.FindChild(Root, "CloseButton");

            UIEventListener.Get(ApplyBtn.gameObject).onClick = OnApplyClick;
            UIEventListener.Get(ManageBtn.gameObject).onClick = OnManagerClick;
            UIEventListener.Get(GonggaoBtn.gameObject).onClick = OnGongGaoClick;
            UIEventListener.Get(SetBtn.gameObject).onClick = OnSetMgrClick;
            UIEventListener.Get(JiesanBtn.gameObject).onClick = OnJiesanClick;
            UIEventListener.Get(QuitBtn.gameObject).onClick = OnQuitClick;
            // Starts hidden; button visibility is decided later in onShow, not here.
            SetVisible(false);
        }
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
            // The same isNotGuanLi flag is also set true in OnManagerClick before the member panel
            // opens.
            DataManager.getLabourData().isNotGuanLi = true;
        }
        protected override void onShow()
        {
            base.onShow();
            Net.Data.LabourMember labour = DataManager.getLabourData().GetLabourInfo();
            // A Profession value other than Normal, Manager or Boss reaches default, and every
            // button keeps whatever state the previous show left it in.
            switch ((Client.Data.LabourMemeberType)labour.Profession)
            {
                // A plain member sees only QuitBtn.
                case Client.Data.LabourMemeberType.Normal:
                    QuitBtn.gameObject.SetActive(true);
                    ApplyBtn.gameObject.SetActive(false);
                    ManageBtn.gameObject.SetActive(false);
                    SetBtn.gameObject.SetActive(false);
                    GonggaoBtn.gameObject.SetActive(false);
                    JiesanBtn.gameObject.SetActive(false);
                    break;
                // A manager gets every button except JiesanBtn, and the apply marker is refreshed.
                case Client.Data.LabourMemeberType.Manager:
                    QuitBtn.gameObject.SetActive(true);
                    ApplyBtn.gameObject.SetActive(true);
                    ManageBtn.gameObject.SetActive(true);
                    SetBtn.gameObject.SetActive(true);
                    GonggaoBtn.gameObject.SetActive(true);
                    JiesanBtn.gameObject.SetActive(false);
                    CheckRedPoint();
                    break;
                // A boss gets every button except QuitBtn; this is the only case that shows
                // JiesanBtn.
                case Client.Data.LabourMemeberType.Boss:
                    QuitBtn.gameObject.SetActive(false);
                    ApplyBtn.gameObject.SetActive(true);
                    ManageBtn.gameObject.SetActive(true);
                    SetBtn.gameObject.SetActive(true);
                    GonggaoBtn.gameObject.SetActive(true);
                    JiesanBtn.gameObject.SetActive(true);
                    CheckRedPoint();
                    break;

                default:
                    break;
            }
        }
        protected override void onHide()
        {
            base.onHide(); 
        }
        public void CheckRedPoint()
        {
            // The marker follows CheckMgrRedPoint. onShow calls this only for Manager and Boss, so
            // a Normal member's marker is never refreshed, but ApplyBtn is hidden in that case
            // anyway.
            RedPointObj.SetActive(DataManager.getLabourData().CheckMgrRedPoint());
        }
        private void OnApplyClick(GameObject go)
        {
            // Opens the apply panel with SwitchOnlyPanel. The Gonggao, Set and Manage handlers
            // follow the same pattern with their own PanelID.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourMgrApplyPanel, null, true);
        }
        private void OnManagerClick(GameObject go)
        {
            DataManager.getLabourData().isNotGuanLi = true;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourMgrMemberPanel, null, true);
        }
        private void OnGongGaoClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourMgrNoticePanel, null, true);
        }
        private void OnSetMgrClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourMgrSetPanel, null, true);
        }
        private void OnJiesanClick(GameObject go)
        {
            // Shows tip string Name35 and adds OnAcceptMsg as a PormoptCloseMsg listener; the
            // listener is added again on every click.
            PanelManage.me.ShowCommonTips_2(Singleton<StringManager>.me.GetById(StringIndex.Name35), ErrorID.Def);
            ObserverEvent.AddEventListener(SLG.eEventType.PormoptCloseMsg, OnAcceptMsg);
        }
        private void OnQuitClick(GameObject go)
        {
            PanelManage.me.ShowCommonTips_2(Singleton<StringManager>.me.GetById(StringIndex.Name36), ErrorID.Def);
            ObserverEvent.AddEventListener(SLG.eEventType.PormoptCloseMsg, OnAcceptQuitMsg);
        }
        private void OnAcceptMsg(ObserverEventArgs args)
        {
            // Unsubscribes from PormoptCloseMsg before acting, then hides the panel and calls
            // GetLabourDel.
            ObserverEvent.RemoveEvent(SLG.eEventType.PormoptCloseMsg);
            SetVisible(false);
            DataManager.getLabourData().GetLabourDel();
        }
        private void OnAcceptQuitMsg(ObserverEventArgs args)
        {
            ObserverEvent.RemoveEvent(SLG.eEventType.PormoptCloseMsg);
            SetVisible(false);
            // Same sequence as OnAcceptMsg, paired with OnQuitClick, ending in GetLabourQuit.
            DataManager.getLabourData().GetLabourQuit();
        }
    }

}
