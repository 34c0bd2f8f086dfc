/*
 * Shows one drop item and the players who applied for it. Its data comes from the shared
 * bootyData, whose id and index the booty list panel sets before switching here. UpdateUI draws
 * the item and looks up LootsOrderList at that index for applicant ids. It then builds one row per
 * applicant. For a user with isHuiZhang set, each row's FenPeiMsg sends an allotment request. The
 * reply redraws this panel and refreshes the booty list panel.
 */
using Client;
using Common;
using DataMgr;
namespace UI
{
    using System.Collections.Generic;
    using Net;
    using StringIndex = global::StringIndex;
    using StringManager = global::StringManager;
    using UnityEngine;

    public class UiLabourInsBootyDetail : PanelBase
    {
        private UILabel sqNum;
        private UILabel itemName;
        private UISprite mIcon;
        private UISprite mKuang;
        private UISprite mDi;
        const PanelID id = PanelID.LabourInsBootyDetail;
        private GameObject mGrid;
        private GameObject itemPre;
        public UiLabourInsBootyDetail()
        {
        }
        public override string GetResPath()
        {
            return "UiLabourInstanceBootyDetails.prefab";
        }
       
        public override PanelID GetPanelID()
        {
            return PanelID.LabourInsBootyDetail;
        }
        protected override void Initimp(List<GameObject> prefabs)
        {
            itemPre = prefabs[1];
            mGrid = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid");
            sqNum = PanelTools.Find<UILabel>(Root, "ShenQingRenShu");
            itemName = PanelTools.Find<UILabel>(Root, "Name");
            mDi = PanelTools.Find<UISprite>(Root, "TuBiao/Di");
            mIcon = PanelTools.Find<UISprite>(Root, "TuBiao/Icon");
            mKuang = PanelTools.Find<UISprite>(Root, "TuBiao/Kuang");
            m_clostBtn = PanelTools.Find(Root,"ButtonClose");
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            GameUIManager.me.SetUIPanelDepth(mGrid.transform.parent.gameObject);
            UpdateUI();
        }

        public void UpdateUI()
        {
            Client.Data.LabourData.BootyDetailData data = DataManager.getLabourData().bootyData;
            ItemData item = Table<ItemData>.me.GetById(data.id);
            ParameterDef.SetItemAtlasAndIcon(mIcon, item.Icon,false);
            mKuang.spriteName = CardUtils.getQualityBoxName(item.Quality);
            // m_BgQuality is indexed by Quality - 1, so Quality 1 uses entry 0.
            mDi.spriteName = GameData.m_BgQuality[item.Quality-1];
            itemName.text = item.Name;
            int sqLength = 0;
            // A missing key and a null entry both leave the count at 0 and an empty list; only a
            // present array fills rows.
            if (DataManager.getLabourData().mInsChapterData.LootsOrderList.ContainsKey(data.index))
            {
                if (DataManager.getLabourData().mInsChapterData.LootsOrderList[data.index] != null)
                {
                    sqLength = DataManager.getLabourData().mInsChapterData.LootsOrderList[data.index].Length;
                    AddItem(DataManager.getLabourData().mInsChapterData.LootsOrderList[data.index]);
                }
                else
                {
                    AddItem(null);
                }
            }
            else 
            {
                AddItem(null);
            }
            // The label is built as prefix text, the applicant count, then suffix text.
            sqNum.text = StringManager.me.GetById(StringIndex.Name839) + sqLength + StringManager.me.GetById(StringIndex.Name840);
            
        }

        private void AddItem(int[] pids)
        {
            // The grid is cleared on every call, even for null, so applicants from a previous item
            // do not linger.
            PanelTools.DestroyGameObject(mGrid);
            if (pids == null)
            {
                return;
            }
            for (int i = 0; i < pids.Length; i++)
            {
                GameObject go = PanelTools.AddChild(mGrid, itemPre);
                // Rows are 88 units apart going down: row 0 is at y -40 and row 1 is at -128.
                go.transform.localPosition = new Vector3(-1.8f,-40-i*88,0f);
                UiLabourInsBootyDeItem item = go.GetComponent<UiLabourInsBootyDeItem>();
                item.UpdateUI(pids[i]);
                // The handler is attached only when isHuiZhang is set, the same flag that shows
                // the row's allot button.
                if (DataManager.getLabourData().isHuiZhang)
                {
                    item.FenPeiMsg += SendFenpeiMsg;
                }
            }
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        void SendFenpeiMsg(int index,int pid)
        {
            Client.Data.LabourData.BootyDetailData data = DataManager.getLabourData().bootyData;
            // The loot slot comes from bootyData.index and the recipient from pid, with the
            // chapter sent as mOpenId - 300.
            DataManager.getLabourData().SendLabourLootsDist(CallBack, DataManager.getLabourData().mOpenId - 300, data.index, pid);
        }

        void CallBack(List<MsgData> data)
        {
            
            UpdateUI();
            // The booty list panel is refreshed too, so its applicant counts match the new state.
            PanelManage.me.GetPanel<UiLabourInsBooty>(PanelID.LabourInsBooty).UpdateItem();
        }
    }
}
