/*
 * Shows the first card in getCallRewardData().mCardList as a new-hero popup with the card's name,
 * talent frame, icon and stars. The panel starts hidden after Initimp. Each onShow refills it
 * through InitShow. The QueDing button hides it again, and if BattleWinPanel is visible at that
 * moment it first calls that panel's ShowGetNewCard.
 */
using System.Collections.Generic;
using Client;
using Common;
using DataMgr;
using UnityEngine;

namespace UI
{
    public class UIGuideNewHero : PanelBase
    {
        private const PanelID id = PanelID.GuideNewHero;

        private UILabel MyNameLabel;
        private UISprite mSpriteIcon;
        private UISprite BgBox;
        private List<GameObject> stars = new List<GameObject>();
        private UISprite[] sprStars = new UISprite[6];

        public UIGuideNewHero() { }

        public override string GetResPath()
        {
            return "UiGuideNewHero.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.GuideNewHero;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            SetVisible(false);
            MyNameLabel = PanelTools.Find<UILabel>(Root, "Item/Label");
            mSpriteIcon = PanelTools.Find<UISprite>(Root, "Item/Icon");
            BgBox = PanelTools.Find<UISprite>(Root, "Item/Kuang");
            // Looks up StarClone0 to StarClone5 and hides each one. A missing star still adds a
            // null entry to stars and leaves its sprStars slot null, so index i in both
            // collections always refers to the same StarClone.
            for (int i = 0; i < 6; i++)
            {
                stars.Add(PanelTools.Find(Root, "Item/Stars/StarClone" + i));
                if (stars[i] != null)
                {
                    stars[i].SetActive(false);
                    sprStars[i] = stars[i].GetComponent<UISprite>();
                }
            }
            GameObject btnOk = PanelTools.FindChild(Root, "QueDing");
            UIEventListener.Get(btnOk).onClick = OnBtnOK;
        }

        protected override void onShow()
        {
            base.onShow();
            List<Net.Data.NewCard> cardList = DataManager.getCallRewardData().mCardList;
            // With an empty card list nothing is refilled, so the labels keep whatever the
            // previous showing wrote.
            if (cardList.Count > 0)
            {
                InitShow(cardList[0].Card);
            }
        }

        private void OnBtnOK(GameObject go)
        {
            if (PanelManage.me.IsVisiblePanelById(PanelID.BattleWinPanel))
            {
                PanelManage.me.GetPanel<UiWin>(PanelID.BattleWinPanel).ShowGetNewCard();
            }
            SetVisible(false);
        }

        public void InitShow(Net.Data.Card card)
        {
            CardTableData tableData = Singleton<Table<CardTableData>>.me.GetById(card.Id);
            MyNameLabel.text = tableData.CardName;
            // The frame sprite comes only from the first Talent entry, so Talent must hold at
            // least one value.
            BgBox.spriteName = CardUtils.getTalentBoxName(tableData.Talent[0]);
            ParameterDef.SetHeadAtlasAndIcon(mSpriteIcon, Singleton<Client.Data.UiCardData>.me.GetCardIconName(tableData.Id, tableData.Card2DFigure));
            // CardStarView gets the hidden star objects, their parent and the star count; the
            // offset vector and the two trailing ints are passed through unchanged.
            CardUtils.CardStarView(stars, card.Star, PanelTools.Find(Root, "Item/Stars"), new Vector3(0f, -27f, 0f), 1, 20);
        }
    }
}
