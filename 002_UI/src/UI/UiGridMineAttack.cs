using System.Collections.Generic;
using Client.Data;

namespace UI
{
    /// <summary>
    /// The line-up that attacks a mine (GridType.MineAttackGrid).
    /// </summary>
    public class UiGridMineAttack : UIGridBase
    {
        const PanelID id = PanelID.GridMineAttackGrid;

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
            GameData.Ins.m_gridTempArr = Singleton<PlayerPrefabManager>.me.GetFromLocalIntArray(PlayerPreName.GridMineAttack, 21);
            GameData.Ins.mCurrentGridSelectGodId = Singleton<PlayerPrefabManager>.me.GetFromLocalInt(PlayerPreName.GridMineAttack11, 0);
        }
    }
}
