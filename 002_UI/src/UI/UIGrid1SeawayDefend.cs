using System.Collections.Generic;
using Client.Data;

namespace UI
{
    /// <summary>
    /// The line-up that guards the own island of the sea route (GridType.EscortLandDefend), built from the island line-up the server holds; the check screen saves it.
    /// </summary>
    public class UIGrid1SeawayDefend : UIGridBase
    {
        const PanelID id = PanelID.GreatZhenRongGrid;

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
            GameData.Ins.m_gridTempArr = UtilsGrid.GetBattleGrids(DataMgr.DataManager.getSeawayData().islandEmbattle);
            GameData.Ins.mCurrentGridSelectGodId = DataMgr.DataManager.getSeawayData().islandEmbattle.BattleAnimal;
        }
    }
}
