using System.Collections.Generic;
using Client.Data;

namespace UI
{
    /// <summary>
    /// A line-up screen on UIGrid.prefab that lists all the player's cards and differs from its
    /// siblings only in its PanelID, whether it marks the stage's recommended cards, and where
    /// the line-up it starts from comes from: the last one stored on this device under two
    /// PlayerPreName keys, or (overriding LoadLineup) one the server holds.
    /// </summary>
    public abstract class UIGridLineup : UIGridBase
    {
        private readonly PanelID m_id;
        private readonly bool m_showTuiJian;
        private readonly PlayerPreName m_gridKey;
        private readonly PlayerPreName m_godKey;

        protected UIGridLineup(PanelID id, bool showTuiJian)
        {
            m_id = id;
            m_showTuiJian = showTuiJian;
        }

        protected UIGridLineup(PanelID id, bool showTuiJian, PlayerPreName gridKey, PlayerPreName godKey)
            : this(id, showTuiJian)
        {
            m_gridKey = gridKey;
            m_godKey = godKey;
        }

        public override string GetResPath()
        {
            return "UIGrid.prefab";
        }

        public override PanelID GetPanelID()
        {
            return m_id;
        }

        protected override void initCardList()
        {
            isShowTuiJian = m_showTuiJian;
            if (m_showTuiJian)
            {
                GameData.Ins.SetGridTuiJian(DataMgr.DataManager.getInstaceDescData().curretInstanceId);
            }
            pListAllGodCards = new List<Card>(Singleton<CardList>.me.mGodCards.ToArray());
            pListAllCards = new List<Card>(Singleton<CardList>.me.cards.ToArray());
            pListAllCards.Sort(Utils.CompareByHeroCards);
            LoadLineup();
        }

        /// <summary>Sets the line-up (21 cells) and the god card the screen starts from.</summary>
        protected virtual void LoadLineup()
        {
            LoadLineup(m_gridKey, m_godKey);
        }

        /// <summary>The line-up last stored on this device under gridKey and godKey.</summary>
        protected void LoadLineup(PlayerPreName gridKey, PlayerPreName godKey)
        {
            GameData.Ins.m_gridTempArr = Singleton<PlayerPrefabManager>.me.GetFromLocalIntArray(gridKey, 21);
            GameData.Ins.mCurrentGridSelectGodId = Singleton<PlayerPrefabManager>.me.GetFromLocalInt(godKey, 0);
        }

        /// <summary>A line-up the server holds (none: an empty one).</summary>
        protected void LoadLineup(Net.Data.EmbattleBase embattle)
        {
            GameData.Ins.m_gridTempArr = UtilsGrid.GetBattleGrids(embattle);
            GameData.Ins.mCurrentGridSelectGodId = embattle == null ? 0 : embattle.BattleAnimal;
        }
    }
}
