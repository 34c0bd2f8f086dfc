/*
 * Runs the hero draw screen, with gold and diamond draws in single and ten-draw forms, an enchant
 * entry and a weekly soul box hero display. Initimp binds the prefab's widgets and click handlers.
 * The per-frame update recomputes free-draw cooldowns, item 201 and 202 counts and roll-counter
 * hints, and mirrors the chosen draw's cost into shared call-reward data as mShowCoin. A draw
 * button fills that call-reward data, then ProcessSendMsg passes through the bag-overflow check to
 * a single guarded card/roll request, whose reply hides this panel and opens CallRewardPanel.
 * onShow defers guide start-up and the card/getsoulbox request, whose reply feeds ShowVipIcon.
 */
using Client.Data;
using DataMgr;
using Net;
using Net.Data;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class UiCallHero : PanelBase
    {
        private const PanelID id = PanelID.CallHeroPanel;
        private string FirstDiamond = Singleton<StringManager>.me.GetById(StringIndex.Name277);
        private string CommonDiamond = Singleton<StringManager>.me.GetById(StringIndex.Name278);
        public UILabel freeGold;
        public UILabel diamondfreetime;
        public UILabel diamondname;
        public UILabel goldLabel;
        /// <summary>
        /// Seconds left on the gold free-draw cooldown. update recomputes it each frame, but only
        /// while free gold draws remain. OnButtonJinBiZhaoHuan and the mSelectId 0 branch of update
        /// read it.
        /// </summary>
        private int mRollCardCD;
        private int mRollDiamondCD;
        private UILabel mDiamondTimeLbl;
        private GameObject CoinFreeRedPoint;
        private GameObject DiamondFreeRedPoint;
        public GameObject m_callCoinBtn;
        public GameObject m_calldiamondBtn;
        public GameObject m_backBtn;
        public GameObject m_heroMainBtn;
        private GameObject m_vipCallBtn;
        private GameObject m_vipParentPanel;
        /// <summary>
        /// Six star objects under VipDraw, filled in Initimp from StarClone0 to StarClone5 in index
        /// order. ShowVipIcon shows as many of them as the card has stars.
        /// </summary>
        private GameObject[] stars = new GameObject[6];
        /// <summary>
        /// Set when card/roll is sent and cleared when the reply arrives and on every onShow. While
        /// it is set, OnBagOverFlowHandle sends nothing, so clicks made during an open request
        /// cannot start a second roll.
        /// </summary>
        private bool m_bIsStartCardRoll;
        /// <summary>
        /// Fetched once at field initialization. Each draw handler writes the draw's type and count
        /// into it after sending the request.
        /// </summary>
        private UiCallReward _callReward = PanelManage.me.GetPanel<UiCallReward>(PanelID.CallRewardPanel);
        private UISprite m_ThisWeekHero;
        private UISprite m_TodayHero1;
        private UISprite m_TodayHero2;
        private UISprite m_TodayHero3;
        private string m_HeroIcon;
        private string m_HeroIcon1;
        private string m_HeroIcon2;
        private string m_HeroIcon3;
        private UILabel m_needDiamondTxt;
        /// <summary>
        /// m_times and m_type hold the pending draw between ProcessSendMsg and OnBagOverFlowHandle,
        /// which may run later as a callback from the overflow dialog.
        /// </summary>
        private int m_times;
        private int m_type;
        public GameObject boxSprite;
        public override string GetResPath()
        {
            return "Uidrawcard.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.CallHeroPanel;
        }
        private UILabel mLabel;
        private UILabel normalWenzi;
        private UILabel HighWenzi;
        private UILabel highSHilianWenzi;
        private UILabel normaoShiLianXiaoHao;
        private UILabel highShiLianXiaohao;
        private UILabel goldShilianLable;
        private GameObject goldShilianRedPoint;
        private GameObject diamondShilianRedPoint;
        private UISprite _highOneIcon;
        private UISprite _highTenIcon;
        private GameObject nineZhe;
        private GameObject enchantPanel;
        private GameObject enchantBtn;
        private GameObject enchantBtn2;
        private GameObject enchantRed;

        /// <summary>
        /// Binds every widget by its path under Root and wires the four draw buttons and both
        /// enchant buttons. It adds the top money bar, hides VipDraw and EnchantDraw, and ends
        /// hidden, so nothing shows until the panel is opened.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            freeGold = PanelTools.Find<UILabel>(Root, "GoldDraw/freeLabel");
            diamondfreetime = PanelTools.Find<UILabel>(Root, "DiamondDraw/dfreeLabel");
            // Same label as diamondfreetime. update writes the diamond free-draw text through this
            // reference.
            mDiamondTimeLbl = PanelTools.Find<UILabel>(Root, "DiamondDraw/dfreeLabel");
            m_backBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
            m_clostBtn = m_backBtn;
            diamondname = PanelTools.Find<UILabel>(Root, "DiamondDraw/ZuanShiZhaoHuan/diamondName");
            goldLabel = PanelTools.Find<UILabel>(Root, "GoldDraw/JinBiZhaoHuan/goldLabel");
            goldShilianLable = PanelTools.Find<UILabel>(Root, "GoldDraw/JinBiShiLianZhao/Label");
            CoinFreeRedPoint = PanelTools.Find(Root, "GoldDraw/JinBiZhaoHuan/RedPoint");
            DiamondFreeRedPoint = PanelTools.Find(Root, "DiamondDraw/ZuanShiZhaoHuan/RedPoint");
            goldShilianRedPoint = PanelTools.Find(Root, "GoldDraw/JinBiShiLianZhao/RedPoint");
            diamondShilianRedPoint = PanelTools.Find(Root, "DiamondDraw/ZuanShiShiLianZhao/RedPoint");

            m_callCoinBtn = PanelTools.Find(Root, "GoldDraw/JinBiZhaoHuan");
            UIEventListener.Get(m_callCoinBtn).onClick = OnButtonJinBiZhaoHuan;
            var m_callCoinShiLianBtn = PanelTools.Find(Root, "GoldDraw/JinBiShiLianZhao");
            UIEventListener.Get(m_callCoinShiLianBtn).onClick = OnButtonJinBiShiLianZhao;
            m_calldiamondBtn = PanelTools.Find(Root, "DiamondDraw/ZuanShiZhaoHuan");
            UIEventListener.Get(m_calldiamondBtn).onClick = OnButtonZuanShiZhaoHuan;
            var m_calldiamondShiLianBtn = PanelTools.Find(Root, "DiamondDraw/ZuanShiShiLianZhao");
            UIEventListener.Get(m_calldiamondShiLianBtn).onClick = OnButtonZuanShiShiLianZhao;

            // The top money bar prefab is instantiated as a child of Root and given its own
            // TopMoney component.
            GameObject go = Singleton<ResourcesPoolMgr>.me.GetResource("UIPrefab/TopMoney/UiTopMoney");
            GameObject topMoney = PanelTools.AddChild(Root, go);
            topMoney.AddComponent<TopMoney>();

            m_vipParentPanel = PanelTools.FindChild(Root, "VipDraw");
            m_vipParentPanel.SetActive(false);
            m_vipCallBtn = PanelTools.FindChild(m_vipParentPanel, "Button");
            m_heroMainBtn = PanelTools.Find(m_vipParentPanel, "EnterButton");

            normalWenzi = PanelTools.Find<UILabel>(Root, "GoldDraw/Bg/WenZi/WenZi");
            HighWenzi = PanelTools.Find<UILabel>(Root, "DiamondDraw/ZuanShiZhaoHuan/WenZi 1");
            highSHilianWenzi = PanelTools.Find<UILabel>(Root, "DiamondDraw/ZuanShiShiLianZhao/TishiWenzi");
            _highOneIcon = PanelTools.Find<UISprite>(Root, "DiamondDraw/Bg/DiTu2/GaojiOneIcon");
            _highTenIcon = PanelTools.Find<UISprite>(Root, "DiamondDraw/Bg/DiTu2/GaojiSHiIcon");
            highShiLianXiaohao = PanelTools.Find<UILabel>(Root, "DiamondDraw/ZuanShiShiLianZhao/Label");
            nineZhe = PanelTools.Find(Root, "DiamondDraw/ZuanShiShiLianZhao/Tiao");
            enchantPanel = PanelTools.Find(Root, "EnchantDraw");
            enchantBtn = PanelTools.Find(Root, "EnchantDraw/BenZhou/TuBiao");
            enchantBtn2 = PanelTools.Find(Root, "EnchantDraw/Button");
            enchantRed = PanelTools.Find(Root, "EnchantDraw/BenZhou/TuBiao/RedPoint");
            UIEventListener.Get(enchantBtn).onClick = OnEnchantHandle;
            UIEventListener.Get(enchantBtn2).onClick = OnEnchantHandle;
            // Stays hidden until onShow finds that the team level meets the CardEnhant unlock
            // level.
            enchantPanel.SetActive(false);

            // Box sprite on the enchant icon. onShow toggles it from the AttactArtifact unlock
            // state.
            boxSprite = PanelTools.Find(enchantBtn, "Sprite");

            for (int i = 0; i < stars.Length; ++i)
            {
                stars[i] = PanelTools.Find(m_vipParentPanel, "BenZhou/TuBiao/Stars/StarClone" + i);
            }
            SetVisible(false);
        }
        /// <summary>
        /// Passing true shows the three hint labels and false hides them; onDelay passes true.
        /// </summary>
        public void HideTiShiLabel(bool b)
        {
            normalWenzi.gameObject.SetActive(b);
            HighWenzi.gameObject.SetActive(b);
            highSHilianWenzi.gameObject.SetActive(b);
        }
        /// <summary>
        /// Does nothing unless CardEnhant can open. If AttactArtifact can also open, the chest
        /// selection panel opens. Otherwise the chest show type is set to Enchant first and the
        /// enchant panel opens directly.
        /// </summary>
        void OnEnchantHandle(GameObject go)
        {
            if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.CardEnhant, true))
            {
                if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.AttactArtifact, false))
                {
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.SelectChest);
                }
                else
                {
                    DataManager.getChestManager().SetShowType(ChestType.Enchant);
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIEnchantPanel);
                }
            }

        }


        /// <summary>
        /// Clearing the cached animation makes the next showGetCardEffect look the scene object up
        /// again through Set3DSceneObj.
        /// </summary>
        protected override void onHide()
        {
            base.onHide();
            GameData.Ins.callCardAni = null;


        }
        /// <summary>
        /// Reads the VipData row whose Level column matches the player's Vip value. A nonzero
        /// SoulBox opens the VIP draw panel and hides this one; otherwise a tip shows for 2.
        /// </summary>
        void OnEnterHandle(GameObject go)
        {
            VipData vipdata = Singleton<Table<VipData>>.me.GetByStrId(Singleton<UserData>.me.player.Vip, "Level");
            if (vipdata.SoulBox != 0)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIVipDrawPanel);
                SetVisible(false);
            }
            else
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name963), 2);
            }
        }
        protected override void onShow()
        {
            base.onShow();
            // The red point is hidden only when both EnchantRoll and ArtifactRoll are at least 1.
            // For example, EnchantRoll 1 with ArtifactRoll 0 still shows it.
            if (Singleton<UserData>.me.player.DailyTimes.EnchantRoll >= 1 && Singleton<UserData>.me.player.DailyTimes.ArtifactRoll >= 1)
            {
                enchantRed.SetActive(false);
            }
            else
            {
                enchantRed.SetActive(true);
            }
            // Reset on each show so that a request left unanswered before the panel closed cannot
            // block draws after it reopens.
            m_bIsStartCardRoll = false;

            // Guide start-up and the soul box request run 0.05 seconds later through onDelay.
            Game.Ins.InvokeFun(onDelay, 0.05F);
            SystemUnlockData data = Singleton<Table<SystemUnlockData>>.me.GetById((int)SystemUnlockType.CardEnhant);
            int needLevel = data.NeedLevel;

            if (needLevel <= Singleton<UserData>.me.player.TeamLevel)
            {
                enchantPanel.SetActive(true);
            }
            // The box shows only while AttactArtifact cannot open, which is the case where
            // OnEnchantHandle goes straight to the enchant panel.
            boxSprite.gameObject.SetActive(!Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.AttactArtifact, false));
        }

        void onDelay()
        {
            HideTiShiLabel(true);

            // Guides are tried in order: the gold draw guide, then the diamond one. Only when
            // neither starts does callCardBack run and the non-forced Guide16 get processed, and
            // then only if its condition holds.
            if (!Singleton<GuideManager>.me.StartGuide(GuideType.CallCardCoin))
            {
                if (!Singleton<GuideManager>.me.StartGuide(GuideType.CallCardDiamond))
                {
                    Singleton<GuideManager>.me.callCardBack();
                    GuideBase guide = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.Guide16);
                    if (guide.IsFitCondition())
                    {
                        guide.ProcessGuide();
                    }
                }

            }
            // Both branches request card/getsoulbox. When soul box data is already cached,
            // ShowVipIcon draws it right away and draws again when the reply arrives.
            if (DataManager.getCallRewardData().m_souBoxData == null)
            {
                HttpMgr.me.SendMsg("card/getsoulbox", OnSoulBoxHandle, false);
            }
            else
            {
                HttpMgr.me.SendMsg("card/getsoulbox", OnSoulBoxHandle, false);

                ShowVipIcon();

            }
        }

        /// <summary>
        /// Takes the first ACK_SOULBOX message in the reply and stores its SoulBox in the
        /// call-reward data. ShowVipIcon still runs when no such message is found, using whatever
        /// was stored before.
        /// </summary>
        void OnSoulBoxHandle(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                MsgData data = listData[i];
                if (data.MsgId == Convert.ToInt32(MsgId.ACK_SOULBOX))
                {
                    SoulBoxMsg soulrsp = MsgJson.JsonDeserializeObject<SoulBoxMsg>(data.Data);
                    DataManager.getCallRewardData().m_souBoxData = soulrsp.SoulBox;
                    break;
                }
            }
            ShowVipIcon();
        }

        void ShowVipIcon()
        {


            // Looks up the card row for the soul box CardID. The icon sprite is found only on the
            // first call and reused afterwards.
            CardTableData cardData = Singleton<Table<CardTableData>>.me.GetById(DataManager.getCallRewardData().m_souBoxData.CardID);
            if (m_ThisWeekHero == null)
            {
                m_ThisWeekHero = PanelTools.Find<UISprite>(m_vipParentPanel, "BenZhou/TuBiao/Icon");
            }
            m_HeroIcon = Singleton<UiCardData>.me.GetCardIconName(cardData.Id, cardData.Card2DFigure);
            ParameterDef.SetHeadAtlasAndIcon(m_ThisWeekHero, m_HeroIcon);
            // Stars below the card's Star value are shown with the FuBen/Xing03 sprite, and the
            // rest are hidden. For example, Star 4 shows indices 0 to 3 and hides 4 and 5.
            for (int i = 0; i < stars.Length; ++i)
            {
                if (i < cardData.Star)
                {
                    stars[i].SetActive(true);
                    stars[i].GetComponent<UISprite>().spriteName = "FuBen/Xing03";
                }
                else
                {
                    stars[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Runs every frame. It refreshes the gold section, then the diamond section, then the hint
        /// texts, and last the shared mShowCoin for the most recently chosen draw.
        /// </summary>
        public override void update()
        {
            if (Singleton<UserData>.me.player.DailyTimes.RollCard > 0)
            {
                // The cooldown is 300 seconds from RollCardCD. For example, 120 seconds elapsed
                // gives 180, which is shown as a countdown. After 300 or more seconds the value is
                // zero or below, and the label shows the remaining RollCard count out of 5.
                mRollCardCD = Convert.ToInt32(300 - (Singleton<ServerTime>.me.serverTime - Singleton<UserData>.me.player.DailyCDS.RollCardCD));
                if (mRollCardCD > 0)
                {
                    freeGold.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name279), Utils.GetTimeDiffFormatString(mRollCardCD));
                    goldLabel.text = GetChallengePropCount(201) + "/1";
                    CoinFreeRedPoint.SetActive(false);
                }
                else
                {
                    freeGold.text = Singleton<StringManager>.me.GetById(StringIndex.Name280) + Singleton<UserData>.me.player.DailyTimes.RollCard + "/5";
                    goldLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name281);
                    CoinFreeRedPoint.SetActive(true);
                }
            }
            else
            {
                freeGold.text = Singleton<StringManager>.me.GetById(StringIndex.Name282);
                goldLabel.text = GetChallengePropCount(201) + "/1";
                CoinFreeRedPoint.SetActive(false);
            }
            normalWenzi.text = Singleton<UserData>.me.player.OneTime.CoinRollTimes % 10 == 1 ? Singleton<StringManager>.me.GetById(StringIndex.Name1239) : string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1238), 10 - (Singleton<UserData>.me.player.OneTime.CoinRollTimes % 10));
            // The ten-draw gold button shows the item 201 count out of 10, and its red point
            // lights at 10 or more.
            goldShilianLable.text = GetChallengePropCount(201) + "/10";
            goldShilianRedPoint.SetActive(GetChallengePropCount(201) >= 10 ? true : false);
            if (Singleton<UserData>.me.player.DailyTimes.DiamondRollCard > 0)//免费
            {
                _highOneIcon.spriteName = "common20";
                diamondname.text = Singleton<StringManager>.me.GetById(StringIndex.Name281);
                mDiamondTimeLbl.text = Singleton<StringManager>.me.GetById(StringIndex.Name1240);
                DiamondFreeRedPoint.SetActive(true);
            }
            else
            {
                // With no free diamond draw left, a held 202 item shows the count out of 1 with
                // the common36 icon. Otherwise the prices 300 and 2700 show, along with the
                // nineZhe marker.
                _highOneIcon.spriteName = "common20";
                mDiamondTimeLbl.text = Singleton<StringManager>.me.GetById(StringIndex.Name1241);
                DiamondFreeRedPoint.SetActive(false);
                if (GetChallengePropCount(202) > 0)
                {
                    _highOneIcon.spriteName = "common36";
                    diamondname.text = GetChallengePropCount(202) + "/1";
                    nineZhe.SetActive(false);
                }
                else
                {
                    _highOneIcon.spriteName = "common20";
                    diamondname.text = 300 + "";
                    highShiLianXiaohao.text = 2700 + "";
                    nineZhe.SetActive(true);
                }
            }

            // This runs after the branch above, so its highShiLianXiaohao text and ten-draw icon
            // are the values kept for this frame.
            if (GetChallengePropCount(202) >= 10)
            {
                _highTenIcon.spriteName = "common36";
                highShiLianXiaohao.text = GetChallengePropCount(202) + "/10";
            }
            else
            {
                _highTenIcon.spriteName = "common20";
                highShiLianXiaohao.text = 2700 + "";

            }




            // This later assignment sets the value kept for the frame. For example, CoinRollTimes
            // 23 gives 23 % 10 = 3, so Name1238 is formatted with 10 - 3 = 7. Any multiple of 10
            // shows Name1239.
            normalWenzi.text = Singleton<UserData>.me.player.OneTime.CoinRollTimes % 10 == 0 ? Singleton<StringManager>.me.GetById(StringIndex.Name1239) : string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1238), 10 - (Singleton<UserData>.me.player.OneTime.CoinRollTimes % 10));
            diamondShilianRedPoint.SetActive(GetChallengePropCount(202) >= 10 ? true : false);
            // rotTimes runs through a 40-roll cycle. For example, DiamondRollTimes 65 gives 25; 25
            // % 10 = 5 is not zero and 25 / 10 = 2 is below 4, so Name1242 is formatted with 10 -
            // 5 = 5.
            int rotTimes = Singleton<UserData>.me.player.OneTime.DiamondRollTimes % 40;
            if (rotTimes % 10 != 0)
            {
                if (rotTimes / 10 < 4)
                {
                    HighWenzi.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1242), 10 - (rotTimes % 10));
                }
                else
                {
                    HighWenzi.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1243), 10 - (rotTimes % 10));
                }

            }
            else
            {
                if (rotTimes / 10 < 4)
                {
                    HighWenzi.text = Singleton<StringManager>.me.GetById(StringIndex.Name1244);
                }
                else
                {
                    HighWenzi.text = Singleton<StringManager>.me.GetById(StringIndex.Name1245);
                }

            }
            // For example, rotTimes 25 gives (25 - 1) / 10 = 2, below 3, so Name1246 is formatted
            // with 3 - 2 = 1. rotTimes 1 formats it with 3. rotTimes 0, or anything from 31 to 39,
            // gives Name1247.
            highSHilianWenzi.text = (((rotTimes - 1) / 10) < 3 && rotTimes % 40 != 0) ? string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1246), 3 - ((rotTimes - 1) / 10)) : Singleton<StringManager>.me.GetById(StringIndex.Name1247);
            // mSelectId records the last draw started: 0 is single gold, 1 is ten gold, 2 is
            // single diamond and 3 is ten diamond, as set by the button handlers. mShowCoin is
            // rebuilt from it every frame.
            if (DataManager.getCallRewardData().mSelectId == 3)
            {
                DataManager.getCallRewardData().mShowCoin = GetChallengePropCount(202) >= 10 ? (GetChallengePropCount(202) - 10) + "/10" : " 2700";
            }
            else if (DataManager.getCallRewardData().mSelectId == 2)
            {
                if (Singleton<UserData>.me.player.DailyTimes.DiamondRollCard > 0)
                {
                    DataManager.getCallRewardData().mShowCoin = GetChallengePropCount(202) + " /1";
                }
                else
                {
                    DataManager.getCallRewardData().mShowCoin = GetChallengePropCount(202) >= 1 ? GetChallengePropCount(202) + "/1" : " 300";
                }
            }
            if (DataManager.getCallRewardData().mSelectId == 1)
            {
                DataManager.getCallRewardData().mShowCoin = (GetChallengePropCount(201) - 10) + "/10";
            }
            else if (DataManager.getCallRewardData().mSelectId == 0)
            {
                // When a free gold draw is ready, the full item 201 count is shown. Otherwise it
                // shows one less, floored at zero, so 3 items show "2/1" and 0 items show "0/1".
                if (Singleton<UserData>.me.player.DailyTimes.RollCard > 0 && mRollCardCD <= 0)
                {
                    DataManager.getCallRewardData().mShowCoin = GetChallengePropCount(201) + " /1";
                }
                else
                {
                    DataManager.getCallRewardData().mShowCoin = Math.Max(GetChallengePropCount(201) - 1, 0) + "/1";
                }

            }
        }
        /// <summary>
        /// Marks the gain data as coming from the bag, then sets up GainPanel. Item type 1 passes
        /// the id as a hero with mode 0, and every other type passes it as an item with mode 1.
        /// Then GainPanel opens.
        /// </summary>
        void onItemClickHandle(int id)
        {
            int item_id = id;
            UIHeroGain m_HeroGain = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
            DataManager.getGainData().SetType(PanelFromType.Bag, UiCardData.Tab.PropertyShowArea);
            switch (Singleton<Table<ItemData>>.me.GetById(item_id).ItemType)
            {
                case 1:
                    m_HeroGain.m_GainTypeNum = 0;
                    m_HeroGain.m_GainHeroid = item_id;
                    break;
                case 101:
                    m_HeroGain.m_GainTypeNum = 1;
                    m_HeroGain.m_GainItemId = item_id;
                    break;
                default:
                    m_HeroGain.m_GainTypeNum = 1;
                    m_HeroGain.m_GainItemId = item_id;
                    break;
            }
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel);
        }
        /// <summary>
        /// Reads the bag count for the given item id. Item 201 is checked for gold draws and 202
        /// for diamond draws.
        /// </summary>
        public int GetChallengePropCount(int id)
        {
            return Singleton<UiBagData>.me.GetDrugCountById(id);
        }

        public void OnButtonJinBiZhaoHuan(GameObject go)
        {

            DataManager.getCallRewardData().isShiKongShiLian = false;
            // The single gold draw is sent when a 201 ticket is held or a free draw remains and its
            // cooldown has run out; otherwise the item source screen for 201 opens. mRollCardCD
            // starts at 0 before the first update, which also passes this check.
            if (GetChallengePropCount(201) >= 1 || (Singleton<UserData>.me.player.DailyTimes.RollCard > 0 && mRollCardCD <= 0))
            {
                DataManager.getCallRewardData().mButtonName = Singleton<StringManager>.me.GetById(StringIndex.Name283);
                DataManager.getCallRewardData().mShowCoin = GetChallengePropCount(201) + "/1";
                DataManager.getCallRewardData().callType = true;

                ProcessSendMsg(1, 1);
                _callReward.m_type = 1;
                _callReward.m_times = 1;
                DataManager.getCallRewardData().mSelectId = 0;
                return;
            }
            onItemClickHandle(201);
        }

        /// <summary>
        /// The ten-draw gold button has no free or currency path: it needs at least ten of item
        /// 201, or the item source screen for 201 opens.
        /// </summary>
        void OnButtonJinBiShiLianZhao(GameObject go)
        {

            DataManager.getCallRewardData().isShiKongShiLian = false;
            if (GetChallengePropCount(201) >= 10)
            {
                DataManager.getCallRewardData().mSelectId = 1;

                DataManager.getCallRewardData().mButtonName = Singleton<StringManager>.me.GetById(StringIndex.Name285);
                DataManager.getCallRewardData().mShowCoin = GetChallengePropCount(201) + "/10";
                DataManager.getCallRewardData().callType = true;
                ProcessSendMsg(1, 10);
                _callReward.m_type = 1;
                _callReward.m_times = 10;



            }
            else
            {
                onItemClickHandle(201);
                return;
            }

        }
        /// <summary>
        /// A single diamond draw goes ahead with any 202 item, 300 or more diamonds, or a free
        /// daily diamond draw; otherwise tip Name17 shows. mShowCoin shows the 202 count when any
        /// are held, and 300 otherwise.
        /// </summary>
        public void OnButtonZuanShiZhaoHuan(GameObject go)
        {

            DataManager.getCallRewardData().isShiKongShiLian = false;
            if (GetChallengePropCount(202) > 0
                || Singleton<UserData>.me.player.Diamond >= 300
                || Singleton<UserData>.me.player.DailyTimes.DiamondRollCard > 0)
            {

                DataManager.getCallRewardData().mSelectId = 2;

                DataManager.getCallRewardData().mButtonName = Singleton<StringManager>.me.GetById(StringIndex.Name283);
                DataManager.getCallRewardData().mShowCoin = GetChallengePropCount(202) > 0 ? GetChallengePropCount(202) + " /1 " : " 300";
                DataManager.getCallRewardData().callType = false;
                ProcessSendMsg(2, 1);
                _callReward.m_type = 2;
                _callReward.m_times = 1;

                return;
            }

            GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name17), 2);

        }

        /// <summary>
        /// A ten-draw diamond needs ten 202 items or at least 2700 diamonds; otherwise the same
        /// Name17 tip shows.
        /// </summary>
        void OnButtonZuanShiShiLianZhao(GameObject go)
        {
            DataManager.getCallRewardData().isShiKongShiLian = false;
            if (GetChallengePropCount(202) >= 10 || Singleton<UserData>.me.player.Diamond >= 2700)
            {
                DataManager.getCallRewardData().mSelectId = 3;

                DataManager.getCallRewardData().mButtonName = Singleton<StringManager>.me.GetById(StringIndex.Name285);
                DataManager.getCallRewardData().mShowCoin = GetChallengePropCount(202) > 10 ? GetChallengePropCount(202) + " /10 " : " 2700";
                DataManager.getCallRewardData().callType = false;
                ProcessSendMsg(2, 10);
                _callReward.m_type = 2;
                _callReward.m_times = 10;
            }
            else
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name17), 2);

            }

        }

        /// <summary>
        /// Type 1 is gold and type 2 is diamond, with times 1 or 10. OpenBagOverflow receives
        /// OnBagOverFlowHandle as its callback; when it returns false, the handler is called here
        /// at once.
        /// </summary>
        void ProcessSendMsg(int iType, int iTimes)
        {
            m_type = iType;
            m_times = iTimes;
            if (PanelManage.me.OpenBagOverflow(OnBagOverFlowHandle) == false)
            {
                OnBagOverFlowHandle();
            }
        }

        /// <summary>
        /// Sends card/roll with the stored type and times, but only when no roll is already waiting
        /// for its reply.
        /// </summary>
        void OnBagOverFlowHandle()
        {
            if (m_bIsStartCardRoll == false)
            {
                HttpMgr.me.SendMsg("card/roll", OnRollCardBack, false,
                    UrlParam.GenParams("type", m_type), UrlParam.GenParams("times", m_times));

                m_bIsStartCardRoll = true;
            }
        }
        /// <summary>
        /// Clears the guard before anything else and hands the reply to the call-reward data. It
        /// then hides this panel, refreshes mShowCoin for diamond draws from the updated counts,
        /// and opens the reward panel.
        /// </summary>
        void OnRollCardBack(List<Net.MsgData> jsonData)
        {
            m_bIsStartCardRoll = false;
            DataManager.getCallRewardData().OnGetReward(jsonData);

            SetVisible(false);
            if (DataManager.getCallRewardData().mSelectId == 3)
            {
                DataManager.getCallRewardData().mShowCoin = GetChallengePropCount(202) >= 10 ? GetChallengePropCount(202) + "/10" : " 2700";
            }
            else if (DataManager.getCallRewardData().mSelectId == 2)
            {
                DataManager.getCallRewardData().mShowCoin = GetChallengePropCount(202) >= 1 ? GetChallengePropCount(202) + "/1" : " 300";
            }

            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CallRewardPanel);

        }
        /// <summary>
        /// Does the same hide-and-switch as a roll reply, but sends no request.
        /// </summary>
        public void ShowEffect()
        {
            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CallRewardPanel);
        }
        public void onCloseBack()
        {
            OnCloseBtnClick(null);
        }
        /// <summary>
        /// After the base close, if the gain data records a source panel type and the current panel
        /// id equals its recorded panel id, the main scene opens with GainPanel.
        /// </summary>
        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
            if (DataManager.getGainData().m_panelType != PanelFromType.Null)
            {
                if (GameData.m_curPanelId == DataManager.getGainData().m_panelId)
                {
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.GainPanel, GameData.MainSceneName);
                }
            }
        }
        /// <summary>
        /// Looks up the scene object named changjing_chouka and caches its CallCardAnimationEvent
        /// in GameData.
        /// </summary>
        public void Set3DSceneObj()
        {
            GameData.Ins.callCardAni = GameObject.Find("changjing_chouka").GetComponent<CallCardAnimationEvent>();
        }
        /// <summary>
        /// Finds the animation component only when none is cached, such as after onHide, and then
        /// resets it with the given card id.
        /// </summary>
        public void showGetCardEffect(int cardId)
        {
            if (GameData.Ins.callCardAni == null)
                Set3DSceneObj();
            GameData.Ins.callCardAni.reset(cardId);
        }
    }
}
