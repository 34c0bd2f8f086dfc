/*
 * Client-side mirrors of player data (bag items, equipment, artifacts, cards, gems, finished
 * quests) are kept in singleton lists that server updates change in place, together with a few UI
 * row components and the network message shapes they are built from. Each list object wraps server
 * records from Net.Data with rows looked up through Singleton<Table<T>>. Several lists also read
 * or write Singleton<UserData>.me.player.Bag, so that player record must be loaded before they are
 * used. EquipList and ArtifactList keep a second "bag" list holding only pieces whose CardId is 0.
 * ArenaLogItem and TaskItemdata build one UI row each from a server record, and the Net.Data
 * classes are plain containers whose NetMsg base carries the message id and request URL.
 */
using System.Collections.Generic;
using Client;
using System;
using UnityEngine;
using UI;

namespace Client.Data
{
	public class ServerTime:Singleton<ServerTime>
    {
        /// <summary>
        /// Read by ArenaLogItem as the current time when it works out how long ago a battle took
        /// place; nothing in this class sets it.
        /// </summary>
        public long serverTime;
        private DateTime _serverTime;
        /// <summary>
        /// Stores nothing in this class: get returns Utils.GetNowTime() and set passes the value to
        /// Utils.SetTimeSpan, so reading it straight after a set gives whatever Utils works out.
        /// </summary>
        public DateTime ServerTime1
        {
            get { return Utils.GetNowTime(); }
            set { Utils.SetTimeSpan(value); }
        }
    }

    /// <summary>
    /// One bag entry: a shared ItemData table row plus a count and display flags. Equip, Artifact
    /// and GemStone extend it so that they can sit in the same Item lists.
    /// </summary>
    public class Item
    {
        public ItemData item;
        public int count;               // 物品个数
        public bool ShowName = false;
        public bool IsCard = false;             // 在掉落弹出框时碎片才显示头像
        public bool IsFirstDrop = false;        // 首次掉落
        public bool IsExtDrop = false;          // 掉落规则中的额外掉落
        /// <summary>
        /// Copies item, count, ShowName, IsCard and IsFirstDrop into a new Item. item is a
        /// reference, so the clone and the source point to the same ItemData row.
        /// </summary>
        public Item Clone()
        {
            return new Item() { item = item, count = count, ShowName = ShowName, IsCard = IsCard, IsFirstDrop=IsFirstDrop};
        }
    }

    public class Equip : Item
    {
        public Net.Data.Equip equip;          // 显示装备的信息
        public EquipmentData EquipDatas;       // 依据装备id找到的表信息 
    
        /// <summary>
        /// Packs the values into decimal places so that quality ranks first, then star tens, refine
        /// level and level. Example: Quality 3, Star 25, RefineLevel 2, Level 40 gives 300000 +
        /// (25/10=2)*10000 + 2000 + 40 = 322040; integer division drops the last star digit. Both
        /// equip and EquipDatas must be non-null.
        /// </summary>
        public int Fp  //战斗力
        {
            get
            {
                return EquipDatas.Quality * 100000 + equip.Star / 10 * 10000 + equip.RefineLevel * 1000 + equip.Level;
            }
        }
    }

    public class Artifact : Item
    {
        public Net.Data.Artifect artifect;
        public ArtifactTableData artifectData;
    }


    public class GemStone : Item
    {
        public Net.Data.GemStone gemStone;
    }

    public class Skill
    {
        public bool enabled;                        ///技能是否解锁
        /// <summary>
        /// 技能类型，主动、被动、星魂
        /// </summary>
        public int skillType;
        public int skillId;
        public SkillTableData data;
        public PassiveSkillTableData passData;
        public ArtifactSkillTableData artData;
    }

    public class Card
    {
        public Net.Data.Card card;              // 显示卡牌的星级、对应卡牌id
        public CardTableData data;              // 依据卡牌id, 找到的信息
        public CardStarData cardStarData;           // 依据卡牌id+星级, 找到表信息
        public float m_progress;
        /// <summary>
        /// Fixed at five slots; the indexes the slots use are set by other code.
        /// </summary>
        public Skill[] skills = new Skill[5];    // 技能对象
        public SoulStone  Soulstone;
        /// <summary>
        /// 状态值，是在战斗中，还是在卡牌升星中
        /// </summary>
        public int state;
        public bool enchantRed = false;

        /// <summary>
        /// Makes a shallow copy: card, data, cardStarData and the skills array are shared with the
        /// source, so changing a Skill through the clone changes it on the original. m_progress,
        /// Soulstone, state and enchantRed keep their defaults.
        /// </summary>
        public Card Clone()
        {
            return new Card() { card = card, data = data, cardStarData = cardStarData,skills=skills };
        }

        public string GetModelName()
        {
            // Uses the first entry of data.ModelName, so data must be set and ModelName must not
            // be empty.
            return Singleton<UiCardData>.me.GetCardModelName(data.Id, data.ModelName[0]);
        }
        /// <summary>
        /// Both branches ask UiCardData with the same arguments, so the Foster level does not
        /// change the result. card.Foster may be null, but card and data must be set.
        /// </summary>
        public string GetCard2DFigurelName()
        {
            string spriteName = Singleton<UiCardData>.me.GetCardIconName(data.Id, data.Card2DFigure);
            if (card.Foster != null)
            {
                if (card.Foster.Level > 0)
                {
                    spriteName = Singleton<UiCardData>.me.GetCardIconName(data.Id, data.Card2DFigure);
                }
            }
            return spriteName;
        }
    }

    /// ««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««
    /// 以下是本地逻辑使用的数据对象， 对应UserData.player对象内容
    ///
    ///««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««««
    #region Bag
    public class BagList : Singleton<BagList>
    {
        public List<Item> mBags = new List<Item>();

		/// <summary>
		/// Keeps mBags in step with a server count for item id. For an id already present, a count
		/// of 0 removes the entry and returns null; any other count overwrites it and returns the
		/// entry. For an unknown id, a new Item is built from the ItemData table. It is added only
		/// when the table row exists, yet it is returned either way. A missing row therefore gives
		/// back an Item whose item is null and that is not in the list. A new id with count 0 is
		/// added with count 0.
		/// </summary>
		public Item UpdateCountOrAddOrDel(int id, int count)
		{
			for (int i = 0; i < mBags.Count; i++)
			{
				if (mBags[i].item.Id == id)
				{
					if(count==0)
					{
						mBags.RemoveAt(i);
						return null;
					}
					mBags[i].count = count;
					return mBags[i];
				}
			}

			var bag = new Item();
			bag.item = Singleton<Table<ItemData>>.me.GetById(id);
			bag.count = count;

			if(bag.item != null)
			{
				mBags.Add(bag);
			}
			
			return bag;
		}

        /// <summary>
        /// Returns true as soon as any bag entry has one of the three listed item ids. Every
        /// entry's item must be non-null.
        /// </summary>
        public bool isHaveVigour()
        {
            bool b = false;
            for (int i = 0; i < mBags.Count; ++i)
            {
                if (mBags[i].item.Id == 6003 || mBags[i].item.Id == 6001 || mBags[i].item.Id==6002)
                {
                    b = true;
                    break;
                }
            }
            return b;
        }
    }
    #endregion

    #region Equip
    public class EquipList : Singleton<EquipList>
    {
        /// <summary>
        /// mEquips holds every known piece. mBagEquip holds only the pieces whose CardId is 0 and
        /// uses the same Equip objects, so an edit made through one list shows in the other.
        /// </summary>
        public List<Equip> mEquips = new List<Equip>();
        public List<Item> mBagEquip = new List<Item>();

        /// <summary>
        /// Searches a snapshot array but returns from mEquips at the same index. Both match because
        /// nothing changes the list during the loop. Returns null when no equip.Id matches.
        /// </summary>
        public Equip GetSingleEquip(long equipId)
        {
            m_equips = mEquips.ToArray();
            for (int i = 0; i < m_equips.Length;++i)
            {
                if (m_equips[i].equip.Id == equipId)
                {
                    return mEquips[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Only pieces already in mEquips are changed, and an unknown EquipId is ignored. After the
        /// new CardId is written, addToBagEquip moves the piece into or out of the bag list to
        /// match.
        /// </summary>
        public void UpdateEquip(Net.Data.EquipOn equip)
        {
            m_equips = mEquips.ToArray();
            for (int i = 0; i < m_equips.Length; i++)
			{
				if (m_equips[i].equip.Id == equip.EquipId)
				{
					mEquips[i].equip.CardId = equip.CardId;

					addToBagEquip(mEquips[i]);
					break;
				}
			}
        }

        /// <summary>
        /// Replaces the server record for an equipment piece that is already known. A new piece is
        /// built from the tables and added to the full list, and to the bag list when its CardId
        /// is 0.
        /// </summary>
        public void UpdateEquip(Net.Data.Equip equip)
		{
			// The snapshot makes the array index equal to the list index for the lookup below.
			m_equips = mEquips.ToArray();
			var flag = false;
			for (int i = 0; i < m_equips.Length;++i )
			{
				if (m_equips[i].equip.Id == equip.Id)
				{
					mEquips[i].equip = equip;
					flag = true;
					break;
				}
			}

			// First sighting of this piece: an Equip wrapper is built from the item and equipment
			// tables, keyed by EquipId.
			if (!flag)
			{
				var eq = new Equip();
				eq.equip = equip;
				eq.count = 1;
				eq.item = Singleton<Table<ItemData>>.me.GetById(equip.EquipId);

				eq.EquipDatas = Singleton<Table<EquipmentData>>.me.GetById(equip.EquipId);
				// With no equipment row the piece is logged and dropped: it goes into neither
				// list.
				if (eq.EquipDatas == null)
				{
					Debuger.Log(equip.EquipId + "-------------------------------is not have  in  Equipment");
					return;
				}
				if (eq.EquipDatas.SuiteId != 0)
				{
					// The suite cache is filled once per SuiteId with four placeholder Equip
					// entries taken from EquipGroup[0..3]. These have no server record and count
					// 0. EquipGroup must have at least four ids, and the EquipSuitData row must
					// exist.
					if (!DataMgr.DataManager.getEquipStrengthData().suites.ContainsKey(eq.EquipDatas.SuiteId))
					{
						EquipSuitData esd = Singleton<Table<EquipSuitData>>.me.GetById(eq.EquipDatas.SuiteId);
						Equip[] meseIns = new Equip[4];
						for (int i = 0; i < 4; i++)
						{
							meseIns[i] = new Equip();
							meseIns[i].EquipDatas = Singleton<Table<EquipmentData>>.me.GetById(esd.EquipGroup[i]);
							meseIns[i].item = Singleton<Table<ItemData>>.me.GetById(esd.EquipGroup[i]);
						}
						DataMgr.DataManager.getEquipStrengthData().suites.Add(esd.Id, meseIns);
					}
				}
				
				mEquips.Add(eq);
				addToBagEquip(eq);
			}
		}

		/// <summary>
		/// The snapshot is needed here: after RemoveAt(i) shifts the list, m_equips[i] still holds
		/// the removed piece, which is then passed to DelBagEquip.
		/// </summary>
		public void DelEquip(long equipId)
		{
			m_equips = mEquips.ToArray();
			for (int i = 0; i < m_equips.Length; ++i)
			{
				if (m_equips[i].equip.Id == equipId)
				{
					mEquips.RemoveAt(i);

					DelBagEquip(m_equips[i]);
					break;
				}
			}
		}

		/// <summary>
		/// Keeps the rule that mBagEquip contains exactly the pieces with CardId 0: an unequipped
		/// piece is added, and an equipped one is removed.
		/// </summary>
		private void addToBagEquip(Equip equip)
		{
			if (equip.equip.CardId == 0)
			{
				// A piece that is already in the bag is not added again.
				if (!mBagEquip.Contains(equip))
				{
					mBagEquip.Add(equip);
				}
			}
			else
			{
				DelBagEquip(equip);
			}
		}

		/// <summary>
		/// Matches by server equip Id rather than by reference and removes only the first match.
		/// Every entry of mBagEquip is cast to Equip, so only Equip objects may be put in that
		/// list.
		/// </summary>
		private void DelBagEquip(Equip equip)
		{
			m_equipItems = mBagEquip.ToArray();
			for (int i = 0; i < m_equipItems.Length; i++)
			{
				_equip = m_equipItems[i] as Equip;
				if (_equip.equip.Id == equip.equip.Id)
				{
					mBagEquip.RemoveAt(i);
					return;
				}
			}
		}


        #region 私有变量

        /// <summary>
        /// Scratch snapshots shared by the methods above. Each method overwrites them on entry, so
        /// their contents are only valid during a single call.
        /// </summary>
        private Equip[] m_equips;
        private Item[] m_equipItems;
        private Equip _equip;
        #endregion
    }
    #endregion

    #region Artifact
    public class ArtifactList : Singleton<ArtifactList>
    {
        public List<Artifact> mArtifacts = new List<Artifact>();

        public List<Item> mBagArtifact = new List<Item>();
        /// <summary>
        /// A null artifact is ignored. The player's Bag.Artifact entry is written only when its Id
        /// is absent, but a new Artifact wrapper is appended on every call, so calling twice with
        /// the same record adds two entries. With no ArtifactTableData row the method returns after
        /// the player dictionary is updated but before either list is touched.
        /// </summary>
        public void UpdateArtifectList(Net.Data.Artifect artifact)
        {
            if (artifact != null)
            {
                if (!Singleton<UserData>.me.player.Bag.Artifact.ContainsKey(artifact.Id))
                {
                    Singleton<UserData>.me.player.Bag.Artifact[artifact.Id] = artifact;
                }
                var art = new Artifact();
                art.artifect = artifact;
                art.count = 1;
                art.item = Singleton<Table<ItemData>>.me.GetById(artifact.ArtifactId);
                art.artifectData = Singleton<Table<ArtifactTableData>>.me.GetById(artifact.ArtifactId);
                if (art.artifectData == null)
                {
                    Debuger.Log(artifact.ArtifactId + "---------------------------------------is not have  in  ArtifactId");
                    return;
                }
                // A CardId of 0 puts the artifact in the bag list too; it always goes into
                // mArtifacts.
                if (artifact.CardId == 0)
                {
                    ArtifactList.me.mBagArtifact.Add(art);
                }
                ArtifactList.me.mArtifacts.Add(art);
            }
        }
    }
    #endregion

    #region Card
    public class CardList : Singleton<CardList>
    {
        public List<Card> cards = new List<Card>();
        public List<Card> mGodCards = new List<Card>();

        /// <summary>
        /// Linear search by server card Id in the regular cards list; returns null when nothing
        /// matches. God cards are kept separately and searched by GetSingleGodCard.
        /// </summary>
        public Card GetSingleCard(int cardId)
        {
            for (int i = 0; i < cards.Count; ++i)
            {

                if (cards[i].card.Id == cardId)
                {
                    return cards[i];
                }
            }
            return null;
        }
        public Card GetSingleGodCard(int cardId)
        {
            for (int i = 0; i < mGodCards.Count; ++i)
            {
                if (mGodCards[i].card.Id == cardId)
                {
                    return mGodCards[i];
                }
            }
            return null;
        }
    }
    #endregion

    #region GemStone
    public class GemStoneList : Singleton<GemStoneList>
    {
        public List<GemStone> gemList = new List<GemStone>();

        public List<GemStone> mBagGemStoneList = new List<GemStone>();
        public List<Item> mBagGemPieceList = new List<Item>();

        /// <summary>
        /// Searches only mBagGemStoneList, not gemList, and returns the first gem with a matching
        /// server Id, or null.
        /// </summary>
        public GemStone GetGemById(long gemId)
        {
            for (int i = 0; i < mBagGemStoneList.Count; ++i)
            {
                if (mBagGemStoneList[i].gemStone.Id == gemId)
                {
                    return mBagGemStoneList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Updates only gems the player's Bag.Gem already holds: it replaces the dictionary entry
        /// and the gemStone of every matching bag wrapper. An unknown gem is ignored, so
        /// AddGemToBag is the way to add one.
        /// </summary>
        public void UpdateGemStoneList(Net.Data.GemStone gem)
        {
            if (gem != null)
            {
                if (Singleton<UserData>.me.player.Bag.Gem.ContainsKey(gem.Id))
                {
                    Singleton<UserData>.me.player.Bag.Gem[gem.Id] = gem;
                    for (int i = 0; i < mBagGemStoneList.Count; i++)
                    {
                        if (mBagGemStoneList[i].gemStone.Id == gem.Id)
                        {
                            mBagGemStoneList[i].gemStone = gem;
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Does nothing when Bag.Gem is null or already has this Id, so adding the same gem twice
        /// does not create a second wrapper. A new gem is added to both the bag list and the
        /// dictionary.
        /// </summary>
        public void AddGemToBag(Net.Data.GemStone gem)
        {
            if (gem != null)
            {
                if (Singleton<UserData>.me.player.Bag.Gem == null)
                {
                    return;
                }
                if (!Singleton<UserData>.me.player.Bag.Gem.ContainsKey(gem.Id))
                {
                    var gemsn = new GemStone();
                    gemsn.gemStone = gem;
                    gemsn.count = 1;
                    gemsn.item = Singleton<Table<ItemData>>.me.GetById(gem.GemId);
                    mBagGemStoneList.Add(gemsn);
                    Singleton<UserData>.me.player.Bag.Gem[gem.Id] = gem;
                }

            }
        }

        /// <summary>
        /// Removes the gem from the player dictionary when present, then drops matching wrappers
        /// from mBagGemStoneList. Bag.Gem must not be null here, unlike in AddGemToBag.
        /// </summary>
        public void DelGemFromBag(Net.Data.GemStone gem)
        {
            if (gem != null)
            {
                if (Singleton<UserData>.me.player.Bag.Gem.ContainsKey(gem.Id))
                {
                    Singleton<UserData>.me.player.Bag.Gem.Remove(gem.Id);
                }
                for (int i = 0; i < mBagGemStoneList.Count;++i )
                {
                    if (mBagGemStoneList[i].gemStone.Id == gem.Id)
                    {
                        mBagGemStoneList.Remove(mBagGemStoneList[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new list with the BagList entries whose ItemType is 302. The entries are shared
        /// with BagList, not copied.
        /// </summary>
        public List<Item> GetStonePieceList()
        {
            List<Item> tempList = BagList.me.mBags;
            List<Item> stonePieceList = new List<Item>();
            for (int i = 0; i < tempList.Count; ++i)
            {
                if (tempList[i].item.ItemType == 302)
                {
                    stonePieceList.Add(tempList[i]);
                }
            }
            return stonePieceList;
        }
    }
    #endregion

    #region FinishQuest
    public class FinishQuest : Singleton<FinishQuest>
    {
        /// <summary>
        /// 存储当前完成的任务
        /// </summary>
        public List<int> finishQuest = new List<int>();
        /// <summary>
        /// Checks the server's FinishedQuests first and then the local finishQuest list, so an id
        /// counts as finished if it is in either.
        /// </summary>
        public bool IsHaveQuest(int id)
        {
            for (int i = 0; i < Singleton<UserData>.me.player.Quest.FinishedQuests.Length; ++i)
            {
                if (Singleton<UserData>.me.player.Quest.FinishedQuests[i] == id)
                {
                    return true;
                }
            }
            for (int i = 0; i < finishQuest.Count; ++i)
            {
                if (finishQuest[i] == id)
                {
                    return true;
                }
            }
            return false;
        }
    }
    #endregion

    #region Quest
    public class Quest
    {
        public TaskData data;
        public int finishCount;
        public int state;
        public string FinishProgress;
    }
    #endregion
    public class DropData
    {
        public int Id;
        public int Num;
    }
    public class LevelAndExp
    {
        public Net.Data.CardLevelAndExp levelAndExp;
        public CardTableData data;
    }

    #region Peak  竞技场相关数据
    /// <summary>
    /// 操作机构
    /// </summary>
    public class PeakLevelCtrl : Singleton<PeakLevelCtrl>
    {
        /// <summary>
        /// True only when TeamLevel has reached MaxTeamLevel and TeamExp is at least the Exp in the
        /// LevelData row for the current TeamLevel. That row must exist, because its Exp is read
        /// directly.
        /// </summary>
        public bool IsTeamLevelMeet()
        {
            if (Singleton<UserData>.me.player.TeamLevel >= Singleton<UserData>.me.player.Ext.Consts.MaxTeamLevel &&
                Singleton<UserData>.me.player.TeamExp >= Singleton<Table<LevelData>>.me.GetById(Singleton<UserData>.me.player.TeamLevel).Exp)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads SkillLevels at indexes 1 through 4, so index 0 is not checked and the collection
        /// needs at least five entries. Each value is used as a PeakSkillData id. The method
        /// returns true at the first row with Level above 0, and every looked-up row must exist.
        /// </summary>
        public bool IsUpPeakSkill()
        {
            for (int i = 1; i <= 4; ++i)
            {
                int peakSkillId = Singleton<UserData>.me.player.Peak.SkillLevels[i];
                PeakSkillData skillData= Singleton<Table<PeakSkillData>>.me.GetById(peakSkillId);
                if (skillData.Level > 0)
                    return true;
            }
            return false;
        }
    }
    #endregion
}

/// <summary>
/// One row of the arena battle log. The constructor fills the child widgets of go from a server log
/// entry and wires the play button, and OnClickHandle passes the cached battle data to the caller's
/// delegate.
/// </summary>
public class ArenaLogItem
{
    public delegate void OnClickDelegate(BattleClient.PVPServerBattleData pvpData);
    public OnClickDelegate OnClick;
    private Net.Data.ArenaLogItem  m_pvpData;
    private BattleClient.PVPServerBattleData mPvpData;

    private GameObject m_redTips;
    public ArenaLogItem(GameObject go, OnClickDelegate onClick, Net.Data.ArenaLogItem pvpData,GameObject mNumberItem)
    {
        OnClick = onClick;
        m_pvpData = pvpData;
        // PvpCache is kept apart from the log entry so that the click handler can hand it on
        // without keeping a reference to pvpData itself.
        mPvpData = pvpData.PvpCache;
        m_redTips = PanelTools.Find(go, "Bofang/RedPoint");
        // The red point shows only for entries that are not yet read.
        m_redTips.SetActive(!pvpData.IsRead);

        UIEventListener.Get(PanelTools.FindChild(go, "Bofang")).onClick = OnClickHandle;
        var go1 = PanelTools.FindChild(go, "FenXiang");
        // The share button is hidden, and its handler does nothing.
        go1.SetActive(false);
        UIEventListener.Get(go1).onClick = OnShareClickHandle;



        //等级
        PanelTools.Find<UILabel>(go, "DengJi/DengJi").text = pvpData.TargetLevel.ToString();

        //头像
        if (pvpData.TargetHead == 1000  && pvpData.TargetSex == 0)
        {
            PanelTools.Find<UISprite>(go, "TouXiangXinXi/TouXiang").spriteName = "C0000_nv";
        }
        else
        {
            ParameterDef.SetHeadAtlasAndIcon(PanelTools.Find<UISprite>(go, "TouXiangXinXi/TouXiang"), Singleton<Client.Data.UserData>.me.GetHeadPort(pvpData.TargetHead));
        }
        //名字
        PanelTools.Find<UILabel>(go, "DengJi/MingZi").text = pvpData.TargetNick;
        //多久以前打过
        string strTime = Utils.GetTimeDiffFormatString(Singleton<Client.Data.ServerTime>.me.serverTime - pvpData.Time);
        // The first field is taken as hours, and the fallbacks as minutes and then seconds.
        // Example: 50 hours gives 50/24 = 2 followed by the Name352 string, 5 hours gives "5"
        // followed by Name351, and 0 hours with 12 in the second field gives "12" followed by
        // Name353. The string needs at least three ':' fields when the first two are 0.
        string[] str = strTime.Split(':');
        if (int.Parse(str[0]) > 0)
        {
            if (int.Parse(str[0]) < 24)
            {
                PanelTools.Find<UILabel>(go, "ShiJian").text = str[0] + Singleton<StringManager>.me.GetById(StringIndex.Name351);
            }
            else
            {
                PanelTools.Find<UILabel>(go, "ShiJian").text = (int.Parse(str[0])/24) +  Singleton<StringManager>.me.GetById(StringIndex.Name352);
            }
        }
        else if (int.Parse(str[1]) > 0)
        {
            PanelTools.Find<UILabel>(go, "ShiJian").text = int.Parse(str[1]) + Singleton<StringManager>.me.GetById(StringIndex.Name353);
        }
        else if (int.Parse(str[2]) >= 0)
        {
            PanelTools.Find<UILabel>(go, "ShiJian").text = int.Parse(str[2]) + Singleton<StringManager>.me.GetById(StringIndex.Name354);
        }

        //名次
        UILabel mingci = PanelTools.FindChild<UILabel>(go, "MingCi");
        // The label always shows the size of the rank change without its sign, and an unchanged
        // rank leaves it empty. The arrows set further down show the direction.
        if (pvpData.DiffPos < 0)
        {
            int diffPos = Math.Abs(pvpData.DiffPos);
            mingci.text = diffPos.ToString();
        }
        else if (pvpData.DiffPos > 0)
        {
            mingci.text = pvpData.DiffPos.ToString();
        }
        else
        {
            mingci.text = string.Empty;
        }
        //胜 负
        GameObject go2 = PanelTools.Find(go, "ShengFu/Sheng");
        go2.SetActive(false);
        PanelTools.Find(go, "ShengFu/Fu").SetActive(false);
        // IsWin is read from the attacker's side. When the player defended, a true value shows Fu
        // and a false one shows Sheng.
        if (pvpData.IsAttacker==true)
        {
            if (pvpData.IsWin==true)
            {
                PanelTools.Find(go, "ShengFu/Sheng").SetActive(true);
            }
            else 
            {
                PanelTools.Find(go, "ShengFu/Fu").SetActive(true);
            }
        }
        else
        {
            if (pvpData.IsWin == true)
            {
                PanelTools.Find(go, "ShengFu/Fu").SetActive(true);
            }
            else
            {
                PanelTools.Find(go, "ShengFu/Sheng").SetActive(true);
            }
        }
        //名次的上下移动
        if (pvpData.DiffPos > 0)
        {
            PanelTools.Find(go, "lvJianTou").SetActive(false);
            PanelTools.Find(go, "honeJianTou").SetActive(true);
        }
        else if (pvpData.DiffPos < 0)
        {
            PanelTools.Find(go, "lvJianTou").SetActive(true);
            PanelTools.Find(go, "honeJianTou").SetActive(false);
        }
        else
        {
            PanelTools.Find(go, "lvJianTou").SetActive(false);
            PanelTools.Find(go, "honeJianTou").SetActive(false);
        }
    }
    /// <summary>
    /// Marks the shared log entry as read and then calls the delegate. OnClick must not be null.
    /// </summary>
    private void OnClickHandle(GameObject go)
    {
        m_pvpData.IsRead = true;
        OnClick(mPvpData);
    }

    private void OnShareClickHandle(GameObject go)
    {
    }

}





/// <summary>
/// A combo list entry that shows an icon and a name and switches between the selected and
/// unselected child objects.
/// </summary>
public class ComboItem : MonoBehaviour
{
    public bool m_IsOpen = false;
    public ComboData m_comboData;
    private GameObject normalState;
    private GameObject selectState;
    
    private UISprite Icon;
    private UILabel Name;
    /// <summary>
    /// Caches the child widgets. initView and SetState use them, so both must run after Awake.
    /// </summary>
    void Awake()
    {
        selectState = PanelTools.FindChild(gameObject, "XuanZhong");
        normalState = PanelTools.FindChild(gameObject, "WeiXuanZhong");
        Icon = PanelTools.FindChild<UISprite>(gameObject, "Icon");
        Name = PanelTools.FindChild<UILabel>(gameObject, "SkName");
    }
    /// <summary>
    /// A locked combo gets the fixed "Buff2/0" icon instead of its own, but its name is shown
    /// either way. The entry always starts unselected.
    /// </summary>
    public void initView(ComboData data)
    {
        m_IsOpen =  data.IsOpen;
        if (m_IsOpen)
        {
            Icon.spriteName = "Buff2/" + data.Icon;
        }
        else
        {
            Icon.spriteName = "Buff2/0";
        }
        Name.text = data.Name;
        SetState(false);
    }

    public void SetState(bool b)
    {
        normalState.SetActive(!b);
        selectState.SetActive(b);
    }
}




/// <summary>
/// One task row: it fills labels from a Quest, lays reward icons out side by side in RewardGrid,
/// and sends clicks either to finishing the quest or to the task's target.
/// </summary>
public class TaskItemdata : UiCommon
{
    public UILabel TaskName;
    public UISprite TaskIcon;
    public GameObject TaskGet;
    public GameObject TaskFinish;
    public UILabel Taskprogress;
    public UILabel TaskDes;
    public GameObject RewardItem;
    public GameObject RewardItem1;
    public GameObject RewardItem2;

    public int TaskId;
    [HideInInspector]
	public int IsFinished;
    [HideInInspector]
    public TaskData mTaskData;
    private GameObject m_highBg;

    /// <summary>
    /// The x offset for the next reward icon; init resets it and each SetReward moves it along.
    /// </summary>
    int nWide;
    private enum rewardType
    {
        gold,
        exp,
        diamond,
        wupin,
        tili,
    }

    /// <summary>
    /// mTaskData is read below but not set here, and TaskId is not set either, so the caller must
    /// set both before init. State 1 means finished: the progress text is cleared, and the finish
    /// marker and highlight are shown.
    /// </summary>
    public void init(Client.Data.Quest itemData)
    {
        nWide = 10;
        TaskName.text = itemData.data.Name;
        TaskIcon.spriteName =  "TaskIcon/" + itemData.data.Icon;
        TaskDes.text = itemData.data.Desc;
        Taskprogress.text = itemData.FinishProgress;
        

        TaskGet.SetActive(false);
        TaskFinish.SetActive(false);

        IsFinished = itemData.state;
        m_highBg = PanelTools.FindChild(gameObject, "HighBg");
        m_highBg.SetActive(false);
        UIEventListener.Get(this.gameObject).onClick = onToFiniSh;

		if (IsFinished == 1)
        {
            Taskprogress.text = string.Empty;
            TaskFinish.SetActive(true);
            m_highBg.SetActive(true);
        }
        else
        {
            TaskGet.SetActive(true);
            UIEventListener.Get(TaskGet).onClick = OnGetTaskHandle;
        }
        // A GoId of 0 hides the go button even for unfinished tasks. For an unfinished task with
        // GoId 23, the watch-video data decides whether it shows.
        if (mTaskData.GoId == 0)
        {
            TaskGet.SetActive(false);
        }
        else if (mTaskData.GoId == 23 && IsFinished != 1)
        {
            //EVERYDAYWATCH
            bool IsCanFirst = DataMgr.DataManager.getWatchVideoData().IsCanShowTaskWatch();
            TaskGet.SetActive(IsCanFirst);
        }

        // The rewards are added in a fixed order (exp, coin, diamond, soul coin, two items,
        // vigour), and that order sets their left-to-right positions. Exp uses type 2, which gives
        // it the wider spacing step.
        if (itemData.data.Exp > 0)
        {
            SetReward("100001", itemData.data.Exp, 2);
        }
        if (itemData.data.Coin > 0)
        {
            SetReward("100000", itemData.data.Coin, 0, -1, Utils.UpdateCoinOrDiamondQuality(10000, itemData.data.Coin, 100002));
        }
        if (itemData.data.Diamond > 0)
        {
            SetReward("ZuanShi01", itemData.data.Diamond, 0, -1, Utils.UpdateCoinOrDiamondQuality(10001, itemData.data.Diamond, 100001));
        }
        if (itemData.data.SoulCoin > 0)
        {
            SetReward("LingHunShi01", itemData.data.SoulCoin, 0, -1, Utils.UpdateCoinOrDiamondQuality(10003, itemData.data.SoulCoin, 100003));
        }

        // Only the first item reward passes its ItemData row, so only that one can show the ZiZhi
        // marker in SetReward. Both rows must exist in the table.
        if (itemData.data.ItemId1 > 0)
        {
            ItemData itemtable = Singleton<Table<ItemData>>.me.GetById(itemData.data.ItemId1);
            SetReward(itemtable.Icon, itemData.data.ItemCount1, 1, itemtable.ItemType, itemtable.Quality, itemtable);
        }
        if (itemData.data.ItemId2 > 0)
        {
            ItemData itemtable = Singleton<Table<ItemData>>.me.GetById(itemData.data.ItemId2);
            SetReward(itemtable.Icon, itemData.data.ItemCount2, 1, itemtable.ItemType, itemtable.Quality);
        }
        if (itemData.data.Vigour > 0)
        {
            SetReward("TiLi01", itemData.data.Vigour, 0);
        }
      
    }

    /// <summary>
    /// Finished tasks (state 1) are reported with the stored TaskId, and unfinished ones show the
    /// Name355 tip with the argument 2.
    /// </summary>
    public void onToFiniSh(GameObject go)
    {
        if (IsFinished==1)
        {
            DataMgr.DataManager.getQuestData().QuestFinish(TaskId);
        }
        else
        {
            GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name355), 2);
        }
        
       
    }
    /// <summary>
    /// 跳转接口
    /// </summary>
    private void OnGetTaskHandle(GameObject go)
    {
        DataMgr.DataManager.getQuestData().GoTaskTarget(mTaskData.GoId, mTaskData.GoArgs);
    }

    /// <summary>
    /// type 0 clones RewardItem with a quality frame, type 1 clones RewardItem1 and adds an
    /// item-specific SuiPian flag and ZiZhi marker, and any other type clones RewardItem2. quality
    /// indexes m_BgQuality at quality - 1, so it must be at least 1.
    /// </summary>
    void SetReward(string icon, int num, int type = 0, int itemType = -1, int quality = 1, ItemData data = null)
    {
        GameObject obj;
        if (type == 0)
        {
            obj = GameObject.Instantiate(RewardItem) as GameObject;
            PanelTools.Find<UISprite>(obj, "Kuang").spriteName = CardUtils.getQualityBoxName(quality);
        }
        else if (type == 1)
        {
            obj = GameObject.Instantiate(RewardItem1) as GameObject;
            // The SuiPian child is shown only for ItemType 9.
            PanelTools.Find(obj, "SuiPian").SetActive(itemType == 9 ? true : false);
            PanelTools.Find<UISprite>(obj, "Kuang").spriteName = CardUtils.getQualityBoxName(quality);
            if (data != null)
            {
                // Ids from 1000 to 1999 show the ZiZhi marker, filled from the fixed card 1010
                // when that card is available.
                if (data.Id / 1000 == 1)
                {
                    PanelTools.Find<UISprite>(obj, "ZiZhi/Num0").gameObject.SetActive(true);
                    Client.Data.Card card = DataMgr.DataManager.getHeroTuJianData().GetShowCard(1010);
                    if (card != null)
                    {
                        Utils.TalentShow(card, PanelTools.Find<UISprite>(obj, "ZiZhi/Num0"));
                    }
                }
                else
                {
                    PanelTools.Find<UISprite>(obj, "ZiZhi/Num0").gameObject.SetActive(false);
                }
            }
        }
        else
        {
            obj = GameObject.Instantiate(RewardItem2) as GameObject;
        }
        //qualityBg
        UISprite qualityBg = PanelTools.FindChild<UISprite>(obj, "Di");
        if (qualityBg != null)
        {

            qualityBg.spriteName = GameData.m_BgQuality[quality - 1];
        }
        obj.SetActive(true);
        GameObject mRewardContent = PanelTools.FindChild(gameObject, "RewardGrid");
        // The clone is put under RewardGrid at x = nWide, with its rotation and scale reset so the
        // parent's transform does not distort it.
        obj.transform.parent = mRewardContent.transform;
        obj.transform.localPosition = new Vector3(nWide, 0, 0);
        obj.transform.rotation = Quaternion.identity;
        obj.transform.localScale = Vector3.one;

        UISprite iconSprite = obj.GetComponent<UISprite>();
        UILabel NumLabel = PanelTools.FindChild<UILabel>(obj, "Label");
        NumLabel.text = "X " + num;
        ParameterDef.SetItemAtlasAndIcon(iconSprite, icon,false);

        // Moves the next icon along by the label width plus a fixed step. Example: starting at 10
        // with a type 0 reward whose label is 30 wide, the next icon goes to 10 + 62 + 30 = 102,
        // and a type 2 reward would move it to 10 + 80 + 30 = 120.
        nWide += type == 2 ? 80 + NumLabel.width : 62 + NumLabel.width;
    }

    void OnDestroy()
    {
        Destroy(this);
    }
}
#region 竞技场服务端的网络请求

namespace Net.Data
{
    public class Tools : Singleton<Tools>
    {
        /// <summary>
        /// Returns the first entry whose MsgId matches, or null when none does. allData must not be
        /// null.
        /// </summary>
        public MsgData GetSingleData(int msgId, List<MsgData> allData)
        {
            for (int i = 0; i < allData.Count; i++ )
            {
                if (allData[i].MsgId == msgId)
                {
                    return allData[i];
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Header carried by every NetMsg: the message id and the request URL it belongs to.
    /// </summary>
    [Serializable]
    public class Netcode
    {
        /// <summary>
        /// 消息ID - 流水号		
        /// </summary>
        public int MsgId; // MsgId 
        /// <summary>
        /// Req命令
        /// </summary>
        public string ReqURL;
    }

    public class NetMsg
    {
        public Netcode Netcode;
    }


    public class EmbattleBase {
		/// <summary>
		/// 英雄（4个）
		/// </summary>
        public int[] Heros { get; set; }
		/// <summary>
		/// 神兽大阵（4个）
		/// </summary>
        public int[] Animals { get; set; }
		/// <summary>
		/// 出战的神兽
		/// </summary>
        public int BattleAnimal { get; set; }
		/// <summary>
		/// 援助的英雄（1个）
		/// </summary>
        public int[] Helps { get; set; }
    }

    public class EmbattleS : NetMsg
    {
        public EmbattleBase Embattle { get; set; }
        public Int64 Fp { get; set; }
    }

    /// <summary>
    /// 打开军团对象
    /// </summary>
    public class LabourOpen : NetMsg
    {
        public Labour Labour { get; set; }
    }
    ////////////////////////////////////////////////////////////////////////////////
    //军团请求加入
    public class LabourApply : NetMsg
    {
        public LabourMember Mem { get; set; }
    }

    public class LabourList : NetMsg
    {
        public Int32 PageCount { get; set; }
        public Int32 CurPage { get; set; }
        public List<LabourListItem> Labours { get; set; }
    }
   
    public class Event_IDs : NetMsg
    {
        public Dictionary<int, int> EventIds { get; set; }
    }

    public class LabourMemList : NetMsg
    {
        public Int32 PageCount { get; set; }
        public Int32 CurPage { get; set; }
        public List<LabourApplyer> Applyers { get; set; }
    }

    public class LabourChangemem : NetMsg
    {
        public Int32 State { get; set; }
    }

    /// <summary>
    /// Has no members of its own and uses the Id, Value and Changed fields from BaseNetData.
    /// </summary>
    public class LabourSet : BaseNetData
    {

    }

    public class TalentUp : BaseNetData
    {

    }

    /// <summary>
    /// 军团列表子项
    /// </summary>
    public class LabourListItem
    {
        public Int32 ID { get; set; }
        public Int32 Members { get; set; }
        public Int32 MaxLimit { get; set; }
        public String Name { get; set; }
        public Int32 Icon { get; set; }
        public Byte Sign { get; set; }
        public Byte Require { get; set; }
        public Int32 Lvllimit { get; set; }
        public Int32 Level { get; set; }
    }
    ////////////////////////////////////////////////////////////////////////////////

    public class LabourLog
    {
        public String Text { get; set; }
        public long Date { get; set; }
    }

    public class LabourMember
    {
        public long Pid { get; set; }
        public string Nick { get; set; }
        public byte Profession { get; set; }
        public byte OnlineState { get; set; }
        public long JoinTime { get; set; }
        public int HeadPort { get; set; }
        public int Frame { get; set; }
        public int Sex { get; set; }
        public int TeamLevel { get; set; }
        public long LastOnlineTime { get; set; }
        public int DailyExp { get; set; }
    }
    public class LabourApplyer {
        public string Nick { get; set; }
        public int TeamLevel { get; set; }
        public int HeadPort { get; set; }
        public int Sex { get; set; }
        public int Vip { get; set; }
        public int Pid { get; set; }
    }
    /// <summary>
    /// 军团信息删除 -传参类
    /// </summary>
    public class LabourDel : NetMsg
    {
        public Int32 State { get; set; }
    }
    public class LabourQuit : NetMsg
    {
        public Int32 State { get; set; }
    }
    public class LabourRefuse : NetMsg
    {
        public Int32 Id { get; set; }
    }
    public class TowerStepReward : NetMsg
    {
        public Int32 Bit { get; set; }
    }
    /// <summary>
    ///  军团膜拜返回
    /// </summary>
    public class LabourWorship : NetMsg {
        public Int32 DailyWorship { get; set; }
        public Int32 WorshipIncome { get; set; }
    }
    /// <summary>
    /// 基础返回值类
    /// </summary>
    public class BaseNetData : NetMsg
    {
        public Int32 Id { get; set; }
        public Int32 Value { get; set; }
        public Int32 Changed { get; set; }
    }

    /// <summary>
    /// vip充值的数据返回
    /// </summary>
    public class OrderRequestData : NetMsg
    {
        /// <summary>
        /// Order fields as string pairs, passed on without being checked here.
        /// </summary>
        public Dictionary<string, string> Order { get; set; }
    }

    /// <summary>
    /// 基础返回值类2
    /// </summary>
    public class BaseNetData2 : NetMsg
    {
        public Int32 Value { get; set; }
        public Int32 Changed { get; set; }
    }



    /// <summary>
    /// 基础布尔返回值
    /// </summary>
    public class NetBool : NetMsg
    {
        public bool State { get; set; }
    }
}
#endregion

#region 竞技场相关数据
namespace Net.Data
{
    /// <summary>
    /// Unlike BaseNetData2, Value is 64-bit here, while Changed stays 32-bit.
    /// </summary>
    public class Coin : NetMsg
    {
        public Int64 Value { get; set; }
        public Int32 Changed { get; set; }
    }

    public class Glogy : NetMsg
    {
        public Int64 Value { get; set; }
        public Int32 Changed { get; set; }
    }

    public class ArenaOnlieMyArena : NetMsg
    {
        public TopData TopData { get; set; }
    }


    /// <summary>
    /// Pairs an Int32 Id with an Int64 Value.
    /// </summary>
    public class FrameNewMsg:NetMsg
    {
        public Int32 Id { get; set; }
        public Int64 Value { get; set; }
    }

    /// <summary>
    /// A server notice: an integer Type and a text Content, neither of which is checked here.
    /// </summary>
    public class NotifyServer:NetMsg
    {
        public Int32 Type { get; set; }
        public string Content { get; set; }
    }
}
#endregion
