/*
 * VIP shop tab of the shop panel. onShow sets the title and the panel's mType, then calls
 * UIVipShopData.OpenSHop, which either fetches the list from the server or calls UpdateUiFromShop
 * straight away. UpdateUiFromShop rebuilds the item grid from player.VIPShop.Items, works out the
 * refresh price, shows the diamond count and resets the scroll view. The refresh button opens a
 * refresh panel whose callback sends "vshop/ref" when the player has enough diamonds, and the
 * reply triggers another redraw. Tapping an item copies its details into the UIVipShopBuyData
 * singleton and switches to the buy panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Net;
using Client.Data;
using Net.Data;

namespace UI
{
    public class UIVipShop : Shop
    {
        private UIDragScrollView ScrollGo;
        private UIScrollView ScrollView;
        
        UILabel ShuanxinLabel;
        GameObject ItemPrefab;
        GameObject iconParent;

        UISprite RefIcon;
        UILabel RefLabel;

        UILabel CurDiamondValue;
		UILabel mTitleLabel;

        UISprite JifenIcon;

        public override void Init(GameObject root, GameObject item)
        {
            mBgType = ShopType.GaoJi;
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
        }

        public override void onShow()
        {
            base.onShow();

			mTitleLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name590);

			// Keeps the shop panel's static choice in step, so the next time the panel shows, this
			// tab is reopened.
			UIShopManager.mType = ShopType.GaoJi;

			Singleton<Common.GameUIManager>.me.SetUIPanelDepth(PanelTools.Find(Root, "ScrollViewBody/ScrollView"));

            // The grid is drawn either right here, or later when the server's reply arrives.
            DataMgr.DataManager.getVipShopData().OpenSHop();

            // Assignment with = replaces any earlier handler, so repeated shows do not stack
            // clicks.
            UIEventListener.Get(PanelTools.FindChild(Root, "ShuanXin")).onClick = ShuanxinClick;

			// When UiShopSellData reports it can sell, control moves to the shop sell panel.
			CheckIsShowRollShop();
        }

		void CheckIsShowRollShop()
		{
			if (Singleton<UiShopSellData>.me.CanSell())
			{
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ShopSellPanel);
				return;
			}
		}
        
        public override void UpdateUiFromShop()
        {
            // Clears first so a redraw never leaves duplicate items in the grid.
            ClearItems();
            
            JifenIcon.spriteName = "common20";			
            ShuanxinLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name41);

            Net.Data.ShopItem[] shops = Singleton<Client.Data.UserData>.me.player.VIPShop.Items;
            for (int i = 0; i < shops.Length; i++)
            {
                int id = shops[i].Id;
                byte currency = shops[i].Currency;
                string value = shops [i].Money.ToString ();
				// The table lookup is passed straight to AddItem, which reads its fields.
				ItemData data = Singleton<Table<ItemData>>.me.GetById(id);
                AddItem(i, shops[i].Num, value, currency,data);
            }
			UpdateNeedCount();
            ShuaXinNeedCountLab();
			CurDiamondValue.text = Singleton<Client.Data.UserData>.me.player.Diamond.ToString ();

            UpdateShopList();
        }

        private void UpdateNeedCount()
        {
			SystemRefreshCostData rfData = Singleton<Table<SystemRefreshCostData>>.me.GetById(UIVipShopData.SYSTEM_REF_ID);
			RefIcon.spriteName = GameData.Ins.SetHuoBiIcon(rfData);
            int nums = Singleton<Client.Data.UserData>.me.player.VIPShop.RefNum;
			// Clamps the refresh count to the last price. For example, with 3 prices and RefNum 5
			// the index becomes 2, so the last price repeats.
			if (nums >= rfData.NeedMoney.Length)
			{
				nums = rfData.NeedMoney.Length-1;
			}
			 // Stored in the shared UIVipShopData so that ShuaXinNeedCountLab and onBackHandle
			 // read the same value. It must be set before ShuaXinNeedCountLab runs.
			 DataMgr.DataManager.getVipShopData().ShopRefValue = rfData.NeedMoney[nums];
        }
		
        public void ShuaXinNeedCountLab()
        {
			RefLabel.text = DataMgr.DataManager.getVipShopData().ShopRefValue.ToString();
		}

        private void ShuanxinClick(GameObject go)
        {
			UIVipShopRef shopref = PanelManage.me.GetPanel<UIVipShopRef>(PanelID.VipShopRefPanel);
			// The refresh panel gets onBackHandle as its callback before it is switched to.
			shopref.AddEvent(onBackHandle);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VipShopRefPanel);
        }

        void onBackHandle(int id)
        {
			// Too few diamonds shows a tip and sends no request.
			if(Singleton<UserData>.me.player.Diamond >= DataMgr.DataManager.getVipShopData().ShopRefValue)
			{
                SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("vshop/ref", OnShopRefHandler, false, new UrlParam[0]);
			}else
			{
				GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name164), 2);
				return;
			}
        }

        void OnShopRefHandler(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                // Only ACK_VIP_SHOP messages trigger a redraw. The redraw reads player.VIPShop,
                // and the parsed message only has to be non-null.
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_VIP_SHOP))
                {
                    ShopMsg msgObj = MsgJson.JsonDeserializeObject<ShopMsg>(listData[i].Data);
                    if (msgObj != null)
                    {
                        UpdateUiFromShop();
                    }
                }
            }
        }
        private GameObject go;
        private void AddItem(int index, int nums, string moneys, int currency, ItemData itemData)
        {
			
            go = PanelTools.AddChild(iconParent, ItemPrefab);
            // Three columns 163 apart. For example, index 4 falls in column 1, row 1 (integer
            // division), giving x 510 and y -142.
            go.transform.localPosition = new Vector3(347f + (index % 3) * 163f, 21 - (index / 3) * 163, 0.0f);
            go.transform.localScale = Vector3.one * 0.95f;

            ShopItemArr.Add(go);
            ShopItem item = go.GetComponent<ShopItem>();
            item.m_SellNum = nums;
            item.index = index;
            item.type = currency;
            item.mItemData = itemData;

            item.nameLabel.text = itemData.Name;
            item.BgBox.spriteName = CardUtils.getQualityBoxName(itemData.Quality);
			ParameterDef.SetItemAtlasAndIcon(item.ItemIcon, itemData.Icon, false);
			
			item.numsLabel.text = string.Empty;
            item.ValueLabel.text = moneys;
            
			// m_BgQuality is indexed by Quality minus 1, so quality values are expected to start
			// at 1.
			item.Di.spriteName = GameData.m_BgQuality[itemData.Quality - 1];

			item.suiPian.SetActive(itemData.ItemType == 9 ? true : false);

            // Abs is used because a negative count marks a sold-out item. The count label appears
            // only for more than one.
            if (Mathf.Abs(nums) > 1)
            {
				item.numsLabel.gameObject.SetActive(true);
                item.numsLabel.text = Mathf.Abs(nums).ToString();
            }
            else
            {
				item.numsLabel.gameObject.SetActive(false);
            }
			

            // Currency 1 and 2 pick the money icon; any other value leaves the prefab's sprite.
            if (currency == 1)
            {
                item.MoneyIcon.spriteName = "common22";
            }
            else if (currency == 2)
            {
                item.MoneyIcon.spriteName = "common20";
            }

            // A negative count shows the sold tag and gets no click handler. A zero count gets the
            // handler, but OnShopBuyHandler ignores it.
            if (nums < 0)
            {
                item.mSellTag.SetActive(true);
            }
            else
            {
				UIEventListener.Get(go).onClick = OnShopBuyHandler;
                item.mSellTag.SetActive(false);
            }
        }

        private void OnShopBuyHandler(GameObject go)
        {
			ShopItem item = go.GetComponent<ShopItem>();
            if (item.m_SellNum > 0)
            {
				Singleton<UIVipShopBuyData>.me.m_itemData = item.mItemData;
                Singleton<UIVipShopBuyData>.me.mId = item.mItemData.Id;
                Singleton<UIVipShopBuyData>.me.type = item.type;
                Singleton<UIVipShopBuyData>.me.pos = item.index;
                Singleton<UIVipShopBuyData>.me.iconName = item.ItemIcon.spriteName;
                Singleton<UIVipShopBuyData>.me.name = item.mItemData.Name;
                // The price is parsed back from the label text, which AddItem set from
                // Money.ToString().
                Singleton<UIVipShopBuyData>.me.value = int.Parse(item.ValueLabel.text);
                Singleton<UIVipShopBuyData>.me.nums = item.m_SellNum;
                Singleton<UIVipShopBuyData>.me.moneyIconName = item.MoneyIcon.spriteName;
                Singleton<UIVipShopBuyData>.me.desc = item.mItemData.Desc;
                Singleton<UIVipShopBuyData>.me.buyCount = Singleton<StringManager>.me.GetById(StringIndex.Name42) + item.m_SellNum + Singleton<StringManager>.me.GetById(StringIndex.Name43);
                Singleton<UIVipShopBuyData>.me.KuangQuality = item.BgBox.spriteName;
                Singleton<UIVipShopBuyData>.me.DiQuality = item.Di.spriteName;

				// The bag is checked for the item, and its count is shown when it is there.
				if (Singleton<UiBagData>.me.GetItemDataById(item.mItemData.Id) != null)
				{
					Singleton<UIVipShopBuyData>.me.haveCount = Singleton<StringManager>.me.GetById(StringIndex.Name44) + Singleton<UiBagData>.me.GetItemDataById(item.mItemData.Id).count + Singleton<StringManager>.me.GetById(StringIndex.Name43);
				}
				else
				{
					Singleton<UIVipShopBuyData>.me.haveCount = Singleton<StringManager>.me.GetById(StringIndex.Name90);
				}

                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VipShopBuyPanel);
            }
        }

		public void UpdateShopList()
        {
			// Puts the scroll view at a fixed position and clip offset, then SpringPanel animates
			// it to that same position with strength 8. This returns the list to its start after
			// each redraw.
			ScrollView.transform.localPosition = new Vector3(-66f,107f,0);
			ScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(24f,55f);
			SpringPanel.Begin(iconParent.transform.parent.gameObject, new Vector3(-66f,107f,0), 8.0f);
		}
    }
}
