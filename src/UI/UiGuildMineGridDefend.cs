/*
 * Card selection grid on UIGridBase. It loads copies of the player's god cards and cards without
 * recommendations, resets the shared grid selection, and on each show runs at most one of two
 * aid-card guides.
 */
using System;
using System.Collections.Generic;
using Client.Data;
using Common;
using UnityEngine;

namespace UI
{
    public class UiGuildMineGridDefend : UIGridBase
    {
        private const PanelID id = PanelID.GuildMineGridDefend;

        public UiGuildMineGridDefend() { }

        public override PanelID GetPanelID()
        {
            return id;
        }

        public override String GetResPath()
        {
            return "UIGrid.prefab";
        }

        protected override void initCardList()
        {
            isShowTuiJian = false;
            // Both lists are built from arrays, so sorting pListAllCards leaves CardList's own
            // order untouched.
            pListAllGodCards = new List<Client.Data.Card>(Singleton<CardList>.me.mGodCards.ToArray());
            pListAllCards = new List<Client.Data.Card>(Singleton<CardList>.me.cards.ToArray());
            this.pListAllCards.Sort(Utils.CompareByHeroCards);
            // The shared grid state is reset to a fresh 21-slot array with no selected god card.
            GameData.Ins.m_gridTempArr = new int[21];
            GameData.Ins.mCurrentGridSelectGodId = 0;
        }

        protected override void onShow()
        {
            base.onShow();
            // Each guide is handed this grid before its condition is checked. The second guide is
            // tried only when the first does not fit.
            GuideAidCardOne mGuideAidOne = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.AidHeroOne) as GuideAidCardOne;
            mGuideAidOne.setGridBase(this);
            if (mGuideAidOne.IsFitCondition())
            {
                mGuideAidOne.ProcessGuide();
                return;
            }
            GuideAidCardTwo mGuideAidTwo = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.AidHeroTwo) as GuideAidCardTwo;
            mGuideAidTwo.setGridBase(this);
            if (mGuideAidTwo.IsFitCondition())
            {
                mGuideAidTwo.ProcessGuide();
            }
        }
    }
}
