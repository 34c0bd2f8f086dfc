/*
 * Two grid panels share the prefab "UIGrid.prefab" and differ mainly in where their starting
 * layout comes from. The attack panel reads the last layout and god id from local storage. The
 * defend panel takes both from the player's arena defense embattle. Both copy the god cards and
 * the hero cards and sort the hero copy. When shown, both try the first aid-hero guide and fall
 * back to the second.
 */
using Client.Data;
using DataMgr;
using UnityEngine;
using System.Linq;

namespace UI
{
    public class UIGrid1ArenaAttack : UIGridBase
    {
        private const PanelID id = PanelID.GridArenaAttackPanel;

        public override PanelID GetPanelID()
        { return id; }

        public override string GetResPath()
        {
            return "UIGrid.prefab";
        }

        protected override void initCardList()
        {
            // Building a new List leaves CardList's own collections unsorted when pListAllCards is
            // sorted.
            isShowTuiJian = false;
            pListAllGodCards = new System.Collections.Generic.List<Client.Data.Card>(Singleton<Client.Data.CardList>.me.mGodCards.ToArray());

            pListAllCards = new System.Collections.Generic.List<Client.Data.Card>(Singleton<Client.Data.CardList>.me.cards.ToArray());
            pListAllCards.Sort(Utils.CompareByHeroCards);

            // The stored layout under GridArenaLast is read with length 21; the god id under
            // GridArenaLast1 falls back to 0 when nothing is stored.
            GameData.Ins.m_gridTempArr = Singleton<PlayerPrefabManager>.me.GetFromLocalIntArray(PlayerPreName.GridArenaLast, 21);
            GameData.Ins.mCurrentGridSelectGodId = Singleton<PlayerPrefabManager>.me.GetFromLocalInt(PlayerPreName.GridArenaLast1, 0);
        }


        protected override void onShow()
        {
            base.onShow();

            // The guide receives this panel before its condition is checked. Guide two is only
            // considered when guide one's condition fails, so at most one guide runs per show.
            GuideAidCardOne guideAidCardOne = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.AidHeroOne) as GuideAidCardOne;
            guideAidCardOne.setGridBase(this);
            if (guideAidCardOne.IsFitCondition())
            {
                guideAidCardOne.ProcessGuide();
            }
            else
            {
                GuideAidCardTwo guideAidCardTwo = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.AidHeroTwo) as GuideAidCardTwo;
                guideAidCardTwo.setGridBase(this);
                if (guideAidCardTwo.IsFitCondition())
                {
                    guideAidCardTwo.ProcessGuide();
                }
            }
        }
    }

    public class UIGrid1ArenaDefend : UIGridBase
    {
        private const PanelID id = PanelID.GridArenaDefendPanel;

        public override PanelID GetPanelID()
        { return id; }

        public override string GetResPath()
        {
            return "UIGrid.prefab";
        }

        protected override void initCardList()
        {
            isShowTuiJian = false;
            pListAllGodCards = new System.Collections.Generic.List<Client.Data.Card>(Singleton<Client.Data.CardList>.me.mGodCards.ToArray());

            pListAllCards = new System.Collections.Generic.List<Client.Data.Card>(Singleton<Client.Data.CardList>.me.cards.ToArray());
            pListAllCards.Sort(Utils.CompareByHeroCards);

            // The defend layout is converted from the server's player arena data rather than local
            // storage, so it reflects the saved defense.
            GameData.Ins.m_gridTempArr = UtilsGrid.GetBattleGrids(Singleton<Client.Data.UserData>.me.player.Arena.DefenseEmbattle);
            GameData.Ins.mCurrentGridSelectGodId = Singleton<Client.Data.UserData>.me.player.Arena.DefenseEmbattle.BattleAnimal;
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
                GuideAidCardTwo guideAidCardTwo = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.AidHeroTwo) as GuideAidCardTwo;
                guideAidCardTwo.setGridBase(this);
                if (guideAidCardTwo.IsFitCondition())
                {
                    guideAidCardTwo.ProcessGuide();
                }
            }

            // Only the defend panel relabels the button, and it does so after the base show logic
            // has run.
            btnLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name1020);
        }
    }
}
