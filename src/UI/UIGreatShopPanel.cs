/*
 * Seaway shop view built on the `Shop` base class. `Init` binds the widgets and loads the
 * background texture. `onShow` sets the title and scroll depth, calls `OpenGreatShop`, wires the
 * refresh button and may open the sell panel. `UpdateUiFromShop` clears and rebuilds the item grid
 * from `player.Seaway.Shop.Items`, then updates the coin count and the refresh cost. Clicking an
 * item copies its data into `UiLabourShopBuyData` and opens `GreatShopBuyPanel`. The refresh
 * button opens `UIGreatShopRef` with `onBackHandle` as its callback; that callback checks diamonds
 * and sends `seaway/refshop`, and the reply triggers another rebuild.
 */
namespace UI
{
    using Client;
    using Client.Data;
    using Net;
    using Convert = System.Convert;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class UIGreatShopPanel : Shop
    {
        private GameObject ItemPrefab;
        private GameObject iconParent;
        private UILabel ShuanxinLabel;
        private UILabel Jifen;
        private GameObject JifenGo;
        private UISprite JifenIcon;
        private UISprite RefIcon;
        private UIScrollView ScrollView;
        private GameObject IconGo;
        private UILabel RefLabel;
        private UILabel mTitleLabel;
        /// <summary>
        /// Holds the most recently added item object; each `AddItem` call overwrites it.
        /// </summary>
        private GameObject go;

        public UIGreatShopPanel()
        {
        }

        /// <summary>
        /// `root` is the shop view object, and `item` is the prefab cloned for every grid entry in
        /// `AddItem`.
        /// </summary>
        public override void Init(GameObject root, GameObject item)
        {
            this.Root = root;
            this.ItemPrefab = item;
            base.mBgType = ShopType.Seaway;
            this.mTitleLabel = PanelTools.Find<UILabel>(this.Root, "Bg/BeiJingZu/Name");
            this.RefIcon = PanelTools.Find<UISprite>(this.Root, "RefZuanShi/TuBiao");
            this.RefLabel = PanelTools.Find<UILabel>(this.Root, "RefZuanShi/Label");
            this.iconParent = PanelTools.Find(this.Root, "ScrollViewBody/ScrollView/Grid");
            this.ShuanxinLabel = PanelTools.Find<UILabel>(this.Root, "ShuaXin/ShiJian");
            this.ScrollView = PanelTools.Find<UIScrollView>(this.Root, "ScrollViewBody/ScrollView");
            // `IconGo` and `JifenGo` both refer to the same `JiFen` child.
            this.IconGo = PanelTools.FindChild(this.Root, "JiFen");
            this.JifenGo = PanelTools.FindChild(this.Root, "JiFen");
            this.JifenIcon = PanelTools.Find(this.Root, "JiFen/TuBiao").GetComponent<UISprite>();
            this.Jifen = PanelTools.Find(this.Root, "JiFen/JiFenShu").GetComponent<UILabel>();
            // Entry 3 of `m_ShopBg` names the background, loaded from "UiTexUseCode/Shop/"; if no
            // texture is found, `PuTong` keeps the texture it already has.
            string name = GameData.m_ShopBg[3];
            Texture texture = Singleton<ResourceManager>.me.GetTexture("UiTexUseCode/Shop/" + name, name);
            if (texture != null)
            {
                PanelTools.Find<UITexture>(this.Root, "PuTong").mainTexture = texture;
            }
        }

        public override void onShow()
        {
            base.onShow();
            this.mTitleLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name772);
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(PanelTools.Find(this.Root, "ScrollViewBody/ScrollView"));
            DataMgr.DataManager.getSeawayData().OpenGreatShop();
            // `onClick` is assigned rather than added to, so repeated shows replace the handler
            // instead of stacking it.
            UIEventListener.Get(PanelTools.FindChild(this.Root, "ShuanXin")).onClick = new UIEventListener.VoidDelegate(this.ShuanxinClick);
            this.CheckIsShowRollShop();
        }

        private void CheckIsShowRollShop()
        {
            // When `UiShopSellData` reports that selling is possible, the sell panel is opened
            // over the shop.
            if (Singleton<UiShopSellData>.me.CanSell())
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ShopSellPanel, null, true);
            }
        }

        private void ShuanxinClick(GameObject go)
        {
            // `AddEvent` replaces any earlier callback, so each click registers `onBackHandle` as
            // the only handler.
            UIGreatShopRef panel = PanelManage.me.GetPanel<UIGreatShopRef>(PanelID.GreatShopRefPanel);
            panel.AddEvent(new UIGreatShopRef.BackHandle(this.onBackHandle));
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GreatShopRefPanel, null, true);
        }

        /// <summary>
        /// `UIGreatShopRef` always passes 0. `ShopRefJifen` is the current refresh cost written by
        /// `UpdateNeedCount` or `UIGreatShopRef.UpdateUi`; with 50 diamonds and a cost of 20 the
        /// request is sent, otherwise the `Name164` tip is shown.
        /// </summary>
        private void onBackHandle(int id)
        {
            if (Singleton<UserData>.me.player.Diamond >= DataMgr.DataManager.getSeawayData().ShopRefJifen)
            {
                HttpMgr.me.SendMsg("seaway/refshop", new MsgCallBackHandler(this.OnLabourShopRefHandler), false, new UrlParam[0]);
            }
            else
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name164), 2);
            }
        }

        private void OnLabourShopRefHandler(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                // Only `ACK_SEAWAY_SHOP` messages count. A non-null `ShopMsg` starts the rebuild,
                // which reads the shop from `UserData` rather than from `shopMsg`.
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_SEAWAY_SHOP))
                {
                    Net.Data.ShopMsg shopMsg = MsgJson.JsonDeserializeObject<Net.Data.ShopMsg>(listData[i].Data);
                    if (shopMsg != null)
                    {
                        this.UpdateUiFromShop();
                    }
                }
            }
        }

        private void UpdateShopList()
        {
            // Resets the scroll view position and clip offset, then springs the grid's parent to
            // the same point with strength 8, so a rebuilt list starts at its first row.
            this.ScrollView.transform.localPosition = new UnityEngine.Vector3(-66f, 107f);
            this.ScrollView.GetComponent<UIPanel>().clipOffset = new UnityEngine.Vector2(24f, 55f);
            SpringPanel.Begin(this.iconParent.transform.parent.gameObject, new UnityEngine.Vector3(-66f, 107f, 0f), 8f);
        }

        public override void UpdateUiFromShop()
        {
            // Old entries in `ShopItemArr` are cleared before new ones are added, so a rebuild
            // never shows duplicates.
            base.ClearItems();
            this.UpdateShopList();
            this.JifenGo.gameObject.SetActive(true);
            // "common25" is also the money icon set on each item in `AddItem`.
            this.JifenIcon.spriteName = "common25";
            this.Jifen.text = Singleton<UserData>.me.player.Seaway.Coin.ToString();
            this.ShuanxinLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name41);
            Net.Data.ShopItem[] items = Singleton<UserData>.me.player.Seaway.Shop.Items;
            // The loop index `i` is both the grid position and the slot index later sent as `addr`
            // by the buy panel.
            for (int i = 0; i < items.Length; i++)
            {
                Net.Data.ShopItem item = items[i];
                int id = item.Id;
                int num = item.Num;
                byte currency = item.Currency;
                string moneys = item.Money.ToString();
                ItemData itemData = Singleton<Table<ItemData>>.me.GetById(id);
                this.AddItem(i, num, moneys, currency, itemData);
            }
            // `UpdateNeedCount` must run before `ShuaXinNeedCountLab`, because the label reads the
            // `ShopRefJifen` value it writes.
            this.UpdateNeedCount();
            this.ShuaXinNeedCountLab();
            this.IconGo.gameObject.SetActive(true);
        }

        private void ShuaXinNeedCountLab()
        {
            this.RefLabel.text = DataMgr.DataManager.getSeawayData().ShopRefJifen.ToString();
        }

        private void UpdateNeedCount()
        {
            // `NeedMoney` is indexed by the refresh count and clamped to its last entry; with {10,
            // 20, 50} and a `RefNum` of 5, the index becomes 2 and the cost is 50.
            SystemRefreshCostData data = Singleton<Table<SystemRefreshCostData>>.me.GetById((int)RefreshCostType.SeawayShop);
            this.RefIcon.spriteName = GameData.Ins.SetHuoBiIcon(data);
            int num = Singleton<UserData>.me.player.Seaway.Shop.RefNum;
            if (num >= data.NeedMoney.Length)
            {
                num = data.NeedMoney.Length - 1;
            }
            DataMgr.DataManager.getSeawayData().ShopRefJifen = data.NeedMoney[num];
        }

        private void AddItem(int index, int nums, string moneys, int currency, ItemData itemData)
        {
            this.go = PanelTools.AddChild(this.iconParent, this.ItemPrefab);
            // Lays items out in three columns with 163 spacing; index 4 sits in column 1, row 1,
            // at (510, -142).
            this.go.transform.localPosition = new UnityEngine.Vector3(347f + (index % 3) * 163f, 21 - (index / 3) * 163);
            this.go.transform.localScale = UnityEngine.Vector3.one * 0.95f;
            base.ShopItemArr.Add(this.go);
            ShopItem component = this.go.GetComponent<ShopItem>();
            component.m_SellNum = nums;
            component.index = index;
            component.type = currency;
            component.mItemData = itemData;
            component.nameLabel.text = itemData.Name;
            component.BgBox.spriteName = CardUtils.getQualityBoxName(itemData.Quality);
            // A negative `num` marks the item as sold, so the absolute value is displayed; the
            // badge appears only when that value is above 1.
            if (Mathf.Abs(nums) > 1)
            {
                component.numsLabel.gameObject.SetActive(true);
                component.numsLabel.text = Mathf.Abs(nums).ToString();
            }
            else
            {
                component.numsLabel.gameObject.SetActive(false);
            }
            // `Quality` is 1-based, so quality 1 selects entry 0 of `m_BgQuality`.
            component.Di.spriteName = GameData.m_BgQuality[itemData.Quality - 1];
            component.suiPian.SetActive(itemData.ItemType == (int)ENUM_ITEMTYPE.EquipPicec);
            ParameterDef.SetItemAtlasAndIcon(component.ItemIcon, itemData.Icon, false);
            // The count text is written even when the badge is hidden, because `OnShopBuyHandler`
            // parses it back.
            component.numsLabel.text = Mathf.Abs(nums).ToString();
            component.ValueLabel.text = moneys;
            component.MoneyIcon.spriteName = "common25";
            // Sold items get the sell tag and no click handler, so they never open the buy panel.
            if (nums < 0)
            {
                component.mSellTag.SetActive(true);
            }
            else
            {
                UIEventListener.Get(this.go).onClick = new UIEventListener.VoidDelegate(this.OnShopBuyHandler);
                component.mSellTag.SetActive(false);
            }
        }

        private void OnShopBuyHandler(GameObject go)
        {
            ShopItem component = go.GetComponent<ShopItem>();
            // The count is read back from the label text, so an item with count 0 does not open
            // the buy panel.
            if (int.Parse(component.numsLabel.text) > 0)
            {
                Singleton<UiLabourShopBuyData>.me.m_itemData = component.mItemData;
                Singleton<UiLabourShopBuyData>.me.mId = component.mItemData.Id;
                Singleton<UiLabourShopBuyData>.me.type = component.type;
                Singleton<UiLabourShopBuyData>.me.KuangQuality = component.BgBox.spriteName;
                Singleton<UiLabourShopBuyData>.me.pos = component.index;
                Singleton<UiLabourShopBuyData>.me.iconName = component.ItemIcon.spriteName;
                Singleton<UiLabourShopBuyData>.me.name = component.mItemData.Name;
                // `ValueLabel` holds `Money.ToString()`, so this recovers the price that the buy
                // panel will display.
                Singleton<UiLabourShopBuyData>.me.value = int.Parse(component.ValueLabel.text);
                Singleton<UiLabourShopBuyData>.me.nums = int.Parse(component.numsLabel.text);
                Singleton<UiLabourShopBuyData>.me.moneyIconName = component.MoneyIcon.spriteName;
                Singleton<UiLabourShopBuyData>.me.desc = component.mItemData.Desc;
                Singleton<UiLabourShopBuyData>.me.DiQuality = component.Di.spriteName;
                Singleton<UiLabourShopBuyData>.me.buyCount = $"{Singleton<StringManager>.me.GetById(StringIndex.Name42)}{component.numsLabel.text}{Singleton<StringManager>.me.GetById(StringIndex.Name43)}";
                // The owned count comes from the bag, and items not in the bag show 0 between the
                // `Name44` and `Name43` texts.
                if (Singleton<UiBagData>.me.GetItemDataById(component.mItemData.Id) != null)
                {
                    Singleton<UiLabourShopBuyData>.me.haveCount = Singleton<StringManager>.me.GetById(StringIndex.Name44) + Singleton<UiBagData>.me.GetItemDataById(component.mItemData.Id).count + Singleton<StringManager>.me.GetById(StringIndex.Name43);
                }
                else
                {
                    Singleton<UiLabourShopBuyData>.me.haveCount = Singleton<StringManager>.me.GetById(StringIndex.Name44) + 0 + Singleton<StringManager>.me.GetById(StringIndex.Name43);
                }
                // Opens the buy panel, whose `onShow` reads the fields filled above.
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GreatShopBuyPanel, null, true);
            }
        }
    }
}
