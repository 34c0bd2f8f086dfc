/*
 * Holds the data behind the ranking panel: the tab titles per ranking type, the rows of the
 * current ranking and the local player's own row. The panel calls SetData once at setup so the
 * base tabs exist, and the Check*Open methods add the Arena and jewel-hole tabs later. When a
 * server reply arrives, InitItemData or InitArenaItemData rebuilds rankItemsData. While it does
 * so, it writes the player's rank into mItemData whenever the player's pid appears in the reply.
 * getMyItemData fills the rest of mItemData from the local player state before each fetch, so the
 * two must run in that order for the player's row to be complete.
 */
using System;
using System.Collections.Generic;
using Net;
using Net.Data;
using UI;

namespace Client.Data
{
    public class UiRankingPanelData
    {
        /// <summary>
        /// The numeric values start at 1 and are sent to the server as the "type" parameter of the
        /// rank request, so they must match what the server expects.
        /// </summary>
        public enum RankingType
        {
            TeamLevelRank = 1,
            HeroGridRank,
            ArenaRank,
            BsetestCardRank,
            JewHoledRank
        }

        /// <summary>
        /// Keyed by ranking type, with the tab caption as the value; the panel creates one tab per
        /// entry, and Dictionary.Add throws on a duplicate key, so every insert is guarded.
        /// </summary>
        public Dictionary<RankingType, string> tagData = new Dictionary<RankingType, string>();
        public List<RankIngItemData> rankItemsData = new List<RankIngItemData>();
        public RankingType showType;
        /// <summary>
        /// The local player's own row; rankIndex stays 0 when the player does not appear in the
        /// latest ranking.
        /// </summary>
        public RankIngItemData mItemData = new RankIngItemData();
        /// <summary>
        /// When true, the panel keeps the tab chosen through SetRankOpenType on its next show
        /// instead of resetting to TeamLevelRank; closing the panel sets it back to false.
        /// </summary>
        public bool noReset = false;

        /// <summary>
        /// Adds only the three tabs that are always available; the Arena and jewel-hole tabs are
        /// added by their Check methods once the matching system is unlocked.
        /// </summary>
        public void Init()
        {
            tagData.Add(RankingType.TeamLevelRank, Singleton<StringManager>.me.GetById(StringIndex.Name1369));
            tagData.Add(RankingType.HeroGridRank, Singleton<StringManager>.me.GetById(StringIndex.Name1368));
            tagData.Add(RankingType.BsetestCardRank, Singleton<StringManager>.me.GetById(StringIndex.Name1371));
        }

        public void CheckArenaOpen()
        {
            // The ContainsKey guard lets this run on every panel show without throwing a
            // duplicate-key exception.
            if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.ArenaOpen) == true && tagData.ContainsKey(RankingType.ArenaRank) == false)
            {
                tagData.Add(RankingType.ArenaRank, Singleton<StringManager>.me.GetById(StringIndex.Name1370));
            }
        }

        public void CheckJewHoleOpen()
        {
            if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.JewelHole) == true && tagData.ContainsKey(RankingType.JewHoledRank) == false)
            {
                tagData.Add(RankingType.JewHoledRank, Singleton<StringManager>.me.GetById(StringIndex.Name1537));
            }
        }

        public void SetData()
        {
            // Init is skipped once any tab exists, because calling it again would Add keys that
            // are already present and throw.
            if (tagData.Count <= 0)
            {
                Init();
            }
        }

        public void ResetTag()
        {
            showType = RankingType.TeamLevelRank;
        }

        /// <summary>
        /// Opens the ranking panel with a given tab preselected; noReset must be set before the
        /// switch so that the panel's onShow keeps showType instead of resetting it.
        /// </summary>
        public void SetRankOpenType(RankingType rankType)
        {
           
            noReset = true;
            showType = rankType;
            UiRankingPanel panel = PanelManage.me.GetPanel<UiRankingPanel>(PanelID.RankingPanel);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.RankingPanel);
        }

        public void ClearItemData()
        {
            rankItemsData.Clear();
        }

        /// <summary>
        /// With isNeedOther true, each row also gets the mine level through getMineData; null
        /// entries are skipped but still count toward the array index used for rank numbers.
        /// </summary>
        public void InitItemData(RankData[] rankData,bool isNeedOther = false)
        {
            rankItemsData.Clear();
            // Cleared first so a player missing from this reply shows rank 0 instead of a rank
            // left over from the previous tab.
            mItemData.rankIndex = 0;
            if (rankData != null)
            {
                for (int i = 0; i < rankData.Length; i++)
                {
                    if (rankData[i] != null)
                    {
                        RankIngItemData itemData = isNeedOther == true ? getMineData(rankData[i], i, rankData[i].MineLv) : getRankItemData(rankData[i], i);
                        rankItemsData.Add(itemData);
                    }
                }
            }
        }

        public void InitArenaItemData(ArenaTop arenaData)
        {
            rankItemsData.Clear();
            mItemData.rankIndex = 0;
            // Unlike InitItemData, the argument itself is not null-checked; only its Top array is.
            if (arenaData.Top != null)
            {
                for (int i = 0; i < arenaData.Top.Length; i++)
                {
                    if (arenaData.Top[i] != null)
                    {
                        rankItemsData.Add(getArenaItemData(arenaData.Top[i], i));
                    }
                }
            }
        }

        /// <summary>
        /// Arena rank comes from the server's zero-based Position and not from the array order; for
        /// example, Position 4 gives rank 5. The parameter i is not used here.
        /// </summary>
        private RankIngItemData getArenaItemData(TopData _data, int i)
        {
            RankIngItemData itemData = new RankIngItemData();
            itemData.pid = _data.Pid;
            itemData.rankIndex = _data.Position + 1;
            itemData.level = _data.Level;
            itemData.Name = _data.Nick;
            itemData.Frame = _data.Frame;
            itemData.iconCardId = _data.Head;
            itemData.arena = _data.Position + 1;
     
            // When this row is the local player's, the player's own row takes the same rank.
            if (_data.Pid == Singleton<UserData>.me.player.User.Pid)
            {
                mItemData.rankIndex = itemData.rankIndex;
            }
            return itemData;
        }

        /// <summary>
        /// Rank is the one-based array position: i = 0 gives rank 1. The card data is copied only
        /// when present, so singleCardFp stays 0 for rows without a card.
        /// </summary>
        private RankIngItemData getRankItemData(RankData _data, int i)
        {
            RankIngItemData itemData = new RankIngItemData();
            itemData.pid = _data.Pid;
            itemData.rankIndex = i + 1;
            itemData.power = _data.Fp;
            itemData.level = _data.Level;
            itemData.Name = _data.Nick;
            itemData.Frame = _data.Frame;
            itemData.iconCardId = _data.Head;
            if (_data.Card != null)
            {
                itemData.singleCardFp = _data.Card.Fp;
            }
            itemData.mCard = _data.Card;
            if (_data.Pid == Singleton<UserData>.me.player.User.Pid)
            {
                mItemData.rankIndex = itemData.rankIndex;
                // A zero Fp is ignored, so the power computed locally in getMyItemData stays in
                // place.
                if (_data.Fp != 0)
                {
                    mItemData.power =_data.Fp;
                }
            }
            return itemData;
        }

        /// <summary>
        /// Builds the normal row (including the player-rank side effect) and then adds the mine
        /// level passed in by the caller.
        /// </summary>
        public RankIngItemData getMineData(RankData _data, int i,int mineLv)
        {
            RankIngItemData itemData = getRankItemData( _data,  i);
            itemData.mineLevel = mineLv;
            return itemData;
        }

        public void getMyItemData()
        {
            if (mItemData == null)
            {
                mItemData = new RankIngItemData();
            }
            // Arena is reset to 0 first and set again only when the arena is unlocked and arena
            // data exists, so a locked arena shows 0.
            mItemData.arena = 0;
            mItemData.Frame = Singleton<UserData>.me.player.User.Frame;
            mItemData.level = Singleton<UserData>.me.player.TeamLevel;
            mItemData.Name = Singleton<UserData>.me.player.User.Nick;
            mItemData.power = Singleton<UserData>.me.GetPower();
            mItemData.iconCardId = Singleton<UserData>.me.player.User.HeadPort;
            // List.Sort reorders the shared card list in place, so other users of CardList see the
            // new order; the first entry after sorting becomes the card shown in the player's row.
            Singleton<CardList>.me.cards.Sort(Utils.ComparaByFpsSort);
            mItemData.mCard = Singleton<CardList>.me.cards[0].card;
            mItemData.singleCardFp = mItemData.mCard.Fp;
            if (Singleton<UserData>.me.player.Arena != null && Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.ArenaOpen) == true)
            {
                mItemData.arena = Singleton<UserData>.me.player.Arena.TopData.Position + 1;
            }
            // When the jewel hole is locked, mineLevel keeps whatever value it already had.
            if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.JewelHole) == true)
            {
                PlayerMine data = DataMgr.DataManager.getMineData().getMineData();
                // A null mine record counts as level 0.
                mItemData.mineLevel = data == null ? 0 : data.MineLevel;
            }
        }
    }

    /// <summary>
    /// One row of a ranking list; the same type serves both the server-supplied rows and the local
    /// player's row.
    /// </summary>
    public class RankIngItemData
    {
        public long pid;
        public int rankIndex;
        public int iconCardId;
        public int power;
        public Net.Data.Card mCard;
        public int level;
        public string Name;
        public int Frame;
        public int arena;
        public int singleCardFp;
        public int mineLevel;
    }
}
