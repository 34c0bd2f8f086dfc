/*
 * Runs the labour shop page inside the shared Shop container. Init caches the widgets and sets the
 * background texture, and onShow opens the shop through the labour data, wires the refresh button
 * and may switch to the sell panel. A refresh goes through UiLabourShopRef, whose confirm calls
 * onBackHandle; that checks diamonds against ShopRefJifen and sends labour/refshop, and each
 * labour shop acknowledgement rebuilds the grid through UpdateUiFromShop. Clicking an item copies
 * its display state into the UiLabourShopBuyData singleton and opens the buy panel, which reads
 * only that singleton.
 */
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using Net;
using Net.Data;
using UnityEngine;

namespace UI
{
    public class UiLabourShop : Shop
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
        private GameObject go;

        /// <summary>
        /// Takes the shop root and the item prefab that AddItem clones for each grid cell; IconGo
        /// and JifenGo both resolve to the same JiFen child.
        /// </summary>
        public override void Init(GameObject root, GameObject item)
        {
            ItemPrefab = item;
            this.Root = root;
            this.mBgType = ShopType.GongHui;
            this.mTitleLabel = PanelTools.Find<UILabel>(this.Root, "Bg/BeiJingZu/Name");
            this.RefIcon = PanelTools.Find<UISprite>(this.Root, "RefZuanShi/TuBiao");
            this.RefLabel = PanelTools.Find<UILabel>(this.Root, "RefZuanShi/Label");
            this.iconParent = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid");
            this.ShuanxinLabel = PanelTools.Find<UILabel>(this.Root, "ShuaXin/ShiJian");
            this.ScrollView = PanelTools.Find<UIScrollView>(this.Root, "ScrollViewBody/ScrollView");
            this.IconGo = PanelTools.FindChild(this.Root, "JiFen");
            this.JifenGo = PanelTools.FindChild(this.Root, "JiFen");
            this.JifenIcon = PanelTools.Find(this.Root, "JiFen/TuBiao").GetComponent<UISprite>();
            this.Jifen = PanelTools.Find(this.Root, "JiFen/JiFenShu").GetComponent<UILabel>();

            // Index 4 of GameData.m_ShopBg gives this shop's background name, used both as the
            // texture path suffix and as the texture name; if loading returns null, PuTong keeps
            // its current texture.
            string path = GameData.m_ShopBg[4];
            Texture texture = Singleton<ResourceManager>.me.GetTexture("UiTexUseCode/Shop/" + path, path);
            if (texture != null)
            {
                PanelTools.Find<UITexture>(this.Root, "PuTong").mainTexture = texture;
            }
        }

        public override void onShow()
        {
            base.onShow();
            this.mTitleLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name474);
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(PanelTools.Find(this.Root, "ScrollViewBody/ScrollView"));
            // The grid is not built here; it is only filled when UpdateUiFromShop runs.
            DataManager.getLabourData().OpenLabourShop();
            // onClick is assigned with =, so showing the page again replaces the refresh handler
            // instead of stacking a second one.
            UIEventListener.Get(PanelTools.FindChild(Root, "ShuanXin")).onClick = this.ShuanxinClick;
            CheckIsShowRollShop();
        }

        //检测商铺是否为随机刷新
        private void CheckIsShowRollShop()
        {
            // When the sell data reports that items can be sold, the sell panel is switched in
            // while this shop is open.
            if (Singleton<UiShopSellData>.me.CanSell())
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ShopSellPanel, null, true);
            }
        }
        /// <summary>
        /// 刷新点击
        /// </summary>
        /// <param name="go"></param>
        private void ShuanxinClick(GameObject go)
        {
            // The callback is handed to the refresh panel before each showing; AddEvent keeps a
            // single delegate, so repeated clicks overwrite it rather than add to it.
            UiLabourShopRef panel = PanelManage.me.GetPanel<UiLabourShopRef>(PanelID.LabourShopRefPanel);
            panel.AddEvent(new UiLabourShopRef.BackHandle(this.onBackHandle));
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourShopRefPanel, null, true);
        }


        /// <summary>
        /// 刷新回调
        /// </summary>
        /// <param name="id"></param>
        private void onBackHandle(int id)
        {
            // ShopRefJifen is the cost last cached by UpdateNeedCount or UiLabourShopRef.UpdateUi,
            // and the id argument is not used. For example, a cost of 20 with 15 diamonds shows
            // the Name164 tip and sends no request.
            if (Singleton<UserData>.me.player.Diamond >= DataManager.getLabourData().ShopRefJifen)
            {
                SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("labour/refshop", OnLabourShopRefHandler, false, new UrlParam[0]);
            }
            else
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name164), 2);
            }
        }

        /// <summary>
        /// Only labour shop acknowledgements lead to a rebuild, and the payload is only checked for
        /// null because the grid is redrawn from UserData; several matching messages rebuild the
        /// grid once each.
        /// </summary>
        private void OnLabourShopRefHandler(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == System.Convert.ToInt32(MsgId.ACK_LABOUR_SHOP))
                {
                    ShopMsg msg = MsgJson.JsonDeserializeObject<ShopMsg>(listData[i].Data);
                    if (msg != null)
                    {
                        UpdateUiFromShop();
                    }
                }
            }
        }

        /// <summary>
        /// Puts the scroll view back at a fixed position and clip offset, then springs the grid's
        /// parent panel to that same point, so every rebuild starts from one scroll state.
        /// </summary>
        private void UpdateShopList()
        {
            this.ScrollView.transform.localPosition = new Vector3(-66f, 107f, 0f);
            this.ScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(24f, 55f);
            SpringPanel.Begin(this.iconParent.transform.parent.gameObject, new Vector3(-66f, 107f, 0f), 8f);
        }

        /// <summary>
        /// Clears the old cells, shows the labour coin balance, then adds one cell for each entry
        /// of the player's labour shop items in array order. UpdateNeedCount must run before
        /// ShuaXinNeedCountLab, because the label displays the cost that UpdateNeedCount caches.
        /// </summary>
        public override void UpdateUiFromShop()
        {
            base.ClearItems();
            JifenGo.gameObject.SetActive(true);
            JifenIcon.spriteName = "common17";
            this.Jifen.text = Singleton<UserData>.me.player.Labour.Coin.ToString();
            this.ShuanxinLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name41);
            Net.Data.ShopItem[] items = Singleton<UserData>.me.player.Labour.Shop.Items;
            for (int i = 0; i < items.Length; i++)
            {
                int id = items[i].Id;
                int num = items[i].Num;
                byte currency = items[i].Currency;
                string money = items[i].Money.ToString();
                // The row found by item id goes straight to AddItem, which reads its name,
                // quality, icon and type.
                ItemData infoById = Singleton<Table<ItemData>>.me.GetById(id);
                this.AddItem(i, num, money, currency, infoById);
            }
            this.UpdateNeedCount();
            this.ShuaXinNeedCountLab();
            IconGo.gameObject.SetActive(true);
            this.UpdateShopList();
        }
        /// <summary>
        /// 刷新更新,暂时工会商城有刷新，以后可能所有商城都会有刷新功能
        /// </summary>
        private void ShuaXinNeedCountLab()
        {
            this.RefLabel.text = DataManager.getLabourData().ShopRefJifen.ToString();
        }
        /// <summary>
        /// Clamps the refresh count to the last listed price. With NeedMoney {10, 20, 50} and
        /// RefNum 5, index 2 is used, so the cost stays at 50 however many refreshes follow.
        /// </summary>
        private void UpdateNeedCount()
        {
            SystemRefreshCostData refreshCost = Singleton<Table<SystemRefreshCostData>>.me.GetById(LabourData.SYSTEM_REF_ID);
            this.RefIcon.spriteName = GameData.Ins.SetHuoBiIcon(refreshCost);
            int refNum = Singleton<UserData>.me.player.Labour.Shop.RefNum;
            if (refNum >= refreshCost.NeedMoney.Length)
            {
                refNum = refreshCost.NeedMoney.Length - 1;
            }
            DataManager.getLabourData().ShopRefJifen = refreshCost.NeedMoney[refNum];
        }

        /// <summary>
        /// Places three cells per row, 163 units apart, with integer division choosing the row:
        /// index 4 is column 1 of row 1, so x = 347 + 163 = 510 and y = 21 - 163 = -142. Currency 5
        /// and 2 select the two coin icons, and other codes keep the prefab's icon.
        /// </summary>
        private void AddItem(int index, int nums, string moneys, int currency, ItemData itemData)
        {
            go = PanelTools.AddChild(iconParent, ItemPrefab);
            go.transform.localPosition = new Vector3(347f + index % 3 * 163f, (float)(21 - index / 3 * 163), 0f);
            go.transform.localScale = Vector3.one * 0.95f;
            this.ShopItemArr.Add(go);
            ShopItem item = go.GetComponent<ShopItem>();
            item.m_SellNum = nums;
            item.index = index;
            item.type = currency;
            item.mItemData = itemData;
            item.nameLabel.text = itemData.Name;
            item.BgBox.spriteName = CardUtils.getQualityBoxName(itemData.Quality);
            ParameterDef.SetItemAtlasAndIcon(item.ItemIcon, itemData.Icon, false);
            item.numsLabel.text = Mathf.Abs(nums).ToString();
            item.ValueLabel.text = moneys;
            // Quality counts from 1 here, so quality 1 reads m_BgQuality[0].
            item.Di.spriteName = GameData.m_BgQuality[itemData.Quality - 1];
            item.suiPian.SetActive(itemData.ItemType == 9 ? true : false);
            if (Mathf.Abs(nums) > 1)
            {
                item.numsLabel.gameObject.SetActive(true);
                item.numsLabel.text = Mathf.Abs(nums).ToString();
            }
            else
            {
                item.numsLabel.gameObject.SetActive(false);
            }
            if (currency == 5)
            {
                item.MoneyIcon.spriteName = "common17";
            }
            else if (currency == 2)
            {
                item.MoneyIcon.spriteName = "common20";
            }
            // A negative count marks the item as sold: the tag shows and no buy click is attached,
            // while its label still holds the absolute value.
            if (nums < 0)
            {
                item.mSellTag.SetActive(true);
            }
            else
            {
                UIEventListener.Get(go).onClick = this.OnShopBuyHandler;
                item.mSellTag.SetActive(false);
            }
        }

        private void OnShopBuyHandler(GameObject go)
        {
            ShopItem item = go.GetComponent<ShopItem>();
            // The count is read back from the label, which holds the absolute value of nums. A
            // cell with nums 0 still gets a click handler, and this check stops it from opening
            // the buy panel.
            if (int.Parse(item.numsLabel.text) > 0)
            {
                // Every value the buy panel shows is copied into the shared buy data before
                // switching; pos is the cell index that the buy request later sends as addr.
                Singleton<UiLabourShopBuyData>.me.m_itemData = item.mItemData;
                Singleton<UiLabourShopBuyData>.me.mId = item.mItemData.Id;
                Singleton<UiLabourShopBuyData>.me.type = item.type;
                Singleton<UiLabourShopBuyData>.me.KuangQuality = item.BgBox.spriteName;
                Singleton<UiLabourShopBuyData>.me.pos = item.index;
                Singleton<UiLabourShopBuyData>.me.iconName = item.ItemIcon.spriteName;
                Singleton<UiLabourShopBuyData>.me.name = item.mItemData.Name;
                Singleton<UiLabourShopBuyData>.me.value = int.Parse(item.ValueLabel.text);
                Singleton<UiLabourShopBuyData>.me.nums = int.Parse(item.numsLabel.text);
                Singleton<UiLabourShopBuyData>.me.moneyIconName = item.MoneyIcon.spriteName;
                Singleton<UiLabourShopBuyData>.me.desc = item.mItemData.Desc;
                Singleton<UiLabourShopBuyData>.me.DiQuality = item.Di.spriteName;
                Singleton<UiLabourShopBuyData>.me.buyCount = Singleton<StringManager>.me.GetById(StringIndex.Name42) + item.numsLabel.text + Singleton<StringManager>.me.GetById(StringIndex.Name43);
                // The owned count comes from bag data and falls back to 0 when the bag has no
                // entry for the item.
                if (Singleton<UiBagData>.me.GetItemDataById(item.mItemData.Id) != null)
                {
                    Singleton<UiLabourShopBuyData>.me.haveCount = Singleton<StringManager>.me.GetById(StringIndex.Name44) + Singleton<UiBagData>.me.GetItemDataById(item.mItemData.Id).count + Singleton<StringManager>.me.GetById(StringIndex.Name43);
                }
                else
                {
                    Singleton<UiLabourShopBuyData>.me.haveCount = Singleton<StringManager>.me.GetById(StringIndex.Name44) + 0 + Singleton<StringManager>.me.GetById(StringIndex.Name43);
                }
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourShopBuyPanel, null, true);
            }
        }
    }
}
