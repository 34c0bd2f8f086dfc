/*
 * Builds the arena shop page. Each time the shop data is refreshed, it clears the old slots and
 * lays out one slot per item in the player's arena shop. It also shows the player's arena points
 * and the diamond cost of the next refresh, then resets the scroll view. Clicking a slot copies
 * that item into the UIArenaShopBuyData singleton and opens the buy panel. Clicking refresh opens
 * UIArenaShopRef with onBackHandle as its callback; that handler checks diamonds against the cost
 * stored by UpdateNeedCount, sends the refresh request and rebuilds the page when the shop
 * acknowledgement arrives.
 */
using Client.Data;
using Common;
using DataMgr;
using Net;
using Net.Data;
using System;
using System.Collections.Generic;
using UI;
using UnityEngine;

namespace UI
{
    public class UIArenaShop : Shop
	{
		public UIDragScrollView ScrollGo;
		public UIScrollView ScrollView;
		public GameObject Grid;
		public UILabel ShuanxinLabel;
		public GameObject ItemPrefab;

		private GameObject iconParent;		//图标容器
		private GameObject JifenGo;
		private GameObject IconGo;			//图标
		private UISprite JifenIcon;
		private UILabel Jifen;
		private UISprite RefIcon;
		private UILabel RefLabel;
		private UILabel mTitleLabel;

		/// <summary>
		/// Holds the most recently created slot; AddItem overwrites it on every call, and the click
		/// handlers use their own go parameter instead of this field.
		/// </summary>
		GameObject go;
		
		/// <summary>
		/// Only looks up widgets by path under root and registers no handlers, so it must run
		/// before onShow or UpdateUiFromShop, which both use these widgets.
		/// </summary>
		public override void Init(GameObject root, GameObject item)
		{
			Root = root;
			mBgType = ShopType.JingJiChang;
			ItemPrefab = item;

			mTitleLabel = PanelTools.Find<UILabel>(Root, "Bg/BeiJingZu/Name");
			RefIcon = PanelTools.Find<UISprite>(Root, "RefZuanShi/TuBiao");
			RefLabel = PanelTools.Find<UILabel>(Root, "RefZuanShi/Label");
			IconGo = PanelTools.FindChild(Root, "JiFen");	
			iconParent = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid");
			ScrollGo = PanelTools.FindChild(Root,"ScrollViewBody").GetComponent<UIDragScrollView>();
			ScrollView = PanelTools.Find(Root, "ScrollViewBody/ScrollView").GetComponent<UIScrollView>();
			ShuanxinLabel = PanelTools.Find(Root, "ShuaXin/ShiJian").GetComponent<UILabel>();
			JifenGo = PanelTools.FindChild(Root, "JiFen");
			JifenIcon = PanelTools.Find(Root, "JiFen/TuBiao").GetComponent<UISprite>();
			Jifen = PanelTools.Find(Root, "JiFen/JiFenShu").GetComponent<UILabel>();

		}
		
		// override
		public override void onShow()
		{
			base.onShow();
			mTitleLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name147);

			UIShopManager.mType = ShopType.JingJiChang;		
			Singleton<GameUIManager>.me.SetUIPanelDepth(PanelTools.Find(Root, "ScrollViewBody/ScrollView"));
			DataManager.getArenaData().OpenArenaSHop();

			// The listener is assigned rather than added, so showing the shop again replaces the
			// refresh handler instead of stacking a second one.
			UIEventListener.Get(PanelTools.FindChild(Root,"ShuanXin").gameObject).onClick = ShuanxinClick;
			CheckIsShowRollShop();
		}

		private void CheckIsShowRollShop()
		{
			//显示出售掉落
			if(Singleton<UiShopSellData>.me.CanSell())
			{
				Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ShopSellPanel);
			}		 
		}
	

		public override void UpdateUiFromShop()
		{
			ClearItems();
			JifenGo.gameObject.SetActive(true);
			// common18 is the same sprite that AddItem gives to the price icon of slots priced in
			// currency 3.
			JifenIcon.spriteName = "common18";
			Jifen.text = Singleton<UserData>.me.player.Arena.Value.ToString();
			ShuanxinLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name41);
			
			//商店
            Net.Data.ShopItem[] shopItem = Singleton<UserData>.me.player.Arena.Shop.Items;
			// The loop index is both the slot's grid position and the position stored for buying,
			// so slots keep the order of the player's shop items.
			int len = shopItem.Length;
			for (int i = 0; i < len; i++)
			{
                int id = shopItem[i].Id;         //道具id
                int nums = shopItem[i].Num;		//道具数量
                byte currency = shopItem[i].Currency;    //货币类型
                string moneys = shopItem[i].Money.ToString();	//购买所需费用
				ItemData itemData = Table<ItemData>.me.GetById(id); // 道具信息

				AddItem(i, nums, moneys, currency, itemData);
			}

			//update need diamond
			UpdateNeedCount();
			ShuaXinNeedCountLab();
			IconGo.gameObject.SetActive(true);

			UpdateShopList();
		}

		
		
		//添加商店道具
		private void AddItem(int index, int nums, string moneys, int currency, ItemData itemData)
		{
            go = PanelTools.AddChild(iconParent, ItemPrefab);
            // Three columns, 163 units apart: index 4 gives column 4 % 3 = 1 and row 4 / 3 = 1, so
            // x = 347 + 163 = 510 and y = 21 - 163 = -142.
            go.transform.localPosition = new Vector3(347 + index % 3 * 163, 21 - index / 3 * 163, 0);
            go.transform.localScale = Vector3.one * 0.95f;
            ShopItemArr.Add(go);

			ShopItem shopItem2 = go.GetComponent<ShopItem>();
			shopItem2.index = index;
			shopItem2.type = currency;
            shopItem2.mItemData = itemData;
            shopItem2.BgBox.spriteName = CardUtils.getQualityBoxName(itemData.Quality);
            ParameterDef.SetItemAtlasAndIcon(shopItem2.ItemIcon, itemData.Icon);
			shopItem2.Di.spriteName = GameData.m_BgQuality[itemData.Quality - 1];
			shopItem2.ValueLabel.text = moneys;
			shopItem2.nameLabel.text = itemData.Name;
			// A quantity of one or less hides the count. The label text is still set in both
			// branches because OnArenaShopBuyHandler parses it back as the quantity.
			if (Mathf.Abs(nums) > 1)
			{
				shopItem2.numsLabel.gameObject.SetActive(true);
				shopItem2.numsLabel.text = Mathf.Abs(nums).ToString();
			}
			else
			{
				shopItem2.numsLabel.gameObject.SetActive(false);
				shopItem2.numsLabel.text = Mathf.Abs(nums).ToString();
			}
            shopItem2.suiPian.SetActive(itemData.ItemType == (int)ENUM_ITEMTYPE.EquipPicec ? true : false);
			
			// Only currency 3 changes the price icon; other currencies keep the sprite the prefab
			// already has.
			if(currency == 3)
			{
				shopItem2.MoneyIcon.spriteName ="common18";
			}
			
			// A zero or negative quantity marks the item sold out and registers no click handler,
			// so the buy panel cannot be opened for that slot.
			if (nums <= 0)
			{
				shopItem2.mSellTag.SetActive(true);
			}
			else
			{
                UIEventListener.Get(go).onClick = OnArenaShopBuyHandler;
				shopItem2.mSellTag.SetActive(false);
			}
		}

		//刷新事件
		private void ShuanxinClick(GameObject go)
		{
			UIArenaShopRef mPanel = PanelManage.me.GetPanel<UIArenaShopRef>(PanelID.ArenaShopRefPanel);
			mPanel.AddEvent(onBackHandle);
			Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaShopRefPanel);
		}

		//更新数据
		private void UpdateNeedCount()
		{
			SystemRefreshCostData systemRefreshCostData = Table<SystemRefreshCostData>.me.GetById((int)RefreshCostType.ArenaShop); // 查询竞技场刷新需要花费的钻石
			RefIcon.spriteName = GameData.Ins.SetHuoBiIcon(systemRefreshCostData);
			int refnum = Singleton<UserData>.me.player.Arena.Shop.RefNum;    //刷新次数
			// Costs depend on how many refreshes have been made. The count indexes NeedMoney and
			// is clamped to the last entry, so with five costs and a count of 7 the price is
			// NeedMoney[4]. NeedMoney needs at least one entry.
			if (refnum >= systemRefreshCostData.NeedMoney.Length)
			{
				refnum = systemRefreshCostData.NeedMoney.Length - 1;
			}
			// The stored cost is what ShuaXinNeedCountLab displays and what onBackHandle checks
			// diamonds against; UIArenaShopRef.UpdateUi writes the same value.
			DataManager.getArenaData().ShopRefJifen = systemRefreshCostData.NeedMoney[refnum];   //竞技场刷新货币库用量
		}

		//刷新显示刷新需要积分
		public void ShuaXinNeedCountLab()
		{
			RefLabel.text = DataManager.getArenaData().ShopRefJifen.ToString();
		}

		//刷新点击事件回调函数
		private void onBackHandle(int id)
		{
			// Runs when the refresh panel's confirm is clicked. The request is only sent when
			// diamonds cover the stored cost; otherwise a tip is shown and nothing is sent.
			if (Singleton<UserData>.me.player.Diamond >= DataManager.getArenaData().ShopRefJifen)
			{
				HttpMgr.me.SendMsg("arena/refshop", OnArenaShopRefHandler);
			}
			else
			{
				GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name164), 2);
			}
		}


		//接收商店数据
		private void OnArenaShopRefHandler(List<MsgData> listData)
		{
			for (int i = 0; i < listData.Count; i++)
			{
				// Only acknowledgements with the arena shop id are handled. The rebuild reads the
				// shop from the player's data; the deserialized message only decides whether the
				// rebuild happens.
				if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_ARENA_SHOP))
				{
					ShopMsg shopMsg = MsgJson.JsonDeserializeObject<ShopMsg>(listData[i].Data);
					if (shopMsg != null)
					{
						UpdateUiFromShop();
					}
				}
			}
		}

        //购买道具
        private void OnArenaShopBuyHandler(GameObject go)
        {
            ShopItem shopItem = go.GetComponent<ShopItem>();
            // The quantity is parsed from the label text that AddItem fills with the absolute
            // count.
            if (int.Parse (shopItem.numsLabel.text) > 0)
            {

                // All fields are written before SwitchPanel, so the shared singleton holds this
                // item's data rather than the previous selection's when the buy panel opens.
                Singleton<UIArenaShopBuyData>.me.m_itemData = shopItem.mItemData;
                Singleton<UIArenaShopBuyData>.me.mId = shopItem.mItemData.Id;
                Singleton<UIArenaShopBuyData>.me.type = shopItem.type;
                Singleton<UIArenaShopBuyData>.me.KuangQuality = shopItem.BgBox.spriteName;
                Singleton<UIArenaShopBuyData>.me.pos = shopItem.index;
                Singleton<UIArenaShopBuyData>.me.iconName = shopItem.ItemIcon.spriteName;
                Singleton<UIArenaShopBuyData>.me.name = shopItem.mItemData.Name;
                // The price is parsed back from the value label, which AddItem filled with Money
                // as text.
                Singleton<UIArenaShopBuyData>.me.value = int.Parse(shopItem.ValueLabel.text);
                Singleton<UIArenaShopBuyData>.me.nums = int.Parse(shopItem.numsLabel.text);
                Singleton<UIArenaShopBuyData>.me.moneyIconName = shopItem.MoneyIcon.spriteName;
                Singleton<UIArenaShopBuyData>.me.desc = shopItem.mItemData.Desc;
                Singleton<UIArenaShopBuyData>.me.DiQuality = shopItem.Di.spriteName;
                Singleton<UIArenaShopBuyData>.me.buyCount = Singleton<StringManager>.me.GetById(StringIndex.Name42) + shopItem.numsLabel.text + Singleton<StringManager>.me.GetById(StringIndex.Name43);

                // The owned-count text uses the bag count when the bag holds the item, and a fixed
                // string otherwise.
                if (Singleton<UiBagData>.me.GetItemDataById(shopItem.mItemData.Id) != null)
                {
                    Singleton<UIArenaShopBuyData>.me.haveCount = Singleton<StringManager>.me.GetById(StringIndex.Name44) + Singleton<UiBagData>.me.GetItemDataById(shopItem.mItemData.Id).count + Singleton<StringManager>.me.GetById(StringIndex.Name43);
                }
                else
                {
                    Singleton<UIArenaShopBuyData>.me.haveCount = Singleton<StringManager>.me.GetById(StringIndex.Name90);
                }

                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaShopBuyPanel);
            }
        }

		public void UpdateShopList()
		{
			// Puts the list back at its start. Position and clip offset are set directly, then
			// SpringPanel is started toward that same point with strength 8, so the list settles
			// there.
			ScrollView.transform.localPosition = new Vector3(-66, 107, 0);
			ScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(24, 55);
			SpringPanel.Begin(iconParent.transform.parent.gameObject, new Vector3(-66, 107, 0), 8f);
		}
    }
}
