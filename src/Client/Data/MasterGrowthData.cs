/*
 * Holds the state behind the master-growth panel: one SingleMasterGrowthData slot per
 * MasterGrowthType, the chosen card and the chosen tab in showType. Init must run before any
 * lookup, because getSingleData indexes the dictionary by showType. OpenMasterGrowData records the
 * card and tab and then switches to the panel. The panel calls UpdateData, which passes the card
 * and the current slot to another data manager to fill. netBackUpdateData fetches the card again
 * by the slot's cardid and redraws the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Net.Data;
using UI;
namespace Client.Data {
	/// <summary>
	/// 英雄成长界面使用的data
	/// </summary>
	public class MasterGrowthData {
		//面板类型对应的值
		private Dictionary<MasterGrowthType, SingleMasterGrowthData> masterPanelDatas;

		private Card _mcard;
		/// <summary>
		/// Reading returns the card that CardList holds for the stored card's data.Id, not the
		/// object given to the setter. A card must be set first, or the getter dereferences null.
		/// </summary>
		public Card mCard{
			get{ return Singleton<CardList>.me.GetSingleCard(_mcard.data.Id); }
			set{ _mcard = value; }
		}

		/// <summary>
		/// 英雄培养使用:记录以前的tag
		/// </summary>
		public UiCardData.Tab cardTab;
		/// <summary>
		/// 养成界面走else的情况下，用于记录是否调整card状态
		/// </summary>
		public bool cardTabShow;

		/// <summary>
		/// 记录显示哪个tag
		/// </summary>
		public MasterGrowthType showType;
		/// <summary>
		/// Which master field is filled depends on the tab, as UiMasterGrowthPanel.UpdateUi reads
		/// them: masterData for card tabs, equipMasterData for equipment tabs, artifactMasterData
		/// for artifact tabs. level is the current master level for that tab.
		/// </summary>
		public class SingleMasterGrowthData{
			public int cardid;
			public ItemShowData[] itemDatas;
			public CardMasterGrowthData masterData;
			public EquipMasterGrowthData equipMasterData;
			public ArtifactSuitData artifactMasterData;
			public int level;
		}

		/// <summary>
		/// Builds a new dictionary, so calling it again drops every filled slot instead of failing
		/// on duplicate keys.
		/// </summary>
		public void Init(){
			masterPanelDatas = new Dictionary<MasterGrowthType, SingleMasterGrowthData>();
			masterPanelDatas.Add (MasterGrowthType.CardEnchant, new SingleMasterGrowthData());
			masterPanelDatas.Add (MasterGrowthType.CardCultivate, new SingleMasterGrowthData());
			masterPanelDatas.Add (MasterGrowthType.CardEnhance, new SingleMasterGrowthData());
			masterPanelDatas.Add (MasterGrowthType.EquipStrength, new SingleMasterGrowthData());
			masterPanelDatas.Add (MasterGrowthType.EquipUpStar, new SingleMasterGrowthData());
			masterPanelDatas.Add (MasterGrowthType.ArtifactStrength, new SingleMasterGrowthData());
			masterPanelDatas.Add (MasterGrowthType.ArtifactUpStar, new SingleMasterGrowthData());
			masterPanelDatas.Add (MasterGrowthType.GemBreak, new SingleMasterGrowthData());
			masterPanelDatas.Add (MasterGrowthType.GemEnhance, new SingleMasterGrowthData());
		}

		public void OpenMasterGrowData(MasterGrowthType type,Card _card){
			setCard (_card);
			showType = type;
			// showType is set before the switch, so the panel's onShow reads the chosen tab.
			Game.Ins.SwitchPanel (SwitchPanelType.SwitchOnlyPanel, PanelID.UIMasterGrowthPanel, null);
		}

		public void netBackUpdateData(){
			SingleMasterGrowthData data = getSingleData ();
			// The card is looked up again by the slot's cardid, and UpdateUi then refills the slot
			// through UpdateData from that card.
			setCard (Singleton<CardList>.me.GetSingleCard (data.cardid));
			PanelManage.me.GetPanel<UiMasterGrowthPanel> (PanelID.UIMasterGrowthPanel).UpdateUi ();
		}

		public void SetTag(MasterGrowthType type)
		{
			if(showType == type)
			{
				return;
			}
			showType = type;
		}

		public void setCard(Card card){
			mCard = card;
		}

		public SingleMasterGrowthData getSingleData(){
			return masterPanelDatas [showType];
		}

		/// <summary>
		/// Each case hands the current card and slot to the matching data manager, which fills the
		/// slot in place. GemBreak and GemEnhance have no case, so their slots keep what they held,
		/// which is empty after Init.
		/// </summary>
		public void UpdateData(){
			switch (showType) {
			case MasterGrowthType.CardEnhance:
				DataMgr.DataManager.getUiCardAdvancedData ().getStrengthenData ().InitMasterGrowthData (mCard, masterPanelDatas[showType]);
				break;
			case MasterGrowthType.CardEnchant:
				DataMgr.DataManager.getUiCardAdvancedData ().getEnchantData ().InitMasterGrowthData (mCard, masterPanelDatas[showType]);
				break;
			case MasterGrowthType.CardCultivate:
				DataMgr.DataManager.getChallengeData().InitMasterGrowthData(mCard, masterPanelDatas[showType]);
				break;
			case MasterGrowthType.EquipStrength:
				DataMgr.DataManager.getEquipStrengthData().InitMasterGrowthData(mCard, masterPanelDatas[showType]);
				break;
			case MasterGrowthType.EquipUpStar:
				DataMgr.DataManager.getEquipStrengthData().InitMasterGrowthDataUpstar(mCard, masterPanelDatas[showType]);
				break;
			case MasterGrowthType.ArtifactStrength:
				DataMgr.DataManager.getArtifaceData ().InitMasterGrowthDataEnchance (mCard, masterPanelDatas [showType]);
				break;
			case MasterGrowthType.ArtifactUpStar:
				DataMgr.DataManager.getArtifaceData ().InitMasterGrowthDataUpstar (mCard, masterPanelDatas [showType]);
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Only GemBreak and GemEnhance are computed here; every other type returns 0.
		/// </summary>
		public int getMasterGrowthLevel(Card _card,MasterGrowthType masterType){
			int level = 0;
			switch (masterType) {
			case MasterGrowthType.GemBreak:
				level = getGemBreakMasterLevel (_card);
				break;
			case MasterGrowthType.GemEnhance:
				level = getGemEnhanceMasterLevel (_card);
				break;
			default:
				break;
			}
			return level;
		}

		private List<int> listEnhance = new List<int>();
		private int enhanceMasterLv = 0;
		private int[] enhanceLvs = new int[4];
		/// <summary>
		/// The master level follows the lowest socket enhance level, in steps of 10. Levels 25, 31,
		/// 12 and 40 sort to 12 first, giving 12 / 10 = 1. An empty socket counts as 0 and makes
		/// the result 0.
		/// </summary>
		private int getGemEnhanceMasterLevel(Card _card){
			int[] temp = getEnhanceLvs (_card);
			listEnhance.Clear ();
			listEnhance.AddRange (temp);
			listEnhance.Sort ();
			enhanceMasterLv = listEnhance [0] / 10;
			return enhanceMasterLv;
		}

		/// <summary>
		/// 获得镶嵌的宝石强化等级
		/// </summary>
		/// <returns>The enhance lvs.</returns>
		private int[] getEnhanceLvs(Card currentCard)
		{
			// enhanceLvs is a shared buffer, so it is zeroed first. The array returned is that
			// same object, and the next call overwrites it.
			for (int i = 0; i < enhanceLvs.Length; i++) {
				enhanceLvs [i] = 0;
			}

			GemStone[] cardGems = DataMgr.DataManager.getGemData ().GetCardGemStones (currentCard);
			if (cardGems != null) {
				// Reads exactly four entries, so a non-null result must hold at least four. A null
				// result leaves all four levels at 0.
				for (int i = 0; i < 4; i++) {
					if (cardGems [i] != null) {
						enhanceLvs [i] = cardGems [i].gemStone.EnhanceLevel;
					} else {
						enhanceLvs [i] = 0;
					}
				}
			}
			return enhanceLvs;
		}

		private List<int> listBreak = new List<int>();
		private int[] gemBreakLv = new int[4];
		private int getGemBreakMasterLevel(Card _card){
			return 0;
		}

		/// <summary>
		/// Follows the same pattern as getEnhanceLvs but fills the shared gemBreakLv buffer with
		/// each socket's BreakLevel.
		/// </summary>
		private int[] getGem(Card currentCard)
		{
			for (int i = 0; i < gemBreakLv.Length; i++) {
				gemBreakLv [i] = 0;
			}

			GemStone[] cardGems = DataMgr.DataManager.getGemData ().GetCardGemStones (currentCard);
			if (cardGems != null) {
				for (int i = 0; i < 4; i++) {
					if (cardGems [i] != null) {
						gemBreakLv [i] = cardGems [i].gemStone.BreakLevel;
					} else {
						gemBreakLv [i] = 0;
					}
				}
			}
			return gemBreakLv;
		}
	}

	/// <summary>
	/// Display data for one of the panel's four item slots. reset restores a placeholder look with
	/// a localized name and a fixed icon name, and it leaves isArtifact, isEquip and equipid
	/// unchanged.
	/// </summary>
	public class ItemShowData
	{
		public int level;
		public int stars;
		public int nowProgress;
		public int nextProgress;
		public string Name;
		public string sprIconName;
		public int quality;
		public int jinglianLevel;
		public bool isArtifact;
		public long equipid;
		public bool isEquip = true;
		public void setState(bool b){
			isEquip = b;
		}

		public void setArtifact(bool b){
			isArtifact = b;
		}

		/// <summary>
		/// Resets the data.
		/// </summary>
		public void reset(){
			level = 0;
			stars = 0;
			nowProgress = 0;
			nextProgress = 0;
			Name = Singleton<StringManager>.me.GetById(StringIndex.Name287);
			sprIconName = "13002";
			quality = 1;
			jinglianLevel = 0;
		}
	}
}
