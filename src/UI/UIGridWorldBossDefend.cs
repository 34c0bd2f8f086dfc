/*
 * Sets up the world boss defense lineup screen on top of UIGridBase. initCardList sorts copies of
 * the player's card lists and loads the lineup and selected god id saved for defense, keyed by the
 * current boss id. onShow then runs the base display and at most one of two optional hints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Client.Data;
using Common;
using DataMgr;
using SLG;
using UnityEngine;
using UI;

namespace UI
{
    public class UIGridWorldBossDefend : UIGridBase
    {
        private const PanelID id = PanelID.GridWorldBossDefend;

        public override PanelID GetPanelID()
        {
            return PanelID.GridWorldBossDefend;
        }

        public override string GetResPath()
        {
            return "UIGrid.prefab";
        }

        protected override void initCardList()
        {
            //列出自己将领 

            isShowTuiJian = false;

            // Copying the lists lets the sort below leave CardList.me.cards in its own order.
            pListAllGodCards = new List<Card>(CardList.me.mGodCards.ToArray());
            pListAllCards = new List<Card>(CardList.me.cards.ToArray());
            pListAllCards.Sort(Utils.CompareByHeroCards);

            //初始化阵容
            GameData.Ins.m_gridTempArr = Singleton<PlayerPrefabManager>.me.GetFromLocalIntArray(PlayerPreName.GridWorldBossDefend, DataManager.getWordBossData().m_WorldBossInfo.WorldBoss.BossID.ToString(), 21);
          
            //名将
            GameData.Ins.mCurrentGridSelectGodId = Singleton<PlayerPrefabManager>.me.GetFromLocalInt(PlayerPreName.GridWorldBossDefend1, 0);
        }

        protected override void onShow()
        {
            base.onShow();
            // Same hint order as the attack screen: the second hint is tried only if the first
            // does not apply.
            GuideAidCardOne guideAidCardOne = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.AidHeroOne) as GuideAidCardOne;
            // The hint is given this screen before its condition is checked, so the check can look
            // at the grid just shown.
            guideAidCardOne.setGridBase(this);
            if (guideAidCardOne.IsFitCondition())
            {
                guideAidCardOne.ProcessGuide();
            }
            else
            {
                // This hint is looked up and tried only when the first one's condition fails.
                GuideAidCardTwo guideAidCardTwo = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.AidHeroTwo) as GuideAidCardTwo;
                guideAidCardTwo.setGridBase(this);
                if (guideAidCardTwo.IsFitCondition())
                {
                    guideAidCardTwo.ProcessGuide();
                }
            }
        }
    }
}
