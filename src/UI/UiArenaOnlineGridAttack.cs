using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Client.Data;
using System.Linq;

namespace UI
{
    /// <summary>
    /// Grid panel for the arena online attack, which supplies its own card lists and restores the
    /// last saved grid selection from local storage.
    /// </summary>
    public class UiArenaOnlineGridAttack : UIGridBase
    {
        private const PanelID id = PanelID.ArenaOnlineGridAttack;

        public override PanelID GetPanelID()
        {
            return PanelID.ArenaOnlineGridAttack;
        }

        public override string GetResPath()
        {
            return "UIGrid.prefab";
        }


        /// <summary>
        /// Copies the god cards and the regular cards into new lists, so the sort and any later
        /// edits leave the CardList collections untouched.
        /// </summary>
        protected override void initCardList()
        {
            isShowTuiJian = false;
            pListAllGodCards = new List<Card>(Singleton<CardList>.me.mGodCards.ToArray());
            pListAllCards = new List<Card>(Singleton<CardList>.me.cards.ToArray());
            pListAllCards.Sort(Utils.CompareByHeroCards);

            // Restores the last saved arena online grid into shared GameData as a 21-entry int
            // array, plus the selected god id, which defaults to 0.
            GameData.Ins.m_gridTempArr = Singleton<PlayerPrefabManager>.me.GetFromLocalIntArray(PlayerPreName.GridArenaOnlineLast, 21);
            GameData.Ins.mCurrentGridSelectGodId = Singleton<PlayerPrefabManager>.me.GetFromLocalInt(PlayerPreName.GridArenaOnlineGridLast1, 0);
        }

        protected override void onShow()
        {
            base.onShow();
            GuideAidCardOne guideCardOne = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.AidHeroOne) as GuideAidCardOne;
            // The grid is handed to the guide before its condition is checked.
            guideCardOne.setGridBase(this);
            if (guideCardOne.IsFitCondition())
            {
                guideCardOne.ProcessGuide();

            }
            else
            {
                // The second aid-hero guide is tried only when the first one's condition fails, so
                // at most one of them runs per show.
                GuideAidCardTwo guideCardTwo = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.AidHeroTwo) as GuideAidCardTwo;
                guideCardTwo.setGridBase(this);
                if (guideCardTwo.IsFitCondition())
                {
                    guideCardTwo.ProcessGuide();
                }
            }
        }
    }
}
