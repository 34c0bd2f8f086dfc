/*
 * Shop-point store screen that lays out one ShopPointItem tile per entry in a four-column grid.
 * onShow reloads the data, then builds the tiles on the first open or resizes the existing set on
 * later opens. UpdateItemShow sorts the list and binds each tile in order. A tile click records
 * that tile as the current selection and opens the buy dialog; after a purchase the dialog calls
 * UpdateItemList to refresh the grid.
 */
using UnityEngine;
using DataMgr;
using System.Collections.Generic;
using Common;
using Client.Data;
using Net;
using Net.Data;
using System;

namespace UI
{
    public class UiShopPointPanel : PanelBase
    {
        private const PanelID id = PanelID.ShopPointPanel;
        public override PanelID GetPanelID()
        {
            return PanelID.ShopPointPanel;
        }

        public override string GetResPath()
        {
            return "UiShopJiFen.prefab";
        }
        private GameObject itemPre;
        private GameObject mGrid;
        private GameObject mView;
        private UIScrollView scrollView;
        private UILabel lblCoinNum;
        private UIDragScrollView uiDrag;

        /// <summary>
        /// Tile controllers in grid order; UpdateItemShow binds entry i of the sorted list to tile
        /// i, so the count must match the list length.
        /// </summary>
        private List<ShopPointItem> m_ShopItems = new List<ShopPointItem>();
        protected override void Initimp(List<GameObject> prefabs)
        {
            uiDrag = PanelTools.Find<UIDragScrollView>(Root, "Bg/BeiJingZu/BianKuang");
            itemPre = prefabs[1];
            mGrid = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid");
            mView = PanelTools.Find(Root, "ScrollViewBody/ScrollView");
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
            scrollView = mView.GetComponent<UIScrollView>();
            UIEventListener.Get(PanelTools.Find(Root, "ChongZhi")).onClick = GoToChongZhi;
            lblCoinNum = PanelTools.Find<UILabel>(Root, "JiFen/JiFenShu");
            SetVisible(false);
        }

        private void GoToChongZhi(GameObject go)
        {
            Game.Ins.BackJumpInitNull();
            SetVisible(false);
            PanelManage.me.GetPanel<UiVip>(PanelID.VipPanel).SetisInDetails(true);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VipPanel, null, true);
        }

        protected override void onShow()
        {
            base.onShow();
            mView.GetComponent<UIScrollView>().ResetPosition();
            // Reloads the shop data before the tiles read the list.
            DataManager.getShopPointPanelData().getShopPointDatas();
            Singleton<GameUIManager>.me.SetUIPanelDepth(mView);
            // Tiles are created once; later opens reuse them and add or remove tiles when the
            // list size changes.
            if (m_ShopItems.Count == 0)
            {
                CreatItemList();
            }
            else
            {
                UpdateItemList();
            }
        }

        private void CreatItemList()
        {
            List<ShopPointData> list = DataManager.getShopPointPanelData().getShopPointList();
            for (int i = 0; i < list.Count; i++)
            {
                GameObject oj = PanelTools.AddChild(mGrid, itemPre);
                ShopPointItem mShopItem = new ShopPointItem();
                mShopItem.init(oj);
                m_ShopItems.Add(mShopItem);
                // Four columns 180 apart starting at x = -270, and rows 185 apart starting at y =
                // 92.5. Index 5 gives column 1 and row 1, so it sits at (-90, -92.5).
                oj.transform.localPosition = new Vector3(-270 + 180 * (i % 4), 92.5f - 185 * (i / 4), 0);
            }
            UpdateItemShow();
        }

        public void UpdateItemList()
        {
            List<ShopPointData> list = DataManager.getShopPointPanelData().getShopPointList();
            // Removes surplus tiles when the list shrinks and adds tiles when it grows.
            if (list.Count != m_ShopItems.Count)
            {
                while (m_ShopItems.Count > list.Count)
                {
                    int last = m_ShopItems.Count - 1;
                    // Each tile's root is destroyed through the parent of its XianGou node, and
                    // tiles are removed from the end, so the remaining ones keep their grid
                    // positions.
                    GameObject.Destroy(m_ShopItems[last].objLimitLeft.transform.parent.gameObject);
                    m_ShopItems.RemoveAt(last);
                }
                // After the trimming loop the count can only be zero or positive; zero adds
                // nothing.
                AddItem(list.Count - m_ShopItems.Count);
            }
            UpdateItemShow();
        }

        private void UpdateItemShow()
        {
            lblCoinNum.text = Singleton<UserData>.me.player.VipCoin.ToString();
            List<ShopPointData> list = DataManager.getShopPointPanelData().getShopPointList();
            // The list is sorted by CompareByShopPoint before binding, so tile order follows that
            // comparison rather than the table order.
            list.Sort(DataManager.getShopPointPanelData().CompareByShopPoint);
            for (int i = 0; i < m_ShopItems.Count; i++)
            {
                m_ShopItems[i].UpdateShow(list[i], m_ShopItems.Count);
            }

            // Dragging the background scrolls only when there are more than four tiles (more than
            // one row); each tile sets its own drag component by the same rule.
            uiDrag.enabled = m_ShopItems.Count > 4;
        }
        private void AddItem(int count)
        {
            for (int i = 0; i < count; i++)
            {
                GameObject oj = PanelTools.AddChild(mGrid, itemPre);
                ShopPointItem mShopItem = new ShopPointItem();
                mShopItem.init(oj);
                m_ShopItems.Add(mShopItem);
                // Positions come from the new tile's index (count minus one), so appended tiles
                // continue the four-column layout after the existing ones.
                oj.transform.localPosition = new Vector3(-270 + 180 * ((m_ShopItems.Count - 1) % 4), 92.5f - 185 * ((m_ShopItems.Count - 1) / 4), 0);
            }
        }
    }

    /// <summary>
    /// Controller for one shop tile. Its public widgets and desc are read directly by
    /// UiShopPointBuyPanel, which copies the sprites and parses lblLeftCount for the purchase
    /// limit.
    /// </summary>
    public class ShopPointItem
    {
        public UILabel lblName;
        public UISprite sprIcon;
        public UISprite sprKuang;
        public UISprite sprDi;
        public GameObject objSuiPian;
        public UILabel lblNeedCoin;
        public UILabel lblLeftCount;

        private GameObject objbuyClick;
        public GameObject objLimitLeft;
        private GameObject objSellTag;

        private ShopPointData mData;

        bool isSellOver = false;

        public string desc;

        Color _color;

        GameObject mObj;

        public UISprite talentLable;
        public void init(GameObject obj)
        {
            mObj = obj;
            lblName = PanelTools.Find<UILabel>(obj, "WuPinTu/MingCheng");
            lblNeedCoin = PanelTools.Find<UILabel>(obj, "WuPinTu/JiaGe/JiaGe");
            lblLeftCount = PanelTools.Find<UILabel>(obj, "XianGou/Num");
            objbuyClick = PanelTools.Find(obj, "GouMain");

            objLimitLeft = PanelTools.Find(obj, "XianGou");
            objSellTag = PanelTools.Find(obj, "SellTag");

            sprDi = PanelTools.Find<UISprite>(obj, "WuPinTu/TuPian/Di");
            sprKuang = PanelTools.Find<UISprite>(obj, "WuPinTu/TuPian/Kuang");
            sprIcon = PanelTools.Find<UISprite>(obj, "WuPinTu/TuPian/Tu");
            objSuiPian = PanelTools.Find(obj, "WuPinTu/TuPian/SuiPian");
            talentLable = PanelTools.Find<UISprite>(obj, "WuPinTu/ZiZhi/Num0");
            _color = lblNeedCoin.color;
            UIEventListener.Get(obj).onClick = OnItemClick;

            talentLable.gameObject.SetActive(false);
        }

        public ShopPointData getData()
        {
            return mData;
        }
        public void UpdateShow(ShopPointData data, int count)
        {
            // The count passed in is the tile total; it only controls whether this tile forwards
            // drags to the scroll view.
            mObj.GetComponent<UIDragScrollView>().enabled = count > 4;
            mData = data;
            isSellOver = false;

            // Limited entries (LimitType 1) hide the buy marker and show the remaining count. A
            // count of zero shows the sold-out tag and sets isSellOver, which blocks clicks.
            bool b = data.LimitType == 1;
            objbuyClick.SetActive(!b);
            objLimitLeft.SetActive(b);

            if (b)
            {
                int i = DataManager.getShopPointPanelData().getNetLimitCount(data);
                lblLeftCount.text = i.ToString();
                objSellTag.SetActive(i == 0);
                isSellOver = i == 0;
            }

            lblNeedCoin.text = data.VipCoin.ToString();
            // Unaffordable entries get a red price; the flag is stored but a click is not blocked
            // by it here.
            _isCanBuy = data.VipCoin <= Singleton<UserData>.me.player.VipCoin;

            lblNeedCoin.color = _isCanBuy ? _color : Utils.getRedColor();

            UpdateItemType(data.CommodityType, data.CommodityId);
        }
        bool _isCanBuy = true;
        private void UpdateItemType(int type, int id)
        {
            if(talentLable != null)
                talentLable.gameObject.SetActive(false);

            objSuiPian.SetActive(false);
            switch (type)
            {
                case 6://CardType
                    CardTableData cardData = Singleton<Table<CardTableData>>.me.GetById(id);
                    ParameterDef.SetHeadAtlasAndIcon(sprIcon, Singleton<UiCardData>.me.GetCardIconName(cardData.Id, cardData.Card2DFigure));
                    // Cards always use the quality-4 frame, whatever their table data says.
                    sprKuang.spriteName = CardUtils.getQualityBoxName(4);
                    lblName.text = cardData.CardName;
                    Client.Data.Card card = new Client.Data.Card();
                    card.data = cardData;
                    if (talentLable != null)
                    {
                        Utils.TalentShow(card, talentLable);
                        talentLable.gameObject.SetActive(true);
                    }
                    desc = cardData.Desc;
                    break;
                case 7://ItemType
                // Items and equipment share one branch, using ItemData for the icon, frame,
                // background, name and description.
                case 9://EquipType
                    sprIcon.atlas = Game.Ins.m_atlasALlPrefab.atlasItems;
                    ItemData itemdata = Singleton<Table<ItemData>>.me.GetById(id);
                    ParameterDef.SetItemAtlasAndIcon(sprIcon, itemdata.Icon, false);
                    sprDi.spriteName = GameData.m_BgQuality[itemdata.Quality - 1];
                    sprKuang.spriteName = CardUtils.getQualityBoxName(itemdata.Quality);
                    // The SuiPian overlay shows only for items of ItemType 9.
                    objSuiPian.SetActive(itemdata.ItemType == 9);
                    lblName.text = itemdata.Name;
                    desc = itemdata.Desc;
                    break;
            }
        }

        private void OnItemClick(GameObject go)
        {
            if (isSellOver)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1157), ErrorID.Def);
                return;
            }
            // A card the player already has, found through GetSingleGodCard, cannot be bought
            // again and shows a tip instead.
            if (mData.CommodityType == 6 && Singleton<Client.Data.CardList>.me.GetSingleGodCard(mData.CommodityId) != null)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1151), ErrorID.Def);
                return;
            }
            // Setting the shared selection before switching panels matters: the buy panel's onShow
            // reads it for limits, icon and price.
            DataManager.getShopPointPanelData().shopPointItem = this;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ShopPointBuyPanel, null, true);

        }
    }
}
