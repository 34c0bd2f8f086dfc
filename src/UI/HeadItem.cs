/*
 * Fills a card head prefab with portrait, profession, talent, quality frame, level and stars, and
 * relays its clicks and presses. The main constructor varies the layout by tag and by whether the
 * UIUpSuccess panel is showing; IsBefore renders the pre-upgrade quality. The short constructor
 * serves upgrade results. When an effect object is given, it is placed under Stars at a star slot
 * and played, and ShowHeadItemStarEffect runs after the particle start delay.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 用于表示人物头像
    /// 根据card和tag的不同显示不同的背景
    /// </summary>
    class HeadItem
    {
        /// <summary>
        /// A tag that only shows the stars, and a protype (not read by the constructor).
        /// </summary>
        public const int SMALL = 0;
        public const int PANELTYPE3 = 3;

        /// <summary>
        /// 职业 
        /// </summary>
        private UISprite _pro;

        private Client.Data.Card m_card;
        public delegate void OnClick(GameObject go, Client.Data.Card card);
        public OnClick m_onClick;
        public delegate void OnPress(GameObject go, Client.Data.Card card,bool b);
        public OnPress m_onPress;
        /// <summary>
        /// tag 1 shows stars with upgrade adjustments, and tag 2 also uses the previous quality's
        /// frame. Any other tag shows the stored star count. A grey value below 1 greys out the
        /// portrait.
        /// </summary>
        public HeadItem(GameObject go, Client.Data.Card card, int tag, int protype, GameObject effect = null, float grey = 1f, bool isSprit = true,bool IsBefore=false)
        {
            
            m_card = card;
            // Handlers are assigned with =, replacing others on go. They read m_card and the
            // delegates when the event fires, so m_onClick and m_onPress may be set after
            // construction.
            UIEventListener.Get(go).onClick = onClickHandle;
            UIEventListener.Get(go).onPress = onPressHandle;

            _pro = PanelTools.FindChild<UISprite>(go, "ProIcon");
            _pro.gameObject.SetActive(false);




            // 图片
            if (!isSprit)
            {
                UITexture tt = PanelTools.FindChild(go, "renwu_Icon").GetComponent<UITexture>();
                tt.mainTexture = Resources.Load<Texture2D>("UiTexUseCode/Images/" + card.data.Id);
                if (grey < 1)
                {
                    tt.shader = Game.Ins.GreyShader;
                }
            }
            else
            {
                UISprite sp = PanelTools.FindChild(go, "renwu_Icon").GetComponent<UISprite>();
                bool isgrey = false;
                if (grey < 1)
                    isgrey = true;
                ParameterDef.SetHeadAtlasFromIcon(sp, card.GetCard2DFigurelName(),isgrey);
                sp.spriteName = card.GetCard2DFigurelName();                  
            }
            // While the UIUpSuccess panel is hidden, the head shows profession and talent. While
            // that panel is showing, it shows the name with its bonus suffix and quality colours
            // instead.
            if (!PanelManage.me.GetPanel<UIUpSuccessPanel>(PanelID.UIUpSuccess).Root.activeSelf)
            {
                // 职业
                _pro.spriteName =CardUtils.GetProfIconName(card.data.CardProf);
                _pro.gameObject.SetActive(true);
                UISprite zz = PanelTools.Find<UISprite>(go, "ZiZhi/Num0");
                if (zz != null)
                {
                    zz.gameObject.SetActive(false);
                    // The talent badge appears only when a talent array exists and its first entry
                    // is non-zero.
                    if (card.data.Talent != null && card.data.Talent[0] != 0)
                    {
                        Utils.TalentShow(card, zz);
                        zz.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                UILabel      Name = PanelTools.FindChild<UILabel>(go, "HeroName");
                Name.text = card.data.CardName+ Singleton<Client.Data.UiCardData>.me.JinjieNum(IsBefore);
                // The colour array is read at indices 0–2 for gradient top, gradient bottom and
                // effect colour.
                Color[] cor = Singleton<Client.Data.UiCardData>.me.GetColorsByQuality(IsBefore==false? card.card.Quality:(card.card.Quality - 1));
                Name.gradientTop = cor[0];
                Name.gradientBottom = cor[1];
                Name.effectColor = cor[2];
            }
            // 品质
            string qualityBack = CardUtils.getQualityBoxName(IsBefore==false? card.card.Quality: (card.card.Quality - 1));

            PanelTools.FindChild<UISprite>(go, "Quality").spriteName = qualityBack;
            // The Lv. prefix is dropped while the success panel is showing.
            PanelTools.Find<UILabel>(go, "Level/lvLbl").text = (PanelManage.me.GetPanel<UIUpSuccessPanel>(PanelID.UIUpSuccess).Root.activeSelf == true ? string.Empty : "Lv.") + card.card.Level.ToString();
            PanelTools.FindChild(go, "BossIcon").SetActive(m_card.data.IsBoss);
            // 星星
            if (tag == 1)
            {
                _starList.Clear();
                for (int i = 0; i < 6; i++)
                {
                    _starList.Add(PanelTools.Find(go, "Stars/StarClone" + i));
                    _starList[i].SetActive(true);
                }
                // Without an effect, one star fewer than the card has is shown; with an effect,
                // the current count is shown. UpStar adds one in both cases, and JinJie always
                // uses the current count. For example, Star 7 with no effect under UpStar gives 7,
                // which is two stars of tier 2.
                int starLev = effect == null ? card.card.Star - 1 : card.card.Star;
                if (PanelManage.me.GetPanel<UIUpSuccessPanel>(PanelID.UIUpSuccess)._uType == UpType.UpStar)
                {
                    starLev = effect == null ? (card.card.Star) : (card.card.Star+1);
                }
                if(PanelManage.me.GetPanel<UIUpSuccessPanel>(PanelID.UIUpSuccess)._uType == UpType.JinJie)
                {
                    starLev = (card.card.Star);
                }

                if (effect != null)
                {

                    effect.transform.parent = PanelTools.Find(go, "Stars").transform;
                    // Visible stars fill slots 0 to count − 1, so this slot is the one just after
                    // them; for example, starLev 8 gives StarClone3. Its position is copied here,
                    // before CardStarView below resets and repositions the stars.
                    starObj = PanelTools.Find(go, "Stars/StarClone" + CardUtils.CardStarMAxMin(starLev));
                    effect.transform.localPosition = starObj.transform.localPosition;
                    // 播放星星特效
                    effect.SetActive(true);
                    // The effect's first child must carry a ParticleSystem, whose start delay sets
                    // when ShowHeadItemStarEffect runs.
                    Game.Ins.InvokeFun(ShowHeadItemStarEffect, effect.transform.GetChild(0).GetComponent<ParticleSystem>().main.startDelayMultiplier);
                }
                CardUtils.CardStarView(_starList, starLev, PanelTools.Find(go, "Stars"), new Vector3(0, -42, 0));
            }
            else
            {
                _starList.Clear();
                for (int i = 0; i < 6; i++)
                {
                    _starList.Add(PanelTools.Find(go, "Stars/StarClone" + i));
                }
                CardUtils.CardStarView(_starList, card.card.Star, PanelTools.Find(go, "Stars"), new Vector3(0, -42, 0));
                // 暗金版
                if (tag == 2)
                {
                    // Overrides the frame set above with the one for quality − 1.
                    PanelTools.Find<UISprite>(go, "Quality").spriteName = CardUtils.getQualityBoxName(card.card.Quality - 1);
                }                
            }

            
        }
        List<GameObject> _starList = new List<GameObject>();
        GameObject starObj;
        /// <summary>
        /// Compact head for upgrade results, with portrait, stars and a bare level number. The
        /// profession stays hidden and no click handlers are wired. In the god upgrade type, the
        /// frame and name colours follow the first talent entry, so Talent must be non-null there.
        /// </summary>
        public HeadItem(GameObject item, Client.Data.Card data, GameObject effect = null)
        {
            ParameterDef.SetHeadAtlasAndIcon(PanelTools.Find<UISprite>(item, "renwu_Icon"), data.GetCard2DFigurelName());
            _pro = PanelTools.FindChild<UISprite>(item, "ProIcon");
            _pro.gameObject.SetActive(false);
            int num = effect == null ? data.card.Star - 1 : data.card.Star;

            if (effect != null)
            {
                effect.transform.parent = PanelTools.Find(item, "Stars").transform;
                starObj = PanelTools.Find(item, "Stars/StarClone" + CardUtils.CardStarMAxMin(num));

                effect.transform.localPosition=starObj.transform.localPosition;

                effect.SetActive(true);
                Game.Ins.InvokeFun(ShowHeadItemStarEffect, effect.transform.GetChild(0).GetComponent<ParticleSystem>().main.startDelayMultiplier);
            }
            for (int i = 0; i < 6; i++)
            {
                _starList.Add(PanelTools.Find(item, "Stars/StarClone" + i));
            }
            CardUtils.CardStarView(_starList, num, PanelTools.Find(item, "Stars"), new Vector3(0, -42, 0));
            PanelTools.Find<UILabel>(item, "Level/lvLbl").text = data.card.Level.ToString();
            if (PanelManage.me.GetPanel<UIUpSuccessPanel>(PanelID.UIUpSuccess)._uType == UpType.god)
            {
                string qualityBack = CardUtils.getTalentBoxName(data.data.Talent[0]);
                PanelTools.FindChild<UISprite>(item, "Quality").spriteName = qualityBack;
                UILabel Name = PanelTools.FindChild<UILabel>(item, "HeroName");
                Name.text = data.data.CardName;
                Color[] c = Singleton<Client.Data.UiCardData>.me.GetColorGodTalent(data.data.Talent[0]);
                Name.gradientTop = c[0];
                Name.gradientBottom = c[1];
                Name.effectColor = c[2];
            }
        }
        private void onClickHandle(GameObject go)
        {
            if (m_onClick != null)
            {
                m_onClick(go, m_card);
            }
        }

        private void onPressHandle(GameObject go, bool b)
        {
            if (m_onPress != null)
            {
                m_onPress(go, m_card, b);
            }
        }
        /// <summary>
        /// Runs from the delayed call and relies on starObj having been set by the constructor call
        /// that scheduled it.
        /// </summary>
        private void ShowHeadItemStarEffect()
        {
            starObj.SetActive(true);
        }
    }
}
