/*
 * Runs the smelt shop tab. Init looks up the widgets and attaches a top-money bar. onShow sets the
 * shop type, asks the shop data to open the shop and wires the refresh button. UpdateUiFromShop
 * rebuilds the item grid from the player's SmeltShop items and works out the refresh cost, which
 * it stores on the shop data as ShopRefValue. That stored value is later used for the refresh
 * label and for the diamond check before "smeltshop/ref" is sent. A matching reply rebuilds the
 * grid again. Clicking a buyable item copies its fields into UiRongLianShopBuyData and then opens
 * the buy panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Client.Data;
using Net.Data;
using Net;
using Common;

namespace UI
{
	public	class	UiEquipRongLianShop:Shop
	{
		private UIDragScrollView ScrollGo;
		private UIScrollView ScrollView;
		private UILabel ShuanxinLabel;
		private GameObject ItemPrefab;
		private GameObject iconParent;
		private UISprite RefIcon;
		private UILabel RefLabel;
		private UILabel CurDiamondValue;
		private	UILabel mTitleLabel;
		private UISprite JifenIcon;
		/// <summary>
		/// Holds the item object most recently created by AddItem. Each call overwrites it;
		/// OnShopBuyHandler uses its own parameter instead.
		/// </summary>
		private GameObject go;
		/// <summary>
		/// Must run before onShow and UpdateUiFromShop, because every widget field they use is
		/// looked up here under root. item is the prefab cloned for each shop entry.
		/// </summary>
		public override void Init( GameObject root,GameObject item)
		{
			mBgType = ShopType.RongLian;
			Root = root;
			ItemPrefab		=	item;
			mTitleLabel = PanelTools.Find<UILabel>(Root,"Bg/BeiJingZu/Name");
			RefIcon= PanelTools.Find<UISprite>(Root,"RefZuanShi/TuBiao");
			RefLabel = PanelTools.Find<UILabel>(Root,"RefZuanShi/Label");
			CurDiamondValue = PanelTools.Find<UILabel>(Root,"JiFen/JiFenShu");
			iconParent = PanelTools.Find(Root,"ScrollViewBody/ScrollView/Grid");
			ScrollGo = PanelTools.FindChild<UIDragScrollView>(Root,"ScrollViewBody");
			ScrollView = PanelTools.Find<UIScrollView>(Root,"ScrollViewBody/ScrollView");
			ShuanxinLabel = PanelTools.Find<UILabel>(Root,"ShuaXin/ShiJian");
			JifenIcon = PanelTools.Find(Root,"JiFen/TuBiao").GetComponent<UISprite>();
			// Each call to Init instantiates one more top-money bar under root and gives it a
			// TopMoney component.
			GameObject	topMoneyRes = Singleton<ResourcesPoolMgr>.me.GetResource("UIPrefab/TopMoney/UiTopMoney");
			GameObject	inst_tm =	PanelTools.AddChild (Root,topMoneyRes);
			inst_tm.AddComponent<TopMoney>();
		}
		public	override	void onShow()
		{
			base.onShow();
			mTitleLabel.text=Singleton<StringManager>.me.GetById(StringIndex.Name589);
			UIShopManager.mType =ShopType.RongLian;
			GameUIManager.me.SetUIPanelDepth(PanelTools.Find(Root,"ScrollViewBody/ScrollView"));
			DataMgr.DataManager.getRongLianShopData().OpenSHop();
			// Assigning onClick replaces any earlier handler, so showing the panel again does not
			// stack refresh clicks.
			UIEventListener.Get(PanelTools.FindChild(Root,"ShuanXin")).onClick = ShuanxinClick;
			// Opens the sell panel only when UiShopSellData reports that something can be sold.
			CheckIsShowRollShop();
		}
		private void CheckIsShowRollShop()
		{
			if( UiShopSellData.me.CanSell() )
			{
				Game.Ins.SwitchPanel (SwitchPanelType.SwitchOnlyPanel, PanelID.ShopSellPanel, null, true);
			}
		}
		public	override	void UpdateUiFromShop()
		{
			// Runs before any AddItem, because AddItem only creates and appends new children and
			// never reuses earlier ones.
			ClearItems();
			JifenIcon.spriteName = "common16";
			ShuanxinLabel.text = DataMgr.DataManager.getRongLianShopData().RefreshTime;
			Net.Data.ShopItem[] data		=	UserData.me.player.SmeltShop.Items;
			// The array index becomes both the grid slot and the pos later copied into the buy
			// data, so the server's item order decides the layout.
			for(int i =0;i<data.Length;i++)
			{
				int _Id	=data[i].Id;
				byte	_type=data[i].Currency;
				// The price is stored as label text here; OnShopBuyHandler parses it back with
				// int.Parse.
				string _value	=	data[i].Money.ToString();
				ItemData select		=	Table<ItemData>.me.GetById (_Id);
				AddItem(i,data[i].Num,_value,_type,select);
			}
			// UpdateNeedCount must come before ShuaXinNeedCountLab, which only displays the
			// ShopRefValue that UpdateNeedCount stores.
			UpdateNeedCount();
			ShuaXinNeedCountLab();
			CurDiamondValue.text = UserData.me.player.SmeltCoin.ToString();
			UpdateShopList();
		}
		void  UpdateNeedCount()
		{
			// Fetches the refresh cost row by a fixed id. Its NeedMoney array gives the cost for
			// each number of refreshes already done.
			SystemRefreshCostData newcostdata		=	Table<SystemRefreshCostData>.me.GetById (23);
			RefIcon.spriteName = GameData.Ins.SetHuoBiIcon(newcostdata);
			int curCount			=	UserData.me.player.SmeltShop.RefNum;
			// Clamps to the last entry, so once the list runs out the last cost repeats. For
			// example, with 5 costs and RefNum 7 the index is 4; with RefNum 2 it is NeedMoney[2].
			if (curCount >= newcostdata.NeedMoney.Length) {
				curCount = newcostdata.NeedMoney.Length - 1;
			}
			DataMgr.DataManager.getRongLianShopData().ShopRefValue = newcostdata.NeedMoney[curCount];
		}
		public	void	ShuaXinNeedCountLab()
		{
			RefLabel.text = DataMgr.DataManager.getRongLianShopData().ShopRefValue.ToString();
		}
		private	void ShuanxinClick(GameObject go)
		{
			// Registers onBackHandle with the refresh confirm panel before switching to it, so
			// confirming comes back here. The id argument is not used.
			PanelManage.me.GetPanel<UiRongLianShopRef>(PanelID.RongLianShopRef).AddEvent(onBackHandle);
			Game.Ins.SwitchPanel (SwitchPanelType.SwitchOnlyPanel, PanelID.RongLianShopRef, null, true);
		}
		private	void	onBackHandle(int id)
		{
			// The diamond balance is checked on the client against the stored ShopRefValue. The
			// request is sent only when the balance is enough; otherwise a tip is shown.
			if(UserData.me.player.Diamond >= DataMgr.DataManager.getRongLianShopData().ShopRefValue)
			{
				HttpMgr.me.SendMsg("smeltshop/ref", OnShopRefHandler);
			}
			else
			{
				GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name164),2);
			}
		}

		/// <summary>
		/// Scans every message in the reply. Only ACK_SMELT_SHOP messages that deserialize to a
		/// non-null ShopMsg trigger a rebuild. The rebuild reads UserData's SmeltShop, not the
		/// parsed message.
		/// </summary>
		private void OnShopRefHandler(List<MsgData> listData)
		{
			for (int i = 0; i < listData.Count; i++)
			{
				MsgData msg = listData[i];

				if (msg.MsgId == Convert.ToInt32(MsgId.ACK_SMELT_SHOP))
				{
					ShopMsg rm = MsgJson.JsonDeserializeObject<ShopMsg>(msg.Data);

					if (rm != null)
					{
						UpdateUiFromShop();
					}
				}
			}
		}
		/// <summary>
		/// Lays items out three per row, 163 units apart. Index 4 gives column 4%3=1 and row 4/3=1
		/// (integer division), so x = 347+163 = 510 and y = 21-163 = -142.
		/// </summary>
		private	void	AddItem(int index,int nums,string moneys,int currency,ItemData itemData)
		{
			go = PanelTools.AddChild(iconParent,ItemPrefab);
			go.transform.localPosition = new Vector3(347f+(index%3)*163f , (21-index/3*163),0);
			go.transform.localScale = Vector3.one*0.95f;
			ShopItemArr.Add(go);
			ShopItem item = go.GetComponent<ShopItem>();
			item.m_SellNum = nums;
			item.index = index;
			item.type = currency;
			item.mItemData = itemData;
			item.nameLabel.text= itemData.Name;
			item.BgBox.spriteName= CardUtils.getQualityBoxName(itemData.Quality);
			ParameterDef.SetItemAtlasAndIcon(item.ItemIcon,itemData.Icon,false);
			item.numsLabel.text= "";
			item.ValueLabel.text = moneys;
			// m_BgQuality is indexed by Quality minus one, so Quality must be at least 1.
			item.Di.spriteName		=	GameData.m_BgQuality[itemData.Quality -1];
			item.suiPian.SetActive( itemData.ItemType==(int)ENUM_ITEMTYPE.EquipPicec?true:false);
			// The sign of nums encodes availability and its magnitude is the count. The count
			// label shows only when the magnitude is above 1; for example, -3 shows "3" together
			// with the sold tag.
			if(Mathf.Abs(nums)>1)
			{
				item.numsLabel.gameObject.SetActive(true);
				item.numsLabel.text = Mathf.Abs(nums).ToString();
			}
			else 
			{
				item.numsLabel.gameObject.SetActive(false);
			}
			item.Di.spriteName = GameData.m_BgQuality[itemData.Quality-1];
			item.MoneyIcon.spriteName ="common16";
			// Negative counts show the sold tag and get no click handler. Zero or positive counts
			// get the handler, but OnShopBuyHandler ignores counts of zero or less.
			if(nums < 0)
			{
				item.mSellTag.SetActive(true);
			}
			else
			{
				UIEventListener.Get (go).onClick=OnShopBuyHandler;
				item.mSellTag.SetActive(false);
			}
			
		}
		private	void OnShopBuyHandler(GameObject go)
		{
			ShopItem item = go.GetComponent<ShopItem>();
			if(item.m_SellNum > 0 )
			{
				UiRongLianShopBuyData.me.m_itemData			=	item.mItemData;	
				UiRongLianShopBuyData.me.mId	=	item.mItemData.Id;
				UiRongLianShopBuyData.me.type		=	item.type;
				UiRongLianShopBuyData.me.pos		 =	item.index;
				UiRongLianShopBuyData.me.iconName		=	item.ItemIcon.spriteName;
				UiRongLianShopBuyData.me.name			=	item.mItemData.Name;
				// Reads the price back from the label text that AddItem set from Money.
				UiRongLianShopBuyData.me.value			=	int.Parse(item.ValueLabel.text);
				UiRongLianShopBuyData.me.nums			=	item.m_SellNum;
				UiRongLianShopBuyData.me.moneyIconName		=item.MoneyIcon.spriteName;
				UiRongLianShopBuyData.me.desc					=	item.mItemData.Desc;
				UiRongLianShopBuyData.me.buyCount						=	Singleton<StringManager>.me.GetById(StringIndex.Name42)+item.m_SellNum+Singleton<StringManager>.me.GetById(StringIndex.Name43);
				UiRongLianShopBuyData.me.KuangQuality 	=	item.BgBox.spriteName;
				UiRongLianShopBuyData.me.DiQuality=		item.Di.spriteName;
				// The bag is looked up twice, once to test for presence and once to read count.
				// The else branch uses a fixed string instead.
				if(UiBagData.me.GetItemDataById(item.mItemData.Id)!=null)
				{
					UiRongLianShopBuyData.me.haveCount = Singleton<StringManager>.me.GetById(StringIndex.Name44)+UiBagData.me.GetItemDataById(item.mItemData.Id).count+Singleton<StringManager>.me.GetById(StringIndex.Name43);
				}
				else{
					UiRongLianShopBuyData.me.haveCount =Singleton<StringManager>.me.GetById(StringIndex.Name90);
				}
				Game.Ins.SwitchPanel (SwitchPanelType.SwitchOnlyPanel, PanelID.RongLianShopBuy, null, true);
			}
		}
		/// <summary>
		/// Resets the scroll view's position and clip offset and springs the panel to the same
		/// point, so a rebuilt list starts from its home position.
		/// </summary>
		public void UpdateShopList()
		{
			ScrollView.transform.localPosition = new Vector3(-66f,107f,0f);
			ScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(24,55);
			SpringPanel.Begin(iconParent.transform.parent.gameObject,
			                  new Vector3(-66f,107f,0f),8.0f);
		}
	}
}
