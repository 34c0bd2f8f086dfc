/*
 * Introduces a card during battle. onShow reads the card id and a screen position from the battle
 * hero show data and fills the name, description, profession sprite, talent, capacity graph and
 * two skill items. It shows only the suoDing object at first. After three seconds ShowPanel swaps
 * suoDing for the tweened content. When that tween ends, PlayAnimation starts a chain of four
 * reveal steps, each linked to the next. The close button stays inert until the
 * UpdateCapacityGraphics callback reattaches it. Closing hides the panel and then runs the data's
 * stored action.
 */
using UnityEngine;
using System.Collections.Generic;

using Client.Data;
using DataMgr;
using Common;
namespace UI
{
    public class UiBattleHeroShowPanel : PanelBase
    {

        private const PanelID id = PanelID.BattleHeroShow;
        private GameObject mainTexture;
        private UISprite CardPro;
        private UILabel mCardName;
        private UILabel DingWeiDes;
        private UILabel CardDesc;
        private UiCapacityModel m_CapacityGraphics;
        private GameObject suoDing;
        private GameObject tweenParent;
        private UITweener uiTweener;
        /// <summary>
        /// Four reveal steps on the Introduction, Name, Attributes and SKillDes objects. Initimp
        /// links each step to the next.
        /// </summary>
        private TextureFilledAnima[] anima = new TextureFilledAnima[4];
        /// <summary>
        /// Values passed to the two skill items in SetSkillDes, one per item, in this order.
        /// </summary>
        private int[] mSkillArray = new int[] { 2, 1 };
        UISprite[] talentSprites = new UISprite[2];
        GameObject[] plus = new GameObject[2];

        public override PanelID GetPanelID()
        {
            return PanelID.BattleHeroShow;
        }

        public override string GetResPath()
        {
            return string.Empty;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.FindChild(Root, "Button");
            mainTexture = PanelTools.Find(Root, "TweenParent/BanShenXiang");
            anima[0] = PanelTools.Find(Root, "TweenParent/Introduction").AddComponent<TextureFilledAnima>();
            anima[1] = PanelTools.Find(Root, "TweenParent/Name").AddComponent<TextureFilledAnima>();
            anima[2] = PanelTools.Find(Root, "TweenParent/Attributes").AddComponent<TextureFilledAnima>();
            anima[3] = PanelTools.Find(Root, "TweenParent/SKillDes").AddComponent<TextureFilledAnima>();
            for (int i = 0; i < 4; i++)
            {
                // Each step is linked to the one after it, and the last step to none. The first
                // argument is true for steps 0 and 2. UpdateCapacityGraphics is given to all four
                // steps.
                anima[i].Init(i % 2 == 0, UpdateCapacityGraphics, i != 3 ? anima[i + 1] : null);
            }

            for (int i = 0; i < talentSprites.Length; i++)
            {
                talentSprites[i] = PanelTools.Find<UISprite>(Root, "TweenParent/Name/ZiZhi/TweenObj/Num" + i);
                plus[i] = PanelTools.Find(talentSprites[i].gameObject, "Jia");
            }

            CardPro = PanelTools.Find<UISprite>(Root, "TweenParent/MingZi/ZhiYe");
            mCardName = PanelTools.Find<UILabel>(Root, "TweenParent/MingZi/Label");
            DingWeiDes = PanelTools.Find<UILabel>(Root, "TweenParent/Introduction/WenZi/TweenObj/DingweiDes");
            CardDesc = PanelTools.Find<UILabel>(Root, "TweenParent/Introduction/WenZi/TweenObj/JieShao");
            m_CapacityGraphics = PanelTools.Find<UiCapacityModel>(Root, "TweenParent/Attributes/BaGuaTu/3DModel");
            suoDing = PanelTools.FindChild(Root, "SuoDing");
            tweenParent = PanelTools.FindChild(Root, "TweenParent");
            uiTweener = tweenParent.GetComponent<UITweener>();
            // When the slide-in tween finishes, PlayAnimation starts the first reveal step.
            uiTweener.onFinished.Add(new EventDelegate(this.PlayAnimation));
            SetVisible(false);
        }

        /// <summary>
        /// Hides the panel, then runs the callback stored in the battle hero show data when one is
        /// set.
        /// </summary>
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
            if (DataManager.getBattleHeroShowData().m_action != null)
            {
                DataManager.getBattleHeroShowData().m_action();
            }
        }

        protected override void onShow()
        {
            base.onShow();
            // The close button does nothing until UpdateCapacityGraphics reattaches the handler.
            UIEventListener.Get(m_clostBtn).onClick = null;
            tweenParent.SetActive(false);
            suoDing.SetActive(true);
            // suoDing is placed at the position from the show data. ShowPanel hides it three
            // seconds later.
            suoDing.transform.position = DataManager.getBattleHeroShowData().getVector();
            CardTableData card_table_data = Singleton<Table<CardTableData>>.me.GetById(DataManager.getBattleHeroShowData().getShowCardid());
            mainTexture.GetComponent<UiDialogModel>().SwitchModel(UiCardData.me.GetCardModelName(card_table_data.Id, card_table_data.ModelName[0]));
            mCardName.text = card_table_data.CardName;
            CardDesc.text = card_table_data.Desc;
            CardPro.spriteName = "Occupation/" + card_table_data.CardProf.ToString();
            // A Feature of "0" shows as an empty label.
            DingWeiDes.text = card_table_data.Feature.Equals("0") ? string.Empty : card_table_data.Feature;
            // The graph is first set up with false. UpdateCapacityGraphics sets it up again with
            // true.
            m_CapacityGraphics.Init(card_table_data.PropertyGraph, false);
            Utils.TalentShow(new Card() { data = card_table_data }, talentSprites[0]);
            SetSkillDes();
            setProIcon(card_table_data);
            // The steps are reset on every show, so a reopened panel replays from the first step.
            for (int i = 0; i < 4; i++)
            {
                anima[i].Reset();
            }            
            Game.Ins.InvokeFun(ShowPanel, 3.0f);
        }

        protected override void onHide()
        {
            base.onHide();
            ResourcesPoolMgr.me.UnloadBgTexture();
        }

        private void ShowPanel()
        {
            suoDing.SetActive(false);
            tweenParent.SetActive(true);
            tweenParent.GetComponent<UITweener>().ResetToBeginning();
            tweenParent.GetComponent<UITweener>().PlayForward();
        }

        /// <summary>
        /// Looks the card row up again by the current show card id rather than keeping the one read
        /// in onShow.
        /// </summary>
        private void UpdateCapacityGraphics()
        {
            CardTableData card_table_data = Singleton<Table<CardTableData>>.me.GetById(DataManager.getBattleHeroShowData().getShowCardid());
            m_CapacityGraphics.Init(card_table_data.PropertyGraph, true);
            UIEventListener.Get(m_clostBtn).onClick = OnCloseBtnClick;
        }

        /// <summary>
        /// Buckets Quality into cardRank: [1,2) gives -1, [2,4) gives 0, [4,7) gives 1, [7,11)
        /// gives 2, and 11 or more gives 11. Values below 1 leave it at 0.
        /// </summary>
        private void setProIcon(CardTableData _card)
        {

            int cardRank = 0;
            if (_card.Quality >= 1 && _card.Quality < 2)
            {
                cardRank = -1;
            }
            else if (_card.Quality >= 2 && _card.Quality < 4)
            {
                cardRank = 0;
            }
            else if (_card.Quality >= 4 && _card.Quality < 7)
            {
                cardRank = 1;
            }
            else if (_card.Quality >= 7 && _card.Quality < 11)
            {
                cardRank = 2;
            }
            else if (_card.Quality >= 11)
            {
                cardRank = 11;
            }
        }

        private void PlayAnimation()
        {
            anima[0].Play();
        }

        /// <summary>
        /// Fills UiCardSkillItem0 and UiCardSkillItem1 under SKillDes, passing mSkillArray[0] and
        /// mSkillArray[1] respectively.
        /// </summary>
        public void SetSkillDes()
        {
            for (int i = 0; i < 2; i++)
            {
                GameObject go = PanelTools.Find(Root, "TweenParent/SKillDes/SkillItem/TweenObj/UiCardSkillItem" + i);
                UIAcquireSkillDesItem item = Utils.getComponentSingleton<UIAcquireSkillDesItem>(go);
                item.InitHeroShow(go, mSkillArray[i]);
            }
        }
    }
}
