/*
 * Shows one smelt-shop item that another panel stored in getRongLianShopData().item, lets the
 * player choose a quantity between 1 and what the current SmeltCoin balance affords, and sends a
 * buy request. onShow runs Reset, UpdateIcon and UpdateNeedCoin in that order, so the item must be
 * stored before the panel is shown. buyNum and maxNum are shared by the click handlers, the press
 * handlers and the per-frame update, which keeps stepping the quantity while a button is held. The
 * server reply is turned into entries in the mail item list, related panels are refreshed, and the
 * mail reward panel is opened.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
using Common;
using Net;
namespace UI
{
	public class UiEquipRongLianBuyItemInfo : PanelBase
	{
		private const PanelID id = PanelID.EquipSmeltShopItemInfo;

		private UILabel lblName;

		private UILabel lblNum;

		private UILabel lblProType1;

		private UILabel lblProValue1;

		private UISprite sprKuang;

		private UISprite sprIcon;

		private UISprite sprDi;

		private UILabel lblbuyNum;

		private UILabel lblNeedCoin;

		private GameObject objSuiPian;

		private UISprite sprCommon;

		private GameObject objPro;

		/// <summary>
		/// Quantity that is displayed and sent. Every stepping path clamps to maxNum first and then
		/// to at least 1, so it stays 1 when maxNum is 0.
		/// </summary>
		private long buyNum = 1L;

		/// <summary>
		/// Set in Reset by integer division of SmeltCoin by the item price. For example, 250 coins
		/// at 30 each gives 8.
		/// </summary>
		private long maxNum;

		private UILabel lblDecs;

		/// <summary>
		/// Seconds the current button has been held. After 3 seconds, update switches from steps of
		/// 1 to steps of 10.
		/// </summary>
		private float second;

		/// <summary>
		/// Seconds since the last held step. update fires one step each time this reaches 0.15.
		/// </summary>
		private float time;

		/// <summary>
		/// Set by the press handlers. update does nothing while both of these flags are false.
		/// </summary>
		private bool isPressNext;

		private bool isPressPre;

		private UITexture m_tex;
		public override PanelID GetPanelID()
		{
			return PanelID.EquipSmeltShopItemInfo;
		}
		public override string GetResPath()
		{
			return string.Empty;
		}
		/// <summary>
		/// Looks up widgets by path under Root and wires the handlers. JiaHao increments and
		/// ShuLiang decrements, and each takes both a click and a press. Max and Min share one
		/// handler that checks the object's name. The panel starts hidden.
		/// </summary>
		protected override void Initimp(List<GameObject> prefabs)
		{
			this.m_tex = PanelTools.Find<UITexture>(this.Root, "Bg/Texture");
			Singleton<ResourceManager>.me.SetTexture(this.m_tex, "UiTexUseCode/Card/Bg1", "Bg1");
			this.lblName = PanelTools.Find<UILabel>(this.Root, "XiangQing/DaoJu/JingLianShi");
			this.lblbuyNum = PanelTools.Find<UILabel>(this.Root, "XiangQing/ShuMu/Num");
			this.lblNeedCoin = PanelTools.Find<UILabel>(this.Root, "XiangQing/HuaFei/Num");
			this.lblNum = PanelTools.Find<UILabel>(this.Root, "XiangQing/DaoJu/Value");
			this.sprDi = PanelTools.Find<UISprite>(this.Root, "XiangQing/DaoJu/Di");
			this.sprKuang = PanelTools.Find<UISprite>(this.Root, "XiangQing/DaoJu/Kuang");
			this.sprIcon = PanelTools.Find<UISprite>(this.Root, "XiangQing/DaoJu/SpritePre");
			this.m_clostBtn = PanelTools.Find(this.Root, "CloseButton");
			this.lblDecs = PanelTools.Find<UILabel>(this.Root, "XiangQing/DiBan/XinXi");
			UIEventListener.Get(PanelTools.Find(this.Root, "XiangQing/ShuMu/JiaHao")).onClick = new UIEventListener.VoidDelegate(this.OnNextClick);
			UIEventListener.Get(PanelTools.Find(this.Root, "XiangQing/ShuMu/JiaHao")).onPress = new UIEventListener.BoolDelegate(this.OnNextPress);
			UIEventListener.Get(PanelTools.Find(this.Root, "XiangQing/ShuMu/ShuLiang")).onClick = new UIEventListener.VoidDelegate(this.OnPreClick);
			UIEventListener.Get(PanelTools.Find(this.Root, "XiangQing/ShuMu/ShuLiang")).onPress = new UIEventListener.BoolDelegate(this.OnPrePress);
			this.objSuiPian = PanelTools.Find(this.Root, "XiangQing/DaoJu/SuiPian");
			this.sprCommon = PanelTools.Find<UISprite>(this.Root, "XiangQing/HuaFei/ShuLiang");
			UIEventListener.Get(PanelTools.Find(this.Root, "GouMain")).onClick = new UIEventListener.VoidDelegate(this.OnBuyClick);
			this.objPro = PanelTools.Find(this.Root, "XiangQing/DiBan/EquipPro");
			this.lblProType1 = PanelTools.Find<UILabel>(this.Root, "XiangQing/DiBan/EquipPro/ShuXing1/Num");
			this.lblProValue1 = PanelTools.Find<UILabel>(this.Root, "XiangQing/DiBan/EquipPro/ShuXing1/Num1");
			UIEventListener.Get(PanelTools.Find(this.Root, "XiangQing/ShuMu/Max")).onClick = new UIEventListener.VoidDelegate(this.OnMaxOrMinClick);
			UIEventListener.Get(PanelTools.Find(this.Root, "XiangQing/ShuMu/Min")).onClick = new UIEventListener.VoidDelegate(this.OnMaxOrMinClick);
			this.SetVisible(false);
		}
		protected override void OnCloseBtnClick(GameObject go)
		{
			base.SetVisible(false);
		}
		/// <summary>
		/// Reset must come before UpdateNeedCoin so that maxNum reflects the current balance before
		/// any quantity is shown.
		/// </summary>
		protected override void onShow()
		{
			base.onShow();
			this.Reset();
			this.UpdateIcon();
			this.UpdateNeedCoin();
		}
		/// <summary>
		/// Any object not named "Max" resets the quantity to 1.
		/// </summary>
		private void OnMaxOrMinClick(GameObject go)
		{
			if (go.name == "Max")
			{
				this.buyNum = this.maxNum;
			}
			else
			{
				this.buyNum = 1L;
			}
			this.UpdateNeedCoin();
		}
		/// <summary>
		/// Cost is buyNum times the item price; for example, 3 at 30 needs at least 90 SmeltCoin.
		/// When the balance is short, a tip is shown and the panel hides without sending anything.
		/// Otherwise the request carries the shop row's smeltId and the count, and MsgBack handles
		/// the reply.
		/// </summary>
		private void OnBuyClick(GameObject go)
		{
			if (Singleton<UserData>.me.player.SmeltCoin < this.buyNum * (long)DataMgr.DataManager.getRongLianShopData().item.m_SellNum)
			{
				PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1118), ErrorID.Def);
				base.SetVisible(false);
				return;
			}
			SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("smeltshop/buy", new MsgCallBackHandler(this.MsgBack), false, new UrlParam[]
			{
				UrlParam.GenParams("addr", DataMgr.DataManager.getRongLianShopData().item.smeltId),
				UrlParam.GenParams("count", this.buyNum)
			});
		}
		/// <summary>
		/// Closes the panel, then empties the shared mail item list and card list so they hold only
		/// this purchase's results. Each message is dispatched on its MsgId.
		/// </summary>
		private void MsgBack(List<MsgData> allData)
		{
			this.OnCloseBtnClick(null);
			DataMgr.DataManager.getMailData().mItemList.Clear();
			DataMgr.DataManager.getCallRewardData().mCardList.Clear();
			for (int i = 0; i < allData.Count; i++)
			{
				int msgId = allData[i].MsgId;
				// Carnival data replaces the player's event state and adds nothing to the list.
				if (msgId == Convert.ToInt32(MsgId.ACK_CARNIVAL))
				{
					Net.Data.CarnivalMsg carnivalMsg = MsgJson.JsonDeserializeObject<Net.Data.CarnivalMsg>(allData[i].Data);
					Singleton<UserData>.me.player.Event.Carnivals = carnivalMsg.Carnivals;
				}
				else if (msgId == Convert.ToInt32(MsgId.ACK_ITEM))
				{
					// The list entry's count is the server's Changed value, not buyNum.
					Net.Data.Item item = MsgJson.JsonDeserializeObject<Net.Data.Item>(allData[i].Data);
					Utils.AddToArrayList(new Client.Data.Item
					{
						count = item.Changed,
						ShowName = true,
						item = Singleton<Table<ItemData>>.me.GetById(item.Id)
					}, DataMgr.DataManager.getMailData().mItemList, false);
				}
				else if (msgId == Convert.ToInt32(MsgId.ACK_COIN))
				{
					Net.Data.BaseNetData baseNetData = MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(allData[i].Data);
					// Coin and diamond entries are added only when Changed is positive. Vigour and
					// level messages below are added regardless.
					if (baseNetData.Changed > 0)
					{
						Client.Data.Item item = Utils.CreateClientItem(baseNetData.Changed, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000, true, 1);
						Utils.AddToArrayList(item, DataMgr.DataManager.getMailData().mItemList, false);
					}
				}
				else if (msgId == Convert.ToInt32(MsgId.ACK_DIAMOND))
				{
					Net.Data.BaseNetData baseNetData2 = MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(allData[i].Data);
					if (baseNetData2.Changed > 0)
					{
						Client.Data.Item item2 = Utils.CreateClientItem(baseNetData2.Changed, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true, 1);
						Utils.AddToArrayList(item2, DataMgr.DataManager.getMailData().mItemList, false);
					}
				}
				else if (msgId == Convert.ToInt32(MsgId.ACK_VIGOUR))
				{
					Net.Data.VigourChange vigourChange = MsgJson.JsonDeserializeObject<Net.Data.VigourChange>(allData[i].Data);
					Client.Data.Item item3 = Utils.CreateClientItem(vigourChange.Changed, 100010, Singleton<StringManager>.me.GetById(StringIndex.Name582), "TiLi01", 10000, true, 1);
					Utils.AddToArrayList(item3, DataMgr.DataManager.getMailData().mItemList, false);
				}
				else if (msgId == Convert.ToInt32(MsgId.ACK_LEVEL_AND_EXP))
				{
					Net.Data.CardLevelAndExp cardLevelAndExp = MsgJson.JsonDeserializeObject<Net.Data.CardLevelAndExp>(allData[i].Data);
					Client.Data.Item item4 = Utils.CreateClientItem(cardLevelAndExp.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001", 10000, true, 1);
					Utils.AddToArrayList(item4, DataMgr.DataManager.getMailData().mItemList, false);
				}
				else if (msgId == Convert.ToInt32(MsgId.ACK_TEAM_LEVEL))
				{
					Net.Data.CardLevelAndExp cardLevelAndExp2 = MsgJson.JsonDeserializeObject<Net.Data.CardLevelAndExp>(allData[i].Data);
					Client.Data.Item item5 = Utils.CreateClientItem(cardLevelAndExp2.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001", 10000, true, 1);
					Utils.AddToArrayList(item5, DataMgr.DataManager.getMailData().mItemList, false);
				}
				else if (msgId == Convert.ToInt32(MsgId.ACK_NEW_CARD))
				{
					// A new card goes into the crusade data and the card list, not into the mail
					// item list.
					Net.Data.NewCard newCard = MsgJson.JsonDeserializeObject<Net.Data.NewCard>(allData[i].Data);
					DataMgr.DataManager.getCrusadeData().AddCarditem(newCard, true);
					DataMgr.DataManager.getCallRewardData().mCardList.Add(newCard);
				}
				else if (msgId == Convert.ToInt32(MsgId.ACK_NEW_EQUIP))
				{
					Net.Data.NewEquip newEquip = MsgJson.JsonDeserializeObject<Net.Data.NewEquip>(allData[i].Data);
					Utils.AddToArrayList(new Client.Data.Equip
					{
						equip = newEquip.Equip,
						item = Singleton<Table<ItemData>>.me.GetById(newEquip.Equip.EquipId),
						count = 1,
						ShowName = true
					}, DataMgr.DataManager.getMailData().mItemList, false);
				}
			}
			// What gets refreshed depends on where the resolve flow started. The card panel is
			// updated only if it is visible. The smelt panels' depth is then set again, after the
			// refreshed panel.
			if (DataMgr.DataManager.getEquipResolveData()._from == ResolveFrom.card && PanelManage.me.getPanelById(PanelID.CardPanel).IsVisible())
			{
				Singleton<UiCardData>.me.UpdateCard();
				PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).UpdateUi(false);
				Singleton<GameUIManager>.me.SetUIPanelDepth(PanelManage.me.getPanelById(PanelID.EquipRongLian).Root);
				Singleton<GameUIManager>.me.SetUIPanelDepth(PanelManage.me.getPanelById(PanelID.EquipRongLianShop).Root);
			}
			// The bag branch reloads items, hides the details view and reapplies the current
			// filter before repositioning and redrawing the list.
			if (DataMgr.DataManager.getEquipResolveData()._from == ResolveFrom.bag)
			{
				UIBag panel = PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel);
				panel.updateItem(true);
				panel.BagDetails.Hide();
				Singleton<UiBagData>.me.SetFilter(Singleton<UiBagData>.me.listArea.filter);
				panel.RepositionList();
				panel.UpdateUi(false, 0);
				Singleton<GameUIManager>.me.SetUIPanelDepth(PanelManage.me.getPanelById(PanelID.EquipRongLianShop).Root);
			}
			SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound, false, false);
			// The reward panel is cleared and refilled from the list built above. The shop's coin
			// label is updated before switching to the reward panel.
			UIMailReward panel2 = PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel);
			PanelManage.me.GetPanel<UiEquipRongLianDuiHuanPanel>(PanelID.EquipRongLianShop).UpdateMyCoin();
			panel2.ClearUI();
			panel2.UpdateUIList();
			Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel, null, true);
		}
		/// <summary>
		/// Copies the name, sprites and money icon from the grid cell's ShopItem components rather
		/// than reading tables again. The owned count comes from the bag dictionary and shows 0
		/// when the id is absent, because TryGetValue leaves num at 0.
		/// </summary>
		private void UpdateIcon()
		{
			this.objPro.SetActive(false);
			ShopItem item = DataMgr.DataManager.getRongLianShopData().item;
			this.lblName.text = item.nameLabel.text;
			int num = 0;
			Singleton<UserData>.me.player.Bag.Item.TryGetValue(item.mItemData.Id, out num);
			this.lblNum.text = num.ToString();
			this.sprKuang.spriteName = item.BgBox.spriteName;
			this.sprDi.spriteName = item.Di.spriteName;
			this.sprIcon.spriteName = item.ItemIcon.spriteName;
			this.lblDecs.text = item.mItemData.Desc;
			Debuger.Log(this.lblDecs.multiLine);
			this.objSuiPian.SetActive(item.suiPian.activeSelf);
			this.sprCommon.spriteName = item.MoneyIcon.spriteName;
			// Only items of type 101 show the property block, which is hidden by default at the
			// top of this method.
			if (item.mItemData.ItemType == 101)
			{
				this.objPro.SetActive(true);
				EquipmentData equipData = Singleton<Table<EquipmentData>>.me.GetById(item.mItemData.Id);
				// Labels are blanked before ShowPropertyToChinese fills them from the equipment's
				// base attribute and value.
				this.lblProType1.text = string.Empty;
				this.lblProValue1.text = string.Empty;
				DataMgr.DataManager.getEquipStrengthData().ShowPropertyToChinese(equipData.BaseAttrProperty, equipData.BaseAttrValue, false, false, this.lblProType1, this.lblProValue1, false);
			}
		}
		private void OnNextClick(GameObject go)
		{
			this.buyNum += 1L;
			// Clamps to maxNum, then to at least 1, in the same order as the clamps in update.
			if (this.buyNum >= this.maxNum)
			{
				this.buyNum = this.maxNum;
			}
			if (this.buyNum < 1L)
			{
				this.buyNum = 1L;
			}
			this.UpdateNeedCoin();
		}
		/// <summary>
		/// Clears press state and timers so a hold from an earlier showing cannot carry over.
		/// </summary>
		private void Reset()
		{
			this.buyNum = 1L;
			this.maxNum = (long)(Singleton<UserData>.me.player.SmeltCoin / (long)DataMgr.DataManager.getRongLianShopData().item.m_SellNum);
			this.isPressNext = false;
			this.isPressPre = false;
			this.second = 0f;
			this.time = 0f;
		}
		/// <summary>
		/// Only the lower bound is applied here; decrementing cannot exceed maxNum.
		/// </summary>
		private void OnPreClick(GameObject go)
		{
			this.buyNum -= 1L;
			if (this.buyNum < 1L)
			{
				this.buyNum = 1L;
			}
			this.UpdateNeedCoin();
		}
		/// <summary>
		/// While a button is held, a step fires every 0.15 s. At about 20 steps, when second
		/// reaches 3, each step becomes 10. Both clamps run after every step, so a step of 10 near
		/// the limit lands exactly on maxNum or 1.
		/// </summary>
		public override void update()
		{
			base.update();
			if (!this.isPressNext && !this.isPressPre)
			{
				return;
			}
			this.time += Time.deltaTime;
			this.second += Time.deltaTime;
			if (this.time >= 0.15f)
			{
				this.time = 0f;
				if (this.second >= 3f)
				{
					if (this.isPressNext)
					{
						this.buyNum += 10L;
					}
					else
					{
						this.buyNum -= 10L;
					}
				}
				else if (this.isPressNext)
				{
					this.buyNum += 1L;
				}
				else
				{
					this.buyNum -= 1L;
				}
				if (this.buyNum >= this.maxNum)
				{
					this.buyNum = this.maxNum;
				}
				if (this.buyNum <= 1L)
				{
					this.buyNum = 1L;
				}
				this.UpdateNeedCoin();
			}
		}
		/// <summary>
		/// A press that starts at maxNum is ignored, so no hold begins. Release always clears the
		/// flag and both timers.
		/// </summary>
		private void OnNextPress(GameObject go, bool b)
		{
			if (b)
			{
				if (this.buyNum == this.maxNum)
				{
					return;
				}
				this.isPressNext = true;
				this.second = 0f;
				this.time = 0f;
			}
			else
			{
				this.time = 0f;
				this.second = 0f;
				this.isPressNext = false;
			}
		}
		/// <summary>
		/// Unlike the increment press, there is no start check here; the lower clamp in update
		/// holds the value at 1.
		/// </summary>
		private void OnPrePress(GameObject go, bool b)
		{
			if (b)
			{
				this.isPressPre = true;
				this.second = 0f;
				this.time = 0f;
			}
			else
			{
				this.time = 0f;
				this.second = 0f;
				this.isPressPre = false;
			}
		}
		/// <summary>
		/// For example, buyNum 4 at a price of 25 shows "4" and "100".
		/// </summary>
		private void UpdateNeedCoin()
		{
			this.lblbuyNum.text = this.buyNum.ToString();
			this.lblNeedCoin.text = (this.buyNum * (long)DataMgr.DataManager.getRongLianShopData().item.m_SellNum).ToString();
		}
	}
}
