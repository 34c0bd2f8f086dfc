/*
 * Sets up the shared grid panel for world-boss battles. initCardList copies and sorts the player's
 * cards, then loads from local prefs the saved 21-entry lineup for the current boss and the saved
 * god id. onShow runs the base setup, then starts the first non-forced aid-hero guide whose
 * condition fits.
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
    /// <summary>
    /// 世界boss 进阶 玩法
    /// </summary>
    public class UIGridWorldBoss : UIGridBase
    {
        private const PanelID id = PanelID.GridWorldBoss;

        public override string GetResPath()
        {
            return "UIGrid.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.GridWorldBoss;
        }

        protected override void initCardList()
        {
            //列出自己将领 

            isShowTuiJian = false;

            // New lists built from ToArray are copies, so sorting them leaves CardList's own order
            // unchanged.
            pListAllGodCards = new List<Card>(CardList.me.mGodCards.ToArray());
            pListAllCards = new List<Card>(CardList.me.cards.ToArray());
            pListAllCards.Sort(Utils.CompareByHeroCards);

            //初始化阵容
            GameData.Ins.m_gridTempArr = Singleton<PlayerPrefabManager>.me.GetFromLocalIntArray(PlayerPreName.GridWorldBossAttack, DataManager.getWordBossData().m_WorldBossInfo.WorldBoss.BossID.ToString(), 21);

            // The god id defaults to 0 when none was saved.
            GameData.Ins.mCurrentGridSelectGodId = Singleton<PlayerPrefabManager>.me.GetFromLocalInt(PlayerPreName.GridWorldBossAttack1, 0);
        }

        protected override void InitAttackUpShow()
        {
            // Hides objAttackUp and shows its button instead.
            objAttackUp.SetActive(false);
            this.objAttackUpButton.SetActive(true);
        }

        protected override void onShow()
        {
            base.onShow();

            GuideAidCardOne guideAidCardOne = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.AidHeroOne) as GuideAidCardOne;
            guideAidCardOne.setGridBase(this);
            if (guideAidCardOne.IsFitCondition())
            {
                guideAidCardOne.ProcessGuide();
            }
            else
            {
                // The second guide is only tried when the first guide's condition does not fit.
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
