using System.Collections.Generic;
using Net.Data;

namespace Client.Data
{
    /// <summary>
    /// The team check before a battle: the enemy's cards by slot (1-6 heroes, 7 the spirit), the
    /// player's power as the formation screen worked it out, and whether the check is open.
    /// </summary>
    public class UiCheckTeamData
    {
        public const int GOD_SLOT = 7;

        public Dictionary<int, Card> EnemyGrids = new Dictionary<int, Card>();
        public int PlayerFp;
        public bool isCheckGrid;

        /// <summary>
        /// Opens the check: the enemy of the formation being edited is laid out by slot.
        /// </summary>
        public void Init()
        {
            isCheckGrid = true;
            EnemyGrids = new Dictionary<int, Card>();
            PvpData enemy = GetEnemy();
            if (enemy == null)
            {
                return;
            }
            if (enemy.Cards != null)
            {
                for (int i = 0; i < enemy.Cards.Length; i++)
                {
                    AddEnemy(i + 1, enemy.Cards[i]);
                }
            }
            if (enemy.Animals != null && enemy.Animals.Length > 0)
            {
                AddEnemy(GOD_SLOT, enemy.Animals[0]);
            }
        }

        private PvpData GetEnemy()
        {
            switch (DataMgr.DataManager.getGridData().m_gridType)
            {
                case GridType.CrusadeGrid:
                    return DataMgr.DataManager.getCrusadeData().mExpdEnemyCards;
                case GridType.MineAttackGrid:
                    return DataMgr.DataManager.getMineData().m_PvpEnemyData;
                default:
                    return null;
            }
        }

        private void AddEnemy(int slot, Net.Data.Card netCard)
        {
            if (netCard == null || netCard.Id == 0)
            {
                return;
            }
            Card card = new Card();
            card.card = netCard;
            card.data = Singleton<Table<CardTableData>>.me.GetById(netCard.Id);
            EnemyGrids[slot] = card;
        }

        /// <summary>
        /// The enemy card standing in the slot, or null.
        /// </summary>
        public Card GetEnermyCard(int slot)
        {
            Card card;
            EnemyGrids.TryGetValue(slot, out card);
            return card;
        }
    }
}
