/*
 * Star-up result screen that compares a card's stats before and after. Initimp finds the twelve
 * labels and instantiates two head-item copies and a star effect from the passed prefabs. UpdateUI
 * fills the left labels from the card it is given and from lastFightPower, and positions the head
 * items. UpdateNext fills the right labels from UiCardData.me.card and builds both head items on
 * the same two objects.
 */
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using Common;


namespace UI
{
    public class UiUpstarSuccess : PanelBase
    {
        public UILabel preHp;
        public UILabel nexHp;
        public UILabel preattack;
        public UILabel nexattack;
        public UILabel preDpp;
        public UILabel nexDpp;
        public UILabel preDmp;
        public UILabel nexDmp;
        public UILabel preSp;
        public UILabel nexSp;
        public UILabel preFp;
        public UILabel nexFp;
		public GameObject[] stars;
		public GameObject[] stars2;
		private GameObject mHeadItem1;
		private GameObject mHeadItem2;
		private GameObject effectStar;


        private const PanelID id = PanelID.StarSuccessPanel;

        public UiUpstarSuccess()
        {
        }

        public override string GetResPath()
        {
            return "UiUpStarSuccess.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.StarSuccessPanel;
        }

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
            // prefabs needs at least three entries. Index 1 is instantiated twice for the heads
            // and index 2 for the effect, and index 0 is not read here.
            mHeadItem1 = PanelTools.AddChild(Root, prefabs[1]);
            mHeadItem2 = PanelTools.AddChild(Root, prefabs[1]);
            effectStar = PanelTools.AddChild(Root, prefabs[2]);
            SetVisible(false);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            Singleton<GameUIManager>.me.SetUIPanelDepth(Root);

            // The star effect is hidden on every show; only the second HeadItem built in
            // UpdateNext receives it.
            effectStar.SetActive(false);

            // Each show asks GuideManager to start the Talk4 guide.
            if (!Singleton<GuideManager>.me.StartGuide(GuideType.Talk4, null, null))
            {
                
            }
        }


        public void UpdateUI(Card card)
        {
            // The old fight power comes from qualityArea.lastFightPower, not from the card passed
            // in. The other old stats come from card.data.
            preFp.text = Singleton<UiCardData>.me.qualityArea.lastFightPower.ToString();
            preHp.text = card.data.FinalHp.ToString();
            preattack.text = card.data.FinalAttack.ToString();
            preDpp.text = card.data.FinalPhysicalDefense.ToString();
            preDmp.text = card.data.FinalMagicDefense.ToString();
            preSp.text = card.data.FinalSpeed.ToString();
			// Fixed local positions put the first head at x -338 and the second at x -103, both at
			// y 100.
			mHeadItem1.transform.localPosition = new Vector3(-338,100,0);
			mHeadItem2.transform.localPosition = new Vector3(-103,100,0);
        }
        public void UpdateNext()
        {
            nexFp.text = Singleton<UiCardData>.me.card.card.Fp.ToString();
            nexHp.text = Singleton<UiCardData>.me.card.data.FinalHp.ToString();
            nexattack.text = Singleton<UiCardData>.me.card.data.FinalAttack.ToString();
            nexDpp.text = Singleton<UiCardData>.me.card.data.FinalPhysicalDefense.ToString();
            nexDmp.text = Singleton<UiCardData>.me.card.data.FinalMagicDefense.ToString();
            nexSp.text = Singleton<UiCardData>.me.card.data.FinalSpeed.ToString();

			// Both head items show the same current card; only the second is given effectStar.
			new HeadItem(mHeadItem1, Singleton<UiCardData>.me.card, 1,0, null, 1f, true);
			new HeadItem(mHeadItem2, Singleton<UiCardData>.me.card, 1,0, effectStar, 1f, true);
        }

		

        
    }
}
