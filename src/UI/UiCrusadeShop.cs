/*
 * Expedition shop page built on the Shop base class. Init caches the widgets and sets the
 * background texture. Each show asks the crusade data to open the shop, and UpdateUiFromShop then
 * lays out one item per entry of the player's expedition shop, works out the refresh cost and
 * resets the scroll view. Buying copies a tile's shown data into a shared buy-data object and
 * opens the buy panel. Refreshing goes through a confirm panel, a balance check and a server
 * request, after which the page is rebuilt.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Client;
using Client.Data;
using SLG;
using Common;

namespace UI
{
    public class UiCrusadeShop : Shop // 探险-神秘商店
    {
        public UIDragScrollView ScrollGo;
        public UIScrollView ScrollView;
        public GameObject Grid;
        private UILabel ShuanxinLabel;
        public GameObject ItemPrefab;
        private GameObject iconParent;

        private GameObject JifenGo;
        private GameObject IconGo;
        private UISprite JifenIcon;
        private UILabel Jifen;

        private UISprite RefIcon;
        private UILabel RefLabel;

        private UILabel mTitleLabel;
        
        /// <summary>
        /// Holds the most recent tile created by AddItem; each call overwrites it.
        /// </summary>
        private GameObject go;

        public UiCrusadeShop() { }

        public override void Init(GameObject root, GameObject item)
        {
            Root = root;
            ItemPrefab = item;
            mBgType = ShopType.YiJi;

            mTitleLabel = PanelTools.Find<UILabel>(Root, "Bg/BeiJingZu/Name");
            RefIcon = PanelTools.Find<UISprite>(Root, "RefZuanShi/TuBiao");
            RefLabel = PanelTools.Find<UILabel>(Root, "RefZuanShi/Label");

            IconGo = PanelTools.FindChild(Root, "JiFen");
            iconParent = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid");
            ScrollGo = PanelTools.FindChild(Root, "ScrollViewBody").GetComponent<UIDragScrollView>();
            ScrollView = PanelTools.Find(Root, "ScrollViewBody/ScrollView").GetComponent<UIScrollView>();
            ShuanxinLabel = PanelTools.Find(Root, "ShuaXin/ShiJian").GetComponent<UILabel>();

            JifenGo = PanelTools.FindChild(Root, "JiFen");
            JifenIcon = PanelTools.Find(Root, "JiFen/TuBiao").GetComponent<UISprite>();
            Jifen = PanelTools.Find(Root, "JiFen/JiFenShu").GetComponent<UILabel>();
            Grid = PanelTools.Find(Root, "Grid");
            // The background name is the third entry of the shared shop background table; if the
            // texture does not load, the prefab's texture stays in place.
            string name = GameData.m_ShopBg[2];
            Texture tex = ResourceManager.me.GetTexture("UiTexUseCode/Shop/" + name, name);
            if (tex != null)
            {
                PanelTools.Find<UITexture>(Root, "PuTong").mainTexture = tex;
            }
        }

        public override void onShow()
        {
            base.onShow();

            GameUIManager.me.SetUIPanelDepth(PanelTools.Find(Root, "ScrollViewBody/ScrollView"));
            mTitleLabel.text = StringManager.me.GetById(StringIndex.Name146);
            // The handler is assigned rather than added, so showing the page again does not stack
            // click handlers.
            UIEventListener.Get(PanelTools.FindChild(Root, "ShuanXin").gameObject).onClick = ShuanxinClick;
            DataMgr.DataManager.getCrusadeData().OpenCrusadeSHop();
            CheckIsShowRollShop();
        }

        void CheckIsShowRollShop()
        {
            // The sell panel opens on top of the shop whenever the sell data reports that selling
            // is possible.
            if (Client.Data.UiShopSellData.me.CanSell())
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ShopSellPanel, null, true);
            }
        }

        /// <summary>
        /// 刷新需要的钱 赋值
        /// </summary>
        private void UpdateNeedCount()
        {
            SystemRefreshCostData needData = Table<SystemRefreshCostData>.me.GetById((int)RefreshCostType.FateStayNightShop);
            RefIcon.spriteName = GameData.Ins.SetHuoBiIcon(needData);
            int count = Client.Data.UserData.me.player.ExpdShop.RefNum;
            // The refresh count is clamped to the last price, so with three prices and RefNum 5
            // the cost is NeedMoney[2]; later refreshes keep that last price.
            if (count >= needData.NeedMoney.Length)
            {
                count = needData.NeedMoney.Length - 1;
            }
            // The cost is stored on the crusade data, where ShuaXinNeedCountLab and the refresh
            // check in onBackHandle read it.
            DataMgr.DataManager.getCrusadeData().ShopRefJiFen = needData.NeedMoney[count];
        }

        /// <summary>
        /// 更新需要的钱 Label
        /// </summary>
        public void ShuaXinNeedCountLab()
        {
            // Must run after UpdateNeedCount, or the label shows the cost from the previous
            // rebuild.
            RefLabel.text = DataMgr.DataManager.getCrusadeData().ShopRefJiFen.ToString();
        }

        public override void UpdateUiFromShop()
        {
            // Old tiles are cleared first so the rebuilt list replaces the previous one instead of
            // adding to it.
            ClearItems();
            JifenGo.gameObject.SetActive(true);
            // The score icon uses the same sprite that AddItem gives items priced in currency 4.
            JifenIcon.spriteName = "common19";
            Jifen.text = UserData.me.player.ExpdScore.ToString();
            ShuanxinLabel.text = StringManager.me.GetById(StringIndex.Name41);
            Net.Data.ShopItem[] items = UserData.me.player.ExpdShop.Items;
            for (int i = 0; i < items.Length; i++)
            {

                int itemId = items[i].Id;
                int nums = items[i].Num;
                byte currency = items[i].Currency;
                string values = items[i].Money.ToString();
                ItemData data = Table<ItemData>.me.GetById(itemId);
                // The tile's position comes from the loop index i, so items keep the order of the
                // server list.
                AddItem(i, nums, values, currency, data);
            }
            UpdateNeedCount();
            ShuaXinNeedCountLab();
            IconGo.gameObject.SetActive(true);
            UpdateShopList();
        }
        private void AddItem(int index, int nums, string moneys, int currency, ItemData itemData)
        {
            go = PanelTools.AddChild(iconParent, ItemPrefab);

            // Three columns 163 units apart; index 4 is column 1, row 1, so it sits at (347+163,
            // 21-163) = (510, -142).
            go.transform.localPosition = new Vector3(347 + (index % 3) * (160 + 3), 21 - (index / 3) * (160 + 3), 0);
            go.transform.localScale = Vector3.one * 0.95f;

            ShopItemArr.Add(go);
            ShopItem item = go.GetComponent<ShopItem>();
            item.index = index;
            item.type = currency;
            item.mItemData = itemData;
            item.BgBox.spriteName = CardUtils.getQualityBoxName(itemData.Quality);
            ParameterDef.SetItemAtlasAndIcon(item.ItemIcon, itemData.Icon,false);
            item.ValueLabel.text = moneys;
            // The backing sprite is indexed by Quality minus 1, so quality 1 uses the first entry.
            item.Di.spriteName = GameData.m_BgQuality[itemData.Quality - 1];
            item.numsLabel.text = Mathf.Abs(nums).ToString();
            
            item.nameLabel.text = itemData.Name;
            item.suiPian.SetActive(itemData.ItemType == (int)ENUM_ITEMTYPE.EquipPicec ? true : false);

            // The count is shown only when its absolute value is above 1; a single item shows no
            // number, though the label text is still set.
            if (Mathf.Abs(nums) > 1)
            {
                item.numsLabel.gameObject.SetActive(true);
                item.numsLabel.text = Mathf.Abs(nums).ToString();
            }
            else
            {
                item.numsLabel.gameObject.SetActive(false);
            }

            // Only currency 4 changes the money icon; any other currency keeps the sprite the tile
            // was created with.
            if (currency == 4)
            {
                item.MoneyIcon.spriteName = "common19";
            }
            // A zero or negative count shows the sold tag and attaches no click handler, so sold
            // tiles cannot be bought.
            if (nums <= 0)
            {
                item.mSellTag.SetActive(true);
            }
            else
            {
                item.mSellTag.SetActive(false);
                UIEventListener.Get(go).onClick = OnCrusadeShopBuyHandler;
            }
        }

        private void ShuanxinClick(GameObject go)
        {
            UiCrusadeShopRef panel = PanelManage.me.GetPanel<UiCrusadeShopRef>(PanelID.CrusadeShopRefPanel);
            // The confirm panel calls onBackHandle when the player confirms the refresh.
            panel.AddEvent(onBackHandle);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CrusadeShopRefPanel, null, true); //打开提示刷新的 确定取消
        }
        private void onBackHandle(int id)
        {

            // The diamond balance is checked against the stored refresh cost before sending; a
            // lower balance shows a tip and sends nothing.
            if (Client.Data.UserData.me.player.Diamond >= DataMgr.DataManager.getCrusadeData().ShopRefJiFen)
            {
                Net.HttpMgr.me.SendMsg("expd/refshop", OnCrusadeShopRefHandler, false);
            }
            else
            {
                GameData.Ins.ShowTips(StringManager.me.GetById(StringIndex.Name164), 2); ;
            }
        }
        private void OnCrusadeShopRefHandler(List<Net.MsgData> listData)
        {
            // The main page is refreshed first, if visible, so its score and counts match after
            // the refresh.
            if (PanelManage.me.IsVisiblePanelById(PanelID.ExpedPanel))
            {
                PanelManage.me.GetPanel<UIExpedMain>(PanelID.ExpedPanel).UpdateUI();
            }
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(Net.MsgId.ACK_EXPD_SHOP))
                {
                    // The deserialized message only decides whether to rebuild; UpdateUiFromShop
                    // reads the player's stored shop, not this object.
                    Net.Data.ShopMsg ShopData = Net.MsgJson.JsonDeserializeObject<Net.Data.ShopMsg>(listData[i].Data);
                    if (ShopData != null)
                    {
                        UpdateUiFromShop();
                    }
                }
            }
        }


        private void OnCrusadeShopBuyHandler(GameObject go)
        {
            ShopItem item = go.GetComponent<ShopItem>();
            // The count label always holds the absolute count as text, and tiles with a count of
            // zero or less have no handler, so this check passes for every tile that can reach
            // here.
            if (int.Parse(item.numsLabel.text) > 0)
            {
                Client.Data.UiCrusadeShopBuyData.me.m_itemData = item.mItemData;
                Client.Data.UiCrusadeShopBuyData.me.mId = item.mItemData.Id;
                Client.Data.UiCrusadeShopBuyData.me.type = item.type;
                Client.Data.UiCrusadeShopBuyData.me.pos = item.index;
                Client.Data.UiCrusadeShopBuyData.me.iconName = item.ItemIcon.spriteName;
                Client.Data.UiCrusadeShopBuyData.me.name = item.mItemData.Name;
                Client.Data.UiCrusadeShopBuyData.me.KuangQuality = item.BgBox.spriteName;
                // The price is parsed back from the label, which AddItem filled with
                // Money.ToString().
                Client.Data.UiCrusadeShopBuyData.me.value = int.Parse(item.ValueLabel.text);
                Client.Data.UiCrusadeShopBuyData.me.nums = int.Parse(item.numsLabel.text);
                Client.Data.UiCrusadeShopBuyData.me.moneyIconName = item.MoneyIcon.spriteName;
                Client.Data.UiCrusadeShopBuyData.me.desc = item.mItemData.Desc;
                Client.Data.UiCrusadeShopBuyData.me.Di = item.Di.spriteName;
                Client.Data.UiCrusadeShopBuyData.me.buyCount = StringManager.me.GetById(StringIndex.Name42) + item.numsLabel.text + StringManager.me.GetById(StringIndex.Name43);
                // The owned-count line comes from the bag; with no bag entry a fixed "none" text
                // is shown instead.
                if (Client.Data.UiBagData.me.GetItemDataById(item.mItemData.Id) != null)
                {
                    Client.Data.UiCrusadeShopBuyData.me.haveCount = StringManager.me.GetById(StringIndex.Name44) + Client.Data.UiBagData.me.GetItemDataById(item.mItemData.Id).count + StringManager.me.GetById(StringIndex.Name43);
                }
                else
                {
                    Client.Data.UiCrusadeShopBuyData.me.haveCount = StringManager.me.GetById(StringIndex.Name90);
                }


                // The buy panel reads its contents from the shared buy data filled in above, so
                // those fields must be set before it opens.
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CrusadeShopBuyPanel, null, true);
            }

        }
        public void UpdateShopList()
        {
            //把上个预设体的拖拽滚动视图 换位置 剪切范围改换;
            ScrollView.transform.localPosition = new Vector3(-66, 107, 0);
            ScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(24, 55);
            // SpringPanel moves the grid's parent toward the same position with strength 8.
            SpringPanel.Begin(iconParent.transform.parent.gameObject, new Vector3(-66, 107, 0), 8);
        }
    }
}
