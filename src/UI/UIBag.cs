/*
 * Runs the bag panel: a column of category tabs, a pooled scroll list of the items under the
 * chosen category, and a details pane for the selected item. Showing the panel calls UpdateBag,
 * which reads the bag type and its filters from UiBagData, creates pooled tabs as needed, lays
 * them out and selects the tab stored in UiBagData.me.bagIndex. Selecting a tab sets the filter in
 * UiBagData, and UpdateUi then rebuilds the list through OptimizeScroll, whose OnItemBack callback
 * binds each row and its click.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

using Client.Data;
using Common;
using DataMgr;
namespace UI
{
    public enum BAG_PEEK
    {
        PEEK_COMOM,
        PEEK_EQUIP,
        PEEK_MAX
    }
    public class UIBag : PanelBase
    {
        /// <summary>
        /// Tab indices InitClick takes: Bag is the first tab, the whole bag (Filter.All).
        /// </summary>
        public static class ButtonType
        {
            public const int Bag = 0;
        }

        List<BagTab> bagTabList = new List<BagTab>();

        public delegate void ShowPanelEvent(string ItemName, string ItemSale, string ItemOwnNum,Item dicData);
        /// <summary>
        /// Initimp subscribes OnShowClick, so raising this opens the sell panel for the given item.
        /// </summary>
        public ShowPanelEvent ShowClick;
		
		public UIScrollView ScrollView;
		public GameObject Grid;
        public GameObject ScrollGo;
		
		public GameObject ItemPrefab;
        GameObject mGrid;
        GameObject mPrefab;
        public GameObject DetailsPanel;
        public UIBagDetails BagDetails;

        /// <summary>
        /// Data index of the selected row, or -1 when none is selected; a second click on the same
        /// row sets it back to -1.
        /// </summary>
        int mPreClickItemIndex = -1;
        GameObject XuanZhong;
        GameObject ShuXingScrollGo;

        UIPanel scrollPanle;
        private UILabel noItemTiShi;
        private UILabel bagTitle;
        List<GameObject> BagItemArr;

		private OptimizeScroll mOptimizeScroll;

        const PanelID id = PanelID.BagPanel;
        UILabel m_lEquipLimit;
        private Vector3 oriScrPos = new Vector3(135, -75, 0);
        private Vector2 offSet = new Vector2(0, 18);
        GameObject nextHandel;
        GameObject preHandel;

        List<UiBagData.ListArea.Filter> listFilters;

        private ENUM_BAGTYPE bagType;
        public bool isShowFirstItem;
        public override string GetResPath()
        {
            return "UIBag.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.BagPanel;
        }
        UITexture m_tex;
        /// <summary>
        /// Caches scene children; prefabs[1] becomes each list row and prefabs[2] each tab. The
        /// panel is hidden until it is shown.
        /// </summary>
        protected override void Initimp(List<UnityEngine.GameObject> prefabs)
        {
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/Button_Back");
            m_tex = PanelTools.Find<UITexture>(Root,"BgPic");
            Singleton<ResourceManager>.me.SetTexture(m_tex, "UiTexUseCode/Mission/BgMission", "BgMission");
            noItemTiShi = PanelTools.Find<UILabel>(Root, "ScrollViewList/TiShi");
            ItemPrefab = prefabs[1];
            mPrefab = prefabs[2];
            mGrid = PanelTools.Find(Root, "TabParent");
            bagTitle = PanelTools.Find<UILabel>(Root, "Bg/BiaoTi");
            BagDetails = PanelTools.FindChild(Root, "DetailPanel").GetComponent<UIBagDetails>();

            DetailsPanel = PanelTools.FindChild(Root, "DetailPanel");
            ScrollView = PanelTools.FindChild(Root, "ScrollViewList").GetComponent<UIScrollView>();
            Grid = PanelTools.Find(Root, "ScrollViewList/grid");
            mOptimizeScroll = Grid.GetComponent<OptimizeScroll>();
            ScrollGo = PanelTools.FindChild(Root, "ScrollViewList");
            ShuXingScrollGo = PanelTools.Find(Root, "DetailPanel/ScrollViewBody/ScrollView");
            m_lEquipLimit = PanelTools.FindChild<UILabel>(Root, "ShangXian");
            preHandel = PanelTools.Find(Root, "HuaDong/Zuo");
            nextHandel = PanelTools.Find(Root, "HuaDong/You");
            UIEventListener.Get(preHandel).onClick = OpenPreShop;
            UIEventListener.Get(nextHandel).onClick = OpenNextShop;
            BagDetails.gameObject.SetActive(false);
            BagItemArr = new List<GameObject>();
            ShowClick += OnShowClick;
            SetVisible(false);
        }
        private void OpenNextShop(GameObject go)
        {
            // Both arrows send the view back to the first tab before UiBagData switches to another
            // bag.
            UiBagData.me.bagIndex = 0;
            UiBagData.me.SetNextHandel();
        }

        private void OpenPreShop(GameObject go)
        {
            UiBagData.me.bagIndex = 0;
            UiBagData.me.SetPreHandel();
        }
        private void InitTap()
        {
            if (listFilters == null)
            {
                listFilters = new List<UiBagData.ListArea.Filter>();
            }
            bagType = UiBagData.me.getBagTtpe();
            // listFilters is replaced by UiBagData's filter list for the current bag type.
            listFilters = UiBagData.me.getFilterList(bagType);
        }

        private void UpdataTitle()
        {
            // Table ids are one above the enum value, so the first bag type reads row 1.
            BagContentData _item = Table<BagContentData>.me.GetById((int) bagType+1);
            if (_item != null)
            {
                bagTitle.text = _item.BagName;
            }
        }
        /// <summary>
        /// Only grows the set of tabs. UpdateTab hides surplus tabs rather than releasing them, and
        /// ClearData returns all of them to the pool.
        /// </summary>
        private void UpdateFilterNum()
        {
            int needNum = listFilters.Count;
            int numNow= bagTabList.Count;
            for (int i = 0; i < (needNum - numNow); i++)
            {
                AddTab();
            }
        }

        private void AddTab()
        {
            GameObject go = ObjectsPoolMgr.me.GetItemPrefabInPool(mPrefab);
            go.transform.parent = mGrid.transform;
            go.transform.localScale = Vector3.one;
            go.SetActive(false);
            go.SetActive(true);
            BagTab tab = new BagTab();
            tab.Init(go, InitClick);
            bagTabList.Add(tab);
        }

        private void UpdateTab()
        {
            int needNum = listFilters.Count;
            int numNow = bagTabList.Count;
            for (int i = 0; i < numNow; i++)
            {
                if (i < needNum)
                {
                    bagTabList[i].SetActive(true);
                    bagTabList[i].UpdateShow(listFilters[i],i);
                    // Tabs stack 65 units apart starting at y = -50, so the third tab (i = 2) sits
                    // at -180.
                    bagTabList[i].Root.transform.localPosition = new Vector3(-70, -50 - 65 * i, 0);
                }
                else
                {
                    bagTabList[i].SetActive(false);
                }
            }
            UpdateRedShow();
        }

        public void UpdateRedShow()
        {
            for (int i = 0; i < bagTabList.Count; i++)
            {
                bagTabList[i].SetRed();
            }
        }

        public void ClearData()
        {
            for (int i = 0; i < bagTabList.Count; i++)
            {
                // Tabs go back to the object pool and the list is emptied, so the next UpdateBag
                // creates them all again.
                ObjectsPoolMgr.me.RevoveryItemPrefabToPool(bagTabList[i].Root);
            }
            bagTabList.Clear();
        }

        private void  UpdateBtnShow()
        {
            // The arrows appear only when more than one bag is open.
            bool isCanChange = UiBagData.me.getOpenBag().Count > 1;
            preHandel.SetActive(isCanChange);
            nextHandel.SetActive(isCanChange);
        }

        protected override void onShow()
        {
            base.onShow();
            UpdateBag();
        }

        public void UpdateBag()
        {
            InitTap();
            UpdateFilterNum();
            UpdateTab();
            ScrollGo.SetActive(true);
            mDepthCount++;
            GameUIManager.me.SetUIPanelDepth(ScrollGo);
            mDepthCount++;
            GameUIManager.me.SetUIPanelDepth(PanelTools.FindChild(DetailsPanel, "DetailsScroll"));
            mDepthCount++;
            GameUIManager.me.SetUIPanelDepth(ShuXingScrollGo);
            // Highlights the stored tab and rebuilds the list; listFilters must already hold the
            // current bag's filters.
            InitClick(UiBagData.me.bagIndex);
            UpdataTitle();
            UpdateBtnShow();
            isShowFirstItem = true;
        }

        /// <summary>
        /// id indexes listFilters, so it must be below listFilters.Count, or the list indexer
        /// throws. Every other tab is set to its normal state, and the details pane closes until a
        /// row is selected.
        /// </summary>
        public void InitClick(int id)
        {
            for (int i = 0; i < bagTabList.Count;i++ )
            {
                if (i == id)
                    bagTabList[i].SetSate(true);
                else
                    bagTabList[i].SetSate(false);
            }
            BagDetails.gameObject.SetActive(false);
            UiBagData.me.SetFilter(listFilters[id]);
            UpdateUi(true, 0);
        }

        void onCallBack()
        {
            UpdateUi(true, 0);
        }

        void OnShowClick( string ItemName, string ItemSale, string ItemOwnNum,Item dicData)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.BagSellPanel, null, true);
            // Opens the sell panel and fills it with the clicked item's name, price text and owned
            // count.
            PanelManage.me.GetPanel<UIBagSell>(PanelID.BagSellPanel).UpdateUi( ItemName, ItemSale, ItemOwnNum,  dicData);
		}

        void ClearListItems()
        {
            for (int i = 0; i < BagItemArr.Count; i++)
            {
                GameObject go = BagItemArr[i];
                // Rows are destroyed rather than returned to a pool.
                GameObject.Destroy(go);
            }
            BagItemArr.Clear();
        }

        public void UpdateUi(bool resetSelectIndex = false, int useItemId = 0)
        {
            string tips = string.Empty;
            bool needCallback = false;
            UiBagData.me.UpdateOpen();
            // A reset, or using up the last of useItemId (count 0 or less), clears the selection
            // and rebuilds the whole list. Otherwise only the selected row is redrawn.
            if (resetSelectIndex)
            {
                mPreClickItemIndex = -1;
                needCallback = true;
            }
            else if (useItemId != 0)
            {
                long count = UiBagData.me.GetDrugCountById(useItemId);
                if (count <= 0)
                {
                    mPreClickItemIndex = -1;
                    needCallback = true;
                }
            }
			
			if (UiBagData.me.listArea.filter == UiBagData.ListArea.Filter.All || UiBagData.me.listArea.filter == UiBagData.ListArea.Filter.Other || UiBagData.me.listArea.filter == UiBagData.ListArea.Filter.QualityStone)
            {
                UiBagData.me.listArea.items.Sort(Utils.BagSort);
            }
            // Lists under BaoShi and GemPiece keep the order UiBagData gives them; every other
            // filter is sorted with Utils.BagSort.
            if (UiBagData.me.listArea.filter != UiBagData.ListArea.Filter.BaoShi && UiBagData.me.listArea.filter != UiBagData.ListArea.Filter.GemPiece)
            {
                UiBagData.me.listArea.items.Sort(Utils.BagSort);
            }
            if (UiBagData.me.listArea.filter == UiBagData.ListArea.Filter.Equip)
            {
                tips = Singleton<StringManager>.me.GetById(StringIndex.Name921);
                m_lEquipLimit.gameObject.SetActive(true);
            }
            else
            {
                tips = Singleton<StringManager>.me.GetById(StringIndex.Name922);
                m_lEquipLimit.gameObject.SetActive(false);
            }

            if (!needCallback)
            {
                // Redraws the selected row, or row 0 when nothing is selected. This needs at least
                // one item in the list.
                int _index = mPreClickItemIndex != -1 ? mPreClickItemIndex : 0;
                GameObject _Item = mOptimizeScroll.getIndexObj(_index);
                OnItemBack(_Item, _index, UiBagData.me.listArea.items[_index]);
            }
            else
                mOptimizeScroll.SetData(OnItemBack, UiBagData.me.listArea.items, ItemPrefab);
            noItemTiShi.gameObject.SetActive(UiBagData.me.listArea.items.Count>0?false:true);
            noItemTiShi.text = tips;
            if (UiBagData.me.listArea.items.Count <= 16)
            {
                ScrollView.enabled = false;
            }
            else
            {
                ScrollView.enabled = true;
            }
            // Capacity is 200 plus 20 per VIP level, so VIP 3 gives 260.
            m_lEquipLimit.text = EquipList.me.mBagEquip.Count + "/" + (200 + UserData.me.player.Vip*20);
        }

        private BagItem mBagitemData;
        private Item mItemData;
        /// <summary>
        /// OptimizeScroll calls this for each row object it binds, passing the row's data index and
        /// item. A BagItem is added when the row lacks one.
        /// </summary>
        private void OnItemBack(GameObject go, int index, object obj)
        {
            mBagitemData = go.GetComponent<BagItem>();
            if (mBagitemData == null)
            {
                mBagitemData = go.AddComponent<BagItem>();
            }
            mItemData = obj as Item;
            mBagitemData.InitShow(mItemData, true, BagItem.BagItemPanelType.Bag);
            mBagitemData.dataIndex = index;
            UIEventListener.Get(go).onClick = onClickHandle;
            // Row 0 is clicked automatically unless it is already selected, because a click on the
            // selected row would deselect it. After a reset to -1, the first item therefore opens
            // in the details pane.
            if (index == 0 && mPreClickItemIndex != 0)
            {
                onClickHandle(go);
            }
        }

        public void RepositionList()
        {
            ScrollView.DisableSpring();
        }

		public void updateItem(bool IsOnlyUpdate = false){
			// Rebinds every row without touching mPreClickItemIndex.
			mOptimizeScroll.SetData(OnItemBack, UiBagData.me.listArea.items, ItemPrefab);
            if (UiBagData.me.listArea.items.Count <= 16)
            {
                ScrollView.enabled = false;
            }
            else
            {
                ScrollView.enabled = true;
            }
		}

        protected override void OnCloseBtnClick(GameObject go)
        {
            // Closing clears the gain data's panel source, and the panel opens on the first tab
            // next time.
            base.OnCloseBtnClick(go);
            DataManager.getGainData().m_panelType = PanelFromType.Null;
            UiBagData.me.bagIndex = 0;
        }

        private void onClickHandle(GameObject go)
        {
            // Clicking the selected row again hides the details and clears the selection.
            if (mPreClickItemIndex == go.GetComponent<BagItem>().dataIndex)
            {
                BagDetails.gameObject.SetActive(false);
                mPreClickItemIndex = -1;
            }
            else
            {
                BagDetails.gameObject.SetActive(true);
                // The previous row's XuanZhong marker is turned off first, so only one row shows
                // it.
                if (XuanZhong != null)
                {
                    XuanZhong.transform.FindChild("XuanZhong").gameObject.SetActive(false);
                }
                go.transform.FindChild("XuanZhong").gameObject.SetActive(true);
                XuanZhong = go;
                mPreClickItemIndex = go.GetComponent<BagItem>().dataIndex;
                UiBagData.me.Select(mPreClickItemIndex);
                // Rows holding equipment get the equipment details. Other rows refresh BagDetails
                // without arguments, after UiBagData.Select has recorded the index.
                if (go.GetComponent<BagItem>().m_EquipItem != null)
                {
                    Debuger.Log("go.GetComponent<BagItem>().m_EquipItem = " + go.GetComponent<BagItem>().m_EquipItem.equip.Id);
                    BagDetails.UpdateEquipUi(go.GetComponent<BagItem>().m_EquipItem);
                }
                else
                {
                    BagDetails.UpdateUi();
                }
            }

        }

        protected override void onHide()
        {
            base.onHide();
            ScrollGo.SetActive(false);
            DetailsPanel.SetActive(false);
            ResetScroll();
            // Setting changeIndex to false keeps the current tab across one hide only, because it
            // is set back to true here.
            if (UiBagData.me.changeIndex)
            {
                UiBagData.me.bagIndex = 0;
            }
            UiBagData.me.changeIndex = true;
        }

        private void ResetScroll()
        {
            // Restores the list to (135, -75, 0) with clip offset (0, 18). Nothing is restored
            // when either reference is null.
            if (scrollPanle == null || ScrollView == null)
            {
                return;
            }
            ScrollView.transform.localPosition = oriScrPos;
            scrollPanle.clipOffset = offSet;
        }
    }
}
