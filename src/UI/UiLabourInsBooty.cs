/*
 * Lists the drop items of the currently opened chapter, one row per drop group entry, and lets the
 * player apply for one. UpdateItem rebuilds the rows only when mOpenId differs from the chapter
 * last drawn; otherwise it just refreshes the existing rows. Each row raises SendMsg to apply and
 * ShowXiangQing to open details. Applying asks for confirmation when the player already holds an
 * order, then sends the request; its reply calls UpdateItem again. Opening details writes id and
 * index into the shared bootyData before switching to the detail panel.
 */
using Client;
using Client.Data;
using Common;
using DataMgr;
namespace UI
{
    using System.Collections.Generic;
    using Net;
    using Net.Data;
    using StringIndex = global::StringIndex;
    using StringManager = global::StringManager;
    using UnityEngine;

    public class UiLabourInsBooty : PanelBase
    {
        private GameObject mGrid;
        const PanelID id = PanelID.LabourInsBooty;
        private GameObject mBootyItem;
        private GameObject mScroll;
        /// <summary>
        /// Starts at 0, so the first UpdateItem builds rows unless mOpenId is also 0.
        /// </summary>
        private int nowShowID;
        private List<UiLabourInsBootyItem> items = new List<UiLabourInsBootyItem>();
        private int index;
        public UiLabourInsBooty()
        {
        }
        public override string GetResPath()
        {
            return "UiLabourInsBooty.prefab";
        }
     
        public override PanelID GetPanelID()
        {
            return PanelID.LabourInsBooty;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            mScroll = PanelTools.Find(Root, "ScrollViewBody/ScrollView");
            mGrid = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid");
            mBootyItem = prefabs[1];
            m_clostBtn = PanelTools.Find(Root, "ButtonClose");
            SetVisible(false);
        }
        protected override void onShow()
        {
            base.onShow();
            GameUIManager.me.SetUIPanelDepth(mScroll.gameObject);
            UpdateItem();
        }
        public void UpdateItem( )
        {
            // A changed chapter forces a rebuild; the same chapter only redraws the rows already
            // held in items.
            if (nowShowID != DataManager.getLabourData().mOpenId)
            {
                // DesGameObject runs on the grid, and items is cleared, so stale rows are not
                // refreshed later.
                DesGameObject();
                items.Clear();
                nowShowID = DataManager.getLabourData().mOpenId;
                InstanceChapterData data = Table<InstanceChapterData>.me.GetById(DataManager.getLabourData().mOpenId);
                for (int i = 0; i < data.DropGroup.Length; i++)
                {
                    GameObject go = PanelTools.AddChild(mGrid, mBootyItem);
                    // Rows are placed by hand 105 units apart going down: row 0 is at y 10.77 and
                    // row 2 is at 10.77 - 210 = -199.23.
                    go.transform.localPosition = new Vector3(-9f, 10.77f - i * 105, 0f);
                    UiLabourInsBootyItem item = go.GetComponent<UiLabourInsBootyItem>();
                    item.id = data.DropGroup[i];
                    item.index = i;
                    item.UpdateUI();
                    // Removing each handler before adding it keeps one subscription per handler.
                    item.SendMsg -= SendQing;
                    item.SendMsg += SendQing;
                    item.ShowXiangQing -= XiangQingBtn;
                    item.ShowXiangQing += XiangQingBtn;
                    items.Add(item);
                }
            }
            else 
            {
                for (int i = 0; i < items.Count; i++)
                {
                    items[i].UpdateUI();
                }
            }

        }
        void DesGameObject()
        {
            PanelTools.DestroyGameObject(mGrid);
        }
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }


        void XiangQingBtn(int id,int index)
        {
            DataManager.getLabourData().bootyData.id = id;
            DataManager.getLabourData().bootyData.index = index;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourInsBootyDetail);
        }

        void SendQing(int index)
        {
            // The index is kept in a field because SendLootSorder may run later as the confirm
            // callback, which takes no arguments.
            this.index = index;
            if (Singleton<UserData>.me.player.Labour.InstanceData.LootsOrder != null)
            {
                UI.PanelManage.me.ShowCommonTips_3(StringManager.me.GetById(StringIndex.Name833),ErrorID.Def,SendLootSorder,null);
            }
            else
            {
                SendLootSorder();
            }
        }

        void SendLootSorder()
        {
            // The chapter is sent as mOpenId - 300, the same offset used for the player's labour
            // data keys.
            DataManager.getLabourData().SendLabourLootSorder(MsgBack, DataManager.getLabourData().mOpenId - 300, index);
        }
        void MsgBack(List<MsgData> data)
        {
            // mOpenId has not changed, so this refreshes the rows in place to show the new
            // application state.
            UpdateItem();
        }
    }
}
