/*
 * Ordinary shop page built inside a host root passed to Init. onShow binds the refresh button and
 * opens the sell panel when bag items can be sold. UpdateUiFromShop rebuilds the item grid from
 * player.Shop.Items, then updates the refresh cost, the refresh time text and the diamond count.
 * Refreshing goes through UiShopRef: its confirm calls onBackHandle, which checks diamonds against
 * the cost UiShopRef just stored and posts "shop/ref". Clicking an in-stock item copies its data
 * into UiShopBuyData and opens the buy popup.
 */
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using Common;
using Net;

namespace UI
{
    /// <summary>
    /// 普通商店
    /// </summary>
    public class UiShop : Shop
    {
        private UIDragScrollView ScrollGo;
        private UIScrollView ScrollView;
        private UILabel ShuanxinLabel;
        private GameObject ItemPrefab;

        private GameObject iconParent;
        private UISprite RefIcon;
        private UILabel RefLabel;

        private UILabel CurDiamondValue;
        private UILabel mTitleLabel;

        private UISprite JifenIcon;

        private GameObject go;

        public UiShop() { }

        /// <summary>
        /// Must run before onShow and UpdateUiFromShop, which use the widgets found here. It also
        /// spawns a TopMoney bar under the root.
        /// </summary>
        public override void Init(GameObject root, GameObject item)
        {
            mBgType = ShopType.PuTong;
            Root = root;
            ItemPrefab = item;
            mTitleLabel = PanelTools.Find<UILabel>(Root, "Bg/BeiJingZu/Name");
            RefIcon = PanelTools.Find<UISprite>(Root, "RefZuanShi/TuBiao");
            RefLabel = PanelTools.Find<UILabel>(Root, "RefZuanShi/Label");
            CurDiamondValue = PanelTools.Find<UILabel>(Root, "JiFen/JiFenShu");
            iconParent = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid");
            ScrollGo = PanelTools.FindChild<UIDragScrollView>(Root, "ScrollViewBody");
            ScrollView = PanelTools.Find<UIScrollView>(Root, "ScrollViewBody/ScrollView");
            ShuanxinLabel = PanelTools.Find<UILabel>(Root, "ShuaXin/ShiJian");
            JifenIcon = PanelTools.Find(Root, "JiFen/TuBiao").GetComponent<UISprite>();

            GameObject topMoneyPrefab = Singleton<ResourcesPoolMgr>.me.GetResource("UIPrefab/TopMoney/UiTopMoney");
            GameObject instance = PanelTools.AddChild(Root, topMoneyPrefab);
            instance.AddComponent<TopMoney>();
        }
        public override void onShow()
        {
            base.onShow();
            mTitleLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name589);
            // UIShopManager.mType is static, so each show marks the ordinary shop as the current
            // type for every reader.
            UIShopManager.mType = ShopType.PuTong;
            Singleton<GameUIManager>.me.SetUIPanelDepth(PanelTools.Find(Root, "ScrollViewBody/ScrollView"));
            DataManager.getShopData().OpenSHop();
            // The click handler is reassigned on each show rather than bound once in Init.
            UIEventListener.Get(PanelTools.FindChild(this.Root, "ShuanXin")).onClick = ShuanxinClick;
            CheckIsShowRollShop();
        }

        private void CheckIsShowRollShop()
        {
            if (Singleton<UiShopSellData>.me.CanSell())
            {
                //打开出售界面
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ShopSellPanel, null, true);
            }
        }

        //根据获得Shop刷新界面
        public override void UpdateUiFromShop()
        {
            ClearItems();
            JifenIcon.spriteName = "common20";
            ShuanxinLabel.text = DataManager.getShopData().RefreshTime;
            // Assumes player.Shop is set. Each entry's index in this array fixes its grid slot.
            Net.Data.ShopItem[] shopItem = Singleton<UserData>.me.player.Shop.Items;

            for (int i = 0; i < shopItem.Length; i++)
            {
                int itemId = shopItem[i].Id;
                byte type = shopItem[i].Currency;
                string money = shopItem[i].Money.ToString();
                ItemData itemData = Singleton<Table<ItemData>>.me.GetById(itemId);
                // The item row comes from the ItemData table by id, and AddItem reads it without a
                // null check, so every shop id must exist in that table.
                AddItem(i, shopItem[i].Num, money, type, itemData);
            }

            //增加刷新商品的Icon和消耗数字
            UpdateNeedCount();
            // Must follow UpdateNeedCount, which stores the cost this label shows.
            ShuaXinNeedCountLab();
            CurDiamondValue.text = Singleton<UserData>.me.player.Diamond.ToString();
            UpdateShopList();
        }

        //增加刷新商品的Icon和消耗数字
        void UpdateNeedCount()
        {
            SystemRefreshCostData fdata = Singleton<Table<SystemRefreshCostData>>.me.GetById(UiShopData.SYSTEM_REF_ID);//消耗数据
            RefIcon.spriteName = GameData.Ins.SetHuoBiIcon(fdata);

            // Refresh counts past the end of the cost table reuse its last price, the same as in
            // UiShopRef.
            int refValue = Singleton<UserData>.me.player.Shop.RefNum; ;//刷新次数
            if (refValue >= fdata.NeedMoney.Length)
            {
                refValue = fdata.NeedMoney.Length - 1;
            }
            // onBackHandle compares this stored value with the player's diamonds.
            DataManager.getShopData().ShopRefValue = fdata.NeedMoney[refValue];   //存储下刷新需要的钻石数
        }

        //设置刷新消耗
        public void ShuaXinNeedCountLab()
        {
            RefLabel.text = DataManager.getShopData().ShopRefValue.ToString();
        }

        //刷新按钮点击
        void ShuanxinClick(GameObject go)
        {
            // The callback is registered before the dialog is switched in, because the dialog's
            // confirm calls it.
            PanelManage.me.GetPanel<UiShopRef>(PanelID.ShopRefPanel).AddEvent(onBackHandle);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ShopRefPanel, null, true);
        }

        //刷新商店
        void onBackHandle(int id)
        {
            //判断钻石是否足够
            if (Singleton<UserData>.me.player.Diamond >= DataManager.getShopData().ShopRefValue)
            {
                // Sent only when the player's diamonds cover ShopRefValue; the request carries no
                // parameters.
                SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("shop/ref", OnShopRefHandler, false);
            }
            else
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name164), 2);
            }
        }

        //刷新
        void OnShopRefHandler(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                // Only ACK_SHOP_STATE messages can trigger a redraw, once for each such message
                // that parses to a non-null value.
                if (listData[i].MsgId == (int)MsgId.ACK_SHOP_STATE)
                {
                    // The parsed message only gates the redraw; UpdateUiFromShop reads
                    // player.Shop, not this object.
                    Net.Data.ShopMsg shop = MsgJson.JsonDeserializeObject<Net.Data.ShopMsg>(listData[i].Data);

                    if (shop != null)
                        UpdateUiFromShop();
                }
            }
        }

        void AddItem(int index, int nums, string moneys, int currency, ItemData itemData)
        {
            go = PanelTools.AddChild(iconParent, ItemPrefab);
            // Items sit in three columns 163 apart starting at x 347, with rows 163 down from y
            // 21; index 4 lands at (510, -142).
            go.transform.localPosition = new Vector3(347f + index % 3 * 163f, 21 - index / 3 * 163, 0);
            go.transform.localScale = Vector3.one * 0.95f;
            ShopItemArr.Add(go);

            ShopItem subItem = go.GetComponent<ShopItem>();
            subItem.m_SellNum = nums;
            subItem.index = index;
            subItem.type = currency;
            subItem.mItemData = itemData;

            subItem.nameLabel.text = itemData.Name;

            subItem.BgBox.spriteName = CardUtils.getQualityBoxName(itemData.Quality);

            ParameterDef.SetItemAtlasAndIcon(subItem.ItemIcon, itemData.Icon, false);
            subItem.numsLabel.text = string.Empty;
            subItem.ValueLabel.text = moneys;
            // m_BgQuality is indexed by Quality - 1, so Quality must be at least 1.
            subItem.Di.spriteName = GameData.m_BgQuality[itemData.Quality - 1];
            subItem.suiPian.SetActive(itemData.ItemType == 9 ? true : false);
            // A negative nums marks a sold-out entry. The absolute value is shown only when it is
            // above 1.
            if (Mathf.Abs(nums) > 1)
            {
                subItem.numsLabel.gameObject.SetActive(true);
                subItem.numsLabel.text = Mathf.Abs(nums).ToString();
            }
            else
            {
                subItem.numsLabel.gameObject.SetActive(false);
            }
            subItem.Di.spriteName = GameData.m_BgQuality[itemData.Quality - 1];
            // Currency codes 1 and 2 each pick a money sprite; any other code keeps the prefab's
            // sprite.
            if (currency == 1)//钻石
            {
                subItem.MoneyIcon.spriteName = "common22";
            }
            else if (currency == 2)//金币
            {
                subItem.MoneyIcon.spriteName = "common20";
            }

            // Sold-out entries show the tag and get no click handler, so they can't open the buy
            // popup.
            if (nums < 0)
            {
                subItem.mSellTag.SetActive(true);
            }
            else
            {
                UIEventListener.Get(go).onClick = OnShopBuyHandler;
                subItem.mSellTag.SetActive(false);
            }
        }

        void OnShopBuyHandler(GameObject go)
        {
            ShopItem item = go.GetComponent<ShopItem>();

            // Checks again so that only an item with positive stock opens the popup.
            if (item.m_SellNum > 0)
            {
                Singleton<UiShopBuyData>.me.m_itemData = item.mItemData;
                Singleton<UiShopBuyData>.me.mId = item.mItemData.Id;
                Singleton<UiShopBuyData>.me.type = item.type;
                Singleton<UiShopBuyData>.me.pos = item.index;
                Singleton<UiShopBuyData>.me.iconName = item.ItemIcon.spriteName;
                Singleton<UiShopBuyData>.me.name = item.mItemData.Name;
                // The price is parsed back from the label text that AddItem set from Money, so
                // that label must hold an integer.
                Singleton<UiShopBuyData>.me.value = int.Parse(item.ValueLabel.text);
                Singleton<UiShopBuyData>.me.nums = item.m_SellNum;
                Singleton<UiShopBuyData>.me.moneyIconName = item.MoneyIcon.spriteName;
                Singleton<UiShopBuyData>.me.desc = item.mItemData.Desc;
                Singleton<UiShopBuyData>.me.buyCount = Singleton<StringManager>.me.GetById(StringIndex.Name42) + item.m_SellNum + Singleton<StringManager>.me.GetById(StringIndex.Name43);
                Singleton<UiShopBuyData>.me.KuangQuality = item.BgBox.spriteName;
                Singleton<UiShopBuyData>.me.DiQuality = item.Di.spriteName;

                // The bag is looked up twice: once to test for the item and once to read its
                // count.
                if (Singleton<UiBagData>.me.GetItemDataById(item.mItemData.Id) != null)
                {
                    Singleton<UiShopBuyData>.me.haveCount = Singleton<StringManager>.me.GetById(StringIndex.Name44) + Singleton<UiBagData>.me.GetItemDataById(item.mItemData.Id).count + Singleton<StringManager>.me.GetById(StringIndex.Name43);
                }
                else
                {
                    Singleton<UiShopBuyData>.me.haveCount = Singleton<StringManager>.me.GetById(StringIndex.Name90);
                }
                   
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ShopBuyPanel, null, true);
            }
        }

        public void UpdateShopList()
        {
            // Puts the scroll view and its clip offset at fixed values and springs the grid's
            // parent to the same position, so each rebuild returns the list to its start.
            ScrollView.transform.localPosition = new Vector3(-66f, 107f, 0);
            ScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(24f, 55f);
            SpringPanel.Begin(iconParent.transform.parent.gameObject, new Vector3(-66f, 107f, 0f), 8f);
        }
    }

}
