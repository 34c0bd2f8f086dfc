using System.Collections.Generic;
using Client.Data;

namespace UI
{
    /// <summary>
    /// The line-up of the training stages (GridType.TrainGrid): each of the two trainings keeps its own last line-up, as the battle start stores it.
    /// </summary>
    public class UIGrid1Train : UIGridBase
    {
        const PanelID id = PanelID.GridTrainPanel;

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
            bool first = DataMgr.DataManager.getActivityData().mFirstIndex == 1;
            GameData.Ins.m_gridTempArr = Singleton<PlayerPrefabManager>.me.GetFromLocalIntArray(first ? PlayerPreName.GridTrainLast1 : PlayerPreName.GridTrainLast2, 21);
            GameData.Ins.mCurrentGridSelectGodId = Singleton<PlayerPrefabManager>.me.GetFromLocalInt(first ? PlayerPreName.GridTrainLast11 : PlayerPreName.GridTrainLast21, 0);
        }
    }
}
