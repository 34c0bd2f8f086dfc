/*
 * Shows the card at the head of the call-reward card list: portrait, name, descriptions, talent,
 * profession icon, star, property graph and model, and then removes that entry. When the card's
 * Changed count is above 1, the detail panels are hidden and a tip with the count is shown
 * instead; otherwise the panels are shown and their fill animations played. The back button goes
 * either through the friend activation panel or straight to DoAction. DoAction calls
 * m_actionBackFun or, when that is unset, returns to the call-reward panel. Initimp must run
 * before onShow, since it caches every node onShow writes to.
 */
using System;
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using Net;
using UnityEngine;

namespace UI
{
    public class UiAccquireTalk : PanelBase
    {
        #region public val

        public GameObject BackBtn;
        private UITexture mCardHeadTex;
        /// <summary>
        /// 卡名字
        /// </summary>
        private UILabel mCardName;
        /// <summary>
        /// 卡描述
        /// </summary>
        private UILabel mDesc;
        /// <summary>
        /// 转型描述
        /// </summary>
        private UILabel m_TransformTips;

        private CardTableData mCardData;

        private UiCardModel cardModel;

        private UISprite CardPro;
        private UILabel CardDesc;
        private UILabel HeroNameLable;

        private UILabel DingWeiDes;
        private Transform BaGuaTu;
		private bool m_isShowDialog = false;

        private GameObject SkillDesPanel;
        public System.Collections.Generic.List<UIAcquireSkillDesItem> _skillItem;
        private GameObject cardDexsPanel;
        private GameObject proPanel;
        public Action<ActionObject> m_actionBackFun;
        private Client.Data.Card card;

        private TweenAlpha Tealpha;
        private TweenPosition Teposition;
        private TweenScale Tescale;

        private UiCapacityModel m_CapacityGraphics;

        private const PanelID id = PanelID.AccquireTalkPanel;
        private CardTableData mcardTableData;
        private int current_cardid;

        #endregion

        #region override

        public override string GetResPath()
        {
            return "UiAcquireTalk.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        /// <summary>
        /// Nodes Star1 to Star4; SetStar leaves at most one of them active.
        /// </summary>
        private GameObject[] pStar = new GameObject[4];
        private UISprite[] talentSprites = new UISprite[2];
        private GameObject[] plus = new GameObject[2];
        /// <summary>
        /// Values handed to the two skill items in SetSkillDes: item 0 gets 2, item 1 gets 1.
        /// </summary>
        private int[] mSkillArray = new int[2] { 2,1 };
        private UITexture m_tex;
        /// <summary>
        /// Fill animations added to the skill, introduction and attribute panels, in that order.
        /// </summary>
        private TextureFilledAnima[] anima = new TextureFilledAnima[3];

        protected override void Initimp(List<GameObject> prefabs)
        {
			//------------加载贴图
			m_tex = PanelTools.Find<UITexture>(Root, "Bg/Bg");
			Singleton<ResourceManager>.me.SetTexture(m_tex, "UiTexUseCode/Card/Bg1", "Bg1");

            mCardHeadTex = PanelTools.Find<UITexture>(Root, "Texture");
            mCardName = PanelTools.Find<UILabel>(Root, "MingZi/Label");
            mDesc = PanelTools.Find<UILabel>(Root, "IntroduceLbl");
            m_TransformTips = PanelTools.Find<UILabel>(Root, "TipsLable");
            cardModel = PanelTools.FindChild<UiCardModel>(Root, "UiCardModel");
            CardPro = PanelTools.Find<UISprite>(Root, "MingZi/ZhiYe");
            CardDesc = PanelTools.Find<UILabel>(Root, "Introduction/WenZi/TweenObj/JieShao");
            DingWeiDes = PanelTools.Find<UILabel>(Root, "Introduction/WenZi/TweenObj/DingweiDes");
            BaGuaTu = PanelTools.Find<Transform>(Root, "Attributes/BaGuaTu");
            SkillDesPanel = PanelTools.Find(Root, "SKillDes");
            anima[0] = SkillDesPanel.AddComponent<TextureFilledAnima>();
            cardDexsPanel = PanelTools.Find(Root, "Introduction");
            anima[1] = cardDexsPanel.AddComponent<TextureFilledAnima>();
            proPanel = PanelTools.Find(Root, "Attributes");
            anima[2] = proPanel.AddComponent<TextureFilledAnima>();

            for (int i = 0; i < 3;i++ )
            {
                // Only the skill panel's animation gets false as the first argument, and each
                // animation is given UpdateCapacityGraphics as its callback.
                anima[i].Init(i == 0 ? false : true,UpdateCapacityGraphics, null);
            }

            Tealpha = PanelTools.FindChild<TweenAlpha>(Root, "Texture");
            m_CapacityGraphics = PanelTools.Find<UiCapacityModel>(Root, "Attributes/BaGuaTu/3DModel");
            // The position and scale tweens live on the same Texture node as the alpha tween.
            Teposition = Tealpha.GetComponent<TweenPosition>();
            Tescale = Tealpha.GetComponent<TweenScale>();
            _skillItem = new System.Collections.Generic.List<UIAcquireSkillDesItem>();
            for (int i = 0; i < 4; ++i)
            {
                pStar[i] = PanelTools.Find(Root, "Star/Star" + (i + 1));
            }
            for (int i = 0; i < talentSprites.Length; ++i)
            {
                talentSprites[i] = PanelTools.Find<UISprite>(Root, "ZiZhi/Num" + i);
                // Each talent sprite's Jia child is kept in plus at the same index.
                plus[i] = PanelTools.Find(talentSprites[i].gameObject, "Jia");
            }

            BackBtn = PanelTools.FindChild(Root, "Button");
            UIEventListener.Get(BackBtn).onClick = ButtonBackClick;
            // Starts hidden until the panel is shown.
            SetVisible(false);
        }
        public void SetSkillDes()
        {
            for (int i = 0; i < 2; i++)
            {
                GameObject skillItem = PanelTools.Find(Root, string.Format("SKillDes/SkillItem/TweenObj/UiCardSkillItem{0}", i));
                UIAcquireSkillDesItem skillItemInfo = Utils.getComponentSingleton<UIAcquireSkillDesItem>(skillItem);
                skillItemInfo.InitInfo(skillItem, mSkillArray[i]);
            }
        }
        protected override void onShow()
        {
            base.onShow();

            // Stored for ButtonBackClick, because the list entry is removed later in onShow.
            current_cardid = DataMgr.DataManager.getCallRewardData().mCardList[0].Card.Id;
			// Above 1, the tip is built from two strings around the count in a colour tag. At 0 or
			// 1 the tip is emptied, the panels shown and their fill animations played.
			if (DataMgr.DataManager.getCallRewardData().mCardList[0].Card.Changed > 1)
			{
				m_isShowDialog = false;
				IsShow(false);
                m_TransformTips.text = Singleton<StringManager>.me.GetById(StringIndex.Name275) + "[99ff00]" +
                    DataMgr.DataManager.getCallRewardData().mCardList[0].Card.Changed + "[-]" +
                    Singleton<StringManager>.me.GetById(StringIndex.Name276);
				
			}
			else
			{
				m_isShowDialog = true;
                m_TransformTips.text = string.Empty;
				IsShow(true);
                for (int i = 0; i < 3;i++)
                {
                    anima[i].Play();
                }
			}

            mCardData = Singleton<Table<CardTableData>>.me.GetById(DataMgr.DataManager.getCallRewardData().mCardList[0].Card.Id);
			mcardTableData = mCardData;
            card = Singleton<Client.Data.CardList>.me.GetSingleCard(DataMgr.DataManager.getCallRewardData().mCardList[0].Card.Id);
			// Card 1010 reports guide step V45.
			if (card.data.Id == 1010)
			{
				Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V45);
			}
			Debuger.Log("当前英雄的ID为：" + card.card.Id);
            mCardHeadTex.mainTexture = Singleton<ResourceManager>.me.Load<Texture2D>("Cards/" + Singleton<Client.Data.UiCardData>.me.GetCardIconName(mCardData.Id, mCardData.Card2DFigure));
            mCardName.text = mCardData.CardName;
            Utils.TalentShow(card, talentSprites[0]);
            mDesc.text = mCardData.Desc;
            // A Feature of "0" is shown as empty text.
            DingWeiDes.text = mCardData.Feature.Equals("0") ? string.Empty : mCardData.Feature;
            m_CapacityGraphics.Init(mCardData.PropertyGraph, false);
            // Skill items are refreshed only when Changed is below 1, so with Changed exactly 1
            // the panels show but the items are not reinitialised.
            if (DataMgr.DataManager.getCallRewardData().mCardList[0].Card.Changed < 1)
            {
                SetSkillDes();
            }
            CardPro.spriteName = CardUtils.GetProfIconName(mCardData.CardProf);
            // Star is 1-based in the table: Star 3 activates pStar[2].
            SetStar(mCardData.Star - 1);
            // setProIcon reads mCardList[0], so it must run before the RemoveAt below pops the
            // shown card.
            setProIcon();
            DataMgr.DataManager.getCallRewardData().mCardList.RemoveAt(0);
            CardDesc.text = mCardData.Desc;
            string cardModelName = Singleton<Client.Data.UiCardData>.me.GetCardModelName(mCardData.Id, mCardData.ModelName[0]);
            UpdateTheModel(cardModelName);

            // Rewinding before playing makes each show replay the entry animation from its start.
            Tealpha.ResetToBeginning();
            Teposition.ResetToBeginning();
            Tescale.ResetToBeginning();

            Tealpha.PlayForward();
            Teposition.PlayForward();
            Tescale.PlayForward();
        }
        private void UpdateCapacityGraphics()
        {
            // Reloads the row by the stored id and rebuilds the graph with true, where onShow uses
            // false.
            mCardData = Singleton<Table<CardTableData>>.me.GetById(mcardTableData.Id);
            m_CapacityGraphics.Init(mCardData.PropertyGraph, true);
        }

        /// <summary>
        /// isHide is passed straight to SetActive, so true shows the three detail panels.
        /// </summary>
        private void IsShow(bool isHide) {
            proPanel.SetActive(isHide);
            SkillDesPanel.SetActive(isHide);
            cardDexsPanel.SetActive(isHide);
        }
        /// <summary>
        /// 英雄试炼更新引导
        /// </summary>
        public void UpdateGuide(bool isFromGuide = false)
        {
            if (isFromGuide)
            {
            }
        }
        private void setProIcon()
        {
            // Maps quality 1 to -1, 2–3 to 0, 4–6 to 1, 7–10 to 2 and 11 or more to 11; quality
            // below 1 keeps 0.
            int type = 0;
            Net.Data.Card card = DataMgr.DataManager.getCallRewardData().mCardList[0].Card;
            int quality = card.Quality;
            if (quality >= 1 && quality < 2)
            {
                type = -1;
            }
            else if (quality >= 2 && quality < 4)
            {
                type = 0;
            }
            else if (quality >= 4 && quality < 7)
            {
                type = 1;
            }
            else if (quality >= 7 && quality < 11)
            {
                type = 2;
            }
            else if (quality >= 11)
            {
                type = 11;
            }
            
        }

        private void UpdateTheModel(string cardModelName)
        {
            cardModel.SwitchModel(cardModelName, 1f);
        }

        private void SetStar(int index)
        {
            for (int i = 0; i < 4; ++i)
            {
                // An index outside 0–3 leaves every star hidden.
                if (index == i)
                {
                    pStar[i].SetActive(true);
                }
                else
                {
                    pStar[i].SetActive(false);
                }
            }
        }

        public void ButtonBackClick(GameObject go)
        {
            SetVisible(false);
            // The friend activation panel is offered only when the detail panels were shown and
            // the friendship data reports an activity for this card; that panel later runs
            // DoAction through its ac field.
            if (m_isShowDialog && DataMgr.DataManager.getFriendShipData().CheckIsShowFriendActivity(current_cardid))
            {
                PanelManage.me.GetPanel<UIFriendActive>(PanelID.UiFriendActivationPanel).ac = DoAction;
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UiFriendActivationPanel, null,true);
            }
            else
            {
                DoAction();
            }
        }

        private void DoAction()
        {
            // Clears the callback so the friend panel cannot run DoAction again.
            PanelManage.me.GetPanel<UIFriendActive>(PanelID.UiFriendActivationPanel).ac=null;
            if (m_isShowDialog)
            {
                // Both branches act alike: m_actionBackFun when set, otherwise onFinishBack.
                if (this.m_actionBackFun == null)
                {
                    onFinishBack(null);
                }
                else
                {
                    this.m_actionBackFun(null);
                }
            }
            else
            {
                if (m_actionBackFun == null)
                {
                    onFinishBack(null);
                }
                else
                {
                    this.m_actionBackFun(null);
                }
            }
        }

        void onFinishBack(ActionObject actObj)
        {
            PanelManage.me.GetPanel<UiCallReward>(PanelID.CallRewardPanel).setState(true);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CallRewardPanel, null,true);
            
            // When isShowAgainBtn is set, it is consumed here by resetting it to false and
            // GuideBackExec runs; otherwise DelayExec runs.
            if (!DataMgr.DataManager.getCallRewardData().isShowAgainBtn)
            {
                PanelManage.me.GetPanel<UiCallReward>(PanelID.CallRewardPanel).DelayExec();
            }
            else
            {
                DataMgr.DataManager.getCallRewardData().isShowAgainBtn = false;
                PanelManage.me.GetPanel<UiCallReward>(PanelID.CallRewardPanel).GuideBackExec();
            }
        }

        public void ClosePanel()
        {
            SetVisible(false);
        }

        public override void SetVisible(bool value)
        {
            base.SetVisible(value);
        }

        #endregion
    }
}
