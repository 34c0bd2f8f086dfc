/*
 * Sets up the god-animal formation panel on UIGridBase, restoring the last layout from local
 * player preferences instead of player embattle data, and showing recommendation markers for the
 * current instance. On show it starts at most one of the two aid-hero guides, in the same order as
 * the crusade panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Client.Data;

namespace UI
{
    /// <summary>
    /// 神兽格子
    /// </summary>
    public class UIGrid1GodAimal : UIGridBase
    {
        const PanelID id = PanelID.GridGodAnimalPanel;

        public UIGrid1GodAimal()
        {
        }

        //====================================================================
        // 得到面板的id
        public override PanelID GetPanelID()
        {
            return PanelID.GridGodAnimalPanel;
        }

        //====================================================================
        // 得到资源路径
        public override string GetResPath()
        {
            return "UIGrid.prefab";
        }

        //====================================================================
        // 初始化卡片列表
        protected override void initCardList()
        {
            // Recommendations are enabled and computed from the current instance id before the
            // card lists are built.
            isShowTuiJian = true;
            GameData.Ins.SetGridTuiJian(DataMgr.DataManager.getInstaceDescData().curretInstanceId);
            pListAllGodCards = new List<Card>(Singleton<CardList>.me.mGodCards.ToArray());
            pListAllCards = new List<Card>(Singleton<CardList>.me.cards.ToArray());
            pListAllCards.Sort(Utils.CompareByHeroCards);

            // Restores a 21-entry grid array and the last selected god id, which defaults to 0,
            // from local storage.
            GameData.Ins.m_gridTempArr = Singleton<PlayerPrefabManager>.me.GetFromLocalIntArray(PlayerPreName.GridGodAnimalLast, 21);
            GameData.Ins.mCurrentGridSelectGodId = Singleton<PlayerPrefabManager>.me.GetFromLocalInt(PlayerPreName.GridGodAnimalLast1, 0);
        }

        //====================================================================
        // 布阵新手引导
        protected override void onShow()
        {
            base.onShow();
            GuideAidCardOne guidBase = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.AidHeroOne) as GuideAidCardOne;
            guidBase.setGridBase(this);
            // The second guide is tried only if the first does not fit its conditions.
            if (guidBase.IsFitCondition())
                guidBase.ProcessGuide();
            else
            {
                GuideAidCardTwo guidTwo = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.AidHeroTwo) as GuideAidCardTwo;
                guidTwo.setGridBase(this);
                if (guidTwo.IsFitCondition())
                    guidTwo.ProcessGuide();
            }
        }
    }
}
