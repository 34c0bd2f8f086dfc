/*
 * Lists the player's cards so that the item open in the bag's detail area can be used on one of
 * them to give it experience. Each row is a LevelUpitem, rebuilt whenever the scroll pool fills or
 * reuses a row object. It passes clicks and presses back to the panel together with the row's
 * card. A click uses the item once. Holding a row makes update send bigger batches the longer the
 * hold lasts, and each level and exp reply refreshes that card's experience bar.
 */
using System;
using System.Collections.Generic;
using Client.Data;
using Common;
using Net;
using Net.Data;
using UnityEngine;
using Card = Client.Data.Card;

namespace UI
{
    public class UICardBagLevelup : PanelBase
    {
        private const PanelID id = PanelID.CardBagLevelUpPanel;
 
        private OptimizeScrollPool optimizeScroll;
        private GameObject mCardItem;
        private GameObject m_scrollView;
        /// <summary>
        /// One wrapper for each row object the pool has filled. UpgradCallBack searches it by card
        /// id to find the row to redraw.
        /// </summary>
        private List<LevelUpitem> m_items;
        /// <summary>
        /// The card chosen by the most recent click or press. UpGradeLevel and UpgradCallBack both
        /// rely on it, so it must be set before any request goes out.
        /// </summary>
        private Card m_curCardData;

        public override string GetResPath()
        {
            return "UiCard/UiCardLevelUpSelect.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.CardBagLevelUpPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_items = new List<LevelUpitem>();
            m_clostBtn = PanelTools.FindChild(Root, "CloseButton");           
            mCardItem = prefabs[1];
            m_scrollView = PanelTools.Find(Root, "ScrollViewBody/ScrollView");
            optimizeScroll = PanelTools.FindChild<OptimizeScrollPool>(m_scrollView, "Grid");
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            Singleton<GameUIManager>.me.SetUIPanelDepth(m_scrollView);
            // Sets the hero list selection before InitList reads mHerolist, so this order has to
            // stay.
            UiListHeroData.me.Select(1, true);
            InitList();
        }

        private void InitList()
        {
            // Clears both the pool's rows and the wrappers, so no stale entries from an earlier
            // showing survive. _firstSet is raised before SetData is called.
            optimizeScroll.ClearChildList();
            m_items.Clear();
            optimizeScroll._firstSet = true;
            optimizeScroll.SetData(ItemSetHero, UiListHeroData.me.mHerolist, mCardItem);
            m_scrollView.gameObject.GetComponent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// Places a row in a two column grid, with columns 370 apart and rows 126 apart going down.
        /// For example, item 5 goes to (370, -252). The pool reuses row objects, so any wrapper
        /// already tied to this object is removed before a new one is added.
        /// </summary>
        private void ItemSetHero(GameObject arg1, int arg2, object arg3)
        {
            Card cardData = arg3 as Card;
            arg1.transform.localPosition = new Vector3((arg2 % 2) * (370), -(arg2 / 2) * (126), 0);
            m_items.RemoveAll(item => item.m_root == arg1);
            m_items.Add(new LevelUpitem(arg1, cardData, HeroClickHandle, HeroPressHandle));
        }

        private void HeroClickHandle(GameObject go, Card cardData)
        {
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0034", AudioManager.ChannelName.Sound, false);
            m_curCardData = cardData;

            UpGradeLevel(1);
        }
        private float fAddTime;

        private float mCurrentTime;
        private float mPreTime;
        private bool mPress = false;
        /// <summary>
        /// A press stores the press start in both mPreTime and mCurrentTime. update uses mPreTime
        /// to pace the repeats once a second and mCurrentTime to measure the total hold. A release
        /// stops the sound channel and ends the repeats.
        /// </summary>
        private void HeroPressHandle(GameObject go, Card cardData, bool isPress)
        {
            m_curCardData = cardData;
            mPress = isPress;

            if (isPress)
            {
                SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0034", AudioManager.ChannelName.Sound, true);
                mPreTime = Time.time;
                mCurrentTime = Time.time;
                Debuger.Log("press");
            }
            else
            {
                SingletonMonoBehaviour<AudioManager>.me.StopChannel(AudioManager.ChannelName.Sound);
                mCurrentTime = 0;
            }
        }

        /// <summary>
        /// Uses the item shown in the bag's detail area on the current card, with count as the
        /// number of items to use.
        /// </summary>
        private void UpGradeLevel(int count)
        {
            HttpMgr.me.SendMsg("item/use", UpgradCallBack, false,
                     UrlParam.GenParams("id", UiBagData.me.detailArea.item.item.Id),
                     UrlParam.GenParams("cardid", m_curCardData.card.Id),
                     UrlParam.GenParams("count", count));
        }

        /// <summary>
        /// For each ACK_LEVEL_AND_EXP message, the row for the current card gets the card's fresh
        /// data from CardList and its bar is redrawn. Only the first row that matches is updated.
        /// </summary>
        public void UpgradCallBack(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i += 1)
            {
                int id = listData[i].MsgId;
                if (id == Convert.ToInt32(MsgId.ACK_LEVEL_AND_EXP))
                {
                    for (int j = 0; j < m_items.Count; j++)
                    {
                        if (m_items[j].m_cardData.card.Id == m_curCardData.card.Id)
                        {
                            m_items[j].m_cardData = CardList.me.GetSingleCard(m_curCardData.card.Id);
                            m_items[j].UpdateExpSlider();
                            break;
                        }
                    }
                }
            }
        }

        public override void update()
        {
            base.update();
            fAddTime = fAddTime + Time.deltaTime;

            if (fAddTime > 0.5f) fAddTime = 0;

            // While a row is held, this fires about once per second. The batch size grows with the
            // total hold time: at 1 second it is 3, at 2 seconds 5, from 3 seconds 10, and from 9
            // seconds 20. No request is sent before a full second of holding.
            if (mPress && Time.time - mPreTime >= 1f)
            {
                Debuger.Log("press time = " + (Time.time - mPreTime));
                mPreTime = Time.time;
                if (Time.time - mCurrentTime >= 9)
                {
                    UpGradeLevel(20);
                }

                else if (Time.time - mCurrentTime >= 3)
                {
                    UpGradeLevel(10);
                }
                else if (Time.time - mCurrentTime >= 2)
                {
                    UpGradeLevel(5);
                }
                else if (Time.time - mCurrentTime >= 1)
                {
                    UpGradeLevel(3);
                }
            }
        }


        /// <summary>
        /// Closing hides the panel. It then rebuilds the bag with its current filter, hides the
        /// bag's detail view and repositions and refreshes the bag list, so used items show up
        /// there.
        /// </summary>
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
            UiBagData.me.SetFilter(UiBagData.me.listArea.filter);
            PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).BagDetails.Hide();
            PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).RepositionList();
            PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).UpdateUi(false);
        }
    }

    /// <summary>
    /// Wraps one pooled row. It draws the card's head icon, name, quality frame, experience bar and
    /// stars, and forwards the row's click and press events to the panel with this card attached.
    /// </summary>
    class LevelUpitem
    {
        public GameObject m_root;
        public Card m_cardData;
        private Action<GameObject, Card> m_callBack;
        private Action<GameObject, Card, bool> m_callBackPress;
        List<GameObject> stars;

        public LevelUpitem(GameObject go, Card cardData, Action<GameObject, Card> callBack, Action<GameObject, Card, bool> callBackPress)
        {
            this.m_callBack = callBack;
            this.m_callBackPress = callBackPress;
            m_root = go;
            m_cardData = cardData;
            stars = new List<GameObject>();
            ParameterDef.SetHeadAtlasAndIcon(PanelTools.Find<UISprite>(m_root, "UiHeadItemGird/Icon"), Utils.GetCard2DFigurelName(m_cardData.card.Id, m_cardData.card.Foster, false));
            PanelTools.Find<UILabel>(m_root, "Name/Name").text = m_cardData.data.CardName;
            string quaBoxSp = CardUtils.getQualityBoxName(m_cardData.card.Quality);
            PanelTools.Find<UISprite>(m_root, "UiHeadItemGird/Quality").spriteName = quaBoxSp;
            UpdateExpSlider();
            SetProIcon(m_cardData, PanelTools.Find<UISprite>(m_root, "Name/ZhiYe"));
            UIEventListener.Get(go).onClick = onClickHandle;
            UIEventListener.Get(go).onPress = OnUpgradeLevelHandle;
            // The star objects are StarClone0 to StarClone5, six in all, and they are handed to
            // CardStarView along with the card's star count.
            for (int i = 0; i < 6; i += 1)
            {
                stars.Add(PanelTools.Find(go, "UiHeadItemGird/Stars/StarClone" + i));
            }
            SetStars(m_cardData.card.Star);
        }

        private void SetStars(int num)
        {
            CardUtils.CardStarView(stars, num, PanelTools.Find(m_root, "UiHeadItemGird/Stars"), new Vector3(-64, -35, 0));
        }

        private void OnUpgradeLevelHandle(GameObject go, bool isPress)
        {
            m_callBackPress(m_root, m_cardData, isPress);
        }

        /// <summary>
        /// Shows the level and fills the slider with current exp divided by the Exp of this level's
        /// row. For example, 150 exp against 600 needed gives 0.25.
        /// </summary>
        public void UpdateExpSlider()
        {
            PanelTools.Find<UILabel>(m_root, "Level/lvLbl").text = m_cardData.card.Level.ToString();
            int needExp = Table<LevelCardData>.me.GetById(m_cardData.card.Level).Exp;
            float exp = (float)m_cardData.card.Exp / needExp;
            PanelTools.Find<UISlider>(m_root, "JinYan/Slider").value = exp;
        }

        void onClickHandle(GameObject go)
        {
            m_callBack(m_root, m_cardData);
        }

        void SetProIcon(Card _card, UISprite mCccupation)
        {
            int index = 0;
            if (_card.card.Quality >= 1 && _card.card.Quality < 2)
            {
                index = -1;
            }
            else if (_card.card.Quality >=2 && _card.card.Quality < 4)
            {
                index = 0;
            }
            else if (_card.card.Quality >=4 && _card.card.Quality < 7)
            {
                index = 1;
            }
            else if (_card.card.Quality >=7 && _card.card.Quality < 11)
            {
                index = 2;
            }
            else if (_card.card.Quality >=11 )
            {
                index = 11;
            }
        }
    }
}
