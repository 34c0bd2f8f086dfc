/*
 * Shows the result of a card quality upgrade as a before-and-after comparison. Initimp builds the
 * panel once, looking up labels and sprites by path under Root and placing two head items with a
 * center item, then hides the panel. On every show, onShow fills the left column from the copied
 * card held by the advanced-card data. It fills the right column from the card with the same id in
 * CardList, and the new quality decides which skill is featured. Closing the panel, from the back
 * button or from the guide, only hides it.
 */
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
using DataMgr;

namespace UI
{
    public class UiUpQualitySuccess : PanelBase
    {
        public UITexture skillIcon;
        public UILabel skillDesc;
        public GameObject skill;
        public UILabel skillname;

        public UILabel lbattack;
        public UILabel lbattack2;
        public UISprite ProIcon;//职业图片

        private UILabel pLastHp;          //生命
        private UILabel pNextHp;          //生命Next

        private UILabel pLastdpp;          //物防
        private UILabel pNextdpp;          //物防Next

        private UILabel pLastTpp;          //法防
        private UILabel pNextTpp;          //法防Next

        private UILabel pLastAtt;          //攻击
        private UILabel pNextAtt;          //攻击Next

        private UISprite pDi;              //背景框
        private UISprite pBgZu;            //背景组
        private UISprite mSkillIcon;       //技能icon
        private UISprite mZhiYeIcon;         //职业

        private GameObject mHeadItem1; //头像
        private GameObject mHeadItem2; //头像


        public GameObject guideCloseBtn;

        /// <summary>
        /// Returned by GetPanelID, so the panel manager knows this class as QualitySuccessPanel.
        /// </summary>
        private const PanelID id = PanelID.QualitySuccessPanel;
        protected override void onInitView()
        {
            base.onInitView();

          // Runs after the base initialisation and sets the shared isCanClick flag on UiCardData
          // back to true.
          Client.Data.UiCardData.me.isCanClick = true;
        }

        public override string GetResPath()
        {
            return @"UiUpQualitySuccess.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            mIsCanEase = true;
            // The prefabs list needs at least three entries: index 1 is the head item, which is
            // cloned twice, and index 2 is the center item.
            mHeadItem1 = PanelTools.AddChild(Root, prefabs[1]); //头像
            mHeadItem2 = PanelTools.AddChild(Root, prefabs[1]); //头像

            // The same back-button object is stored in both the base close-button field and the
            // public guideCloseBtn.
            guideCloseBtn = m_clostBtn = PanelTools.FindChild(Root, @"ButtonBack");

            skill = PanelTools.FindChild(Root, @"Skill");
            skillIcon = PanelTools.Find<UITexture>(Root, @"Skill/Texture");
            skillDesc = PanelTools.Find<UILabel>(Root, @"Skill/desLabel");
            skillname = PanelTools.Find<UILabel>(Root, @"Skill/nameLabel");
            lbattack = PanelTools.Find<UILabel>(Root, "attackLabel");
            lbattack2 = PanelTools.Find<UILabel>(Root, "attack2Label");
            mSkillIcon = PanelTools.Find<UISprite>(Root, @"Skill/Texture/skillIcon");
            mZhiYeIcon = PanelTools.Find<UISprite>(Root, @"ZhiYe/Texture/skillIcon");
            pLastHp = PanelTools.Find<UILabel>(Root, "Hp/Label");
            pNextHp = PanelTools.Find<UILabel>(Root, "Hp/nLabel");
            

            pLastdpp = PanelTools.Find<UILabel>(Root, "Dpp/Label");
            pNextdpp = PanelTools.Find<UILabel>(Root, "Dpp/nLabel");

            pLastTpp = PanelTools.Find<UILabel>(Root, "Tpp/Label");
            pNextTpp = PanelTools.Find<UILabel>(Root, "Tpp/nLabel");

            pLastAtt = PanelTools.Find<UILabel>(Root, "Attack/Label");
            pNextAtt = PanelTools.Find<UILabel>(Root, "Attack/nLabel");

            pDi = PanelTools.Find<UISprite>(Root, "Bg3/Di");
            pBgZu = PanelTools.Find<UISprite>(Root, "Bg3/BeiJingZu/BeiJingZu");

            // The center item is parented only to the second head at its origin, so it moves
            // whenever onShow repositions mHeadItem2.
            GameObject pCenterItem = PanelTools.AddChild(mHeadItem2, prefabs[2]);
            pCenterItem.transform.localPosition = Vector3.zero;
            // The panel stays hidden until it is shown.
            SetVisible(false);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        public void CloseViewByGuide()
        {
            // Passes null because OnCloseBtnClick does not use its argument, so the guide closes
            // the panel the same way the back button does.
            OnCloseBtnClick(null);
        }

        protected override void onShow()
        {
            base.onShow();
            Card pLast = null;
            // The before column reads the snapshot taken as the upgrade was sent, the after column
            // the card as the reply left it.
            pLast = DataMgr.DataManager.getUiCardAdvancedData().getCopyCard();

            // getCopyCard must return a card with data; it is read here without a null check.
            pLastHp.text = pLast.data.FinalHp.ToString();
            pLastAtt.text = pLast.data.FinalAttack.ToString();

            pLastdpp.text = pLast.data.FinalPhysicalDefense.ToString();
            pLastTpp.text = pLast.data.FinalMagicDefense.ToString();


            // The left power value comes from fp on the advanced data, and the right one
            // (lbattack2) from the upgraded card's Fp.
            lbattack.text = DataMgr.DataManager.getUiCardAdvancedData().fp.ToString();

            //////////////////下一级数据//////////
            Card pNext = Singleton<CardList>.me.GetSingleCard(pLast.data.Id);

            pNextHp.text = pNext.data.FinalHp.ToString(); ;
            pNextAtt.text = pNext.data.FinalAttack.ToString(); ;

            pNextdpp.text = pNext.data.FinalPhysicalDefense.ToString(); ;
            pNextTpp.text = pNext.data.FinalMagicDefense.ToString(); ;

            // Places the two heads at the same height, 235 units apart (-338 and -103), every time
            // the panel is shown.
            mHeadItem1.transform.localPosition = new Vector3(-338, 100, 0);
            mHeadItem2.transform.localPosition = new Vector3(-103, 100, 0);


            lbattack2.text = pNext.card.Fp.ToString();


            // The skill block and its background are switched on first, and the default branch
            // switches them off again, so each show starts from a known state.
            skill.SetActive(true);
            pDi.gameObject.SetActive(true);
            // Only qualities 2, 4 and 7 feature a skill. Each reads a fixed slot in pNext.skills,
            // so quality 7 needs at least five entries because it reads index 4.
            switch (pNext.card.Quality)
            {



                // Quality 2 reads the skill's data, while qualities 4 and 7 read passData from
                // slots 3 and 4.
                case 2:
                    skillDesc.text = pNext.skills[1].data.GetNewDesc();
                    skillname.text = pNext.skills[1].data.SkillName;
                    ParameterDef.SetSkillAtlasAndIcon(mSkillIcon, pNext.skills[1].data.Icon);
                    // The HeadItem objects are not stored; each one is built against an existing
                    // head object. In the skill branches the right head gets 1 as its last
                    // argument; in the default branch it gets 0.
                    new HeadItem(mHeadItem1, pNext,2,0);
                    new HeadItem(mHeadItem2, pNext, 0, 1);
                    break;
			    case 4:
                    skillDesc.text = pNext.skills[3].passData.GetNewDesc();
                    skillname.text = pNext.skills[3].passData.SkillName;
                    ParameterDef.SetSkillAtlasAndIcon(mSkillIcon, pNext.skills[3].passData.Icon);
				       new HeadItem(mHeadItem1, pNext,2,0);
					   new HeadItem(mHeadItem2, pNext, 0, 1);
				   break;
			    case 7:
                    skillDesc.text = pNext.skills[4].passData.GetNewDesc();
                    skillname.text = pNext.skills[4].passData.SkillName;
                    ParameterDef.SetSkillAtlasAndIcon(mSkillIcon, pNext.skills[4].passData.Icon);
				       new HeadItem(mHeadItem1, pNext,2,0);
					   new HeadItem(mHeadItem2, pNext, 0, 1);
				   break;

                default:
                    // Any other quality hides the skill block and its background.
                    skill.SetActive(false);
                    pDi.gameObject.SetActive(false);
                    new HeadItem(mHeadItem1, pNext,2,0);
                    new HeadItem(mHeadItem2, pNext, 0, 0);
                    break;
            }
        }
    }
}
