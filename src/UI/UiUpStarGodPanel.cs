/*
 * Fills the star-up result popup. The left column shows the selected god's Hp, attack, physical
 * and magic defense, speed and power, and the right column shows the same figures again.
 * updateGodProperty computes the left values from DataManager's selected card, re-selects that
 * card id through SetMCardData, and then calls UpdateNext, which repeats the calculation with the
 * star taken from CardList. Both paths add up the base stat, level growth, the star-table bonus
 * and the bonuses of talents whose Target is 0.
 */
using Client;
using Client.Data;
using Common;
using DataMgr;
using System.Collections.Generic;
using UI;
using UnityEngine;

namespace UI
{
    public class UiUpStarGodPanel : PanelBase
    {

        public UILabel preHp, nexHp, preattack, nexattack, preDpp, nexDpp, preDmp, nexDmp, preSp, nexSp, preFp, nexFp;
        public GameObject[] stars;
        public GameObject[] stars2;

        /// <summary>
        /// Two head icons, both cloned from prefabs[1]; only the second one is given the star
        /// effect.
        /// </summary>
        GameObject mHeadItem1, mHeadItem2;
        GameObject effectStar;
        private const PanelID id = PanelID.GodUpStarPanel;

        public override string GetResPath()
        {
            return "UiUpStarSuccess.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.GodUpStarPanel;
        }

        /// <summary>
        /// Finds the value labels and the close button, clones two head icons from prefabs[1] and
        /// the star effect from prefabs[2], and then hides the panel until it is shown.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            mIsCanEase = true;
            m_clostBtn = PanelTools.FindChild(Root, "ButtonBack");

            preHp = PanelTools.Find<UILabel>(Root, "Hp/Label");
            nexHp = PanelTools.Find<UILabel>(Root, "Hp/nLabel");

            preattack = PanelTools.Find<UILabel>(Root, "Attack/Label");
            nexattack = PanelTools.Find<UILabel>(Root, "Attack/nLabel");

            preDpp = PanelTools.Find<UILabel>(Root, "Dpp/Label");
            nexDpp = PanelTools.Find<UILabel>(Root, "Dpp/nLabel");

            preDmp = PanelTools.Find<UILabel>(Root, "Dmp/Label");
            nexDmp = PanelTools.Find<UILabel>(Root, "Dmp/nLabel");

            preSp = PanelTools.Find<UILabel>(Root, "Sp/Label");
            nexSp = PanelTools.Find<UILabel>(Root, "Sp/nLabel");

            preFp = PanelTools.Find<UILabel>(Root, "ZhanLi/ZhanLi1");
            nexFp = PanelTools.Find<UILabel>(Root, "ZhanLi/ZhanLi2");

            mHeadItem1 = PanelTools.AddChild(Root, prefabs[1]);
            mHeadItem2 = PanelTools.AddChild(Root, prefabs[1]);

            effectStar = PanelTools.AddChild(Root, prefabs[2]);

            SetVisible(false);
        }

        /// <summary>
        /// Closing only hides the panel, so its cloned children are reused on the next show.
        /// </summary>
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            // The head icons are repositioned on each show, 235 units apart at the same height.
            mHeadItem1.transform.localPosition = new Vector3(-338, 100, 0);
            mHeadItem2.transform.localPosition = new Vector3(-103, 100, 0);
            Singleton<GameUIManager>.me.SetTopPanelDepth(Root, 0);
            updateGodProperty();
        }

        /// <summary>
        /// Computes each displayed stat as base + (int)(growth * (level - 1) + star bonus); the
        /// cast truncates after the star bonus has been added. For base Hp 1000, growth 12.5, level
        /// 5 and star Hp 40: 12.5 * 4 + 40 = 90, shown as 1090. Speed is the base value with no
        /// growth.
        /// </summary>
        public void updateGodProperty()
        {
            CardTableData godData = DataManager.getGodData().mCardData.data;
            if (godData == null)
                return;
            Card replyData = DataManager.getGodData().mCardData;
            // The star bonus row key is the card id * 100 + the current star.
            var starProData = Singleton<Table<AnimationUpStarData>>.me.GetById(godData.Id * 100 + replyData.card.Star);
            var preHp = godData.CardHp + (int)(godData.HealthGrowth * (DataManager.getGodData().mCardData.card.Level - 1) + starProData.Hp);
            var preattack = godData.Ap + (int)(godData.ApGrowth * (DataManager.getGodData().mCardData.card.Level - 1) + starProData.Ap);
            var preDpp = godData.Dpp + (int)(godData.DppGrowth * (DataManager.getGodData().mCardData.card.Level - 1) + starProData.Dpp);
            var preDmp = godData.Dmp + (int)(godData.DmpGrowth * (DataManager.getGodData().mCardData.card.Level - 1) + starProData.Dmp);
            var preSp = godData.Sp;
            var preCp = godData.Cp;
            var preDcp = godData.Dcp;
            var preTp = godData.Tp + (int)(godData.TpGrowth * (DataManager.getGodData().mCardData.card.Level - 1) + starProData.Tp);
            var preDtp = godData.Dtp + (int)(godData.DtpGrowth * (DataManager.getGodData().mCardData.card.Level - 1) + starProData.Dtp);

            // Talent ids of 0 are skipped, and only talents with Target 0 add to these stats. The
            // second argument of GetTanlentValue picks the stat: here 4, 1, 2, 3, 8 and 9 are
            // added to Hp, attack, physical defense, magic defense, Tp and Dtp.
            if (replyData != null)
            {
                for (int i = 0; i < replyData.card.Talent.Length; i++)
                {
                    if (replyData.card.Talent[i] != 0)
                    {
                        TalentUpData talentUpDataData = DataManager.getGodData().getGodTalentData(replyData.card.Talent[i]);
                        if (talentUpDataData.Target == 0)
                        {
                            preHp += DataManager.getGodData().GetTanlentValue(talentUpDataData, 4);
                            preattack += DataManager.getGodData().GetTanlentValue(talentUpDataData, 1);
                            preDpp += DataManager.getGodData().GetTanlentValue(talentUpDataData, 2);
                            preDmp += DataManager.getGodData().GetTanlentValue(talentUpDataData, 3);
                            preTp += DataManager.getGodData().GetTanlentValue(talentUpDataData, 8);
                            preDtp += DataManager.getGodData().GetTanlentValue(talentUpDataData, 9);
                        }
                    }
                }
            }

            // The this. prefix picks the label fields that the local sums above shadow.
            this.preHp.text = preHp.ToString();
            this.preattack.text = preattack.ToString();
            this.preDpp.text = preDpp.ToString();
            this.preDmp.text = preDmp.ToString();
            this.preSp.text = preSp.ToString();
            // Power is read straight from the card rather than computed here.
            this.preFp.text = DataManager.getGodData().mCardData.card.Fp.ToString();

            // Re-selecting the same card id comes after the left labels are written and before
            // UpdateNext, so the two columns are read from either side of this call.
            DataManager.getGodData().SetMCardData(DataManager.getGodData().mCardData.card.Id);
            UpdateNext();
        }

        /// <summary>
        /// Repeats the stat formula for the right column. Here the star is read from the card that
        /// CardList returns for the god id, while the level still comes from mCardData.
        /// </summary>
        public void UpdateNext()
        {
            CardTableData godData = DataManager.getGodData().mCardData.data;
            if (godData == null)
                return;
            //计算当前属性

            Card card = Singleton<CardList>.me.GetSingleGodCard(godData.Id);
            var starProData = Singleton<Table<AnimationUpStarData>>.me.GetById(godData.Id * 100 + card.card.Star);

            var preHp = godData.CardHp + (int)(godData.HealthGrowth * (DataManager.getGodData().mCardData.card.Level - 1) + starProData.Hp);
            var preattack = godData.Ap + (int)(godData.ApGrowth * (DataManager.getGodData().mCardData.card.Level - 1) + starProData.Ap);
            var preDpp = godData.Dpp + (int)(godData.DppGrowth * (DataManager.getGodData().mCardData.card.Level - 1) + starProData.Dpp);
            var preDmp = godData.Dmp + (int)(godData.DmpGrowth * (DataManager.getGodData().mCardData.card.Level - 1) + starProData.Dmp);
            var preSp = godData.Sp;
            var preCp = godData.Cp;
            var preDcp = godData.Dcp;
            var preTp = godData.Tp + (int)(godData.TpGrowth * (DataManager.getGodData().mCardData.card.Level - 1) + starProData.Tp);
            var preDtp = godData.Dtp + (int)(godData.DtpGrowth * (DataManager.getGodData().mCardData.card.Level - 1) + starProData.Dtp);

            if (card != null)
            {
                for (int i = 0; i < card.card.Talent.Length; i++)
                {
                    if (card.card.Talent[i] != 0)
                    {
                        TalentUpData talentUpDataData = DataManager.getGodData().getGodTalentData(card.card.Talent[i]);
                        if (talentUpDataData.Target == 0)
                        {
                            preHp += DataManager.getGodData().GetTanlentValue(talentUpDataData, 4);
                            preattack += DataManager.getGodData().GetTanlentValue(talentUpDataData, 1);
                            preDpp += DataManager.getGodData().GetTanlentValue(talentUpDataData, 2);
                            preDmp += DataManager.getGodData().GetTanlentValue(talentUpDataData, 3);
                            preTp += DataManager.getGodData().GetTanlentValue(talentUpDataData, 8);
                            preDtp += DataManager.getGodData().GetTanlentValue(talentUpDataData, 9);
                        }
                    }
                }
            }
            // Power for the right column is read from mCardData after the re-selection.
            nexFp.text = DataManager.getGodData().mCardData.card.Fp.ToString();
            nexHp.text = preHp.ToString();
            nexattack.text = preattack.ToString();
            nexDpp.text = preDpp.ToString();
            nexDmp.text = preDmp.ToString();
            nexSp.text = preSp.ToString();

            // Both head icons show the same card; the second one also receives the star effect
            // object.
            HeadItem item = new HeadItem(mHeadItem1, DataManager.getGodData().mCardData, null);
            HeadItem item1 = new HeadItem(mHeadItem2, DataManager.getGodData().mCardData, effectStar);
        }

    }
}
