using System.Collections.Generic;
using Client.Data;

namespace UI
{
    /// <summary>
    /// The line-up of the guild instance (GridType.LabourIns), restored from the last one the battle start stored.
    /// </summary>
    public class UiGrid1LabourIns : UIGridBase
    {
        const PanelID id = PanelID.GridLabourInstance;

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
            GameData.Ins.m_gridTempArr = Singleton<PlayerPrefabManager>.me.GetFromLocalIntArray(PlayerPreName.GridLabourInstance, 21);
            GameData.Ins.mCurrentGridSelectGodId = Singleton<PlayerPrefabManager>.me.GetFromLocalInt(PlayerPreName.GridLabourInstance1, 0);
        }
    }
}
