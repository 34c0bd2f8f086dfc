/*
 * Fills a popup for one selected member from fields the labour data manager holds (icon, level,
 * nick, title, pid, online state), then trims four action buttons. It finds the viewer's own
 * profession by matching the viewer's pid in the team member list and compares it with the
 * target's title string. Those data-manager fields must already describe the selected member
 * before the popup is shown, because every show reads them again. Each button hides the popup and
 * sends GetLabourChange with the stored pid and an action code. isNotGuanLi, set by other panels,
 * decides whether the last-online line appears.
 */
using DataMgr;
using Common;
using UnityEngine;
using System.Collections.Generic;
using Client;
using Client.Data;

namespace UI
{
    /// <summary>
    /// Popup for one selected member. The viewer's own profession and the target's title string
    /// decide which promote, demote and kick buttons show.
    /// </summary>
    public class UiLabourMgrPop : PanelBase
    {
        private UISprite IconSp;
        private UILabel Lv;
        private UILabel ItemName;
        private UILabel ZhiWei;
        private UIButton ShengHuiBtn;    //升会  
        private UIButton TichuHuiBtn;    //踢出
        private UIButton ShengFuhuiBtn;  //升副会长
        private UIButton PutongBtn;      //降成普通人
        private UILabel TimeLable;       //上次在线时间标签
        /// <summary>
        /// Caption object for the last-online line; it is toggled with isNotGuanLi, while TimeLable
        /// itself is only cleared and never hidden.
        /// </summary>
        private GameObject zuihouLable;
        private const PanelID id = PanelID.LabourMgrPopPanel;

        public override string GetResPath()
        {
            return "UiLabourMgrMemberManagementPopup.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.LabourMgrPopPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            IconSp = PanelTools.Find(Root, "TouXiang/TuBiao/Icon").GetComponent<UISprite>();
            Lv = PanelTools.Find(Root, "TouXiang/XinXi/Level").GetComponent<UILabel>();
            ItemName = PanelTools.Find(Root, "TouXiang/XinXi/MingZi").GetComponent<UILabel>();
            ZhiWei = PanelTools.Find(Root, "TouXiang/XinXi/ZhiWu").GetComponent<UILabel>();
            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");

            TimeLable = PanelTools.Find<UILabel>(Root, "TimeLabel");
            ShengHuiBtn = PanelTools.Find<UIButton>(Root, "ButtonGrounp/ShengHuiBtn");
            TichuHuiBtn = PanelTools.Find(Root, "ButtonGrounp/TichuHuiBtn").GetComponent<UIButton>();
            ShengFuhuiBtn = PanelTools.Find(Root, "ButtonGrounp/ShengFuhuiBtn").GetComponent<UIButton>();
            PutongBtn = PanelTools.Find(Root, "ButtonGrounp/PuTongBtn").GetComponent<UIButton>();
            zuihouLable = PanelTools.Find(Root, "LastTimeLabel");

            UIEventListener.Get(ShengHuiBtn.gameObject).onClick = ShengHuiClick;
            UIEventListener.Get(TichuHuiBtn.gameObject).onClick = TichuHuiClick;
            UIEventListener.Get(ShengFuhuiBtn.gameObject).onClick = ShengFuhuiClick;
            UIEventListener.Get(PutongBtn.gameObject).onClick = PutongClick;
            SetVisible(false);
        } 
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }
       
        protected override void onShow()
        {
            base.onShow();
            UpdateUi();
        }
        private void UpdateUi()
        {
            UpdateUiFromLabour();
        }
        /// <summary>
        /// Public, so other code can refresh the popup while it is already open without going
        /// through onShow.
        /// </summary>
        public void UpdateUiFromLabour()
        {
            IconSp.spriteName = DataManager.getLabourData().icon;
            Lv.text = DataManager.getLabourData().lv.ToString();
            ItemName.text = DataManager.getLabourData().nick;
            ZhiWei.text = DataManager.getLabourData().zhiwu;
            // isNotGuanLi controls the last-online line. ifOnLine 0 formats a stored time, 1 shows
            // an online text, and other values leave the label as it was.
            if (DataManager.getLabourData().isNotGuanLi == true)
            {
                zuihouLable.SetActive(true);
                if (DataManager.getLabourData().ifOnLine == 0)
                {
                    // The stored time is converted to a string, parsed by Utils.GetTime, and the
                    // resulting DateTime fills the placeholder in the Name21 format string.
                    System.DateTime time = Utils.GetTime(DataManager.getLabourData().time.ToString());
                    TimeLable.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name21), time);
                }
                else if (DataManager.getLabourData().ifOnLine == 1)
                {
                    TimeLable.text = Singleton<StringManager>.me.GetById(StringIndex.Name32);
                }
            }
            else
            {
                TimeLable.text = string.Empty;
                zuihouLable.SetActive(false);
            }
            // All buttons start visible and are then trimmed. If the viewer's pid is not found
            // among members, all four stay shown.
            AllBtnShowOrHide(true);
            // The loop does not break on a match, so the whole member dictionary is scanned;
            // entries whose pid differs from the viewer's do nothing.
            foreach (Net.Data.LabourMember item in Singleton<UserData>.me.player.Labour.Members.Values)
            {
                if (Singleton<UserData>.me.player.User.Pid == item.Pid)
                {
                    // Profession 2 is the highest rank here. Titles are compared as localized
                    // strings, so they must match the string table exactly.
                    if (item.Profession == 2)
                    {
                        // Worked case: a viewer with profession 2 and a target titled Name28 loses
                        // only the demote button, keeping promote to leader, kick and promote to
                        // deputy.
                        if (DataManager.getLabourData().zhiwu == Singleton<StringManager>.me.GetById(StringIndex.Name28))
                        {
                            PutongBtn.gameObject.SetActive(false);
                        }
                        else if (DataManager.getLabourData().zhiwu == Singleton<StringManager>.me.GetById(StringIndex.Name29))
                        {
                            // A Name29 target loses only promote to deputy, and a Name30 target
                            // loses all four. A title matching none of the three strings leaves
                            // every button shown.
                            ShengFuhuiBtn.gameObject.SetActive(false);
                        }
                        else if (DataManager.getLabourData().zhiwu == Singleton<StringManager>.me.GetById(StringIndex.Name30))
                        {
                            AllBtnShowOrHide(false);
                        }
                    }
                    else if (item.Profession == 1)
                    {
                        // Profession 1 can act only on a Name28 target, and only by kicking;
                        // Name29 and Name30 targets get no buttons.
                        if (DataManager.getLabourData().zhiwu == Singleton<StringManager>.me.GetById(StringIndex.Name28))
                        {
                            ShengHuiBtn.gameObject.SetActive(false);
                            PutongBtn.gameObject.SetActive(false);
                            TichuHuiBtn.gameObject.SetActive(true);
                            ShengFuhuiBtn.gameObject.SetActive(false);
                        }
                        else if (DataManager.getLabourData().zhiwu == Singleton<StringManager>.me.GetById(StringIndex.Name29))
                        {
                            AllBtnShowOrHide(false);
                        }
                        else if (DataManager.getLabourData().zhiwu == Singleton<StringManager>.me.GetById(StringIndex.Name30))
                        {
                            AllBtnShowOrHide(false);
                        }
                    }
                    else if (item.Profession == 0)
                    {
                        // Profession 0 hides every button for all three titles, so buttons remain
                        // only when the target's title matches none of them.
                        if (DataManager.getLabourData().zhiwu == Singleton<StringManager>.me.GetById(StringIndex.Name28))
                        {
                            AllBtnShowOrHide(false);
                        }
                        else if (DataManager.getLabourData().zhiwu == Singleton<StringManager>.me.GetById(StringIndex.Name29))
                        {
                            AllBtnShowOrHide(false);
                        }
                        else if (DataManager.getLabourData().zhiwu == Singleton<StringManager>.me.GetById(StringIndex.Name30))
                        {
                            AllBtnShowOrHide(false);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Sets all four action buttons to one state. It is called with true to reset before
        /// trimming and with false to hide everything.
        /// </summary>
        private void AllBtnShowOrHide(bool bo)
        {
            ShengHuiBtn.gameObject.SetActive(bo);
            PutongBtn.gameObject.SetActive(bo);
            TichuHuiBtn.gameObject.SetActive(bo);
            ShengFuhuiBtn.gameObject.SetActive(bo);

        }
        /// <summary>
        /// The second argument to GetLabourChange selects the action: 2 promote to leader, 3 kick,
        /// 1 promote to deputy, 0 demote.
        /// </summary>
        private void ShengHuiClick(GameObject go)
        {
            // The popup hides before the request is sent, so it closes whatever the server
            // answers.
            SetVisible(false);
            // pid is the selected member's id held by the data manager, not the viewer's own pid.
            DataManager.getLabourData().GetLabourChange(DataManager.getLabourData().pid, 2);
        }
        private void TichuHuiClick(GameObject go)
        {
            SetVisible(false);
            DataManager.getLabourData().GetLabourChange(DataManager.getLabourData().pid, 3);
        }
        private void ShengFuhuiClick(GameObject go)
        {
            SetVisible(false);
            DataManager.getLabourData().GetLabourChange(DataManager.getLabourData().pid, 1);
        }
        private void PutongClick(GameObject go)
        {
            SetVisible(false);
            DataManager.getLabourData().GetLabourChange(DataManager.getLabourData().pid, 0);
            // Marks the pending change as a demotion for handling after the server replies.
            DataManager.getLabourData().isJiangji = true;
        }
    }

}
