/*
 * Holds client-side state and helpers for gems socketed into cards. It builds filtered candidate
 * lists from the bag, derives table ids and enhancement values, decides red-dot hints, and sends
 * merge, install, uninstall, break and enhance requests whose callbacks refresh the open panels.
 * Most list methods share the private gemTypeList: GetGemTypeList or GetExchangeTypeList fills it,
 * and GetChooseStoneList, GetExchangeChooseStoneList or GetChooseStonePieceList then read it.
 * Result lists and arrays are instance fields cleared and refilled on each call, so a result a
 * caller still holds changes on the next call. Selection state (_card, _detailData, IndexPos,
 * tempIndex, selectFrom) is set before a request and read again by its response handler.
 */
using System;
using System.Collections.Generic;
using Net;
using SystemUnlock = UI.SystemUnlockType;
using Net.Data;
using UI;
using UnityEngine;

namespace Client.Data
{
	/// <summary>
	/// 宝石数据基类
	/// </summary>
	public class GemStoneData
	{
		#region data
		/// <summary>
		/// Shared result of GetChooseStoneList and GetExchangeChooseStoneList; each call clears and
		/// refills this same list.
		/// </summary>
		public List<GemStone> _canGemList = new List<GemStone>();
		/// <summary>
		/// Slot index sent with install and uninstall requests; GemWearHandle reads it back to
		/// fetch the installed gem from the main panel.
		/// </summary>
		public int IndexPos;
		public int indexDetail;
		/// <summary>
		/// Shared result of GetChooseStonePieceList, cleared and refilled on each call.
		/// </summary>
		public List<Item> _gemPieceList = new List<Item>();
		public GemStone _detailData;
		public Card _card;
		/// <summary>
		/// 选择宝石的 类型 镶嵌 装备 强化 等
		/// </summary>
		public GemSelectType selectType;
		/// <summary>
		/// 选择宝石从哪里出发的 镶嵌,主界面等==
		/// </summary>
		public GemSelectFrom selectFrom;
		/// <summary>
		/// Type filter shared by the choose-list methods; its meaning depends on which builder
		/// filled it last (types to exclude or types to allow).
		/// </summary>
		private List<int> gemTypeList = new List<int>();
		/// <summary>
		/// Pending slot index; SendWearStoneMsg copies it into IndexPos, so it must be set before
		/// that call.
		/// </summary>
		public int tempIndex;
		/// <summary>
		/// Stone id of the last merge request, passed to the bag panel when the reply arrives.
		/// </summary>
		private int useItem;
		public MergeHandle mergeHandle;
		public GemType gemType;
		/// <summary>
		/// 是否镶嵌属性提示( 镶嵌上宝石有抗暴值)
		/// </summary>
		public bool isWearMaster;
		/// <summary>
		/// 是否显示了背景属性提示
		/// </summary>
		public bool haveShowMaster;
		/// <summary>
		/// 强化材料
		/// </summary>
		public GemEnhanceCostData enhanceData;
		#endregion

		public GemStoneData ()
		{
		}

		public GemStone SetDetaiData (GemStone gemData)
		{
			this._detailData = gemData; 
			return this._detailData;
		}

		public Card SetCard (Card card)
		{
			_card = card;
			return _card;    
		}

		public GemSelectType SetSelectType (GemSelectType mSelectType)
		{
			selectType = mSelectType; 
			return selectType;
		}

		/// <summary>
		/// 获取中右侧列表数据
		/// </summary>
		/// <returns>The choose stone list.</returns>
		public List<GemStone> GetChooseStoneList ()
		{
			// The result includes only gems not installed on any card (CardId 0); with a nonempty
			// gemTypeList it also drops gems whose type digit is in the list. The type digit is
			// the thousands digit of the item id, e.g. 12345 / 1000 = 12, 12 % 10 = 2. The inner
			// loop repeats the same test for each list entry, and the Contains check keeps a gem
			// from being added twice.
			List<GemStone> SelectGemList = Singleton<GemStoneList>.me.mBagGemStoneList;
			_canGemList.Clear ();
			for (int i = 0; i < SelectGemList.Count; i++) {

				if (gemTypeList.Count > 0)
				{
					if (SelectGemList [i].gemStone.CardId != 0)
						continue;

					for (int ii = 0; ii < gemTypeList.Count; ii++) {
						int type = SelectGemList [i].item.Id / 1000 % 10;
						if (!gemTypeList.Contains (type) && !_canGemList.Contains (SelectGemList [i])) {
							_canGemList.Add (SelectGemList [i]);
						}
						else
						{
							continue;
						}
					}
				}
				else
				{
					if (SelectGemList [i].gemStone.CardId != 0)
						continue;
					_canGemList.Add (SelectGemList [i]);
				}
				
			}
			// Sorting with the comparer and then reversing gives the opposite of the comparer's
			// order.
			_canGemList.Sort (Utils.CompareByGemStone);
			_canGemList.Reverse ();
			return _canGemList;
		}

		public List<int> GetGemTypeList (Card mcard)
		{
			// Fills gemTypeList with the gemStone.Type of every occupied slot, so
			// GetChooseStoneList then leaves out gems of types the card already holds.
			GemStone[] gems = GetCardGemStones (mcard);
			gemTypeList.Clear ();

			// When the card has no gem array, the list stays cleared and null is returned, so a
			// following GetChooseStoneList applies no type filter.
			if (gems == null)
				return null;
			
			for (int i = 0; i < gems.Length; i++) {
				if (gems [i] != null) {
					gemTypeList.Add (gems [i].gemStone.Type);
				}
			}
			return gemTypeList;
		}

		public List<int> GetExchangeTypeList (int currentType = 0 , Card mcard = null)
		{
			// Starts from types 1 to 4, removes each type already on the card, then adds
			// currentType back. For example, a card holding types 1 and 3 with currentType 3 gives
			// [2, 4, 3], the types a replacement for that slot may have.
			GemStone[] gems = GetCardGemStones (mcard);

			ResetTypeList ();
			// A null gem array leaves the full list 1 to 4 plus currentType.
			for (int i = 0;gems != null && i < gems.Length; i++) {
				if (gems [i] != null) {
					if (gemTypeList.Contains (gems [i].gemStone.Type))
						gemTypeList.Remove (gems [i].gemStone.Type);
				}
			}

			gemTypeList.Add (currentType);

			return gemTypeList;
		}

		public List<GemStone> GetExchangeChooseStoneList ()
		{
			// The reverse of GetChooseStoneList's filter: free gems whose thousands-digit type is
			// in gemTypeList. An empty gemTypeList gives an empty result.
			List<GemStone> SelectGemList = Singleton<GemStoneList>.me.mBagGemStoneList;
			_canGemList.Clear ();
			for (int i = 0; i < SelectGemList.Count; i++) {

				if (SelectGemList [i].gemStone.CardId != 0)
					continue;
				
				for (int ii = 0; ii < gemTypeList.Count; ii++) {
					int type = SelectGemList [i].item.Id / 1000 % 10;
					if (gemTypeList.Contains (type) && !_canGemList.Contains (SelectGemList [i])) {
						_canGemList.Add (SelectGemList [i]);
					} else {
						continue;
					}
				}
			}
			_canGemList.Sort (Utils.CompareByGemStone);
			_canGemList.Reverse ();
			return _canGemList;
		}

		private List<int> ResetTypeList ()
		{
			gemTypeList.Clear ();
			for (int i = 1; i <= 4; i++) {
				gemTypeList.Add (i);
			}
			return gemTypeList;
		}

		/// <summary>
		/// True only when the main panel's slot array exists and no slot is null; an empty array
		/// counts as full.
		/// </summary>
		private bool IsAllGem ()
		{
			GemStone[] gems = Singleton<UiCardData>.me.mainPanel.gems;
			if (gems == null)
				return false;

			for (int i = 0; i < gems.Length; i++) {
				if (gems [i] == null)
					return false;
			}

			return true;
		}

		/// <summary>
		/// 判断这个宝石组合的数量
		/// </summary>
		List<int> idList = new List<int> ();

		/// <summary>
		/// Returns the NeedNumber of the first suit in the current UiCardData card whose group
		/// contains gemId, or 0. The _card check only gates the call; the suits come from
		/// UiCardData, not from _card.
		/// </summary>
		public int IsGemInSuit (int gemId)
		{
			if (_card == null)
				return 0;
			if (Singleton<UiCardData>.me.card.card.GemSuit == null)
				return 0;

			for (int i = 0; i < Singleton<UiCardData>.me.card.card.GemSuit.Length; i++) {
				GemStoneSuit stoneSuit = Singleton<Table<GemStoneSuit>>.me.GetById (Singleton<UiCardData>.me.card.card.GemSuit [i]);
				idList.Clear ();
				idList.AddRange (stoneSuit.GemstoneGroup);
				if (idList.Contains (gemId))
					return stoneSuit.NeedNumber;
			}
			return 0;
		}
		/// <summary>
		/// 宝石装备和摘下 且是组合宝石时 显示组合
		/// </summary>
		/// <returns></returns>
		public bool IsShowSuitPanel ()
		{
			// Re-reads the card from CardList by _card's id, so the suit list comes from that list
			// entry rather than from _card itself.
			Card mCard = GetCard (_card.card.Id);
			if (_detailData == null)
				return false;
			
			if (_detailData.item == null)
				return false;

			if (IsSuit (mCard , _detailData.item.Id))
				return true;

			return false;
		}

		/// <summary>
		/// Linear scan over every suit of the card: true as soon as any suit group contains id.
		/// </summary>
		private bool IsSuit (Card mCard ,int id)
		{
			if (mCard.card.GemSuit == null)
				return false;
			for (int i = 0; i < mCard.card.GemSuit.Length; i++) {
				GemStoneSuit stoneSuit = Singleton<Table<GemStoneSuit>>.me.GetById (mCard.card.GemSuit [i]);
				for (int ii = 0; ii < stoneSuit.GemstoneGroup.Length; ii++) {
					if (stoneSuit.GemstoneGroup [ii] == id)
						return true;
				}

			}

			return false;
		}

		/// <summary>
		/// Linear search of CardList by card id; null when no card matches.
		/// </summary>
		public Card GetCard (int id)
		{
			List<Card> cards = Singleton<CardList>.me.cards;

			for (int i = 0; i < cards.Count; i++) {
				if (id == cards [i].card.Id)
					return cards [i];
			}
			return null;
		}



		/// <summary>
		/// Scratch buffer reused by GetCurrentSuit.
		/// </summary>
		List<int> suitIds = new List<int> ();
		/// <summary>
		/// Returns the first suit id in suits whose group contains _detailData's item id, or 0. It
		/// reads _detailData.item, so the detail gem must be set first.
		/// </summary>
		public int GetCurrentSuit (int[] suits)
		{
			if (suits.Length == 0)
				return 0;
			
			for (int i = 0; i < suits.Length; i++) {
				GemStoneSuit suit = Singleton<Table<GemStoneSuit>>.me.GetById (suits [i]);
				suitIds.Clear ();
				suitIds.AddRange (suit.GemstoneGroup);
				if (suitIds.Contains (_detailData.item.Id)) {
					return suits [i];
				}
			}
			return 0;
		}

		/// <summary>
		/// Shared result of GetHaveGemed, cleared and refilled on each call.
		/// </summary>
		List<GemStone> haveGemedList = new List<GemStone> ();
		/// <summary>
		/// Collects bag gems installed on some card (CardId not 0), in the same reversed comparer
		/// order as the choose lists.
		/// </summary>
		public List<GemStone> GetHaveGemed ()
		{
			haveGemedList.Clear ();

			List<GemStone> SelectGemList = Singleton<GemStoneList>.me.mBagGemStoneList;
			for (int i = 0; i < SelectGemList.Count; i++) {
				if (SelectGemList [i].gemStone.CardId != 0) {
					haveGemedList.Add (SelectGemList [i]);
				}
			}
			haveGemedList.Sort (Utils.CompareByGemStone);
			haveGemedList.Reverse ();
			return haveGemedList;
		}

		public List<Item> GetChooseStonePieceList ()
		{
			// Pieces use the ten-thousands digit as their type, e.g. 123456 / 10000 = 12, 12 % 10
			// = 2. A piece qualifies only when the bag count reaches the ItemSynthesis Count for
			// that id, meaning it can be combined now.
			List<Item> gemPieceList = Singleton<GemStoneList>.me.GetStonePieceList ();
			_gemPieceList.Clear ();
			for (int i = 0; i < gemPieceList.Count; i++) {
				if (gemTypeList.Count > 0) {
					// With a type list, pieces of types already on the card are left out; Contains
					// stops duplicates from the repeated inner loop.
					for (int ii = 0; ii < gemTypeList.Count; ii++) {
						int type = gemPieceList [i].item.Id / 10000 % 10;
						if (!gemTypeList.Contains (type)) {
							long Number = Singleton<UiBagData>.me.GetDrugCountById (gemPieceList [i].item.Id);
							long needNum = Singleton<Table<ItemSynthesis>>.me.GetById (gemPieceList [i].item.Id).Count;
							if (Number >= needNum && !_gemPieceList.Contains (gemPieceList [i])) {
								this._gemPieceList.Add (gemPieceList [i]);
							}
						}
					}
				} else {
					long Number = Singleton<UiBagData>.me.GetDrugCountById (gemPieceList [i].item.Id);
					ItemSynthesis synthesis = Singleton<Table<ItemSynthesis>>.me.GetById (gemPieceList [i].item.Id);
					long needNum = synthesis.Count;
					if (Number >= needNum) {
						this._gemPieceList.Add (gemPieceList [i]);
					}
				}

			}
			_gemPieceList.Sort (Utils.CompareByGemPiece);
			_gemPieceList.Reverse ();
			return this._gemPieceList;
		}

		/// <summary>
		/// 装备宝石（背包）
		/// </summary>
		List<GemStone> relifeList = new List<GemStone> ();
		/// <summary>
		/// Returns every gem not installed on a card, unsorted, in bag order.
		/// </summary>
		public List<GemStone> GetRelifeGemList ()
		{
			relifeList.Clear ();
			List<GemStone> gemList = Singleton<GemStoneList>.me.mBagGemStoneList;
			for (int i = 0; i < gemList.Count; i++) {
				if (gemList [i].gemStone.CardId == 0)
					relifeList.Add (gemList [i]);
			}
			return relifeList;
		}

		/// <summary>
		/// Break-level cap; IsCanBreak compares against the literal 22 rather than this field.
		/// </summary>
		public int MAXLEVEL = 22;

		#region 基于服务器接口的方法==

		/// <summary>
		/// 宝石合成
		/// </summary>
		/// <param name="stoneId">石头  id</param>
		public void SendStoneMerge (int stoneId)
		{
			// Kept for GemMergeHandle, which hands it to the bag panel's UpdateUi.
			useItem = stoneId;
			SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg ("gem/merge", new MsgCallBackHandler (GemMergeHandle), false,
				UrlParam.GenParams ("id", stoneId));    
		}


		private void GemMergeHandle (List<MsgData> jsonList)
		{
			// Shows the rewards, then refreshes whichever view started the merge: the bag when it
			// is visible, otherwise the gem select panel in SelectGem mode.
			UI.UtilsRewards.ReceiveRewardsCallBack (jsonList, true , null, UI.UtilsRewardType.Normal);
			UIBag bag = PanelManage.me.GetPanel<UIBag> (UI.PanelID.BagPanel);
			if (bag.IsVisible ()) {
				bag.updateItem (true);                                                        
				bag.BagDetails.gameObject.SetActive (false);

				// Re-applies the bag's current filter so the list reflects the changed item counts
				// before it is repositioned.
				Singleton<UiBagData>.me.SetFilter (Singleton<UiBagData>.me.listArea.filter);
				bag.RepositionList ();
				bag.UpdateUi (false, useItem);
			} else {
				PanelManage.me.GetPanel<GemSelectPanel> (UI.PanelID.GemSelect).UpdateType (GemSelectType.SelectGem);
			}
		}

		/// <summary>
		/// 宝石装备（宠物）
		/// </summary>
		/// <param name="gemId">宝石id(实际gemid</param>
		public void SendWearStoneMsg (long gemId)
		{
			//记录下镶嵌的位置
			IndexPos = tempIndex;
			SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg ("gem/install", new MsgCallBackHandler (GemWearHandle), false,
				UrlParam.GenParams ("cardId", _card.card.Id),
				UrlParam.GenParams ("pos", IndexPos),
				UrlParam.GenParams ("gemId", gemId));
		}

		/// <summary>
		/// UpdateCard runs first so the slot lookup, detail panel and card views that follow read
		/// the updated card.
		/// </summary>
		private void GemWearHandle (List<MsgData> jsonList)
		{
			Singleton<UiCardData>.me.UpdateCard ();

			UiCard uiCard = PanelManage.me.GetPanel<UI.UiCard> (PanelID.CardPanel);
			uiCard.uiCardMain.UpdateGemStone ();
			PanelManage.me.GetPanel<UI.GemSelectPanel> (UI.PanelID.GemSelect).SetVisible (false);
			GemstoneMain gemPanel = PanelManage.me.GetPanel<GemstoneMain> (UI.PanelID.GemMain);
			// Reads the newly installed gem back from the slot saved in IndexPos and makes it the
			// detail gem.
			GemStone gemData = SetGemstone (IndexPos);
			SetDetaiData (gemData);
			gemPanel.UpdateUi ();
			gemPanel.gemCommons [GemType.Detail].UpdateUi ();
			//若镶嵌后  退镶部分显示
			if (gemPanel.unequipepParent.activeSelf) {
				gemPanel.SetShowUnEquipPart (false);
			}
			// Switches the selection origin to the main panel before the second UpdateUi so the
			// panel redraws in that mode.
			selectFrom = GemSelectFrom.MainPanelSelect;
			gemPanel.UpdateUi ();
			//宝石镶嵌成功==
			(gemPanel.gemCommons [GemType.Detail] as GemDetailCommon).UpdateWearEffect (true);

			// May set isWearMaster when the card has a GemBreak master level.
			UpdateWearMaster (MasterGrowthType.GemBreak);

			//刷新卡牌界面==
			if (uiCard.IsVisible()) {
				uiCard.uiCardMain.UpdateWearEffect (_detailData.gemStone.Prop, _detailData.gemStone.PersentProp, true);
			}
			uiCard.uiCardProfile.UpdateFpText ();
			//card 的宝石属性
			if (uiCard.IsVisible () && uiCard.uiCardProperty != null) {
				Card card = Singleton<CardList>.me.GetSingleCard (Singleton<UiCardData>.me.card.card.Id);
				uiCard.uiCardProperty.UpdateFriendShip (card);
			}
		}

		/// <summary>
		/// Only sets isWearMaster to true, and only for GemBreak with a level above 0; it never
		/// resets the flag.
		/// </summary>
		public void UpdateWearMaster (MasterGrowthType growType)
		{
			MasterGrowthData growData = DataMgr.DataManager.getMasterGrowthData ();

			int level = growData.getMasterGrowthLevel (Singleton<UiCardData>.me.card, growType); 
			if (level > 0 && growType == MasterGrowthType.GemBreak)
				isWearMaster = true;
		}



		/// <summary>
		/// 宝石突破
		/// </summary>
		/// <param name="gemId">宝石id(实际gemid</param>
		public void SendBreakMsg (long gemId)
		{
			SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg ("gem/break", new MsgCallBackHandler (BreakHandle), false,
				UrlParam.GenParams ("gemId", gemId));
		}

		private void BreakHandle (List<MsgData> jsonList)
		{
			Singleton<UiCardData>.me.UpdateCard ();
			// Clears the flag so the background property hint can show again after a break.
			haveShowMaster = false; 
			GemstoneMain gem = PanelManage.me.GetPanel<GemstoneMain> (PanelID.GemMain);
			PanelManage.me.GetPanel<UiCard> (PanelID.CardPanel).uiCardMain.UpdateGemStone ();

			gem.gemBaseInfo.updateShow (false);

			// Shows the success panel before refreshing the break tab.
			PanelManage.me.GetPanel<UIUpSuccessPanel> (PanelID.UIUpSuccess).SetShow
			(UpType.GemBreak, _card, null, 0, MasterGrowthType.EquipUpStar);
			Game.Ins.SwitchPanel (SwitchPanelType.SwitchOnlyPanel, PanelID.UIUpSuccess);
			GemBreakCommon breakGem = gem.GetCommon (GemType.Tupo) as GemBreakCommon;
			breakGem.UpdateUi ();
		}

		/// <summary>
		/// 突破宝石所需的材料信息 
		/// </summary>
		/// <param name="gemId">宝石id(item id同型号的</param>
		/// <param name="breakLevel">突破等级(当前宝石的当前突破等级  请求宝石数据时传递值</param>
		/// <param name="isBefore">是否是当前宝石数据 用于计算突破前后属性 如果为false 则进行+1 默认为true(所以在突破界面的后续部分先要-1</param>
		/// <returns>(数据(列: 需要的类型 需要的数量 ; 行数 : 等级 
		public GemStoneBreak GetGemBreakData (int gemId, int breakLevel, bool isBefore = true)
		{
			//表格最后两位为星级
			breakLevel = isBefore ? breakLevel - 1 : breakLevel;
			// The break table id puts the break level in the last two digits. For example, gemId
			// 1201 at breakLevel 3 with isBefore true uses level 2, giving id 120102.
			int id = gemId * 100 + breakLevel;
			return Singleton<Table<GemStoneBreak>>.me.GetById (id);
		}

		/// <summary>
		/// 摘取宝石
		/// </summary>
		/// <param name="gemId">宝石id(实际gemid</param>
		public void SendPutOFFStoneMsg (long gemId)
		{
			// Uses the slot held in IndexPos, which GoToGemPanel or SendWearStoneMsg set.
			SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg ("gem/uninstall", new MsgCallBackHandler (GemPutOFFHandle), false,
				UrlParam.GenParams ("cardId", _card.card.Id),
				UrlParam.GenParams ("pos", IndexPos), 
				UrlParam.GenParams ("gemId", gemId));
		}

		//宝石摘取回调
		private void GemPutOFFHandle (List<MsgData> jsonList)
		{
			Singleton<UiCardData>.me.UpdateCard ();

			// Clears the detail gem because the slot is now empty.
			_detailData = null;

			UiCard uiCard = PanelManage.me.GetPanel<UI.UiCard> (PanelID.CardPanel);

			if (uiCard != null)
				uiCard.uiCardMain.UpdateGemStone ();

			GemstoneMain gemstoneMain = PanelManage.me.GetPanel<GemstoneMain> (PanelID.GemMain);
			// Resets the tabs and toggles before the uninstall part and its effect are shown.
			gemstoneMain.UpdateTabState ();
			gemstoneMain.ResetToggle ();
			gemstoneMain.gemBaseInfo.updateShow (false);


			//摘除宝石后 右侧显示退镶效果
			gemstoneMain.SetShowUnEquipPart (true);	
			//退镶成功显示动效==
			selectFrom = GemSelectFrom.MainPanelSelect;
			gemstoneMain.UpdatePutOffEffect ();

		}
		#endregion

		#region 其他方法==
		public string GetStoneClassify (int gemId)
		{
			// Same thousands-digit type rule as the choose lists. Types 1 to 4 pick a name; any
			// other type formats the template with an empty name.
			int classify = gemId / 1000 % 10;
			string quality = string.Empty;

			if (classify == 1) {
				quality = Singleton<StringManager>.me.GetById (StringIndex.Name109);
			} else if (classify == 2) {
				quality = Singleton<StringManager>.me.GetById (StringIndex.Name110);
			} else if (classify == 3) {
				quality = Singleton<StringManager>.me.GetById (StringIndex.Name111);
			} else if (classify == 4) {
				quality = Singleton<StringManager>.me.GetById (StringIndex.Name112);
			}
			return string.Format (Singleton<StringManager>.me.GetById (StringIndex.Name1488) , quality);
		}

		#endregion



		#region 强化
		public int GetMaxEnhanceLevel ()
		{
			// Cap is twice the team level, e.g. team level 30 allows level 60.
			return Singleton<UserData>.me.player.TeamLevel * 2;
		}

		/// <summary>
		/// Shared two-slot result of GetCostCoin, overwritten on each call.
		/// </summary>
		private int[] enhanceCoins = new int[2];

		/// <summary>
		/// 获取强化所需的金币
		/// </summary>
		/// <returns>The cost coin.</returns>
		/// <param name="level">等级</param>
		/// <param name="quality">品质</param>
		public int[] GetCostCoin (int level, int quality)
		{
			// Cost table id is quality * 1000 + level, e.g. quality 3 at level 15 is 3015. The row
			// is also kept in enhanceData for later reads of the materials.
			int id = quality * 1000 + level;
			GemEnhanceCostData costData = Singleton<Table<GemEnhanceCostData>>.me.GetById (id);
			enhanceData = costData;
			enhanceCoins [0] = costData.Item1Number;
			enhanceCoins [1] = costData.Item2Number;
			return enhanceCoins;
		}

		/// <summary>
		/// Maps a level to its growth bucket: levels up to 10 give 0, 11 to 20 give 1, 21 to 30
		/// give 2. For example, 20 → 20 / 10 = 2, then minus 1 because 20 % 10 is 0 → 1; 21 → 2.
		/// </summary>
		public int GetEnhacnIndex (int lv)
		{
			if (lv >= 2 && lv <= 10) {
				return 0;
			}
			int k = lv / 10;
			if (lv % 10 == 0) {
				k--;
			}
			return k;
		}

		/// <summary>
		/// Adds the bucket increment for each level from 2 up to level onto the base value. For
		/// example, level 12 adds 9 × PropertyArray[0] (levels 2 to 10) plus 2 × PropertyArray[1]
		/// (levels 11 and 12). Level 1 or lower returns the base value alone.
		/// </summary>
		public int GetEnhanceValue (GemEnhanceProperData propData, int level)
		{
			int firstGrowV = propData.PropertyValue;

			int addV = 0;
			if (level == 1)
				return firstGrowV;
			for (int i = 2; i < level + 1; i++) {
				int index = GetEnhacnIndex (i);
				addV += propData.PropertyArray [index];
			}

			return firstGrowV + addV;
		}

		public void SendEnhanceMsg (long gemId, int times)
		{
			SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg ("gem/enhance", new MsgCallBackHandler (EnhanceHandle), false,
                                     UrlParam.GenParams ("gemId", gemId), UrlParam.GenParams ("times", times));
		} 

		private void EnhanceHandle (List<MsgData> jsonList)
		{
			// Refreshes the card data first so the card and gem panels redraw with the new enhance
			// level.
			Singleton<UiCardData>.me.UpdateCard ();
			UiCardMain cardMain = PanelManage.me.GetPanel<UiCard> (PanelID.CardPanel).uiCardMain;
			if (cardMain != null)
				cardMain.UpdateGemStone ();
			GemstoneMain gem = PanelManage.me.GetPanel<GemstoneMain> (PanelID.GemMain);
            GemEnhanceCommon enhance = gem.GetCommon(GemType.Enhance) as GemEnhanceCommon;
            enhance.PlayStrengthEffect();
			enhance.UpdateUi ();
			gem.gemBaseInfo.updateShow (false);
            
		}

		#endregion

		/// <summary>
		/// 得到宝石数据的转换后的字符串
		/// </summary>
		/// <returns>The attribute type to chinese.</returns>
		/// <param name="proType">Pro type.属性 类型</param>
		/// <param name="value">Value.属性 值</param>
		public string ConvertAttTypeToChinese(int proType,int value,bool isPersent=false,string sign="：")
		{
			string str = String.Empty;
            string sValue = value.ToString();
			if (proType == 0)
				return str;
			switch (proType) {
                case 1:
					str = Singleton<StringManager>.me.GetById(StringIndex.Name109);
					break;
                case 2:
					str = Singleton<StringManager>.me.GetById(StringIndex.Name110);
					break;
                case 3:
					str = Singleton<StringManager>.me.GetById(StringIndex.Name111);
					break;
				case 4:
					str = Singleton<StringManager>.me.GetById(StringIndex.Name112);
					break;
				case 5:
					str = Singleton<StringManager>.me.GetById(StringIndex.Name113);
					break;
				case 6:
					str = Singleton<StringManager>.me.GetById(StringIndex.Name114);
					sValue = String.Format ("{0:P1}", value / 10000f);
					break;
				case 7:
					str = Singleton<StringManager>.me.GetById(StringIndex.Name115);
					sValue = String.Format ("{0:P1}", value / 10000f);
					break;
				case 8:
					str = Singleton<StringManager>.me.GetById(StringIndex.Name116);
					break;
				case 9:
					str = Singleton<StringManager>.me.GetById(StringIndex.Name117);
					break;
				case 10:
					str = Singleton<StringManager>.me.GetById(StringIndex.Name118);
					break;
				case 11:
					str = Singleton<StringManager>.me.GetById(StringIndex.Name119);
					break;
				case 12:
					str = Singleton<StringManager>.me.GetById(StringIndex.Name120);
					break;
				case 13:
					str = Singleton<StringManager>.me.GetById(StringIndex.Name121);
					break;
				default:
					break;
			}

			if (isPersent) {
				sValue = String.Format ("{0:P1}", value / 10000f); 
			}
			//显示
			str += sign + sValue;
			return str;
		}

		/// <summary>
		/// Four-slot buffer returned by both GetCardGemStones overloads, so every caller holds the
		/// same array and the next call overwrites it.
		/// </summary>
		private GemStone[] gemStonesInCard = new GemStone[4];
		/// <summary>
		/// A null card falls back to the current UiCardData card. It returns null when the card has
		/// no gem array; otherwise each slot gets the gem found by id, and trailing slots stay
		/// null.
		/// </summary>
		public GemStone[] GetCardGemStones (Card mCard)
		{
			for (int i = 0; i < gemStonesInCard.Length; i++) {
				gemStonesInCard [i] = null;
			}

			if (mCard == null)
				mCard = Singleton<UiCardData>.me.card;

			if (mCard != null) {
				if (mCard.card.Gem == null) {
					return null;
				}
				
				for (int i = 0; i < mCard.card.Gem.Length; i++) {
					GemStone gem = Singleton<GemStoneList>.me.GetGemById (mCard.card.Gem [i]);
					gemStonesInCard [i] = gem;
				}
			}
			return gemStonesInCard;
		}

		/// <summary>
		/// Same as the overload above, but takes the inner card record and falls back to the
		/// current card's record.
		/// </summary>
		public GemStone[] GetCardGemStones (Net.Data.Card mCard)
		{
            for (int i = 0; i < gemStonesInCard.Length; i++)
            {
                gemStonesInCard[i] = null;
            }

            if (mCard == null)
                mCard = Singleton<UiCardData>.me.card.card;

            if (mCard != null)
            {
                if (mCard.Gem == null)
                {
                    return null;
                }

                for (int i = 0; i < mCard.Gem.Length; i++)
                {
                    GemStone gem = Singleton<GemStoneList>.me.GetGemById(mCard.Gem[i]);
                    gemStonesInCard[i] = gem;
                }
            }
			return gemStonesInCard;
		}
		/// <summary>
		/// 是否显示详情宝石红点
		/// </summary>
		/// <param name="mGem"></param>
		/// <param name="mcard"></param>
		public bool IsDetailRed (GemStone mGem , Card mcard = null)
		{
				return IsExchangeRedPoint (mGem , mcard);
		}

		/// <summary>
		/// 是否显示替换红点
		/// </summary>
		/// <param name="mGem"></param>
		/// <param name="mcard"></param>
		/// <returns></returns>
		public bool IsExchangeRedPoint (GemStone mGem , Card mcard = null)
		{
			if (mGem == null)
				return IsHaveGems (mcard);

			int type = mGem.gemStone.Type;
			GetExchangeTypeList (type, mcard);
			List<GemStone> haveList = GetExchangeChooseStoneList ();

			for (int i = 0; i < haveList.Count; i++) {
                if (mGem.gemStone.Quality < haveList[i].gemStone.Quality)
                {
					return true;
				}
                else if (mGem.gemStone.Quality <= haveList[i].gemStone.Quality && mGem.gemStone.BreakLevel < haveList[i].gemStone.BreakLevel)
                {
                    return true;
                }
                else if (mGem.gemStone.Quality <= haveList[i].gemStone.Quality && mGem.gemStone.EnhanceLevel < haveList[i].gemStone.EnhanceLevel)
                {
                    return true;
				}
			}

			return false;
		}

		private bool IsHaveGems (Card mcard)
		{
			// Fills gemTypeList with the card's types so both lists leave out types the card
			// already holds.
			GetGemTypeList (mcard);
			if (GetChooseStonePieceList ().Count > 0 || GetChooseStoneList ().Count > 0) {
				return true;
			}
			return false;
		}


		/// <summary>
		/// 获取宝石解锁状态
		/// </summary>
		private int GetUnlockCount (Card _card)
		{
			int unlockNum = 0;

			SystemUnlockData lockData = Singleton<Table<SystemUnlockData>>.me.GetById ((int)SystemUnlockType.GemStoneOpen);
			if (Singleton<UserData>.me.player.TeamLevel < lockData.NeedLevel) {
				return 0;
			}

			for (int i = 0; i < 4; i++) {
				SystemUnlockData data = Singleton<Table<SystemUnlockData>>.me.GetById (i + (int)SystemUnlockType.GemStone);
				if (_card.card.Level >= data.NeedLevel) {
					unlockNum++;
				}
			}
			return unlockNum;

		}


		/// <summary>
		/// Checks only the unlocked slots, in order, and returns true at the first one that can
		/// break or shows a detail red dot.
		/// </summary>
		public bool IsCardGemRed (Card mCard)
		{
			if (!Singleton<SystemUnlockShowData>.me.CanOpen (SystemUnlockType.GemStoneOpen, false))
				return false;
			
			GemStone[] gems = GetCardGemStones (mCard);
			if (gems == null)
				return false;
			int num = GetUnlockCount (mCard);
			for (int i = 0; i < num; i++) {		
				if (IsCanBreak(gems[i]) || IsDetailRed(gems[i] , mCard))
					return true;
			}
			return false;

		}

		/// <summary>
		/// 满足突破条件 返回值即下面要显示的数据组
		/// </summary>
		/// <returns><c>true</c>, if can break was ised, <c>false</c> otherwise.</returns>
		/// <param name="gemStone">Gem stone.</param>
		public bool IsCanBreak (GemStone gemStone)
		{
			//宝石界面未解锁==
			if (gemStone != null) {
				if (!Singleton<SystemUnlockShowData>.me.CanOpen (SystemUnlockType.GemStonePos2, false)) {
					//宝石界面突破功能解锁
					return false;
				}
				// Same id scheme as GetGemBreakData, using the current break level unchanged.
				int id = gemStone.gemStone.GemId * 100 + gemStone.gemStone.BreakLevel;
				GemStoneBreak gemBreak = Singleton<Table<GemStoneBreak>>.me.GetById (id);
				if (gemBreak == null)
					return false;
				if (Singleton<UiBagData>.me.GetDrugCountById (gemBreak.Item1) < gemBreak.Item1Number) {
					return false;
				}
				if (Singleton<UiBagData>.me.GetDrugCountById (gemBreak.Item2) < gemBreak.Item2Number) {
					return false;
				}
				if (Singleton<UserData>.me.player.Coin < gemBreak.NeedCoin) {
					return false;
				}
				if (gemStone.gemStone.BreakLevel >= 22)
					return false;
				return true;
			}
			return false;
		}

		#region 跳转
		/// <summary>
		/// 跳转到宝石界面
		/// </summary>
		/// <param name="gemCard">Gem card:宝石所在的卡牌 仅替换</param>
		/// <param name="gem">Gem:宝石</param>
		/// <param name="mType">M type:类型 镶嵌1 摘下2 强化3 换一换5 替换6 详情7</param>
		public void GoToGemPanel (Card gemCard,GemStone gem,GemType mType,int gemIndex)
		{
			// All selection state is set before the panel switch so the gem main panel reads it
			// when it opens; the slot index goes to both indexDetail and IndexPos.
			gemType = mType;
			_detailData = gem;
			indexDetail = gemIndex;
			IndexPos = gemIndex;
			_card = gemCard;
			Game.Ins.SwitchPanel (SwitchPanelType.SwitchOnlyPanel, UI.PanelID.GemMain);
		}



		/// <summary>
		/// Reads the gem in a slot of the main card panel; the index is used as given.
		/// </summary>
		public GemStone SetGemstone (int index)
		{
			return Singleton<UiCardData>.me.mainPanel.gems [index];
		}


		public void GoToMasterPanel ()
		{
		}
		#endregion


		#region 宝石组合
		/// <summary>
		/// key ：宝石组合中的宝石  , value ： 组合的value
		/// </summary>
		private Dictionary<int, int> gemSuitDic = new Dictionary<int, int>();
		/// <summary>
		/// Built once, lazily, from the suit rows whose Id ends in 2. Each gem id maps to its
		/// SuitId, and the first suit listing a gem wins. If no row matches, the map stays empty
		/// and the scan repeats on the next call.
		/// </summary>
		public Dictionary<int,int> GetGemSuitDic()
		{
            if (gemSuitDic.Count < 1)
            {
                GemStoneSuit[] gemSuits = Singleton<Table<GemStoneSuit>>.me.datas;
                for (int i = 0; i < gemSuits.Length; i++)
                {
                    if (gemSuits[i].Id % 10 == 2)
                    {
                        int[] ids = gemSuits[i].GemstoneGroup;
                        for (int k = 0; k < ids.Length; k++)
                        {
                            if (!gemSuitDic.ContainsKey(ids[k]))
                            {
                                gemSuitDic.Add(ids[k], gemSuits[i].SuitId);
                            }
                        }
                    }

                }
            }
			return gemSuitDic;
		}


		/// <summary>
		/// True when any occupied slot of the card holds a gem in the same non-zero suit as itemId.
		/// </summary>
		public bool IsCanSuit (Card mCard,int itemId)
		{
			GemStone[] gems = GetCardGemStones (mCard);
			if (gems == null) {
				return false;
			}
			int suitId = 0;
			int id = 0;
			Dictionary<int,int> suitDic = GetGemSuitDic ();
			// Gems outside any suit read as 0 and match no gem.
			suitDic.TryGetValue (itemId, out suitId);
			for (int i = 0; i < gems.Length; i++) {
				if (gems [i] == null) {
					continue;
				}
				suitDic.TryGetValue (gems [i].gemStone.GemId, out id);

				if (suitId != 0 && suitId == id) {
					return true;
				}
			}
			return false;
		}
        #endregion


        #region 属性加成效果
        /// <summary>
        /// Restarts the tween from its beginning, then lists the flat bonuses followed by the
        /// percentage bonuses, each with a plus sign, under a header chosen by isWear.
        /// </summary>
        public void UpdateWearEffect (GameObject wearEffect, UITweener tween, UILabel lblproTiSHi, Dictionary<int, int> Prop, Dictionary<int, int> PersentProp, bool isWear = true)
        {
            wearEffect.SetActive(true);
            tween.ResetToBegin();
            tween.PlayForward();


            string str = string.Empty;
            str += "\n\r";
            foreach (KeyValuePair<int, int> pro in Prop)
            {
				str = str + ConvertAttTypeToChinese(pro.Key, pro.Value,false,"+") +" \n\r ";
            }
            if (PersentProp != null)
            {
                foreach (KeyValuePair<int, int> pro in PersentProp)
                {
                    str = str + ConvertAttTypeToChinese(pro.Key, pro.Value, true, "+") + " \n\r ";
                }
            }
            if (isWear)
            {
                lblproTiSHi.text = Singleton<StringManager>.me.GetById(StringIndex.Name1487) + str;
            }
            else
            {
                lblproTiSHi.text = Singleton<StringManager>.me.GetById(StringIndex.Name1486) + str;
            }
        }

        #endregion

		/// <summary>
		/// Type of the mergeHandle field.
		/// </summary>
		public delegate void MergeHandle ();
    }
}
