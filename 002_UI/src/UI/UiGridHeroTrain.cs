using System.Collections.Generic;
using Client.Data;

namespace UI
{
    /// <summary>
    /// The line-up of the hero training stages (GridType.HeroTrain).
    /// </summary>
    public class UiGridHeroTrain : UIGridBase
    {
        const PanelID id = PanelID.GridHeroTrain;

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
            isShowTuiJian = true;
            GameData.Ins.SetGridTuiJian(DataMgr.DataManager.getInstaceDescData().curretInstanceId);
            pListAllGodCards = new List<Card>(Singleton<CardList>.me.mGodCards.ToArray());
            pListAllCards = new List<Card>(Singleton<CardList>.me.cards.ToArray());
            pListAllCards.Sort(Utils.CompareByHeroCards);
            GameData.Ins.m_gridTempArr = Singleton<PlayerPrefabManager>.me.GetFromLocalIntArray(PlayerPreName.GridHeroTrainInstance, 21);
            GameData.Ins.mCurrentGridSelectGodId = Singleton<PlayerPrefabManager>.me.GetFromLocalInt(PlayerPreName.GridHeroTrainInstance1, 0);
        }
    }
}
