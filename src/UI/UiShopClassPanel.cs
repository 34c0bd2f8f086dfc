/*
 * Draws the shop screen from whatever shop the shop manager currently shows. Initimp wires the
 * buttons and registers UpdateAll as the manager's callback after a refresh, a purchase and an
 * achievement purchase. onShow runs the shop item singleton's Init and then a full redraw.
 * UpdateAll does nothing while the panel is hidden, so callbacks that arrive then are dropped
 * until the next show. The achievement toggle and the buy pop-up share the shown shop's
 * achievement flag.
 */
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The shop screen (prefab UiShop/UiShopClass): the shop ShopDataManager shows, with its
    /// name, description, currency and goods (or its achievement rewards), buttons to the
    /// previous and next open shop and, for the shops refreshed by hand, the refresh button (its screen UiShopRefPanel)
    /// and the time of the next free refresh.
    /// </summary>
    public class UiShopClassPanel : PanelBase
    {
        const PanelID id = PanelID.NewShopPanel;

        /// <summary>
        /// Cell prefab for ordinary goods (UiShopItem3); the next one, prefabs[2], is the cell for
        /// achievement rewards (UiShopItem4).
        /// </summary>
        private GameObject m_item3Prefab;
        private GameObject m_item4Prefab;
        private GameObject m_grid;
        private GameObject m_preBtn;
        private GameObject m_nextBtn;
        private GameObject m_refObj;
        private UIToggle m_cjToggle;
        /// <summary>
        /// Holds the cells created by the last UpdateItem call, so the next call can destroy them
        /// before rebuilding.
        /// </summary>
        private List<GameObject> m_items = new List<GameObject>();

        private ShopDataManager Shops
        {
            get { return DataManager.getShopDataManager(); }
        }

        public override string GetResPath()
        {
            return "UiShopClass.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_item3Prefab = prefabs[1];
            m_item4Prefab = prefabs[2];
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/Button_Back");
            m_grid = PanelTools.Find(Root, "ScrollView/Grid");
            m_preBtn = PanelTools.FindChild(Root, "Left");
            m_nextBtn = PanelTools.FindChild(Root, "Right");
            m_refObj = PanelTools.FindChild(Root, "ShuaXin");
            m_cjToggle = PanelTools.FindChild<UIToggle>(Root, "ChengJiu");
            // These handlers only tell the manager to switch shops; this panel redraws no fields
            // itself here.
            UIEventListener.Get(m_preBtn).onClick = delegate (GameObject go) { Shops.OpenPreShop(); };
            UIEventListener.Get(m_nextBtn).onClick = delegate (GameObject go) { Shops.OpenNextShop(); };
            UIEventListener.Get(PanelTools.FindChild(m_refObj, "Button")).onClick = delegate (GameObject go) { Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.NewShopRefPanel, null, true); };
            UIEventListener.Get(m_cjToggle.gameObject).onClick = OnAchievementClick;
            // The callbacks are registered once per Initimp, and all three point to the same full
            // redraw.
            Shops.AddRefItemBackAction(UpdateAll);
            Shops.AddBuyItemBackAction(UpdateAll);
            Shops.AddBuyCJItemBackAction(UpdateAll);
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            // Init runs on every show, before the redraw.
            Singleton<SingletonShopItem>.me.Init();
            UpdateAll();
        }

        private void UpdateAll()
        {
            // Callbacks can fire while the screen is closed; this early return skips drawing then.
            if (!IsVisible())
            {
                return;
            }
            UpdateChooseBtn();
            UpdateItem();
            UpdateInfoShow();
            UpdateCoinValue();
            UpdateRefInfo();
        }

        private void OnAchievementClick(GameObject go)
        {
            // The toggle writes its state into the shop's achievement flag, which the buy pop-up
            // also reads, and only the goods list is rebuilt.
            Shops.GetNowShowShopDataBase().setAchievement(m_cjToggle.value);
            UpdateItem();
        }

        /// <summary>The previous/next buttons show while more than one shop is open.</summary>
        public void UpdateChooseBtn()
        {
            // With one open shop both arrows are hidden; with two or more both are shown.
            bool several = Shops.getOpenList().Count > 1;
            m_preBtn.SetActive(several);
            m_nextBtn.SetActive(several);
        }

        /// <summary>Shows the goods of the shown shop, or its achievement rewards.</summary>
        public void UpdateItem()
        {
            // Old cells are destroyed and the list cleared first, so repeated redraws do not stack
            // cells in the grid.
            PanelTools.DestroyGameObject(m_items);
            m_items.Clear();
            ShopDataBase shop = Shops.GetNowShowShopDataBase();
            // The achievement cells come from the manager's achievement list, not from the shop's
            // own data.
            if (shop.achievement)
            {
                List<AchievementData> list = Shops.getAchievementList();
                for (int i = 0; i < list.Count; i++)
                {
                    GameObject go = PanelTools.AddChild(m_grid, m_item4Prefab);
                    UiShopItem4 item = go.GetComponent<UiShopItem4>();
                    item.Init();
                    item.UpdateUi(list[i]);
                    m_items.Add(go);
                }
            }
            else if (shop.getShopData() != null && shop.getShopData().Items != null)
            {
                for (int i = 0; i < shop.getShopData().Items.Length; i++)
                {
                    GameObject go = PanelTools.AddChild(m_grid, m_item3Prefab);
                    UiShopItem3 item = go.GetComponent<UiShopItem3>();
                    // Each cell gets its index into the shop's Items array.
                    item.Init(i);
                    item.UpdateChangeData();
                    item.UpdateShowIcon();
                    m_items.Add(go);
                }
            }
            // Repositioning runs once, after all cells are added, so the grid lays them out
            // together.
            m_grid.GetComponent<UIGrid>().Reposition();
        }

        /// <summary>The shown shop's name, description and icons, whether it has achievements and its refresh row.</summary>
        public void UpdateInfoShow()
        {
            ShopDataBase shop = Shops.GetNowShowShopDataBase();
            PanelTools.FindChild<UILabel>(Root, "ShopName").text = shop.getShopName();
            PanelTools.FindChild<UILabel>(Root, "ShopDesc").text = shop.getShopDesc();
            PanelTools.FindChild<UISprite>(Root, "ShopIcon").spriteName = shop.shopIcon;
            // The toggle is shown only when the manager's achievements table has an entry for this
            // shop type. Its checked state mirrors the shop's flag.
            m_cjToggle.gameObject.SetActive(Shops.achievements.ContainsKey(shop.shopType));
            m_cjToggle.value = shop.achievement;
            // The refresh row appears only for shops in OriginalMode.
            m_refObj.SetActive(shop.mShopMode == ShopMode.OriginalMode);
        }

        /// <summary>The player's amount of the shown shop's currency.</summary>
        public void UpdateCoinValue()
        {
            PanelTools.Find<UILabel>(Root, "Coin/Label").text = Shops.GetNowShowShopDataBase().getCoin().ToString();
        }

        /// <summary>For the shops refreshed by hand: the next free refresh and the refresh tickets held.</summary>
        public void UpdateRefInfo()
        {
            // In other modes the refresh row is already hidden by UpdateInfoShow, so its labels
            // are left untouched.
            if (Shops.GetNowShowShopDataBase().mShopMode != ShopMode.OriginalMode)
            {
                return;
            }
            ShopOriginalModeDataBase data = Shops.GetNowOriginalModeData();
            PanelTools.FindChild<UILabel>(m_refObj, "Time").text = data.nextRefTime();
            PanelTools.FindChild<UILabel>(m_refObj, "TiShi").text = data.getTiShi();
            PanelTools.FindChild<UILabel>(m_refObj, "Count").text = data.getPropCount().ToString();
        }
    }
}
