using System;
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using Common;

namespace UI
{
    /// <summary>
    /// The pop-up after an upgrade (a star, an advancement step, an enchant, a mastery rise, a god,
    /// artifact or gem upgrade): the card's head before and after, the title the caller gives,
    /// and for a mastery rise the old and new mastery level. HeadItem reads _uType to draw the
    /// heads for the kind of upgrade shown.
    /// </summary>
    public class UIUpSuccessPanel : PanelBase
    {
        public UpType _uType = UpType.None;
        private GameObject effectStar;
        private GameObject mHeadBefore;
        private GameObject mHeadAfter;
        private UILabel lblTitle;
        private UILabel lblLevelBefore;
        private UILabel lblLevelAfter;
        private Action closeDo;

        public override string GetResPath()
        {
            return "UiUpSuccess.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.UIUpSuccess;
        }

        /// <summary>
        /// prefabs as PanelInit lists them: the screen, the star effect, the head item.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            mIsCanEase = true;
            m_clostBtn = PanelTools.FindChild(Root, "ButtonBack");
            effectStar = PanelTools.AddChild(Root, prefabs[1]);
            mHeadBefore = PanelTools.AddChild(Root, prefabs[2]);
            mHeadAfter = PanelTools.AddChild(Root, prefabs[2]);
            mHeadBefore.transform.localPosition = new Vector3(-120, 60, 0);
            mHeadAfter.transform.localPosition = new Vector3(120, 60, 0);
            lblTitle = PanelTools.Find<UILabel>(Root, "Title");
            lblLevelBefore = PanelTools.Find<UILabel>(Root, "Master/Before");
            lblLevelAfter = PanelTools.Find<UILabel>(Root, "Master/After");
            SetVisible(false);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
            Action done = closeDo;
            closeDo = null;
            if (done != null)
            {
                done();
            }
        }

        /// <summary>
        /// Fills the pop-up. A mastery rise shows oldLevel and newLevel; callers that only know the
        /// old level pass 0, and the level shown is the next one. closeDo runs once when the
        /// pop-up is closed.
        /// </summary>
        public void SetShow(UpType type, Card card, string title, int oldLevel, MasterGrowthType growthType, int newLevel = 0, Action closeDo = null)
        {
            _uType = type;
            this.closeDo = closeDo;
            lblTitle.text = title ?? string.Empty;
            bool isMaster = type == UpType.Master;
            lblLevelBefore.gameObject.SetActive(isMaster);
            lblLevelAfter.gameObject.SetActive(isMaster);
            if (isMaster)
            {
                lblLevelBefore.text = "Lv." + oldLevel;
                lblLevelAfter.text = "Lv." + (newLevel > 0 ? newLevel : oldLevel + 1);
            }
            // The "before" head of an advancement shows the quality below; only a star-up lights
            // the new star with the effect.
            effectStar.SetActive(false);
            if (type == UpType.god)
            {
                // A divine beast's heads take HeadItem's short form, which draws a beast by its talent (as UiUpStarGodPanel).
                new HeadItem(mHeadBefore, card, null);
                new HeadItem(mHeadAfter, card, effectStar);
                return;
            }
            new HeadItem(mHeadBefore, card, 0, 0, null, 1f, true, type == UpType.JinJie);
            new HeadItem(mHeadAfter, card, 1, 0, type == UpType.UpStar ? effectStar : null, 1f, true);
            // a hero's star raised: the tutorial's word after its star-up (Talk4)
            if (type == UpType.UpStar)
            {
                Singleton<GuideManager>.me.StartGuide(GuideType.Talk4);
            }
        }
    }
}
