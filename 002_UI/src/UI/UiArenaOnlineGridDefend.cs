using System.Collections.Generic;
using Client.Data;

namespace UI
{
    /// <summary>
    /// The defence line-up of the online arena (GridType.ArenaOnlineGridDefend), built from the defence the server holds; the check screen saves it.
    /// </summary>
    public class UiArenaOnlineGridDefend : UIGridBase
    {
        const PanelID id = PanelID.ArenaOnlineGridDefend;

        public override string GetResPath()
        {
            return "UIGrid.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void initCardList()
        {
            isShowTuiJian = false;
            pListAllGodCards = new List<Card>(Singleton<CardList>.me.mGodCards.ToArray());
            pListAllCards = new List<Card>(Singleton<CardList>.me.cards.ToArray());
            pListAllCards.Sort(Utils.CompareByHeroCards);
            Net.Data.CrossArena arena = Singleton<UserData>.me.player.CrossArena;
            Net.Data.EmbattleBase defend = arena == null ? null : arena.DefenseEmbattle;
            GameData.Ins.m_gridTempArr = UtilsGrid.GetBattleGrids(defend);
            GameData.Ins.mCurrentGridSelectGodId = defend == null ? 0 : defend.BattleAnimal;
        }
    }
}
