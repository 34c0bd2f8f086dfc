/*
 * Builds the card lists for a trial card-selection grid panel and restores the player's last saved
 * grid for the current activity index. initCardList copies the god cards, filters and sorts the
 * hero cards, then loads a saved int array and selected god id chosen by mFirstIndex. onShow runs
 * the base show and then starts at most one of two non-forced guides.
 */
using System.Collections.Generic;
using Client;
using UnityEngine;
using Client.Data;

namespace UI
{
    /// <summary>
    /// 选择天命卡试范
    /// </summary>
    public class UIGrid1Trial : UIGridBase
    {
        const PanelID id = PanelID.GridTrialPanel;

        public UIGrid1Trial() { }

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
            // Building a new list from ToArray means later changes to pListAllGodCards do not
            // alter mGodCards itself.
            this.pListAllGodCards = new List<Card>(Singleton<Client.Data.CardList>.me.mGodCards.ToArray());

            pListAllCards.Clear();
            for (int i = 0; i < Singleton<Client.Data.CardList>.me.cards.Count; i++)
            {
                Card _currentCard = Singleton<Client.Data.CardList>.me.cards[i];
                // When mFirstIndex is 3, only cards with CardSex 1 are kept; any other index keeps
                // every card.
                if ((DataMgr.DataManager.getActivityData().mFirstIndex == 3 && Singleton<Client.Data.CardList>.me.cards[i].data.CardSex == 1) || DataMgr.DataManager.getActivityData().mFirstIndex != 3)
                { pListAllCards.Add(Singleton<Client.Data.CardList>.me.cards[i]); }
            }
            pListAllCards.Sort(Utils.CompareByHeroCards);

            // Indices 1 to 3 each read their own pair of saved keys. Any other value leaves
            // m_gridTempArr and mCurrentGridSelectGodId unchanged.
            switch (DataMgr.DataManager.getActivityData().mFirstIndex)
            {
                case 1:
                    GameData.Ins.m_gridTempArr = Singleton<PlayerPrefabManager>.me.GetFromLocalIntArray(PlayerPreName.GridTrailLast1, 21);

                    GameData.Ins.mCurrentGridSelectGodId = Singleton<PlayerPrefabManager>.me.GetFromLocalInt(PlayerPreName.GridTrailLast11, 0);
                    break;
                case 2:
                    GameData.Ins.m_gridTempArr = Singleton<PlayerPrefabManager>.me.GetFromLocalIntArray(PlayerPreName.GridTrailLast2, 21);
                    GameData.Ins.mCurrentGridSelectGodId = Singleton<PlayerPrefabManager>.me.GetFromLocalInt(PlayerPreName.GridTrailLast21, 0);
                    break;
                case 3:
                    GameData.Ins.m_gridTempArr = Singleton<PlayerPrefabManager>.me.GetFromLocalIntArray(PlayerPreName.GridTrailLast3, 21);
                    GameData.Ins.mCurrentGridSelectGodId = Singleton<PlayerPrefabManager>.me.GetFromLocalInt(PlayerPreName.GridTrailLast31, 0);
                    break;
                default:
                    break;
            }
        }

        static System.Comparison<Card> amc;
        protected override void onShow()
        {
            base.onShow();
            // The panel is handed to the guide before IsFitCondition is checked.
            var guid = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.AidHeroOne) as GuideAidCardOne;
            guid.setGridBase(this);
            if (guid.IsFitCondition())
            {
                guid.ProcessGuide();
                // Returning here keeps the second guide from starting in the same show.
                return;
            }

            var guidAidCardTwo = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.AidHeroTwo) as GuideAidCardTwo;
            guidAidCardTwo.setGridBase(this);
            if (guidAidCardTwo.IsFitCondition())
            {
                guidAidCardTwo.ProcessGuide();
                return;
            }
        }
    }
}
