using System;
using System.Collections.Generic;
using Net.Data;
using UI;

namespace Client.Data
{
    /// <summary>
    /// State of the formation screen: which formation is edited, how many slots of each row are
    /// unlocked, and the helpers that fill, empty and sum up GameData.Ins.m_gridTempArr
    /// (0-5 heroes, 6-10 spirits, 11-15 first assist row, 16-20 second assist row).
    /// </summary>
    public class UiGridData
    {
        // SystemUnlock rows that open the slots, one row a slot, after the slots always open (the first two
        // heroes and the first spirit; UIGridBase keys the hero locks 12-14 by rows 25-27, the spirit locks by 28-31).
        private static readonly int[] HeroSlotUnlockIds = { 25, 26, 27 };
        private static readonly int[] GodSlotUnlockIds = { 28, 29, 30, 31 };
        private const int HERO_OPEN = 2;
        private const int GOD_OPEN = 1;
        private static readonly int[] AidOneSlotUnlockIds = { 39, 40, 41, 42, 43 };
        private static readonly int[] AidTwoSlotUnlockIds = { 44, 45, 46, 47, 48 };

        private const int AID_ONE_START = 11;
        private const int AID_TWO_START = 16;
        private const int GOD_START = 6;

        public GridType m_gridType = GridType.None;
        public DragPanelType pDragPanelType = DragPanelType.NULL;
        /// <summary>
        /// The player chose the damage-up assist for the next battle.
        /// </summary>
        public bool IsUpDamage;
        /// <summary>
        /// Set by CheckIsCanToNext: the empty assist slot it found is in the first assist row.
        /// </summary>
        public bool IsToAid1Tab;

        public int unlockNums;
        public int unlockAidOneNums;
        public int unlockAidTwoNums;
        public int mUnlockGodAnimalGridNums;

        public void Init()
        {
            m_gridType = GridType.None;
            pDragPanelType = DragPanelType.NULL;
        }

        public void UpdateGridLock()
        {
            unlockNums = HERO_OPEN + CountUnlocked(HeroSlotUnlockIds);
        }

        public void unlockGodAnimalGrid()
        {
            mUnlockGodAnimalGridNums = GOD_OPEN + CountUnlocked(GodSlotUnlockIds);
        }

        public void UpdateGridAidHeroLock()
        {
            unlockAidOneNums = CountUnlocked(AidOneSlotUnlockIds);
        }

        public void UpdateGridAidHeroTwoLock()
        {
            unlockAidTwoNums = CountUnlocked(AidTwoSlotUnlockIds);
        }

        /// <summary>
        /// Slots open in order, so the count stops at the first row still locked. A row the table
        /// lacks sets no condition.
        /// </summary>
        private int CountUnlocked(int[] ids)
        {
            int count = 0;
            for (int i = 0; i < ids.Length; i++)
            {
                SystemUnlockData data = Singleton<Table<SystemUnlockData>>.me.GetById(ids[i]);
                if (data != null && !IsReached(data))
                {
                    break;
                }
                count++;
            }
            return count;
        }

        private bool IsReached(SystemUnlockData data)
        {
            Player player = Singleton<UserData>.me.player;
            bool levelOk = data.NeedLevel == 0 || player.TeamLevel >= data.NeedLevel;
            bool passOk = data.NeedPassId == 0 || player.Instance.Instances.ContainsKey(data.NeedPassId);
            return levelOk && passOk;
        }

        /// <summary>
        /// Takes the card off the formation being edited.
        /// </summary>
        public void RemoveByCardId(int cardId)
        {
            int[] grid = GameData.Ins.m_gridTempArr;
            for (int i = 0; i < grid.Length; i++)
            {
                if (grid[i] == cardId)
                {
                    grid[i] = 0;
                }
            }
        }

        /// <summary>
        /// True when the formation may go to battle at once. When an unlocked assist slot is empty
        /// while an unplaced hero could fill it, the player is asked first: going on calls toNext,
        /// going back calls cancelBack (IsToAid1Tab tells which assist row to show).
        /// </summary>
        public bool CheckIsCanToNext(Action toNext, Action cancelBack)
        {
            int[] grid = GameData.Ins.m_gridTempArr;
            int emptyOne = CountEmpty(grid, AID_ONE_START, unlockAidOneNums);
            int emptyTwo = CountEmpty(grid, AID_TWO_START, unlockAidTwoNums);
            if (emptyOne + emptyTwo == 0 || GetFreeCards(Singleton<CardList>.me.cards, grid).Count == 0)
            {
                return true;
            }
            IsToAid1Tab = emptyOne > 0;
            PanelManage.me.ShowCommonTips_3(Singleton<StringManager>.me.GetById(StringIndex.Name1357), ErrorID.Def, toNext, cancelBack, true);
            return false;
        }

        private static int CountEmpty(int[] grid, int start, int unlocked)
        {
            int empty = 0;
            for (int i = start; i < start + unlocked; i++)
            {
                if (grid[i] == 0)
                {
                    empty++;
                }
            }
            return empty;
        }

        private static List<Card> GetFreeCards(List<Card> cards, int[] grid)
        {
            List<Card> free = new List<Card>();
            for (int i = 0; i < cards.Count; i++)
            {
                if (Array.IndexOf(grid, cards[i].card.Id) < 0)
                {
                    free.Add(cards[i]);
                }
            }
            return free;
        }

        private static List<Card> ByPowerDesc(List<Card> cards)
        {
            List<Card> sorted = new List<Card>(cards);
            sorted.Sort((a, b) => b.card.Fp.CompareTo(a.card.Fp));
            return sorted;
        }

        /// <summary>
        /// One-key formation: the strongest heroes fill the unlocked hero slots, the next ones the
        /// unlocked assist slots, the strongest spirits the unlocked spirit slots.
        /// </summary>
        public int[] GetOneCardIds(List<Card> cards, List<Card> godCards)
        {
            int[] ids = new int[GameData.Ins.m_gridTempArr.Length];
            List<Card> heroes = ByPowerDesc(cards);
            int next = 0;
            for (int i = 0; i < unlockNums && next < heroes.Count; i++)
            {
                ids[i] = heroes[next++].card.Id;
            }
            for (int i = 0; i < unlockAidOneNums && next < heroes.Count; i++)
            {
                ids[AID_ONE_START + i] = heroes[next++].card.Id;
            }
            for (int i = 0; i < unlockAidTwoNums && next < heroes.Count; i++)
            {
                ids[AID_TWO_START + i] = heroes[next++].card.Id;
            }
            List<Card> gods = ByPowerDesc(godCards);
            for (int i = 0; i < mUnlockGodAnimalGridNums && i < gods.Count; i++)
            {
                ids[GOD_START + i] = gods[i].card.Id;
            }
            return ids;
        }

        /// <summary>
        /// One-key formation of the KOF team: the strongest heroes, one a ready slot.
        /// </summary>
        public int[] GetOneCardIdsForKOf(List<Card> cards)
        {
            int[] ids = new int[Singleton<UserData>.me.player.Kof.ReadyCards.Length];
            List<Card> heroes = ByPowerDesc(cards);
            for (int i = 0; i < ids.Length && i < heroes.Count; i++)
            {
                ids[i] = heroes[i].card.Id;
            }
            return ids;
        }

        /// <summary>
        /// A spirit's stats in the formation's 13-stat order (attack, physical and magic defence,
        /// hp, -, crit, crit defence, tp, dtp, initial energy, blood and energy recovery, speed).
        /// </summary>
        public int[] getGodAllProperty(int godCardId)
        {
            int[] values = new int[13];
            Card card = Singleton<CardList>.me.GetSingleGodCard(godCardId);
            if (card == null)
            {
                return values;
            }
            CardTableData d = card.data;
            values[0] = d.FinalAttack;
            values[1] = d.FinalPhysicalDefense;
            values[2] = d.FinalMagicDefense;
            values[3] = d.FinalHp;
            values[5] = (int)d.FinalCrit;
            values[6] = (int)d.FinalCriteDefense;
            values[7] = d.FinalTp;
            values[8] = d.FinalDtp;
            values[9] = d.FinalInitEnergy;
            values[10] = d.FinalBloodRecover;
            values[11] = d.FinalEnergyRecover;
            values[12] = (int)d.FinalSpeed;
            return values;
        }

        /// <summary>
        /// What an assist hero adds: 20% of each of its stats, in the 13-stat order (speed at 4).
        /// </summary>
        public float[] getAidHeroProperty(int cardId)
        {
            float[] values = new float[13];
            Card card = Singleton<CardList>.me.GetSingleCard(cardId);
            if (card == null)
            {
                return values;
            }
            CardTableData d = card.data;
            const float share = 0.2f;
            values[0] = d.FinalAttack * share;
            values[1] = d.FinalPhysicalDefense * share;
            values[2] = d.FinalMagicDefense * share;
            values[3] = d.FinalHp * share;
            values[4] = d.FinalSpeed * share;
            values[5] = d.FinalCrit * share;
            values[6] = d.FinalCriteDefense * share;
            values[7] = d.FinalTp * share;
            values[8] = d.FinalDtp * share;
            values[9] = d.FinalInitEnergy * share;
            values[10] = d.FinalBloodRecover * share;
            values[11] = d.FinalEnergyRecover * share;
            return values;
        }
    }
}
