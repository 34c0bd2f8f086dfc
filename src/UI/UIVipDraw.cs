/*
 * Diamond summon panel that shows the featured hero from the soul box data and four soul heads,
 * and sends single or ten-pull roll requests. Initimp caches the widgets and wires the two
 * buttons. Each show clears the roll flag; 0.05 seconds later onDelay runs the guides, requests
 * card/getsoulbox and redraws through ShowVipIcon. A button handler fills the call-reward data and
 * panel, then ProcessSendMsg stores the type and times, passes the bag-overflow check and sends
 * card/roll once. The reply hands its data on, hides this panel and switches to the reward panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using Net;
using Net.Data;
using Card = Client.Data.Card;

namespace UI
{
    public class UIVipDraw : PanelBase
    {
        
        private GameObject m_vipCallBtn;
        private GameObject m_vipMultCallBtn;
        /// <summary>
        /// Six star slots, StarClone0 to StarClone5; ShowVipIcon lights the first
        /// CardTableData.Star of them.
        /// </summary>
        private GameObject[] stars = new GameObject[6];
        private const PanelID id = PanelID.UIVipDrawPanel;
        public GameObject m_backBtn;
        /// <summary>
        /// Set while a card/roll request is out, so further clicks send nothing until
        /// OnRollCardBack clears it; onShow clears it too.
        /// </summary>
        private bool m_bIsStartCardRoll;
        private UISprite m_ThisWeekHero;
        private UISprite m_TodayHero1;
        private UISprite m_TodayHero2;
        private UISprite m_TodayHero3;
        private UISprite m_TodayHero4;
        private string m_HeroIcon;
        private string m_HeroIcon1;
        private string m_HeroIcon2;
        private string m_HeroIcon3;
        private string m_HeroIcon4;
        private UILabel m_needDiamondTxt;
        private UILabel m_ShiLianNeedDimTxt;
        private UiCardModel mModel;
        /// <summary>
        /// m_type and m_times hold the latest request's parameters for OnBagOverFlowHandle, which
        /// may run later as the overflow callback.
        /// </summary>
        private int m_times;
        private int m_type;
        /// <summary>
        /// A roll is allowed when the player has enough diamonds or when this value is zero or
        /// below.
        /// </summary>
        private int mRollDiamondCD;
        /// <summary>
        /// Fetched once when the panel object is built; the handlers write its labels, m_type and
        /// m_times before switching to it.
        /// </summary>
        private UiCallReward _callReward = PanelManage.me.GetPanel<UiCallReward>(PanelID.CallRewardPanel);
        //10连抽屏蔽显示
        public GameObject tiaoFu;
        public GameObject tishiLable;
        public GameObject bgTishi;

        private UILabel mainHeroName;
        private UISprite zhiyeSprite;
        private string zhiyeName;
        private Card card;
        /// <summary>
        /// ShowVipIcon passes only talentSprites[0] to Utils.TalentShow; plus holds the "Jia" child
        /// of each sprite.
        /// </summary>
        private UISprite[] talentSprites = new UISprite[2];
        private GameObject[] plus = new GameObject[2];
        private UITexture m_tex;
        public override string GetResPath()
        {
            return "UiVipDraw.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.UIVipDrawPanel;
        }

    	protected override void Initimp(List<GameObject> prefabs)
    	{
            m_tex = PanelTools.Find<UITexture>(Root, "Bg/Bg");
            Singleton<ResourceManager>.me.SetTexture(m_tex, "UiTexUseCode/Card/Bg1", "Bg1");
    		m_vipCallBtn = PanelTools.Find(Root, "ZuanShiZhaoHuan");
    		m_vipMultCallBtn = PanelTools.Find(Root, "ZuanShiShiLianZhao");
    		UIEventListener.Get(m_vipCallBtn).onClick = OnVipCallHandle;
            // The back button is stored both here and in the inherited m_clostBtn.
            m_backBtn = m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
    		mModel = PanelTools.Find<UiCardModel>(Root, "UiCardModel");
    		UIEventListener.Get(m_vipMultCallBtn).onClick = OnVipShiLianZhaoHandle;
    		tiaoFu = PanelTools.Find(m_vipMultCallBtn, "Tiao");
    		tishiLable = PanelTools.Find(m_vipMultCallBtn, "WenZi 1");
    		bgTishi = PanelTools.Find(m_vipMultCallBtn, "Bg (1)");
            mainHeroName = PanelTools.Find<UILabel>(Root, "Title/Label_Name");
            zhiyeSprite = PanelTools.Find<UISprite>(Root, "Title/ZhiYe");
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i] = PanelTools.Find(Root, "Title/Star/StarClone" + i);
            }
            for (int i = 0; i < talentSprites.Length; i++)
            {
                talentSprites[i] = PanelTools.Find<UISprite>(Root,"ZiZhi/Num" + i);
                plus[i] = PanelTools.Find(talentSprites[i].gameObject, "Jia");
            }

            SetVisible(false);
    	}

        /// <summary>
        /// Ten-pull handler. Both branches apply the same cost rule with a fixed 3600 diamonds.
        /// They mark the reward data with select id 4, the Name285 button text and a 3600 coin
        /// display, request type 2 with 60 times, and set the reward panel's m_type to 2 and
        /// m_times to 60. They differ only in the order of these steps, and the done branch clears
        /// the timer label before setting it.
        /// </summary>
        private void OnVipShiLianZhaoHandle(GameObject go)
        {

            if (UserData.me.player.OneTime.FirstSoulBoxTenDone)
            {
                if (UserData.me.player.Diamond >= 3600 || mRollDiamondCD <= 0)
                {
                    _callReward.m_BiaoTiObj.SetActive(false);
                    DataManager.getCallRewardData().mSelectId = 4;
                    DataManager.getCallRewardData().mButtonName = Singleton<StringManager>.me.GetById(StringIndex.Name285);
                    _callReward.m_ShikongTimesXIanshi.text = string.Empty;
                    DataManager.getCallRewardData().mShowCoin = " " + 3600;
                    DataManager.getCallRewardData().callType = false;
                    ProcessSendMsg(2, 60);
                    _callReward.m_BiaoTIObj2.SetActive(true);
                    _callReward.m_ShikongTimesXIanshi.gameObject.SetActive(true);
                    _callReward.m_ShikongTimesXIanshi.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name965), 1);
                    _callReward.m_type = 2;
                    _callReward.m_times = 60;
                    DataManager.getCallRewardData().isShiKongShiLian = false;
                }
                else
                {
                    GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name17), TipsType.BottomTips);
                }
            }
            else 
            {
                if (UserData.me.player.Diamond >= 3600 || mRollDiamondCD <= 0)
                {
                    _callReward.m_BiaoTiObj.SetActive(false);
                    DataManager.getCallRewardData().mSelectId = 4;
                    DataManager.getCallRewardData().mButtonName = Singleton<StringManager>.me.GetById(StringIndex.Name285);
                    _callReward.m_BiaoTIObj2.SetActive(true);
                    _callReward.m_ShikongTimesXIanshi.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name965), 1);
                    DataManager.getCallRewardData().mShowCoin = " " + DataManager.getCallRewardData().m_souBoxData.NeedDiamond;
                    DataManager.getCallRewardData().callType = false;
                    ProcessSendMsg(2, 60);
                    _callReward.m_times = 60;
                    _callReward.m_type = 2;
                    _callReward.m_ShikongTimesXIanshi.gameObject.SetActive(true);
                    DataManager.getCallRewardData().isShiKongShiLian = false;
                    DataManager.getCallRewardData().mShowCoin = " " + 3600;
                }
                else
                {
                    GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name17), TipsType.BottomTips);
                }
            }
        }
        protected override void onShow()
        {
            base.onShow();
            // Clearing the flag here lets a new roll go out even if an earlier reply never
            // arrived.
            m_bIsStartCardRoll = false;
            Game.Ins.InvokeFun(onDelay, 0.05f);
        }

        /// <summary>
        /// Runs on every update: the ten-pull hint objects stay visible until the player's first
        /// soul-box ten-pull is done, and are hidden after that.
        /// </summary>
        public override void update()
        {
            base.update();
            if (!UserData.me.player.OneTime.FirstSoulBoxTenDone)
            {
                SetHide(true);
            }
            else {
                SetHide(false);
            }
        }

        /// <summary>
        /// The flag goes straight to SetActive, so true shows the three objects rather than hiding
        /// them.
        /// </summary>
        private void SetHide(bool isTrue)
        {
           tiaoFu.SetActive(isTrue);
           tishiLable.SetActive(isTrue);
           bgTishi.SetActive(isTrue);
        }
        /// <summary>
        /// Single summon: allowed when diamonds reach the soul box's NeedDiamond or the cooldown
        /// rule passes. It requests type 2 with 6 times and uses the Name283 button text. Unlike
        /// the ten-pull, it leaves the reward panel's title objects and m_type as they were.
        /// </summary>
        private void OnVipCallHandle(GameObject go)
        {
            if (UserData.me.player.Diamond >= DataManager.getCallRewardData().m_souBoxData.NeedDiamond || mRollDiamondCD <= 0)
            {
                DataManager.getCallRewardData().mSelectId = 4;
                DataManager.getCallRewardData().mButtonName = Singleton<StringManager>.me.GetById(StringIndex.Name283);
                DataManager.getCallRewardData().mShowCoin = " " + DataManager.getCallRewardData().m_souBoxData.NeedDiamond;
                DataManager.getCallRewardData().callType = false;
                ProcessSendMsg(2, 6);
                _callReward.m_times = 6;
            }
            else
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name17), TipsType.BottomTips);
            }
    	}
    	
        /// <summary>
        /// Stores the request for OnBagOverFlowHandle. When OpenBagOverflow returns false, the roll
        /// is sent at once; when it returns true, the handler has been handed to it as a callback
        /// instead.
        /// </summary>
        private void ProcessSendMsg(int iType , int iTimes)
        {
            m_type = iType;
            m_times = iTimes;
            if (!PanelManage.me.OpenBagOverflow(OnBagOverFlowHandle))
            {
                OnBagOverFlowHandle();
            }
        }

        private void OnBagOverFlowHandle()
        {
            // Blocks a second card/roll while one is pending; the flag is set only after SendMsg
            // has been called.
            if (!m_bIsStartCardRoll)
            {
                HttpMgr.me.SendMsg("card/roll", OnRollCardBack, false, UrlParam.GenParams("type", m_type), UrlParam.GenParams("times", m_times));
                m_bIsStartCardRoll = true;
            }
        }

        private void OnRollCardBack(List<MsgData> jsonData)
        {
            m_bIsStartCardRoll = false;
            DataManager.getCallRewardData().OnGetReward(jsonData);
            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CallRewardPanel);
        }

        /// <summary>
        /// Requires m_souBoxData to be set, with a CardID and at least four SoulsID entries. Each
        /// call redraws the featured hero, stars, model, class icon and four soul heads.
        /// </summary>
        public void ShowVipIcon()
        {

            CardTableData data = Singleton<Table<CardTableData>>.me.GetById(DataManager.getCallRewardData().m_souBoxData.CardID);
            card = DataManager.getHeroTuJianData().GetShowCard(data.Id);
            Utils.TalentShow(card, talentSprites[0]);
            // Example: Star 4 lights StarClone0 to StarClone3 with the same sprite and hides the
            // other two.
            for (int i = 0; i < stars.Length; i++)
            {
                if (i < data.Star)
                {
                    stars[i].SetActive(true);
                    stars[i].GetComponent<UISprite>().spriteName = "FuBen/Xing03";
                }
                else
                {
                    stars[i].SetActive(false);
                }
            }
            mModel.UpdateUi(data);
            mModel.gameObject.transform.localPosition = new Vector3(55, -145, 0);
            mModel.enterType = 1;
            // All four head slots follow the same steps. SoulsID[n] supplies the icon from the
            // item table and a VipHeroBtn built from the card-table row with that same id. The
            // "Di" background comes from GameData.m_BgQuality at the item's Quality minus one, so
            // quality 1 uses entry 0. Each Icon sprite is cached on its first lookup.
            if (m_TodayHero1 == null)
                m_TodayHero1 = PanelTools.Find<UISprite>(Root, "UiHeadItemGird1/Icon");
            m_HeroIcon1 = Singleton<Table<ItemData>>.me.GetById(DataManager.getCallRewardData().m_souBoxData.SoulsID[0]).Icon;
            ParameterDef.SetItemAtlasAndIcon(m_TodayHero1, m_HeroIcon1, false);
            mainHeroName.text = data.CardName;
            zhiyeName = data.CardProf.ToString();
            zhiyeSprite.spriteName = "Occupation/" + zhiyeName;
            // VipHeroBtn assigns onClick with =, so rebuilding it on each redraw replaces the
            // slot's handler rather than adding another.
            new VipHeroBtn(PanelTools.Find(Root, "UiHeadItemGird1"), Singleton<Table<CardTableData>>.me.GetById(DataManager.getCallRewardData().m_souBoxData.SoulsID[0]));
            PanelTools.Find<UISprite>(Root, "UiHeadItemGird1/Di").spriteName = GameData.m_BgQuality[Singleton<Table<ItemData>>.me.GetById(DataManager.getCallRewardData().m_souBoxData.SoulsID[0]).Quality - 1];

            if (m_TodayHero2 == null)
                m_TodayHero2 = PanelTools.Find<UISprite>(Root, "UiHeadItemGird2/Icon");
            m_HeroIcon2 = Singleton<Table<ItemData>>.me.GetById(DataManager.getCallRewardData().m_souBoxData.SoulsID[1]).Icon;
            ParameterDef.SetItemAtlasAndIcon(m_TodayHero2, m_HeroIcon2, false);
            new VipHeroBtn(PanelTools.Find(Root, "UiHeadItemGird2"), Singleton<Table<CardTableData>>.me.GetById(DataManager.getCallRewardData().m_souBoxData.SoulsID[1]));
            PanelTools.Find<UISprite>(Root, "UiHeadItemGird2/Di").spriteName = GameData.m_BgQuality[Singleton<Table<ItemData>>.me.GetById(DataManager.getCallRewardData().m_souBoxData.SoulsID[1]).Quality - 1];

            if (m_TodayHero3 == null)
                m_TodayHero3 = PanelTools.Find<UISprite>(Root, "UiHeadItemGird3/Icon");
            m_HeroIcon3 = Singleton<Table<ItemData>>.me.GetById(DataManager.getCallRewardData().m_souBoxData.SoulsID[2]).Icon;
            ParameterDef.SetItemAtlasAndIcon(m_TodayHero3, m_HeroIcon3, false);
            new VipHeroBtn(PanelTools.Find(Root, "UiHeadItemGird3"), Singleton<Table<CardTableData>>.me.GetById(DataManager.getCallRewardData().m_souBoxData.SoulsID[2]));
            PanelTools.Find<UISprite>(Root, "UiHeadItemGird3/Di").spriteName = GameData.m_BgQuality[Singleton<Table<ItemData>>.me.GetById(DataManager.getCallRewardData().m_souBoxData.SoulsID[2]).Quality - 1];

            if (m_TodayHero4== null)
                m_TodayHero4 = PanelTools.Find<UISprite>(Root, "UiHeadItemGird4/Icon");
            m_HeroIcon4 = Singleton<Table<ItemData>>.me.GetById(DataManager.getCallRewardData().m_souBoxData.SoulsID[3]).Icon;
            ParameterDef.SetItemAtlasAndIcon(m_TodayHero4, m_HeroIcon4, false);
            new VipHeroBtn(PanelTools.Find(Root, "UiHeadItemGird4"), Singleton<Table<CardTableData>>.me.GetById(DataManager.getCallRewardData().m_souBoxData.SoulsID[3]));
            PanelTools.Find<UISprite>(Root, "UiHeadItemGird4/Di").spriteName = GameData.m_BgQuality[Singleton<Table<ItemData>>.me.GetById(DataManager.getCallRewardData().m_souBoxData.SoulsID[3]).Quality - 1];

            // The cost label is filled only on its first lookup, so it keeps the NeedDiamond value
            // from that first call.
            if (m_needDiamondTxt == null)
            {
                m_needDiamondTxt = PanelTools.Find<UILabel>(Root, "ZuanShiZhaoHuan/diamondName");
                m_needDiamondTxt.text = DataManager.getCallRewardData().m_souBoxData.NeedDiamond.ToString();
            }
            // Only the lookup happens here; nothing in this class writes its text.
            if (m_ShiLianNeedDimTxt == null)
            {
                m_ShiLianNeedDimTxt = PanelTools.Find<UILabel>(Root, "ZuanShiShiLianZhao/Label");
            }
        }

        private void onDelay()
        {
            // If neither forced summon guide starts, callCardBack runs, and the non-forced Guide16
            // is processed when its condition holds.
            if (!Singleton<GuideManager>.me.StartGuide(GuideType.CallCardCoin) && !Singleton<GuideManager>.me.StartGuide(GuideType.CallCardDiamond))
            {
    			Singleton<GuideManager>.me.callCardBack();
                GuideBase guideBase = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.Guide16);
                if (guideBase.IsFitCondition())
                {
                    guideBase.ProcessGuide();
                }
            }
            // Both branches request the soul box. With cached data, the panel is drawn at once and
            // drawn again when the reply arrives.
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
        /// Stores the SoulBox from the first ACK_SOULBOX message in the reply. ShowVipIcon runs
        /// even when no such message is present, using the data stored earlier.
        /// </summary>
        private void OnSoulBoxHandle(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                MsgData jsonData = listData[i];
                if (jsonData.MsgId == Convert.ToInt32(MsgId.ACK_SOULBOX))
                {
                    SoulBoxMsg info = MsgJson.JsonDeserializeObject<SoulBoxMsg>(jsonData.Data);
                    DataManager.getCallRewardData().m_souBoxData = info.SoulBox;
                    break;
                }
            }
            ShowVipIcon();
        }
    }
}
