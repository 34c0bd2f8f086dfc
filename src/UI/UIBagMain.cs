/*
 * Shows one selectable entry for each open bag type and passes the player's choice on to the bag
 * panel. Each time the panel is shown, onShow fetches the open types from UiBagData. UpdateTagNum
 * then grows the pooled entry list to at least that size, and UpdateTagShow binds and lays out the
 * first entries in order. A BagSelectItem wraps one pooled prefab instance; clicking it stores its
 * type in UiBagData, hides this panel and switches to the bag panel. Closing the panel runs
 * ClearData, which returns every entry to the pool and empties the list, so the next show builds
 * them again.
 */
using System.Collections.Generic;
using Client.Data;
using Common;
using DataMgr;
using UI;
using UnityEngine;


namespace UI
{
    public class UIBagMain : PanelBase
    {
        UIScrollView mScrollView;
        GameObject mGrid;
        /// <summary>
        /// Entry prefab, taken from the second element of the prefab list in Initimp; every entry
        /// is requested from the pool with it.
        /// </summary>
        GameObject mPrefab;

        /// <summary>
        /// Open bag types in display order. This is null until the first onShow, so UpdateTagNum
        /// and UpdateTagShow may only run after it is filled.
        /// </summary>
        private List<ENUM_BAGTYPE> bagTypesList = null;

        PanelID id = PanelID.UIBagMain;
        /// <summary>
        /// Entry wrappers kept between shows; the list only grows while the panel is open, and
        /// ClearData empties it.
        /// </summary>
        private List<BagSelectItem> bagSelectItem = new List<BagSelectItem>();

        public override string GetResPath()
        {
            return string.Empty;
        }

        public override PanelID GetPanelID()
        {
            return id;
        }


        protected override void Initimp(List<GameObject> prefabs)
        {
            // Index 1 is read, so the caller must pass at least two prefabs.
            mPrefab = prefabs[1];

            mScrollView = PanelTools.Find<UIScrollView>(Root, "Scroll View");
            mGrid = PanelTools.Find(mScrollView.gameObject, "Grid");

            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");

            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            bagTypesList = Singleton<UiBagData>.me.getOpenBag();
            UpdateTagNum();
            UpdateTagShow();
            // Runs last, once the entries exist under the scroll view.
            Singleton<GameUIManager>.me.SetUIPanelDepth(mScrollView.gameObject);
        }

        private void UpdateTagNum()
        {
            // This only adds entries. For example, 3 open types with 1 existing entry adds 2. When
            // fewer types are open than entries exist, the extra entries stay in the list and are
            // simply not rebound.
            if (bagTypesList.Count > bagSelectItem.Count)
            {
                int creatNum = bagTypesList.Count - bagSelectItem.Count;
                for (int i = 0; i < creatNum; i++)
                {
                    AddTag();
                }
            }
        }

        private void UpdateTagShow()
        {
            // Loops over the type count rather than the entry count; UpdateTagNum has already made
            // sure there are enough entries.
            int num = bagTypesList.Count;
            for (int i = 0; i < num; i++)
            {
               
                bagSelectItem[i].setType(bagTypesList[i]);

                // Places entries 285 units apart starting at x = -285, so i=0 gives -285, i=1
                // gives 0 and i=2 gives 285, all at y = -70.
                bagSelectItem[i].Root.transform.localPosition = new Vector3((i*285)-285,-70f,0f);
                bagSelectItem[i].UpdataItemShow();
            }
        }

        private void AddTag()
        {
            GameObject go = Singleton<ObjectsPoolMgr>.me.GetItemPrefabInPool(mPrefab);
            go.transform.parent = mGrid.transform;

            go.transform.localScale = Vector3.one;
            // Turning the object off and then on makes a pooled object that was already active run
            // its disable and enable callbacks again.
            go.SetActive(false);
            go.SetActive(true);

            BagSelectItem cs = new BagSelectItem();
            cs.Init(go);
            bagSelectItem.Add(cs);
        }


        /// <summary>
        /// Wraps one pooled entry. Init caches its child widgets and hooks the click, setType
        /// chooses the bag type, and UpdataItemShow redraws the entry from that type.
        /// </summary>
        public class BagSelectItem
        {
           
            public GameObject Root;
            private UILabel shipName;
            private UITexture shipIcon;
            private UILabel shipDesc;
            private GameObject redPoint;
            private GameObject lockObj;
            private string iconStr;

            private ENUM_BAGTYPE shipType;
        
          

            public void Init(GameObject go)
            {
                Root = go;
                shipName = PanelTools.Find<UILabel>(Root, "Title/Label");
                shipIcon = PanelTools.Find<UITexture>(Root, "MiaoShu/TuBiao");
                shipDesc = PanelTools.Find<UILabel>(Root, "MiaoShu/Label");
                redPoint = PanelTools.Find(Root, "RedPoint");
                lockObj = PanelTools.Find(Root, "Lock");
                

             
				UIEventListener.Get (go).onClick = OnClick;
            }

            public void setType(ENUM_BAGTYPE type)
            {
                shipType = type;
            }

            public void UpdataItemShow()
            {
                // Table rows are keyed by the enum value plus one, so type value 0 reads row 1.
                // When no row exists, the texts and icon keep whatever they last showed.
                BagContentData data = Singleton <Table<BagContentData>>.me.GetById((int)shipType + 1);
                if (data != null)
                {
                    shipName.text = data.BagName;
                    shipDesc.text = data.Desc;
                    Texture tex = Resources.Load<Texture>("UiTexUseCode/Shop/"+data.BagIcon);
                    // A missing texture leaves the previous icon in place.
                    if (tex != null)
                    {
                        shipIcon.mainTexture = tex;
                    }
                }

                UpdateRed();
            }


            private void UpdateRed()
            {
                redPoint.SetActive(IsRed());
            }

            private bool IsRed()
            {
                // The red point shows as soon as any filter entry of this bag type is flagged; an
                // empty filter list gives false.
                var filter = Singleton<UiBagData>.me.getFilterList(shipType);

                for (int i = 0; i < filter.Count; i++)
                {   
                    var d = Singleton<UiBagData>.me.GetIsRed(filter[i]);
                    if (d)
                    {
                        return true;
                    }
                }
                return false;
            }

            public void OnClick(GameObject go)
            {
                // The chosen type is stored in UiBagData before the switch to the bag panel.
                Singleton<UiBagData>.me.setBagType(shipType);
                PanelManage.me.GetPanel<UIBagMain>(PanelID.UIBagMain).SetVisible(false);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.BagPanel);
            }
        }

      
        public void ClearData()
        {
            // Clears the bag panel's data too, then hands every entry root back to the pool. The
            // list is emptied afterwards, so the next onShow creates the entries again through
            // AddTag.
            PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).ClearData();
            int num = bagSelectItem.Count;
            for (int i = 0; i < num; i++)
            {
                Singleton<ObjectsPoolMgr>.me.RevoveryItemPrefabToPool(bagSelectItem[i].Root);
            }

            bagSelectItem.Clear();
            
        }
        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
            // The base close handling runs first, then the entries are released.
            ClearData();
        }
    }
}
