/*
 * Shows a popup with the picture of the first entry in a shared activity queue held by the data
 * manager. The go button opens that activity: festival entries switch to the carnival panel, and
 * other types open through the activity data. Both the go and the close buttons then drop the
 * queue head and show the next entry, or hide the panel when at most one entry is left, without
 * removing it. A zero-recharge head is removed only after a 1.5 second delay, and clicks are
 * blocked until then. Hiding clears the activity data's m_CanShowAcPanel flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class UINewActivityTips : PanelBase
    {
        private const PanelID id = PanelID.ActivityTipsOpen;
        public UITexture activityPic;
        private GameObject gotoBtn;
        private UIPanel up;
        private float fIndex=0;

        /// <summary>
        /// Cleared while a zero-recharge entry waits for removal; both click handlers ignore input
        /// until SetShow sets it again.
        /// </summary>
        private bool isCanClcik=true;

        public UINewActivityTips()
        {

        }

        public override string GetResPath()
        {
            return "UiActiveTips.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.ActivityTipsOpen;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.Find(Root, "CloseButton");
            activityPic = PanelTools.Find<UITexture>(Root, "Tu");
            gotoBtn = PanelTools.Find(Root, "CheckButton");
            UIEventListener.Get(gotoBtn).onClick = OnGoHandle;

            // Starts hidden; UpdataShow fills in the texture for the current head.
            SetVisible(false);
        }



        protected override void onShow()
        {
            base.onShow();
        }

        public void UpdataShow()
        {
            // With an empty queue the previous texture is left in place.
            if (DataMgr.DataManager.getUiNewActivityTipsssData().activityList.Count > 0)
            {
                activityPic.mainTexture = Resources.Load<Texture2D>("UiTexUseCode/Word/" +
                                                                    DataMgr.DataManager
                                                                        .getUiNewActivityTipsssData().activityList[0]
                                                                        .mData.ActivityTextureId);
            }
        }

        private void OnGoHandle(GameObject go)
        {
            if (!isCanClcik)
                return;
            // Reads entry 0 without a count check, so the queue must hold at least one entry when
            // the button is clicked.
            if (DataMgr.DataManager.getUiNewActivityTipsssData().activityList[0].mData.Type == (int)Client.Data.ActivityType.TYPE_Festival)//节日节点
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CarnivalPanel, null, true);
            }
            else
            {
                DataMgr.DataManager.getNewActivityData().OpenNewSingleActivity((Client.Data.ActivityType)DataMgr.DataManager.getUiNewActivityTipsssData().activityList[0].mData.Type);
            }

            // Example: with 3 entries and a non-zero-recharge head, the head is removed at once,
            // leaving 2, and the new head is drawn. With 1 entry, the panel hides and that entry
            // stays queued.
            if (DataMgr.DataManager.getUiNewActivityTipsssData().activityList.Count > 1)
            {
                if (DataMgr.DataManager.getUiNewActivityTipsssData().activityList[0].mData.Type == (int)Client.Data.ActivityType.TYPE_ZeroRecharge)
                {
                    isCanClcik = false;
                    // Removal and redraw are deferred to SetShow. The click block stops a second
                    // click from removing another entry in the meantime.
                    Game.Ins.InvokeFun(SetShow, 1.5f);
                }
                else
                {
                    DataMgr.DataManager.getUiNewActivityTipsssData().activityList.RemoveAt(0);
                    UpdataShow();
                }

            }
            else
            {
                SetVisible(false);
            }
        }

        private void SetShow()
        {
            isCanClcik = true;
            DataMgr.DataManager.getUiNewActivityTipsssData().activityList.RemoveAt(0);
            UpdataShow();
        }

        protected override void onHide()
        {

            base.onHide();
            // Runs on every hide, including those from the go and close buttons.
            DataMgr.DataManager.getNewActivityData().m_CanShowAcPanel = false;
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            if (!isCanClcik)
                return;
            // Same queue step as the go button, but without opening the activity or applying the
            // zero-recharge delay.
            if (DataMgr.DataManager.getUiNewActivityTipsssData().activityList.Count > 1)
            {
                DataMgr.DataManager.getUiNewActivityTipsssData().activityList.RemoveAt(0);
                UpdataShow();
            }
            else
            {
                SetVisible(false);
            }
        }
    
    }
}
