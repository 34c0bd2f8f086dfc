using System.Collections.Generic;
using Client.Data;

namespace UI
{
    /// <summary>
    /// The line-up that guards the own mine (GridType.MineDefenceGrid), built from the defence the server holds; the check screen saves it.
    /// </summary>
    public class UiGridMineDefend : UIGridBase
    {
        const PanelID id = PanelID.GridMineDefendGrid;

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
            Net.Data.EmbattleBase defend = DataMgr.DataManager.getMineData().GetDefendGrid();
            GameData.Ins.m_gridTempArr = UtilsGrid.GetBattleGrids(defend);
            GameData.Ins.mCurrentGridSelectGodId = defend == null ? 0 : defend.BattleAnimal;
        }
    }
}
