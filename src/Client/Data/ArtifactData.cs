/*
 * Holds the shared state of the artifact screens and derives list, red-dot and master-level data
 * from the bag and the card on show. Other code sets the current card, detail artifact and slot
 * index here, and Init must create the lists before GetTypeList clears one of them. When a card
 * has more than one artifact, the master levels are the lowest enhance level divided by ten and
 * the lowest star among them. These levels feed the two growth panels; when they rise for the same
 * card computed again, the strength level opens an upgrade panel with a sound and the star level
 * sets isMaster and countOut.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UI;
using Net;
using Net.Data;

using Client.Data;

namespace Client.Data 
{
	public class ArtifactData 
	{
		public ArtifactType mType;
		public ArtifactRedType mRedType;
		public List<Artifact> allAritlist;
		public List<Item> _allItemList;
		public List<Item> _typeList;
		public Card _card;
		public Artifact _detailData;
		/// <summary>
		/// indexDetail picks the main panel artifact slot used by the equip reply and the enhance
		/// red-dot check.
		/// </summary>
		public int indexDetail;
		public int indexPos;
		/// <summary>
		/// showcardid remembers the last card whose master levels were computed, so a rise is
		/// announced only when that same card is computed again.
		/// </summary>
		private int showcardid = 0;
		public bool isMaster = false;
		public int countOut = 0;
		public ArtifactData()
		{
		}

		public void Init()
		{
			this.allAritlist = new List<Artifact>();
			this._allItemList = new List<Item>();
			this._typeList = new List<Item>();
		}

		public Artifact SetData(Artifact detailData)
		{
			this._detailData = detailData;
			return this._detailData;
		}

		public List<Item> GetAllArtifactBagList()
		{
			this._allItemList = Singleton<ArtifactList>.me.mBagArtifact;
			return this._allItemList;
		}

		public int IndexPos
		{
			get
			{
				return this.indexPos;
			}
			set
			{
				// Both paths end with indexPos equal to value, so the setter acts as a plain
				// assignment.
				if (this.indexPos != value)
				{
					this.indexPos = value;
				}
				this.indexPos = value;
			}
		}

		public Card SetCard(Card card)
		{
			this._card = card;
			return this._card;
		}

		public List<Item> GetTypeList(int pos)
		{
			// A single _typeList is reused, so a list returned earlier is overwritten by the next
			// call.
			this._typeList.Clear();
			this._allItemList = Singleton<UiBagData>.me.GetAllArtifactFromBag();
			for (int i = 0; i < this._allItemList.Count; i++)
			{
				// Each bag item is treated as an Artifact and kept when its table Type equals pos.
				Artifact artifact = this._allItemList[i] as Artifact;
				ArtifactTableData t_artifactTableData = artifact.artifectData;
				if (pos == t_artifactTableData.Type)
				{
					this._typeList.Add(this._allItemList[i]);
				}
			}
			return this._typeList;
		}

		public bool IsUpStarRed(int i)
		{
			Artifact t_artifact = null;
			if (Singleton<UiCardData>.me.mainPanel.artifacts != null && Singleton<UiCardData>.me.mainPanel.artifacts[i] != null)
			{
				t_artifact = Singleton<UiCardData>.me.mainPanel.artifacts[i];
			}
			// The upgrade dot needs an artifact in slot i below five stars and enough material in
			// the bag for its next star: at Star 2, StarNeed[2] units are required.
			return t_artifact != null && t_artifact.artifect.Star < 5 && this.GetItemInBagCout(t_artifact) >= t_artifact.artifectData.StarNeed[t_artifact.artifect.Star];
		}

		public bool IsEnchanceRed()
		{
			Artifact t_artifact = (Singleton<UiCardData>.me.mainPanel.artifacts != null) ? Singleton<UiCardData>.me.mainPanel.artifacts[this.indexDetail] : null;
			// The result depends only on whether the bag holds a positive count of item 2301, 2302
			// or 2303.
			for (int i = 2301; i < 2304; i++)
			{
				if (Singleton<UserData>.me.player.Bag.Item.ContainsKey(i) && Singleton<UserData>.me.player.Bag.Item[i] > 0)
				{
					return true;
				}
			}
			return false;
		}

		public int GetItemInBagCout(Artifact currentData)
		{
			// The material id is the artifact table id times ten, so id 501 counts item 5010.
			return Singleton<UiBagData>.me.GetDrugCountById(currentData.artifectData.Id * 10);
		}

		/// <summary>
		/// Starting at 10000 keeps the setter from announcing a rise before a real level has been
		/// stored.
		/// </summary>
		private int materArtifactStrenthLv = 10000;

		public int MasterArtifactStrenLv
		{
			get
			{
				return this.materArtifactStrenthLv;
			}
			set
			{
				// The panel and sound fire only on a rise, and the panel receives both the old
				// level and the new one.
				if (this.materArtifactStrenthLv != value && value > this.materArtifactStrenthLv)
				{
					Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIUpSuccess, null, true);
					PanelManage.me.GetPanel<UIUpSuccessPanel>(PanelID.UIUpSuccess).SetShow(UpType.Master, Singleton<UiCardData>.me.card, Singleton<StringManager>.me.GetById(StringIndex.Name1441), this.materArtifactStrenthLv, MasterGrowthType.ArtifactStrength, value, null);
					global::SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0009", AudioManager.ChannelName.Sound, false, false);
				}
				this.materArtifactStrenthLv = value;
			}
		}

		public int getMasterArtifactGrowLv(Card _card)
		{
			// With two or more artifacts equipped, masterLv becomes the lowest Level among them;
			// with fewer it is 0. Levels 37 and 25 give 25, which becomes 2 after dividing by ten.
			int masterLv = -1;
			if (_card.card.Artifacts != null && _card.card.Artifacts.Count > 1)
			{
				using (var enumerator = _card.card.Artifacts.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						var item = enumerator.Current;
						Net.Data.Artifect artifect = Singleton<UserData>.me.player.Bag.Artifact[item.Value];
						if (masterLv < 0 || masterLv > artifect.Level)
						{
							masterLv = artifect.Level;
						}
					}
				}
			}
			else
			{
				masterLv = 0;
			}
			masterLv = masterLv / 10;
			// For the card computed last time, the property setter runs and can announce a rise.
			// For a different card the field is written directly, so switching cards does not
			// trigger the panel.
			if (this.showcardid != 0 && this.showcardid == _card.data.Id)
			{
				this.MasterArtifactStrenLv = masterLv;
			}
			else
			{
				this.materArtifactStrenthLv = masterLv;
			}
			this.showcardid = _card.data.Id;
			return masterLv;
		}

		public void InitMasterGrowthDataEnchance(Card _card, MasterGrowthData.SingleMasterGrowthData _masterData)
		{
			_masterData.cardid = _card.data.Id;
			_masterData.artifactMasterData = Singleton<Table<ArtifactSuitData>>.me.GetById(101);
			if (_masterData.itemDatas == null)
			{
				// A new array holds two slots; an existing array keeps its length.
				_masterData.itemDatas = new ItemShowData[2];
			}
			_masterData.level = this.getMasterArtifactGrowLv(_card);
			for (int i = 0; i < _masterData.itemDatas.Length; i++)
			{
				if (_masterData.itemDatas[i] == null)
				{
					_masterData.itemDatas[i] = new ItemShowData();
				}
				_masterData.itemDatas[i].setState(true);
				// Indexes 0 and 1 are matched to card artifact keys 1 and 2; slots with no
				// matching key are reset.
				if (_card.card.Artifacts.ContainsKey(i + 1))
				{
					_masterData.itemDatas[i].setState(false);
					long id = _card.card.Artifacts[i + 1];
					_masterData.itemDatas[i].equipid = 0L;
					Net.Data.Artifect artifect = Singleton<UserData>.me.player.Bag.Artifact[id];
					ItemData itemData = Singleton<Table<ItemData>>.me.GetById(artifect.ArtifactId);
					_masterData.itemDatas[i].sprIconName = itemData.Icon;
					_masterData.itemDatas[i].quality = itemData.Quality;
					_masterData.itemDatas[i].Name = itemData.Name;
					_masterData.itemDatas[i].stars = artifect.Star;
					_masterData.itemDatas[i].level = artifect.Level;
					_masterData.itemDatas[i].nowProgress = artifect.Level;
					_masterData.itemDatas[i].jinglianLevel = 0;
					// The next target is (level + 1) * 10, capped at 100: master level 2 gives 30.
					int levelNeed = (_masterData.level + 1) * 10;
					_masterData.itemDatas[i].nextProgress = ((levelNeed <= 100) ? levelNeed : 100);
				}
				else
				{
					_masterData.itemDatas[i].setState(false);
					_masterData.itemDatas[i].reset();
				}
			}
		}

		public int MasterArtifactStarLv
		{
			get
			{
				return this.masterArtifactStarLv;
			}
			set
			{
				// Only a rise for the card currently held in UiCardData sets isMaster, and it sets
				// countOut to the old level; neither flag is cleared here.
				if (this.masterArtifactStarLv != value && value > this.masterArtifactStarLv)
				{
					if (showcardid == Singleton<UiCardData>.me.card.card.Id) {
						isMaster = true;
						countOut = this.masterArtifactStarLv;
					}
				}
				this.masterArtifactStarLv = value;
			}
		}
		public int masterArtifactStarLv = 10000;

		public int getMasterArtifactStarLv(Card _card)
		{
			// Uses the same minimum as the enhance version, but on Star and without dividing:
			// stars 4 and 2 give 2.
			int masterLv = -1;
			if (_card.card.Artifacts != null && _card.card.Artifacts.Count > 1)
			{
				using (var enumerator = _card.card.Artifacts.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						var item = enumerator.Current;
						Net.Data.Artifect artifect = Singleton<UserData>.me.player.Bag.Artifact[item.Value];
						if (masterLv < 0 || masterLv > artifect.Star)
						{
							masterLv = artifect.Star;
						}
					}
				}
			}
			else
			{
				masterLv = 0;
			}
			if (this.showcardid != 0 && this.showcardid == _card.data.Id)
			{
				this.MasterArtifactStarLv = masterLv;
			}
			else
			{
				this.masterArtifactStarLv = masterLv;
			}
			this.showcardid = _card.data.Id;
			return masterLv;
		}

		public void InitMasterGrowthDataUpstar(Card _card, MasterGrowthData.SingleMasterGrowthData _masterData)
		{
			_masterData.cardid = _card.data.Id;
			_masterData.artifactMasterData = Singleton<Table<ArtifactSuitData>>.me.GetById(201);
			if (_masterData.itemDatas == null)
			{
				_masterData.itemDatas = new ItemShowData[2];
			}
			_masterData.level = this.getMasterArtifactStarLv(_card);
			for (int i = 0; i < _masterData.itemDatas.Length; i++)
			{
				if (_masterData.itemDatas[i] == null)
				{
					_masterData.itemDatas[i] = new ItemShowData();
				}
				_masterData.itemDatas[i].setState(true);
				if (_card.card.Artifacts.ContainsKey(i + 1))
				{
					_masterData.itemDatas[i].setState(false);
					long id = _card.card.Artifacts[i + 1];
					_masterData.itemDatas[i].equipid = 0L;
					Net.Data.Artifect artifect = Singleton<UserData>.me.player.Bag.Artifact[id];
					ItemData itemData = Singleton<Table<ItemData>>.me.GetById(artifect.ArtifactId);
					_masterData.itemDatas[i].sprIconName = itemData.Icon;
					_masterData.itemDatas[i].quality = itemData.Quality;
					_masterData.itemDatas[i].Name = itemData.Name;
					_masterData.itemDatas[i].stars = artifect.Star;
					_masterData.itemDatas[i].level = artifect.Level;
					_masterData.itemDatas[i].nowProgress = artifect.Star;
					_masterData.itemDatas[i].jinglianLevel = 0;
					// The next star target is one above the master level, capped at 100.
					int levelNeed = _masterData.level + 1;
					_masterData.itemDatas[i].nextProgress = ((levelNeed <= 100) ? levelNeed : 100);
				}
				else
				{
					_masterData.itemDatas[i].setState(false);
					_masterData.itemDatas[i].reset();
				}
			}
		}
	}
}
