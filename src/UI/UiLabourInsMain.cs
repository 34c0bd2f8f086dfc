/*
 * Lists the labour instance chapters. Each show requests fresh labour data, and the reply flags
 * whether the player is a member with profession 2 before the list is refreshed. The first reply
 * builds one LabourInsItem per chapter id from the labour data, chaining each to the one before it
 * for unlock checks; later replies only refresh the existing rows. A challenge click records the
 * chosen chapter id as mOpenId and opens the chapter panel, and the allot button fetches a loot
 * log and hands it to the record panel.
 */
using System.Collections.Generic;
using UnityEngine;
using Net;
using Client.Data;
using Net.Data;
using Common;
using DataMgr;
namespace UI
{
    /// <summary>
    /// 劳工寄送副本界面
    /// </summary>
    public class UiLabourInsMain : PanelBase
    {
        private const PanelID id = PanelID.LabourInsMainPanel;
        private GameObject mGrid;
        private UIScrollView mScroll;
        /// <summary>
        /// Row controllers, built once and kept for the panel's lifetime; their count decides
        /// between building and refreshing.
        /// </summary>
        private List<LabourInsItem> Items = new List<LabourInsItem>();

        private GameObject ItemPrefab;

        private UITexture m_tex;
        public UiLabourInsMain()
        {

        }

        public override string GetResPath()
        {
            return "UiLabourInstanceChapter.prefab";
        }
        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_tex = PanelTools.Find<UITexture>(Root, "BgPic");
            ResourceManager.me.SetTexture(m_tex, "UiTexUseCode/Mission/BgMission", "BgMission");

            UIEventListener.Get(PanelTools.Find(Root, "GuiZeButton")).onClick = OnRuleClcik;

            mScroll = PanelTools.Find<UIScrollView>(Root, "ScrollViewBody/ScrollView");

            UIEventListener.Get(PanelTools.Find(Root, "FenPeiButton")).onClick = OnFenPeiClick;


            mGrid = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid");
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
            
            // Index 1 of the prefab list is the chapter row.
            ItemPrefab = prefabs[1];
            SetVisible(false);
        }

        //显示界面
        protected override void onShow()
        {
            base.onShow();

            GameUIManager.me.SetUIPanelDepth(mScroll.gameObject);

            SendOpenLabourIns();
        }

        //规则
        private void OnRuleClcik(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourInsRulePanel, null);
        }

        //--------------------------------
        /// <summary>
        /// 请求副本界面数据
        /// </summary>
        public void SendOpenLabourIns()
        {
            DataManager.getLabourData().SendLabourOpen(OpenLabourBack);
        }

        private void OpenLabourBack(List<MsgData> data)
        {
            DataManager.getLabourData().isHuiZhang = false;
            // isHuiZhang is reset first, so it stays false when the player is not among the
            // members or has another profession.
            if (UserData.me.player.Labour.Members.ContainsKey(UserData.me.player.User.Pid))
            {
                LabourMember member = UserData.me.player.Labour.Members[UserData.me.player.User.Pid];
                if (member.Profession == 2)
                {
                    DataManager.getLabourData().isHuiZhang = true;
                }
            }
            UpdateScroll();
        }


        private void UpdateScroll()
        {
            if (Items.Count == 0)
            {
                AddItem();
            }
            else
            {
                UpdateItem();
            }
            //重置Scroll位置
            SpringPanel.Begin(mScroll.gameObject, new Vector3(0.0f, 0.0f, 0.0f), 8.0f);
        }


        private void AddItem()
        {
            // GetIds runs before the loop that reads insId from the same labour data.
            DataManager.getLabourData().GetIds();
            for (int i = 0; i < DataManager.getLabourData().insId.Count; i++)
            {
                GameObject go = PanelTools.AddChild(mGrid, ItemPrefab);
                LabourInsItem item = new LabourInsItem();
                item.id = DataManager.getLabourData().insId[i];

                // The first row keeps lastId 0 and so is always unlocked.
                if (i != 0)
                {
                    item.lastId = DataManager.getLabourData().insId[i - 1];
                }

                // The row is named with its chapter id; OnTiaoZhanClick parses the clicked
                // button's parent name back into mOpenId, so the buttons must stay direct children
                // of the row.
                go.name = item.id.ToString();
                // Rows are 120 units apart starting at y = 29, e.g. the second at -91.
                go.transform.localPosition = new Vector3(13, -i * 120 + 29, 0);
                // Init must come before UpdateShow(true), which writes to the widgets Init finds.
                item.Init(go, OnTiaoZhanClick);
                item.UpdateShow(true);
                Items.Add(item);
            }
        }


        private void UpdateItem()
        {
            for (int i = 0; i < Items.Count; i++)
            {
                Items[i].UpdateShow();
            }
        }


        private void OnGoToInstanceClick(GameObject go)
        {
            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourInsChapter, null);
        }


        private void OnTiaoZhanClick(GameObject go)
        {
            // int.Parse throws if the parent name is not a number.
            DataManager.getLabourData().mOpenId = int.Parse(go.transform.parent.name);

            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourInsChapter, null);
        }

        private void OnFenPeiClick(GameObject go)
        {
            DataManager.getLabourData().SendlootsLog(CallBack);
        }


        private void CallBack(List<MsgData> data)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourInsAllotRecordPanel, null);

            // The loot log reply is passed on after the record panel has been switched to.
            PanelManage.me.GetPanel<UiLabourInsAllotRecordPanel>(PanelID.LabourInsAllotRecordPanel).UpdateUi(data);
        }


        public void UpdateShow()
        {

        }

    }
}
