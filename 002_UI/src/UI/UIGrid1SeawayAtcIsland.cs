using System.Collections.Generic;
using Client.Data;

namespace UI
{
    /// <summary>
    /// The line-up that attacks an island of the sea route (GridType.EscortLandGrid).
    /// </summary>
    public class UIGrid1SeawayAtcIsland : UIGridBase
    {
        const PanelID id = PanelID.GridEscortAttackLand;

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
            GameData.Ins.m_gridTempArr = Singleton<PlayerPrefabManager>.me.GetFromLocalIntArray(PlayerPreName.GridEscortLand, 21);
            GameData.Ins.mCurrentGridSelectGodId = Singleton<PlayerPrefabManager>.me.GetFromLocalInt(PlayerPreName.GridEscortLand1, 0);
        }
    }
}
