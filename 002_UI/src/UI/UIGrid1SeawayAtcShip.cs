using System.Collections.Generic;
using Client.Data;

namespace UI
{
    /// <summary>
    /// The line-up that attacks a ship of the sea route (GridType.EscortShipGrid).
    /// </summary>
    public class UIGrid1SeawayAtcShip : UIGridBase
    {
        const PanelID id = PanelID.GridEscortAttackShip;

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
            GameData.Ins.m_gridTempArr = Singleton<PlayerPrefabManager>.me.GetFromLocalIntArray(PlayerPreName.GridEscortShip, 21);
            GameData.Ins.mCurrentGridSelectGodId = Singleton<PlayerPrefabManager>.me.GetFromLocalInt(PlayerPreName.GridEscortShip1, 0);
        }
    }
}
