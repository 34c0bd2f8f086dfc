/*
 * Runs the main screen panel. Initimp finds its labels, sprites, buttons and red points under Root
 * by path, attaches NGUI click and press handlers, and fills three button lists whose order sets
 * the on-screen grid. onShow, onEnable and PublicUpdate set visibility, red points and layout from
 * the data managers. update() runs every frame: it copies currency, level and VIP values into
 * labels, toggles the online reward and high shop buttons, and throttles the chat refresh. Most
 * handlers hide this panel and ask Game.Ins.SwitchPanel for another. Guide red points lit in
 * onDelayFun share bit numbers in Guide.ClickFunc with the click handlers that clear them and save
 * the bit.
 */
using System;
using System.Collections.Generic;
using Client.Data;
using Common;
using DataMgr;
using Net;
using Net.Data;
using UnityEngine;
using Object = UnityEngine.Object;
using String = System.String;

namespace UI
{
    /// <summary>
    /// Overrides the PanelBase hooks Initimp, onShow, onEnable, onHide and update, plus GetResPath
    /// and GetPanelID. The fields below are filled in Initimp and read by those hooks. Nearly every
    /// use has no null check, so each lookup path must exist in the prefab.
    /// </summary>
    public class UiMain: PanelBase
    {
        /// <summary>
        /// Holds the same value GetPanelID returns.
        /// </summary>
        private const PanelID id = PanelID.MainPanel;
        /// <summary>
        /// Not assigned anywhere in this class.
        /// </summary>
        private Camera mCamera;
        /// <summary>
        /// Team level label under the head cover. update() rewrites it every frame.
        /// </summary>
        private UILabel lvTxt;
        private UILabel nickTxt;
        private UILabel coinTxt;
        private UILabel diamondTxt;
        private UILabel vigourTxt;
        /// <summary>
        /// First VIP digit sprite. update() sets its name, and it is active whenever the VIP block
        /// in update() runs.
        /// </summary>
        private UISprite vipspr1;
        /// <summary>
        /// Second VIP digit sprite. It is shown only for VIP 10 and above.
        /// </summary>
        private UISprite vipspr2;

        private UILabel powerTxt;
        /// <summary>
        /// Head icon sprite. Its sprite name comes from UpdateHead, and a tap opens the team info
        /// panel.
        /// </summary>
        private UISprite spHeadIcon;
        private UISprite spGonghui;
        private UISprite spShenShou;
        /// <summary>
        /// Background sprite of the bottom-right activity button. UpdateIconRefresh swaps its atlas
        /// between the normal and grey main atlases.
        /// </summary>
        private UISprite spHuoDong;
        private UISprite spShop;
        private UISprite spBag;
        private UISprite spBoats;
        private UISprite spKof;
        private UISprite spKuang;
        /// <summary>
        /// Static, so it is shared by all instances of this class. Each Initimp call overwrites it
        /// with that panel's chat button.
        /// </summary>
        public static GameObject chatBtn;
        /// <summary>
        /// Receives press and release events rather than clicks. They drive the long-press tips
        /// logic.
        /// </summary>
        public GameObject mVigourBtn;

        public GameObject m_callBtn;
        public GameObject m_instanceBtn;
        public GameObject m_heroBtn;
        public GameObject m_TaskBtn;
        public GameObject m_GiftBtn;
        public GameObject m_bagBtn;
        public GameObject m_GodBtn;
        public GameObject m_ActivityBtn;
        public GameObject m_ShopBtn;
        public GameObject m_LabourBtn;
        public GameObject m_BoardMessageBtn;
        public GameObject m_ChatBtn;
        public GameObject m_SignBtn;
        public GameObject m_OnlineBtn;
        public GameObject m_GrowthBtn;
        public GameObject m_FirstrechargeBtn;
        public GameObject m_FuLiBtn;
        public GameObject m_HuoDongBtn;
        public GameObject m_BoastsBtn;
        public GameObject m_KofBtn;
        public GameObject m_TuiSongBtn;
        /// <summary>
        /// Drag component on the push button container. ShowTuiSong enables it only when more than
        /// three push items exist.
        /// </summary>
        public UIDragScrollView m_TuiSongPar;
        public GameObject m_SevenLiBaoBtn;
        /// <summary>
        /// Rebirth button. onShow shows it only at or above the NeedLevel of system unlock row 24.
        /// </summary>
        public GameObject m_RelifeM;
        public GameObject m_DailyRed;
        public GameObject m_SevenRed;
        public GameObject m_KownBtn;
        public GameObject m_HighShopBtn;
        public GameObject m_SaintSeiyaBtn;
        public GameObject m_SaintSeiyaRedPoint;
        /// <summary>
        /// Label on the high shop button. SetHighShopXianShi writes the remaining cooldown into it.
        /// </summary>
        public UILabel m_highShopTime;
        public GameObject mSeawayBtn;
        private GameObject m_peakBtn;
        private GameObject mWatchVideoBtn;
        private UILabel mWatchTimeLabel;
        /// <summary>
        /// Bottom-left menu button names. Initimp takes m_heroBtn to m_LabourBtn from indexes 0 to
        /// 4. OnMenuClickHandle turns a tapped button's name back into its index, so reordering
        /// this array changes which panel each button opens.
        /// </summary>
        private string[] MenuNameArr = new string[] {"ButtonCard", "ButtonBag", "Buttonrenwu", "ButtonShop", "ButtonGongHui"};
        /// <summary>
        /// Head red point. RefreshTouXiangRedPoint sets it from the frame data's new-frame check.
        /// </summary>
        public GameObject m_TouXiangRedPoint;
        bool IsfirstClick=true;
        /// <summary>
        /// Set only by handleActivity, which runs after the activity list arrives.
        /// UpdateActivityTips does nothing while this is false.
        /// </summary>
        bool IsActivityCallback = false;
        int tmp = 0;
        /// <summary>
        /// Not read by the shown methods. Power display uses the power field instead.
        /// </summary>
        private int CurrentPower = 0;
        /// <summary>
        /// Time.time at the last press on the vigour button. update() compares against it for the
        /// 0.5 s hold check.
        /// </summary>
        float mPressTime = 0.0f;
        /// <summary>
        /// True between press and release on the vigour button.
        /// </summary>
        bool mPressState = false;
        #region 聊天
        /// <summary>
        /// Four chat line labels. Index 3 is the bottom slot and the one UpdateChat fills first.
        /// </summary>
        private  UILabel[] chats = new UILabel[4];
        /// <summary>
        /// Widgets of the four chat labels. UpdateChat reads their heights to stack the lines.
        /// </summary>
        private UIWidget[] chatLabWidget = new UIWidget[4];
        #endregion
        /// <summary>
        /// While true, every onShow asks the sign panel to run its select handler with a null
        /// argument.
        /// </summary>
        private bool isSignData = true;
        /// <summary>
        /// True until the first onShow has sent the activity request.
        /// </summary>
        private bool cfAcData = true;

        /// <summary>
        /// Tween on the coin label. update() restarts it when the main data raises IfCoinSure.
        /// </summary>
        private UITweener _cointxt;
        private UITweener _vigourtxt;
        /// <summary>
        /// Tween on the diamond label. It restarts for both the coin flag and the vigour flag.
        /// </summary>
        private UITweener _diamondtxt;

		/// <summary>
		/// Red point objects are found once in Initimp. Their state is set through UpdateRedPoint
		/// or SetActive from the matching data manager check.
		/// </summary>
		private GameObject pMailRed;
		private GameObject pTaskRed;
		private GameObject pRollRed;
		private GameObject pRedGodRed;
        private GameObject pHeroRed;
        private GameObject pManiActivityRed;
        private GameObject pOnlineRed;
        private GameObject pLabourRed;
        private GameObject pCanivalRed;
        private GameObject pZhanLiBiPin;
        private GameObject pFirstPay;
        private GameObject pVipRewardRedPoint;
        private GameObject pDialRed;
        /// <summary>
        /// World boss red point. RefreshRedPoint sets it from the world boss data's main-screen
        /// check.
        /// </summary>
        private GameObject pWorldBossRedPoint;

        /// <summary>
        /// Second red point on the hero button. It shows only when new hero fragments exist.
        /// </summary>
        private GameObject pNewHeroRed;
        /// <summary>
        /// Template for greeting bubbles, taken from prefab index 1. GetAirBubbleObject clones it
        /// under Root.
        /// </summary>
        private GameObject m_airBubble;
        /// <summary>
        /// Starts null. onDelayFun fills it from pRedGodRed the first time guide id 1 applies.
        /// OnShowGodAnimation tests it for null before use.
        /// </summary>
        private GameObject m_godTips;
        private GameObject m_bagTips;
        /// <summary>
        /// Starts null and is looked up lazily in onDelayFun. OnActivityShow clears it and guide
        /// bit 3.
        /// </summary>
        private GameObject m_activityTips;
        private GameObject m_instanceTips;
        private GameObject m_shopTips;
        /// <summary>
        /// Starts null and is filled from pLabourRed by guide id 11 in onDelayFun.
        /// OnMenuClickHandle case 4 clears it and guide bit 11.
        /// </summary>
        private GameObject m_labourTips;
        /// <summary>
        /// Background shown by onShow and hidden again when the deferred guide check runs in
        /// onDelayFun.
        /// </summary>
        private GameObject m_maskBg;
        /// <summary>
        /// Template for push entries, taken from prefab index 4. ShowTuiSong clones one per entry.
        /// </summary>
        private GameObject m_TuiSongItem; 

        
		/// <summary>
		/// Stays true until onDelayFun finds team level 16 or more. While true, UpdateActivityTips
		/// returns at once.
		/// </summary>
		private bool IsFirstLogin = true;
        private GameObject m_guidePanel;
        private GameObject m_BgMask;
        private GameObject ximeiButton;
        private GameObject ximeiRedPoint;
        /// <summary>
        /// Laid out in rows of maxBtnCount by UpdateActivityPos, skipping inactive entries.
        /// </summary>
        private List<GameObject> btns = new List<GameObject>();
        /// <summary>
        /// Entries of the folding recharge panel, in the fill order used by UpdateRechargeBtnsPos.
        /// </summary>
        private List<GameObject> rechargeBtns = new List<GameObject>();
        /// <summary>
        /// Top-right activity buttons, in the fill order used by UpdateActivitysBtnsPos.
        /// </summary>
        private List<GameObject> activityBtns = new List<GameObject>();
        /// <summary>
        /// Column count for UpdateActivityPos. CheckSceneWidth sets it to 8 or 6 before the layout
        /// runs.
        /// </summary>
        private int maxBtnCount = 8;
        /// <summary>
        /// Countdown label on the online reward button, written every frame by update().
        /// </summary>
        private UILabel m_TimeLabel;
        /// <summary>
        /// Chat scroll view. onShow passes it to the UI manager to set its panel depth.
        /// </summary>
        private GameObject chatScroll;
        private GameObject acBtn;
        private GameObject firstPayBtn;
        private GameObject duiHuanBtn;
        private GameObject wordBossObj;
        private UILabel m_WorldTimeLabel;
        /// <summary>
        /// Badge shown while an instance drop-rate window is open. UpdateDropRate sets it.
        /// </summary>
        private GameObject instanceDropRate;
        private GameObject adventureDropRate;
        private GameObject instanceBtnTips;
        /// <summary>
        /// Tween on the instance button background. ShowInstanceBtnTip turns it on only below team
        /// level 20.
        /// </summary>
        private UITweener btnTween;
        /// <summary>
        /// VIP red point. update() sets it every frame from the VIP data.
        /// </summary>
        private GameObject m_vipRedPoint;
        /// <summary>
        /// Folding panel holding the recharge entries. acBtn toggles it, and UpdateActivitysBtnsPos
        /// moves it under acBtn.
        /// </summary>
        private GameObject routineChargePanel;
        /// <summary>
        /// Full-screen layer opened together with the folding panel. Tapping it closes both.
        /// </summary>
        private GameObject fingerClick;
        private GameObject accumulateRecharge;
        private GameObject oneDayRecahrge;
        private GameObject multipleRecharge;
        private GameObject valueFund;
        private GameObject limitedTimeRebate;
        private GameObject m_limitedTimeRebateRed;
        private GameObject m_accumulateRechargeRed;
        private GameObject m_oneDayRechargeRed;
        private GameObject m_multipleRechargeRed;
        private GameObject m_valueFundRed;
        private GameObject fuliReward;
        private GameObject m_fuliRewardRed;
        
        private GameObject legendSummonBtn;
        private GameObject m_legendSummonRed;
        /// <summary>
        /// Open state of the folding recharge panel. Only ShowRoutineChargePanel and OnFingerClick
        /// change it.
        /// </summary>
        public bool isClickActBtn;
        /// <summary>
        /// Whole seconds left on the high shop trigger. SetHighShopXianShi recomputes it every
        /// frame.
        /// </summary>
        private int shopTrrigerCd = 0;
        /// <summary>
        /// Current Android activity. Each customer service handler replaces it before calling the
        /// plugin.
        /// </summary>
        private AndroidJavaObject activityContext;
        /// <summary>
        /// Not read by the shown methods.
        /// </summary>
        public int intCount;
        private GameObject jnhBtn;
        private GameObject zhanLiBtn;
        private GameObject FirstPay;
        private GameObject DialButton;
        /// <summary>
        /// Incremented each time the onDelayFun guide chain ends while the team level is below 16.
        /// </summary>
        private int count;
        /// <summary>
        /// Not read by the shown methods.
        /// </summary>
        private bool isHaveShow7DayPanel;
        /// <summary>
        /// Time.time of the last throttled refresh. onShow resets it and update() compares against
        /// it.
        /// </summary>
        private float m_prevStartTime;
        /// <summary>
        /// Last power value shown by UpdatePowerLabel. Zero means nothing has been shown yet.
        /// </summary>
        private int power;
        private Net.Data.Error Erroid;
        /// <summary>
        /// Cleared by UpdateActivityTips once the first-of-session tip check has run to the end.
        /// </summary>
        private bool isCurrentDayFirst = true;
        /// <summary>
        /// Maps a greet id to its bubble object. Entries are hidden rather than removed, so the
        /// pool only grows.
        /// </summary>
        private Dictionary<int, GameObject> m_AirBubblePool = new Dictionary<int, GameObject>();
        public UiMain()
        {   
        }

        /// <summary>
        /// Prefab name that PanelBase loads for this panel.
        /// </summary>
        override public string GetResPath() { return "UiMain2.prefab"; }

        /// <summary>
        /// Returns the same id as the id constant above.
        /// </summary>
        override public PanelID GetPanelID() { return PanelID.MainPanel; }

        /// <summary>
        /// The setter is hit every frame from update(). Only an actual change of level opens the
        /// VIP level-up panel, so equal values return early.
        /// </summary>
        public int VipLevel
        {
            // The VIP level lives on GameData.Ins, not on this panel, so any other writer of
            // m_iVipLevel also changes what the setter compares against.
            get { return GameData.Ins.m_iVipLevel; }
            set
            {
                if (GameData.Ins.m_iVipLevel == value)
                {
                    return;
                }
                int oldLevel = GameData.Ins.m_iVipLevel;
                // The level is stored before SetVipUp runs, so SetVipUp reads the new value
                // through the getter.
                GameData.Ins.m_iVipLevel = value;
                if (oldLevel != GameData.Ins.m_iVipLevel)
                {
                    SetVipUp();
                }
            }
        }

        /// <summary>
        /// Runs the one-time setup from the instantiated prefab. Every later method uses the fields
        /// set here, so this must finish before onShow, update or any handler runs.
        /// </summary>
        override protected void Initimp(List<GameObject> prefabs)
        {
            // Hint label on the instance button. ShowInstanceBtnTip shows it only below team level
            // 20.
            instanceBtnTips = PanelTools.Find(Root, "AnchorBottomRight/ButtonJuQing/Label");
            duiHuanBtn = PanelTools.Find(Root, "AnchorTopRight/DuiHuanBUtton");
            wordBossObj = PanelTools.Find(Root, "AnchorTopRight/WorldBoss");
            m_WorldTimeLabel = PanelTools.Find<UILabel>(Root, "AnchorTopRight/WorldBoss/TimeLabel");
            pWorldBossRedPoint = PanelTools.Find(Root, "AnchorTopRight/WorldBoss/RedPoint");
            // Both top-right buttons are wired here. Their visibility is decided later by onShow
            // and UpdateActivityBtnShow.
            UIEventListener.Get(duiHuanBtn).onClick = OnDuiHuanClick;
            UIEventListener.Get(wordBossObj).onClick = OnWorldBossClick;
            m_TouXiangRedPoint = PanelTools.Find(Root, "AnchorTopLeft/HeadCover/RedPoint");
            m_peakBtn = PanelTools.Find(Root, "AnchorTopLeft/HeadCover/DianFengDengJi");
            // The peak level button starts hidden. Its click handler still opens the peak level
            // panel.
            m_peakBtn.SetActive(false);
            // The air bubble template is prefab index 1 and the push item template is index 4. The
            // prefab list must keep those positions.
            m_airBubble = prefabs[1];
            m_TuiSongItem = prefabs[4];
            // Container that ShowTuiSong clears and refills with push items.
            m_TuiSongBtn = PanelTools.Find(Root, "AnchorBottomRight/TuiSongButton/ScrollView");
            m_TuiSongPar = PanelTools.Find<UIDragScrollView>(Root, "AnchorBottomRight/TuiSongButton");
            lvTxt = PanelTools.Find<UILabel>(Root, "AnchorTopLeft/HeadCover/TouXiang/Label");
            nickTxt = PanelTools.Find<UILabel>(Root, "AnchorTopLeft/HeadCover/Label");
            coinTxt = PanelTools.Find<UILabel>(Root, "AnchorTop/TopArea/CoinSprite/BgSprite/Label");
            diamondTxt = PanelTools.Find<UILabel>(Root, "AnchorTop/TopArea/DiamoadSprite/BgSprite/Label");
            vigourTxt = PanelTools.Find<UILabel>(Root, "AnchorTop/TopArea/VigourSprite/BgSprite/Label");
            // The two VIP digit sprites are found by their child names "1" and "2" under the
            // badge.
            vipspr1 = PanelTools.Find<UISprite>(Root, "AnchorTopLeft/HeadCover/Vip/Dan/1");
            vipspr2 = PanelTools.Find<UISprite>(Root, "AnchorTopLeft/HeadCover/Vip/Dan/2");
            powerTxt = PanelTools.Find<UILabel>(Root, "AnchorTopLeft/HeadCover/JinYan/ZhanLi");
            spHeadIcon = PanelTools.Find<UISprite>(Root, "AnchorTopLeft/HeadCover/HeadSprite");
            spKuang = PanelTools.Find<UISprite>(Root, "AnchorTopLeft/HeadCover/Kuang");
            mVigourBtn = PanelTools.Find(Root, "AnchorTop/TopArea/VigourSprite/BgSprite");
            // Writes the static chatBtn, so the last panel to initialise owns it.
            chatBtn = PanelTools.Find(Root, "AnchorBottomLeft/LiaoTian/ButtonChat");
          
            m_HighShopBtn = PanelTools.Find(Root, "AnchorBottomLeft/GaoJiShangDian");
            // The time label is searched under the high shop button rather than Root.
            m_highShopTime = PanelTools.Find<UILabel>(m_HighShopBtn, "TimeLabel");
            
            m_GrowthBtn = PanelTools.Find(Root, "AnchorTopRight/ButtonGrowth");
            m_SaintSeiyaBtn = PanelTools.Find(Root, "AnchorTopRight/SainSeiya");
            m_SaintSeiyaRedPoint = PanelTools.Find(Root,"AnchorTopRight/SainSeiya/RedPoint");
            // Saint Seiya click records a visit flag before opening the activity.
            UIEventListener.Get(m_SaintSeiyaBtn).onClick = OnShowSaintSeiya;

            spGonghui = PanelTools.Find<UISprite>(Root, "AnchorBottomLeft/ButtonGongHui/Background");
            spShenShou = PanelTools.Find<UISprite>(Root, "AnchorBottomLeft/ButtonZhaoHuanShou/Background");
            spHuoDong = PanelTools.Find<UISprite>(Root, "AnchorBottomRight/ButtonActive/Background");
            spShop = PanelTools.Find<UISprite>(Root, "AnchorBottomLeft/ButtonShop/Background");
            m_shopTips = PanelTools.Find(Root, "AnchorBottomLeft/ButtonShop/RedPoint");
            spBag=PanelTools.Find<UISprite>(Root,"AnchorBottomLeft/ButtonBag/Background");

            m_bagTips = PanelTools.Find(Root, "AnchorBottomLeft/ButtonBag/RedPoint");
            // The bag red point starts hidden. RefreshRedPoint and guide id 2 in onDelayFun can
            // turn it on.
            m_bagTips.SetActive(false);
            spKof = PanelTools.Find<UISprite>(Root, "AnchorTopLeft/kofBUtton/Background");
            spBoats = PanelTools.Find<UISprite>(Root, "AnchorTopLeft/boastsBUtton/Background");
            mSeawayBtn = PanelTools.Find(Root, "AnchorBottomLeft/WeiDaHangLu");
            // m_maskBg is a direct child named "Bg". onShow turns it on and onDelayFun turns it
            // off.
            m_maskBg = PanelTools.FindChild(Root, "Bg");
            // m_BgMask is the notice mask. SetBgMaskShow and OnKonw toggle it.
            m_BgMask = PanelTools.FindChild(Root, "Bg2");
            //vip奖励按钮
            var licaiBtn = PanelTools.Find(Root, "AnchorTopLeft/HeadCover/LiBao");
            // VIP red point child under the gift button. update() drives it from the VIP data.
            m_vipRedPoint = PanelTools.FindChild(licaiBtn, "Dian");
            // The gift button opens the VIP panel in its non-detail view.
            UIEventListener.Get(licaiBtn).onClick = onOpenPacksHandler;

            chatScroll = PanelTools.Find(Root, "AnchorBottomLeft/LiaoTian/ScrollViewBody/ScrollView");
            // The tweens sit on the same objects as the labels they animate.
            _cointxt = coinTxt.GetComponent<UITweener>();
            _vigourtxt = vigourTxt.GetComponent<UITweener>();
            _diamondtxt = diamondTxt.GetComponent<UITweener>();
            ximeiButton = PanelTools.Find(Root, "AnchorTopRight/XiMeiFuLiButton");
            ximeiRedPoint = PanelTools.Find(Root, "AnchorTopRight/XiMeiFuLiButton/RedPoint");
            UIEventListener.Get(spHeadIcon.gameObject).onClick = OnHeadIconClick;
            // The coin plus button opens the diamond-to-coin exchange panel.
            UIEventListener.Get(PanelTools.Find(Root, "AnchorTop/TopArea/CoinSprite/JiaSprite")).onClick = ShowDiamondtoCoin;
            UIEventListener.Get(PanelTools.Find(Root, "AnchorTop/TopArea/VigourSprite/JiaSprite")).onClick = ShowDiamondtoVigour;
            UIEventListener.Get(PanelTools.Find(Root, "AnchorTop/TopArea/DiamoadSprite/JiaSprite")).onClick = ShowDiamondChongzhi;
            // The VIP badge and the diamond plus button share one handler, which tells them apart
            // by the tapped object's name.
            UIEventListener.Get(PanelTools.Find(Root, "AnchorTopLeft/HeadCover/Vip")).onClick = ShowDiamondChongzhi;
            firstPayBtn = PanelTools.Find(Root, "AnchorTopRight/FirstPayButton");
            UIEventListener.Get(firstPayBtn).onClick = ShowFirstPayRewardPanel;
            UIEventListener.Get(PanelTools.Find(Root, "AnchorTopRight/JNHButton")).onClick = ShowCarnivalPanel;
            UIEventListener.Get(ximeiButton).onClick = OnXiMeiBtnClick;
            UIEventListener.Get(m_HighShopBtn).onClick = GoHighShop;
            UIEventListener.Get(PanelTools.Find(Root, "AnchorTopRight/ButtonEmail").gameObject).onClick = OnMailShow;
            m_instanceBtn = PanelTools.Find(Root, "AnchorBottomRight/ButtonJuQing");
            UIEventListener.Get(m_instanceBtn).onClick = OnShowInstance;
            // The tween is a component on the instance button's Background child.
            btnTween = PanelTools.FindChild<UITweener>(m_instanceBtn,"Background");
            m_ActivityBtn = PanelTools.Find(Root, "AnchorBottomRight/ButtonActive");
            UIEventListener.Get(m_ActivityBtn).onClick = OnActivityShow;
            m_SevenLiBaoBtn = PanelTools.Find(Root, "AnchorTopRight/QiRiLiBao");
            UIEventListener.Get(m_SevenLiBaoBtn).onClick = OnQiRiLiBaoShow;
            m_RelifeM = PanelTools.Find(Root, "AnchorTopRight/chongshengtianshi");
            UIEventListener.Get(m_RelifeM).onClick = OnReLifeShow;
            // Summon button. Its handler switches to the call scene and sets a scene-load
            // callback.
            m_callBtn = PanelTools.Find(Root, "AnchorBottomRight/ButtonZhaoHuan");
            UIEventListener.Get(m_callBtn).onClick = OnShowCall;
            m_GiftBtn = PanelTools.Find(Root, "AnchorTopLeft/GiftButton");
            UIEventListener.Get(m_GiftBtn).onClick = OnGiftHandle;
            m_SignBtn = PanelTools.Find(Root, "AnchorTopLeft/SignButton");
            UIEventListener.Get(m_SignBtn).onClick = OnSignHandle;
            m_GodBtn = PanelTools.Find(Root, "AnchorBottomLeft/ButtonZhaoHuanShou");
            UIEventListener.Get(m_GodBtn).onClick = OnShowGodAnimation;
            // The online reward button sits inside the folding recharge panel, so it is hidden
            // whenever that panel is closed.
            m_OnlineBtn = PanelTools.Find(Root, "AnchorTopRight/ChargePanel/OnlineButton");
            UIEventListener.Get(m_OnlineBtn).onClick = OnShowOnlineReward;
            m_FirstrechargeBtn = PanelTools.Find(Root, "AnchorTopLeft/FirstRerchargeButton");
            UIEventListener.Get(m_FirstrechargeBtn).onClick=OnShowFirstRecharge;
            m_FuLiBtn = PanelTools.Find(Root, "AnchorTopLeft/VipReward");
            // The VIP welfare button starts hidden along with its red point.
            m_FuLiBtn.SetActive(false);
            pVipRewardRedPoint = PanelTools.Find(Root, "AnchorTopLeft/VipReward/RedPoint");
            pVipRewardRedPoint.SetActive(false);
            
            UIEventListener.Get(m_peakBtn).onClick = OnPeakLevelHandle;
            // The countdown label is a child of the online button. update() writes it each frame
            // while the reward step is not -1.
            m_TimeLabel = PanelTools.FindChild<UILabel>(m_OnlineBtn,"TimeLabel");

			pMailRed = PanelTools.Find(Root,"AnchorTopRight/ButtonEmail/RedPoint");
			pTaskRed = PanelTools.Find(Root,"AnchorBottomLeft/Buttonrenwu/RedPoint");
			pRollRed = PanelTools.Find(Root, "AnchorBottomRight/ButtonZhaoHuan/RedPoint");
			pRedGodRed = PanelTools.Find(Root, "AnchorBottomLeft/ButtonZhaoHuanShou/RedPoint");
			pManiActivityRed = PanelTools.Find(Root, "AnchorTopRight/HuoDongBUtton/RedPoint");
            pHeroRed = PanelTools.Find(Root, "AnchorBottomLeft/ButtonCard/RedPoint");
            // pNewHeroRed is a second red point on the same hero button as pHeroRed.
            pNewHeroRed = PanelTools.Find(Root, "AnchorBottomLeft/ButtonCard/RedPoint_1");
            pOnlineRed = PanelTools.Find(Root, "AnchorTopRight/ChargePanel/OnlineButton/RedPoint");
            pLabourRed = PanelTools.Find(Root, "AnchorBottomLeft/ButtonGongHui/RedPoint");
            pCanivalRed = PanelTools.Find(Root, "AnchorTopRight/JNHButton/RedPoint");
            pDialRed = PanelTools.Find(Root, "AnchorTopLeft/DialButton/RedPoint");
            pFirstPay = PanelTools.Find(Root, "AnchorTopRight/FirstPayButton/RedPoint");
            m_DailyRed = PanelTools.Find(Root, "AnchorTopLeft/MeiRiQianDao/RedPoint");
            m_SevenRed = PanelTools.Find(Root, "AnchorTopRight/QiRiLiBao/RedPoint");
            // Confirm button on the notice inside Bg2. OnKonw hides the mask and starts the guide
            // check.
            m_KownBtn = PanelTools.Find(Root, "Bg2/UiVipNoticeMain/SureBtn");
            // The guide panel is a sibling under Root's parent, not a child of this panel.
            m_guidePanel = PanelTools.Find(Root.transform.parent.gameObject, "GuidePanel(Clone)");
            // Drop-rate badges shown by UpdateDropRate during their time windows.
            instanceDropRate = PanelTools.Find(Root,"DuoBeiJiangLi1");
            adventureDropRate = PanelTools.Find(Root, "DuoBeiJiangLi2");

            // The notice mask starts shown only when the given instance is recorded and the team
            // level is below 15.
            SetBgMaskShow(Singleton<UserData>.me.player.Instance.Instances.ContainsKey(10206)&&Singleton<UserData>.me.player.TeamLevel<15);
            // The ranking button is wired without keeping a reference.
            UIEventListener.Get(PanelTools.Find(Root,"AnchorTopRight/ButtonRank")).onClick = OpenRankingPanel;
            UIEventListener.Get(m_KownBtn).onClick = OnKonw;
            // onPress fires on both press and release, with the bool telling which one.
            UIEventListener.Get(mVigourBtn).onPress = onPressHandle;
            UIEventListener.Get(chatBtn).onClick = OnChatShow;
            UIEventListener.Get(m_GrowthBtn).onClick = OnGrowthShow;
            UIEventListener.Get(mSeawayBtn).onClick = GotoSeaway;

            // These five lookups depend on the order of MenuNameArr.
            m_heroBtn = PanelTools.Find(Root, "AnchorBottomLeft/" + MenuNameArr[0]);
            m_bagBtn = PanelTools.Find(Root, "AnchorBottomLeft/" + MenuNameArr[1]);
            m_TaskBtn = PanelTools.Find(Root, "AnchorBottomLeft/" + MenuNameArr[2]);
            m_ShopBtn = PanelTools.Find(Root, "AnchorBottomLeft/" + MenuNameArr[3]);
            m_LabourBtn = PanelTools.Find(Root, "AnchorBottomLeft/" + MenuNameArr[4]);
            m_BoardMessageBtn = PanelTools.Find(Root, "AnchorTopLeft/FanKuiButton");
            // The feedback button opens a plugin screen on Android through JNI.
            UIEventListener.Get(m_BoardMessageBtn).onClick = OnBoardMsgClickHandle;
             m_ChatBtn = PanelTools.Find(Root, "AnchorTopRight/ButtonKeFu");
            UIEventListener.Get(m_ChatBtn).onClick = OnChatServiceClickHandle; 
            jnhBtn = PanelTools.Find(Root, "AnchorTopRight/JNHButton");
            // The power contest button is hidden and no handler is attached here.
            zhanLiBtn = PanelTools.Find(Root, "AnchorTopLeft/ZhanLiBiPin");
            zhanLiBtn.SetActive(false);
            DialButton = PanelTools.Find(Root, "AnchorTopLeft/DialButton");
            DialButton.SetActive(false);
            // All five menu buttons share OnMenuClickHandle, which picks an action from the
            // button's name.
            for (int i = 0; i < MenuNameArr.Length; i++)
            {
                UIEventListener.Get(PanelTools.Find(Root, "AnchorBottomLeft/" + MenuNameArr[i])).onClick = OnMenuClickHandle;
            }
            fuliReward = PanelTools.Find(Root, "AnchorTopRight/FuLiReward");
            m_fuliRewardRed = PanelTools.Find(Root, "AnchorTopRight/FuLiReward/RedPoint");
            // The welfare button opens the daily check activity.
            UIEventListener.Get(fuliReward).onClick = onFuliReward;
            acBtn = PanelTools.Find(Root, "AnchorTopRight/HuoDongBUtton");
            UIEventListener.Get(acBtn).onClick = ShowRoutineChargePanel;
            routineChargePanel = PanelTools.Find(Root, "AnchorTopRight/ChargePanel");
            // The folding panel starts closed, which matches isClickActBtn starting false.
            routineChargePanel.SetActive(false);
            fingerClick = PanelTools.Find(Root, "fingerClick");
            fingerClick.SetActive(false);
            // The finger layer starts hidden and closes the folding panel when tapped.
            UIEventListener.Get(fingerClick).onClick = OnFingerClick;
            accumulateRecharge = PanelTools.FindChild(routineChargePanel, "AccumulatedRecharge");
            oneDayRecahrge = PanelTools.FindChild(routineChargePanel, "OneDayRecharge");
            multipleRecharge = PanelTools.FindChild(routineChargePanel, "MultipleRecharge");
            valueFund = PanelTools.FindChild(routineChargePanel, "ValueFund");
            limitedTimeRebate = PanelTools.FindChild(routineChargePanel, "LimitedTimeRebate");
            // Each folding entry's red point is found by its full path from Root.
            m_limitedTimeRebateRed = PanelTools.Find(Root, "AnchorTopRight/ChargePanel/LimitedTimeRebate/RedPoint");
            m_accumulateRechargeRed = PanelTools.Find(Root, "AnchorTopRight/ChargePanel/AccumulatedRecharge/RedPoint");
            m_oneDayRechargeRed = PanelTools.Find(Root, "AnchorTopRight/ChargePanel/OneDayRecharge/RedPoint");
            m_multipleRechargeRed = PanelTools.Find(Root, "AnchorTopRight/ChargePanel/MultipleRecharge/RedPoint");
            m_valueFundRed = PanelTools.Find(Root, "AnchorTopRight/ChargePanel/ValueFund/RedPoint");
            UIEventListener.Get(accumulateRecharge).onClick = OnShowAccumulateRecharge;
            UIEventListener.Get(oneDayRecahrge).onClick = OnShowOneDayRecahrge;
            UIEventListener.Get(multipleRecharge).onClick = OnShowMultipleRecharge;
            UIEventListener.Get(valueFund).onClick = OnShowValueFund;
            UIEventListener.Get(limitedTimeRebate).onClick = OnShowLimitedTimeRebate;
            // The order here is the layout order used by UpdateRechargeBtnsPos.
            rechargeBtns.Add(accumulateRecharge);
            rechargeBtns.Add(oneDayRecahrge);
            rechargeBtns.Add(multipleRecharge);
            rechargeBtns.Add(valueFund);
            rechargeBtns.Add(limitedTimeRebate);
            // The online button goes last, so it fills the position after the visible recharge
            // entries.
            rechargeBtns.Add(m_OnlineBtn);
            legendSummonBtn = PanelTools.Find(Root, "AnchorTopRight/LegendSummonBtn");
            m_legendSummonRed = PanelTools.Find(Root, "AnchorTopRight/LegendSummonBtn/RedPoint");
            UIEventListener.Get(legendSummonBtn).onClick = onLegendSummon;

            mWatchVideoBtn = PanelTools.Find(Root, "AnchorBottomLeft/Advertisement");
            mWatchTimeLabel = PanelTools.Find<UILabel>(mWatchVideoBtn,"TimeLabel");
            UIEventListener.Get(mWatchVideoBtn).onClick = OnShowWatchVideo;
            // The watch video button starts hidden until RefreShowWatchBtn decides from the data.
            mWatchVideoBtn.SetActive(false);
            // The panel is left hidden at the end of setup.
            SetVisible(false);

            for (int i = 0; i < chats.Length; i++)
            {
                // Labels chat1 to chat4 fill slots 0 to 3, so slot 3 is the bottom one.
                chats[i] = PanelTools.Find<UILabel>(Root,"AnchorBottomLeft/LiaoTian/ScrollViewBody/ScrollView/Grid/chat" + (i + 1));
                chatLabWidget[i] = chats[i].GetComponent<UIWidget>();
            }
            // The settings button opens chat channel selection. The area button opens the full
            // chat panel.
            UIEventListener.Get(PanelTools.Find(Root,"AnchorBottomLeft/LiaoTian/ButtonSet")).onClick = OnOpenChatSelectClick;
            UIEventListener.Get(PanelTools.Find(Root,"AnchorBottomLeft/LiaoTian/ButtonArea")).onClick = OnChatShow;
            // The order here is the layout order used by UpdateActivitysBtnsPos.
            activityBtns.Add(fuliReward);
            activityBtns.Add(acBtn);
            activityBtns.Add(legendSummonBtn);
            activityBtns.Add(m_SaintSeiyaBtn);
            activityBtns.Add(m_SevenLiBaoBtn);
            activityBtns.Add(firstPayBtn);
            activityBtns.Add(m_RelifeM);
            activityBtns.Add(wordBossObj);
            activityBtns.Add(jnhBtn);
            activityBtns.Add(duiHuanBtn);
            activityBtns.Add(ximeiButton);
            // The shop manager's activity data is set up once here, after the buttons exist.
            DataMgr.DataManager.getShopDataManager().initACData();
        }

        /// <summary>
        /// Sets each new-style activity button's visibility from the all-activity data. It must run
        /// before the two layout methods, which place only active buttons.
        /// </summary>
        private void UpdateShowNewActivityBtns()
        {
            firstPayBtn.SetActive(DataMgr.DataManager.getAllActivityData().ShowActivityBtns(UiAllActivity.FirstChargeID));
            m_SevenLiBaoBtn.SetActive(DataMgr.DataManager.getAllActivityData().ShowActivityBtns(UiAllActivity.SevenDayLoginID));
            m_SaintSeiyaBtn.SetActive(DataMgr.DataManager.getAllActivityData().ShowActivityBtns(UiAllActivity.SaintSeiyaID));
            legendSummonBtn.SetActive(DataMgr.DataManager.getAllActivityData().ShowActivityBtns(UiAllActivity.LegendSummonID));
            // The fold button follows a combined recharge check rather than one activity id,
            // because it opens a panel of several recharge activities.
            acBtn.SetActive(DataMgr.DataManager.getAllActivityData().ShowRechargeBtn());
            fuliReward.SetActive(DataMgr.DataManager.getAllActivityData().ShowWelfareBtn());
            limitedTimeRebate.SetActive(DataMgr.DataManager.getAllActivityData().ShowActivityBtns(UiAllActivity.LimitedRebate1));
            accumulateRecharge.SetActive(DataMgr.DataManager.getAllActivityData().ShowActivityBtns(UiAllActivity.AccumulatedRechargeID));
            oneDayRecahrge.SetActive(DataMgr.DataManager.getAllActivityData().ShowActivityBtns(UiAllActivity.OneDayRechargeID));
            multipleRecharge.SetActive(DataMgr.DataManager.getAllActivityData().ShowActivityBtns(UiAllActivity.MutipleRechargeID));
            valueFund.SetActive(DataMgr.DataManager.getAllActivityData().ShowActivityBtns(UiAllActivity.ValueFundID));
        }

        /// <summary>
        /// Sets the red point of each button handled by UpdateShowNewActivityBtns from the same
        /// all-activity data.
        /// </summary>
        private void UpdateShowNewActivityRedPoints()
        {
            pFirstPay.SetActive(DataMgr.DataManager.getAllActivityData().ShowRedPoint(UiAllActivity.FirstChargeID));
            m_SevenRed.SetActive(DataMgr.DataManager.getAllActivityData().ShowRedPoint(UiAllActivity.SevenDayLoginID));
            m_SaintSeiyaRedPoint.SetActive(DataMgr.DataManager.getAllActivityData().ShowRedPoint(UiAllActivity.SaintSeiyaID));
            m_legendSummonRed.SetActive(DataMgr.DataManager.getAllActivityData().ShowRedPoint(UiAllActivity.LegendSummonID));
            // The red point on the fold button uses the combined recharge check.
            pManiActivityRed.SetActive(DataMgr.DataManager.getAllActivityData().ShowRechargeRedPoint());
            m_fuliRewardRed.SetActive(DataMgr.DataManager.getAllActivityData().ShowWelfareRedPoint());
            // The limited-time rebate entry has its own red point check instead of ShowRedPoint
            // with its id.
            m_limitedTimeRebateRed.SetActive(DataMgr.DataManager.getAllActivityData().ShowTimedRebateRedPoint());
            m_accumulateRechargeRed.SetActive(DataMgr.DataManager.getAllActivityData().ShowRedPoint(UiAllActivity.AccumulatedRechargeID));
            m_oneDayRechargeRed.SetActive(DataMgr.DataManager.getAllActivityData().ShowRedPoint(UiAllActivity.OneDayRechargeID));
            m_multipleRechargeRed.SetActive(DataMgr.DataManager.getAllActivityData().ShowRedPoint(UiAllActivity.MutipleRechargeID));
            m_valueFundRed.SetActive(DataMgr.DataManager.getAllActivityData().ShowRedPoint(UiAllActivity.ValueFundID));
        }

        /// <summary>
        /// Hides this panel, records the legend summon visit, and opens that panel with its id
        /// selected.
        /// </summary>
        private void onLegendSummon(GameObject go)
        {
            SetVisible(false);
            // The PlayerPrefs flag is written before the red point is recomputed, so it reflects
            // the visit straight away. The first-pay and Saint Seiya handlers follow the same
            // order.
            UnityEngine.PlayerPrefs.SetInt(UiAllActivity.LegendSummonID,1);
            m_legendSummonRed.SetActive(DataMgr.DataManager.getAllActivityData().ShowRedPoint(UiAllActivity.LegendSummonID));
            // The selected id is stored in the activity data before the switch.
            DataMgr.DataManager.getAllActivityData().SetSelectID(UiAllActivity.LegendSummonID);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LegendSummon, null, true);
        }

        /// <summary>
        /// Opens the daily check activity through the all-activity data.
        /// </summary>
        private void onFuliReward(GameObject go)
        {
            DataMgr.DataManager.getAllActivityData().OpenActivityPanel(UiAllActivity.DayCheckID);
        }

        /// <summary>
        /// Handler for acBtn.
        /// </summary>
        private void ShowRoutineChargePanel(GameObject go)
        {
            // The button toggles the folding recharge panel. The full-screen finger layer opens
            // with it so a tap elsewhere closes it through OnFingerClick.
            isClickActBtn = !isClickActBtn;
            routineChargePanel.SetActive(isClickActBtn);
            fingerClick.SetActive(isClickActBtn);
        }

        /// <summary>
        /// Closes the folding panel from the finger layer. Resetting isClickActBtn keeps the next
        /// acBtn tap an opening tap.
        /// </summary>
        private void OnFingerClick(GameObject go)
        {
            isClickActBtn = false;
            routineChargePanel.SetActive(false);
            fingerClick.SetActive(false);
        }

        /// <summary>
        /// Each of these five handlers opens the activity panel for the tapped folding entry. None
        /// of them closes the folding panel.
        /// </summary>
        private void OnShowAccumulateRecharge(GameObject go)
        {
            DataMgr.DataManager.getAllActivityData().OpenActivityPanel(UiAllActivity.AccumulatedRechargeID);
        }
        
        private void OnShowOneDayRecahrge(GameObject go)
        {
            DataMgr.DataManager.getAllActivityData().OpenActivityPanel(UiAllActivity.OneDayRechargeID);
        }

        private void OnShowMultipleRecharge(GameObject go)
        {
            DataMgr.DataManager.getAllActivityData().OpenActivityPanel(UiAllActivity.MutipleRechargeID);
        }

        private void OnShowValueFund(GameObject go)
        {
            DataMgr.DataManager.getAllActivityData().OpenActivityPanel(UiAllActivity.ValueFundID);
        }

        private void OnShowLimitedTimeRebate(GameObject go)
        {
            DataMgr.DataManager.getAllActivityData().OpenActivityPanel(UiAllActivity.LimitedRebate1);
        }

        private void OpenRankingPanel(GameObject go)
        {
            // When CanOpen returns false, nothing opens.
            if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.Ranking,true))
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.RankingPanel,null, true);   
            }
        }

        private void OnReLifeShow(GameObject go)
        {
            // The equipment resolve source is set before the switch so the rebirth panel opens for
            // cards.
            DataMgr.DataManager.getEquipResolveData()._from = ResolveFrom.card;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIRelifeMaster, null, true);
        }

        /// <summary>
        /// Called from PublicUpdate, so the level check repeats on every show.
        /// </summary>
        public void ShowInstanceBtnTip()
        {
            // The tip label and button tween run only below team level 20.
            instanceBtnTips.SetActive(Singleton<UserData>.me.player.TeamLevel < 20);
            btnTween.enabled = Singleton<UserData>.me.player.TeamLevel < 20;
        }

        /// <summary>
        /// Updates the two drop-rate badges from the drop-rate config. With an empty config neither
        /// badge changes and both keep their last state.
        /// </summary>
        public void UpdateDropRate()
        {
            // Key regions 1 and 2 share the adventure badge. All other regions share the instance
            // badge.
            foreach (KeyValuePair<int, DropRate> keyValuePair in DataMgr.DataManager.getNewActivityData().dropRateConf)
            {
                int iId = keyValuePair.Key;
                DropRate dropRate = keyValuePair.Value;
                // The region is the thousands-of-tens part of the key. 20345 / 10000 = 2, so that
                // entry drives the adventure badge, and any region other than 1 or 2 drives the
                // instance badge. Several entries may map to one badge; the last one visited sets
                // it.
                int regionId = iId/10000;
                if (regionId == 1 || regionId == 2)
                {
                    // The window is exclusive at both ends: a server time equal to StartTime or
                    // EndTime counts as closed.
                    adventureDropRate.SetActive(Singleton<ServerTime>.me.serverTime>dropRate.StartTime && Singleton<ServerTime>.me.serverTime<dropRate.EndTime);   
                }
                else
                {
                    instanceDropRate.SetActive(Singleton<ServerTime>.me.serverTime>dropRate.StartTime && Singleton<ServerTime>.me.serverTime<dropRate.EndTime);
                }
            }
        }

        /// <summary>
        /// Handler for the gift button. It opens the VIP panel in its non-detail view.
        /// </summary>
        private void onOpenPacksHandler(GameObject go)
        {
            // The detail flag is set on the VIP panel before the switch opens it.
            PanelManage.me.GetPanel<UiVip>(PanelID.VipPanel).SetisInDetails(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VipPanel, null, true);
        }

        private void GoHighShop(GameObject go)
        {
            // The high shop opens only while its trigger cooldown still has time left. Otherwise
            // the tap does nothing.
            if (Singleton<UserData>.me.player.DailyCDS.VIPShopTriggerCD - Singleton<ServerTime>.me.serverTime > 0)
            {
                SetVisible(false);
                // This panel is hidden before the shop opens.
                DataMgr.DataManager.getShopDataManager().OpenShop(NewShopType.GAOJISHOP);   
            }
        }

        private void GotoSeaway(GameObject go)
        {   
            SetVisible(false);
            // The seaway panel needs its own scene, so the switch loads the scene and the panel
            // together.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.GreatRoute, GameData.SeaWaySceneName, true);
        }

        /// <summary>
        /// Called every frame from update(), which may then hide the button for VIP 5 and above.
        /// </summary>
        public void SetHighShopXianShi()
        {
            // The remaining cooldown in seconds is the trigger time minus server time. The button
            // shows only above team level 8 and below VIP 5. Exactly 0 leaves the current
            // visibility unchanged, and a negative value hides it.
            shopTrrigerCd = Convert.ToInt32(Singleton<UserData>.me.player.DailyCDS.VIPShopTriggerCD - Singleton<ServerTime>.me.serverTime);
            if (shopTrrigerCd > 0 && Singleton<UserData>.me.player.TeamLevel >8 && Singleton<UserData>.me.player.Vip < 5)
            {
                m_HighShopBtn.SetActive(true);
                // Both the visibility and the countdown text are refreshed every frame while the
                // conditions hold.
                m_highShopTime.text = Utils.GetTimeDiffFormatString(shopTrrigerCd);
            }
            else if (shopTrrigerCd < 0)
            {
                m_HighShopBtn.SetActive(false);
            }
        }

        /// <summary>
        /// The exchange button is hidden on every onShow, so this handler runs only if the button
        /// is shown elsewhere.
        /// </summary>
        private void OnDuiHuanClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.DuiHuan, null, true);
        }
        private void OnWorldBossClick(GameObject go)
        {
            // World boss follows the same unlock gate as ranking.
            if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.WorldBoss, true))
            {
                SetVisible(false);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.WorldBossMain, null, true); 
            }
        }

        /// <summary>
        /// Opens the VIP level-up panel after the setter has changed the level.
        /// </summary>
        void SetVipUp()
        {
            UIVipUp UIVP = PanelManage.me.GetPanel<UIVipUp>(PanelID.VipUpPanel);
            // VipLevel already returns the new level at this point.
            UIVP.SetDes(VipLevel);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VipUpPanel, null, true);
        }

        /// <summary>
        /// The seaway button shows only when the seaway data says a boat is attached.
        /// </summary>
        public void UpdateSeawayBtn()
        {
            mSeawayBtn.SetActive(DataMgr.DataManager.getSeawayData().IsBoatAttried());
        }

        /// <summary>
        /// Below team level 16 counts as still in first-login mode (see onDelayFun).
        /// </summary>
        public bool IsLessNeedLevel()
        {
        // Level 16 exactly counts as not below the level, so it ends first-login mode.
        if (Singleton<UserData>.me.player.TeamLevel < 16)
            {
                return true;
            }
            return false;
        }

        private void OnOpenChatSelectClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChatSelect, null, true);
        }
        /// <summary>
        /// Turns the notice mask in Bg2 on or off.
        /// </summary>
        private void SetBgMaskShow(bool isMask)
        {
            m_BgMask.SetActive(isMask);
        }

        private void OnKonw(GameObject go)
        {
            SetBgMaskShow(false);
            // Both activity flags are set before the guide check starts.
            DataMgr.DataManager.getNewActivityData().isFromNewAc = true;
            DataMgr.DataManager.getNewActivityData().m_CanShowAcPanel = true;
            // Goes through PanelManage for the main panel rather than calling showGuide on this
            // instance directly.
            PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).showGuide();
        }

        private void ShowActionPanel(GameObject go)
        {
            // Opens the single activity panel with ActivityType.Null, then hides this panel.
            DataMgr.DataManager.getNewActivityData().OpenSingleActivityPanel(ActivityType.Null);
            SetVisible(false);
        }

        /// <summary>
        /// Handler for the carnival button.
        /// </summary>
        private void ShowCarnivalPanel(GameObject go)
        {
			SetVisible (false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CarnivalPanel, null, true);
        }

        /// <summary>
        /// DialButton is hidden in Initimp and no click is attached to it.
        /// </summary>
        private void ShowDialPanel(GameObject go)
        {
            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.DialMain, null, true);
        }

        /// <summary>
        /// Same order as onLegendSummon: the visit flag is written, then the red point is
        /// recomputed, the id selected and the panel opened.
        /// </summary>
        private void ShowFirstPayRewardPanel(GameObject go)
        {
            UnityEngine.PlayerPrefs.SetInt(UiAllActivity.FirstChargeID,1);
            pFirstPay.SetActive(DataMgr.DataManager.getAllActivityData().ShowRedPoint(UiAllActivity.FirstChargeID));
            DataMgr.DataManager.getAllActivityData().SetSelectID(UiAllActivity.FirstChargeID);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ActivityFirstCharge, null, true);
        }
        /// <summary>
        /// Opens the power contest activity through the single activity panel.
        /// </summary>
        private void ShowZhanLiBiPinPanel(GameObject go)
        {
            DataMgr.DataManager.getNewActivityData().OpenSingleActivityPanel(ActivityType.ForcsRewards);
        }

        
        
        /// <summary>
        /// Opens the feedback board of an Android customer service plugin. It reads the current
        /// activity from UnityPlayer, stores it, and calls a static plugin method with the player's
        /// Uid and that activity.
        /// </summary>
        private void OnBoardMsgClickHandle(GameObject go)
        {
            // The using blocks dispose the JNI class handles when the call returns.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                // currentActivity is the static field UnityPlayer exposes for the running Android
                // activity.
                activityContext = jc.GetStatic<AndroidJavaObject>("currentActivity");
                Debuger.Log("------------------------------------------------------>>>>>>>>>>> AndroidJavaClass");
                
                using (AndroidJavaClass jc1 = new AndroidJavaClass("com.kingsoft.ksgkefu.KsgKefuSdk"))
                {
                    Debuger.Log("------------------------------------------------------>>>>>>>>>>> pluginClass (" +jc1 + ")");
                    if (jc1 != null) {
                      // The player's Uid is the only runtime value passed with the fixed
                      // arguments.
                      jc1.CallStatic("OpenBoardMessage","YOUR_APP_KEY","YOUR_APP_SECRET",Singleton<UserData>.me.player.Uid,"YOUR_GAME_ID",activityContext);
                    }
                }
            }
        }
        /// <summary>
        /// Same steps as OnBoardMsgClickHandle, calling OpenChat instead of OpenBoardMessage.
        /// </summary>
        private void OnChatServiceClickHandle(GameObject go)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                activityContext = jc.GetStatic<AndroidJavaObject>("currentActivity");

                Debuger.Log("------------------------------------------------------>>>>>>>>>>> AndroidJavaClass");
                
                using (AndroidJavaClass jc1 = new AndroidJavaClass("com.kingsoft.ksgkefu.KsgKefuSdk"))
                {
                    Debuger.Log("------------------------------------------------------>>>>>>>>>>> pluginClass (" +jc1 + ")");
                    if (jc1 != null) {
                        jc1.CallStatic("OpenChat","YOUR_APP_KEY","YOUR_APP_SECRET",Singleton<UserData>.me.player.Uid,"YOUR_GAME_ID",activityContext);
                    }
                }
            }
        }
        /// <summary>
        /// Below the required team level, a sound plays and the level-requirement tip shows, and
        /// false is returned.
        /// </summary>
        public bool UiIconCanClick(int teamLevel)
        {
            // A level equal to teamLevel is allowed.
            if (Singleton<UserData>.me.player.TeamLevel < teamLevel)
            {
                SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0003", AudioManager.ChannelName.Sound, false, false);
                // The required level is formatted into the level-requirement string. The 2 is
                // passed through to ShowTips.
                GameData.Ins.ShowTips(string.Format(Singleton <StringManager>.me.GetById(StringIndex.Name73), teamLevel), 2);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Refreshes the whole screen each time it is shown. CheckSceneWidth comes first because
        /// PublicUpdate at the end lays out buttons with maxBtnCount.
        /// </summary>
        override protected void onShow()
        {
            CheckSceneWidth();
            // Gem data is serialised on each show, before the base show runs.
            Singleton<UserData>.me.SerializationGemToBytes();
            base.onShow();
            // The instance panel's data is prepared here, so the instance button opens on current
            // data.
            PanelManage.me.GetPanel<UIInstance>(PanelID.InstancePanel).InitInstanceData();
            if (isSignData)
            {
                PanelManage.me.GetPanel<UISign>(PanelID.SignPanel).OnSlecetSignHandle(null);
            }
            // Called here and again inside PublicUpdate, so the carnival and world boss buttons
            // are set twice per show.
            UpdateActivityBtnShow();
            // Refreshes the activity list in the new activity data on each show.
            DataMgr.DataManager.getNewActivityData().UpdateList();
            (Singleton<Common.GameUIManager>.me).SetUIPanelDepth(chatScroll);
            // The activity network request and chest setup run only on the first show; cfAcData
            // stays false afterwards.
            if (cfAcData)
            {
                // First show only: sends the activity request and sets up the chest data.
                DataMgr.DataManager.getNewActivityData().SendNetMsg();
                DataMgr.DataManager.getChestManager().SetData();
            }
            cfAcData = false;
            // The background mask shows until onDelayFun hides it during the guide check.
            m_maskBg.SetActive(true);
            // Red points are recomputed on each show from the data managers.
            RefreshRedPoint();
            UpdateHead();
            UpdateHeadKuang();
            UpdateIconRefresh();
            Update7DayIcon();
            // Rebuilds the push entries. ShowTuiSong destroys the old ones first.
            ShowTuiSong();
            // Any greeting bubbles left from before are hidden whenever the screen is shown again.
            foreach (GameObject bubble in m_AirBubblePool.Values)
            {
                OnBack(bubble);
            }
            // The chat refresh runs at once here. update() then repeats it at most every 10
            // seconds.
            DataMgr.DataManager.getChatData().UpdateUiMainChatShow();
            DataMgr.DataManager.getHeroTuJianData().getData();
            // Paired with onHide, which turns the main scene off.
            Game.Ins.SetMainSceneShow(true);
            // Restarting the throttle clock here delays the next periodic chat refresh by 10
            // seconds.
            m_prevStartTime = Time.time;
            // No null check is made on the row before NeedLevel is read.
            SystemUnlockData systemUnlockData = Singleton<Table<SystemUnlockData>>.me.GetById(24);
            // System unlock row 24 decides the team level at which the rebirth button appears.
            m_RelifeM.SetActive(Singleton<UserData>.me.player.TeamLevel >= systemUnlockData.NeedLevel?true:false);
            // Runs the shared refresh that also lays out the top-right activity buttons.
            PublicUpdate();
            // The exchange button is hidden on every show, after PublicUpdate has laid out the
            // activity grid.
            duiHuanBtn.SetActive(false);
            // Decides the watch video button and its countdown text.
            RefreShowWatchBtn();
        }
        /// <summary>
        /// Fired when the panel is enabled. The call returns before the data arrives, so nothing
        /// here can rely on the result.
        /// </summary>
        protected override void onEnable()
        {
            // The activity list is fetched each time the panel is enabled. The button visibility
            // and layout that depend on it are refreshed in handleActivity once the data arrives.
            DataMgr.DataManager.getAllActivityData().GetAllActivities(handleActivity);
        }

        /// <summary>
        /// Callback passed to GetAllActivities. Red points and layout are redone, then tips are
        /// checked.
        /// </summary>
        public void handleActivity()
        {
            // Marks that activity data has arrived, which UpdateActivityTips requires before it
            // does anything.
            IsActivityCallback = true;
            // Visibility, red points and both grid layouts are refreshed from the fresh activity
            // data.
            UpdateRedAndPos();
            UpdateActivityTips();
        }

        /// <summary>
        /// Public so other code can redo the new-style activity buttons after their data changes.
        /// </summary>
        public void UpdateRedAndPos()
        {
            // Visibility must be set before positioning, because the layout skips inactive
            // buttons.
            UpdateShowNewActivityBtns();
            UpdateShowNewActivityRedPoints();
            UpdateRechargeBtnsPos();
            UpdateActivitysBtnsPos();
        }
        /// <summary>
        /// Shared refresh used by onShow. UpdateActivitysBtnsPos also runs inside XiMeiBtnState,
        /// and the final call here sets the positions that stay.
        /// </summary>
        public void PublicUpdate()
        {
            // Sets the XiMei button and its red point, then lays out both button groups.
            XiMeiBtnState();
            UpdateActivityPos();
            UpdateSeawayBtn();
            ShowInstanceBtnTip();
            UpdateActivityBtnShow();
            UpdatePowerLabel();
            // The last layout call here uses the visibility set by the calls above it.
            UpdateActivitysBtnsPos();
        }

        /// <summary>
        /// Tips are shown only after the first-login guide flow has finished and the activity list
        /// callback has arrived. Nothing is cleared if the data layer already has a tip to show.
        /// </summary>
        public void UpdateActivityTips()
        {
            // During first-login mode tips stay queued. onDelayFun calls this method again once
            // the mode ends.
            if (IsFirstLogin)
            {
                return;
            }
            if (!IsActivityCallback)
            {
                return;
            }
            // When CheckActivityTip returns true, the rest of the method is skipped and the tips
            // are left untouched.
            if(DataMgr.DataManager.getAllActivityData().CheckActivityTip())
            {
                return;
            }
            // Both times are converted with Utils.GetTime from their string form. Only the Day,
            // Hour and Minute fields are compared below.
            DateTime now_Day = Utils.GetTime(Singleton<ServerTime>.me.serverTime.ToString());
            DateTime now_ = DateTime.Parse(now_Day.ToString("yyyy-MM-dd HH:mm"));
            // The last logout time comes from the player's Other data.
            DateTime last_Day = Utils.GetTime(Singleton<UserData>.me.player.Other.LastLogoutTime.ToString());
            DateTime last_ = DateTime.Parse(last_Day.ToString("yyyy-MM-dd HH:mm"));
            bool isMinute = false;
            // Same day and hour but an earlier minute than the last logout is treated like a new
            // day for the first-of-day check.
            isMinute = now_Day.Day == last_Day.Day && now_Day.Hour == last_Day.Hour && now_Day.Minute - last_Day.Minute < 0;
            // Only the first pass in this session may keep a queued tip. Later calls always clear
            // the tips.
            if (isCurrentDayFirst)
            {
                // A different day number, or the same hour with an earlier minute, takes the
                // queued-tip path.
                if (now_Day.Day != last_Day.Day || isMinute)
                {
                    // Takes one queued tip. A non-empty result returns before isCurrentDayFirst is
                    // cleared, so the next call checks the queue again.
                    string StoredActivityTip = DataMgr.DataManager.getAllActivityData().TryDequeueActivityTip();
                    if (!string.IsNullOrEmpty(StoredActivityTip))
                    {
                        return;
                    }
                }
                // Reached when no queued tip was taken, or when the day matched. After this, every
                // call clears the tips.
                isCurrentDayFirst = false;
            }
            // Clears the tips whenever the early returns above were not taken.
            DataMgr.DataManager.getAllActivityData().ActivityTipClear();
        }

        /// <summary>
        /// Shows the XiMei button while that activity is alive. Its red point is updated only while
        /// the button is visible, so a hidden button keeps its old red point state.
        /// </summary>
        public void XiMeiBtnState()
        {
            ximeiButton.SetActive(DataMgr.DataManager.getNewActivityData().CheckActivityAlive(ActivityType.CfXiMei));
            if (ximeiButton.activeSelf)
            {
                UpdateRedPoint(ximeiRedPoint, DataMgr.DataManager.getNewActivityData().CheckRedPointCfXiMei()); 
            }
            // Both layouts are redone because the XiMei button is in the top-right group.
            UpdateActivityPos();
            UpdateActivitysBtnsPos();
        }

        /// <summary>
        /// Carnival and world boss visibility follow the new activity data. Neither changes layout
        /// by itself.
        /// </summary>
        public void UpdateActivityBtnShow()
        {
            // jnhBtn is in activityBtns, so its visibility shifts the buttons that come after it
            // in the grid.
            jnhBtn.SetActive(DataMgr.DataManager.getNewActivityData().CheckActivityAlive(ActivityType.OpenDressCarnival));
            wordBossObj.SetActive(DataMgr.DataManager.getNewActivityData().IsWorldBossOpen());
        }

        /// <summary>
        /// Lays out btns in a grid starting at (318, -110), 100 units apart horizontally and
        /// vertically.
        /// </summary>
        public void UpdateActivityPos()
        {
            int index = 0;
            for (int i = 0; i < btns.Count; i++)
                if (btns[i].activeSelf)
                {
                    // Lays active buttons in rows of maxBtnCount, 100 units apart, ignoring
                    // inactive ones. With 8 per row, the tenth active button (index 9) lands at
                    // column 1, row 1: (418, -210, 0).
                    btns[i].transform.localPosition = new Vector3(318 + (index%maxBtnCount)*(100), -110 - 100*(index/maxBtnCount), 0);
                    index++;
                } 

        }

        /// <summary>
        /// Packs the visible recharge entries into a four-column grid from (-155, 16).
        /// </summary>
        public void UpdateRechargeBtnsPos()
        {
            int index = 0;
            for (int i = 0; i < rechargeBtns.Count; i++)
            {
                if (rechargeBtns[i].activeSelf)
                {
                    // The integer division happens before the cast, so h is a whole row number.
                    // Four buttons per row, 90 wide and 93 high. Index 5 gives w = 1, h = 1: (-65,
                    // -77, 0).
                    float h = (float) (index / 4);
                    float w = (float) (index % 4);
                    rechargeBtns[i].transform.localPosition = new Vector3( -155 + w * 90, 16 - 93 * h,0);
                    index++;  
                }  
            }
        }

        /// <summary>
        /// Packs the visible activity buttons leftward from the top-right, then places two
        /// dependent objects from the resulting positions.
        /// </summary>
        public void UpdateActivitysBtnsPos()
        {
            int index = 0;
            for (int i = 0; i < activityBtns.Count; i++)
            {
                if (activityBtns[i].activeSelf)
                {
                    // Six buttons per row, growing leftward from x = -42 with a step of 82, and
                    // rows 87 apart. Index 7 gives r = 1, l = 1: (-124, -210, 0). List order set
                    // in Initimp is the on-screen order.
                    float l = (float) (index / 6);
                    float r = (float) (index % 6);
                    activityBtns[i].transform.localPosition = new Vector3(-42 - r * 82, -123 - 87 * l, 0);
                    index++;  
                }  
            }
            // The first-pay button is nudged up 20 after the grid is laid out. Doing it earlier
            // would be overwritten by the loop.
            Vector3 firstPayPosition = firstPayBtn.transform.localPosition;
            // Applied to the current position whether or not the first-pay button is active.
            firstPayBtn.transform.localPosition = new Vector3(firstPayPosition.x, firstPayPosition.y + 20, 0);
            // The folding recharge panel is placed relative to the activity button it drops from,
            // so it follows that button wherever the grid put it.
            Vector3 foldingPosition = acBtn.transform.localPosition;
            routineChargePanel.transform.localPosition = new Vector3(foldingPosition.x - 100, foldingPosition.y - 123, 0);
        }

        /// <summary>
        /// Wider aspect ratios (above 1.35) fit 8 buttons per row; narrower ones fit 6. This must
        /// run before UpdateActivityPos, as onShow does.
        /// </summary>
        private void CheckSceneWidth()
        {
            // A ratio of exactly 1.35 takes the six-column branch.
            if (Game.Ins.fScreenPx > 1.35f)
            {
                maxBtnCount = 8;
            }
            else
            {
                maxBtnCount = 6;
            }
        }
        /// <summary>
        /// Opens the VIP panel at the first VIP level with an unclaimed gift. This handler is not
        /// attached to any button here.
        /// </summary>
        private void OnVipRewardClick(GameObject go)
        {
            int vipLevel = IsOpenVipLevel();
            // Above 15 means IsOpenVipLevel found no claimable VIP gift, so the entry button is
            // hidden before the panel opens.
            if (vipLevel > 15)
            {
                m_FuLiBtn.SetActive(false);
            }
            SetVisible(false);
            PanelManage.me.GetPanel<UiVip>(PanelID.VipPanel).SetisInDetails(false);
            // The result, which may be 16, is stored on the VIP data for the VIP panel to read.
            DataMgr.DataManager.getVipData().vipReward = vipLevel;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VipPanel, null, true);
        }

        /// <summary>
        /// Handler for the peak level button, which starts hidden.
        /// </summary>
        private void OnPeakLevelHandle(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.PeakLevelPanel, null, true);            
        }

        /// <summary>
        /// Rebuilds the four chat labels from the main data's chat list and restacks them by
        /// height. With an empty list all four are blanked, and the stacking loop still runs.
        /// </summary>
        public void UpdateChat()
        {
            // The list is read as is. Its last element is treated as the newest message.
            List<ChatData> list = DataMgr.DataManager.getUiMainData().chatList;
            // This local count hides the field of the same name.
            int count = list.Count;
            // Fills the four chat slots from the bottom (index 3) up, newest message at the
            // bottom. With 2 messages, slots 0 and 1 are blanked, slot 3 gets list[1] and slot 2
            // gets list[0]. With more than 4 messages only the last 4 are shown.
            for (int i = 3; i >= 0; i--)
            {
                // With four or more messages this test never passes, so every slot is filled.
                if (i < (4 - list.Count))
                {
                    chats[i].text = String.Empty;
                    continue;
                }
                // count walks backwards from the end of the list, one step per filled slot.
                count--;
                // A negative PID gets its own prefix, and type 0 a second prefix. The bracketed
                // hex runs are NGUI colour tags wrapped around the prefix text.
                if (list[count].PID < 0)
                {
                    chats[i].text = "[1EBDF1FF]" + Singleton<StringManager>.me.GetById(StringIndex.Name945) + "[FFFFFFFF]" + list[count].Content;
                }
                else if (list[count].type == 0)
                {
                    chats[i].text = "[34FF68FF]" + Singleton<StringManager>.me.GetById(StringIndex.Name946) + "[FFFFFFFF]" + list[count].Nick + "：" + list[count].Content;
                }
                else
                {
                    chats[i].text = "[A30000FF]" + Singleton<StringManager>.me.GetById(StringIndex.Name947) + "[FFFFFFFF]" + list[count].Nick + "：" + list[count].Content;
                }
            }
            // Slot 3 keeps its prefab position and is the anchor the others stack on.
            for (int i = chats.Length - 2; i >= 0; i--)
            {
                // Stack the labels upward from the bottom slot. Each label sits above the one
                // below it by that one's height, so multi-line messages push older ones up. The
                // loop runs from index 2 down to 0 so each step uses a position that has already
                // been moved.
                chats[i].transform.localPosition = chats[i + 1].transform.localPosition +new Vector3(0, chatLabWidget[i + 1].height);
            }
        }
        /// <summary>
        /// Walks VIP levels 1 to 15 and stops at the first one whose gift flag is unset and that
        /// has at least one real reward. A level that is already claimed, or that has nothing to
        /// give, is skipped. If every level is skipped the result is 16, which OnVipRewardClick
        /// treats as nothing left.
        /// </summary>
        private int IsOpenVipLevel()
        {
            // Worked case: levels 1 and 2 already claimed and level 3 unclaimed with a reward
            // gives 1 + 1 + 1 = 3 when the loop breaks.
            int vipLevel = 1;
            for (int i = 1; i <= 15; i++)
            {
                // The flag for level i is read from the player's VipGift event value.
                bool isValue = Utils.getGuideCommonValue(i, (int)Singleton<UserData>.me.player.Event.VipGift);
                if (isValue == false)
                {
                    // The table row is fetched only for unclaimed levels. CheckVipData
                    // dereferences it without a null check.
                    VipLevelData vipLevelData = Singleton<Table<VipLevelData>>.me.GetById(i);
                    if (CheckVipData(vipLevelData))
                    {
                        break;
                    }
                    // An unclaimed level with no rewards is skipped like a claimed one.
                    vipLevel += 1;
                }
                else
                {
                    vipLevel += 1;   
                }
            }
            return vipLevel;
        }

        /// <summary>
        /// Each reward slot is read with index 0 for the id and index 2 for the amount. Every
        /// Reward array must have at least three elements.
        /// </summary>
        private bool CheckVipData(VipLevelData data)
        {
            // A reward slot counts as empty when its amount ([2]) is 0 or its id ([0]) is -1. True
            // as soon as any of the five slots holds something.
            if (data.Reward1[2] == 0 || data.Reward1[0] == -1)
            {
                if (data.Reward2[2] == 0 || data.Reward2[0] == -1)
                {
                    if (data.Reward3[2] == 0 || data.Reward3[0] == -1)
                    {
                        if (data.Reward4[2] == 0 || data.Reward4[0] == -1)
                        {
                            if (data.Reward5[2] == 0 || data.Reward5[0] == -1)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Called from OnKonw through PanelManage. A hidden panel skips the guide check.
        /// </summary>
        public void showGuide()
        {
            // The guide check is deferred by 0.1 s, and only while this panel is visible.
            if (IsVisible())
            {
                Game.Ins.InvokeFun(onDelayFun, 0.1f);
            }
        }

        /// <summary>
        /// Rebuilds the push entries for the player's current team level. With no entries the
        /// container is left empty and dragging is off.
        /// </summary>
        public void ShowTuiSong()
        {
            // The data layer picks the unlock rows for this team level. Sorting then fixes the
            // bottom-to-top order.
            List<SystemUnlockData> tuiSongSystemUnlockData = DataMgr.DataManager.getNewActivityData().getNowTuiSongData(Singleton<UserData>.me.player.TeamLevel);
            tuiSongSystemUnlockData.Sort(Utils.CompareBySystemUnlock);
            // The old items are destroyed before rebuilding, so repeated onShow calls do not stack
            // entries. Items are 110 apart, and dragging is enabled only with more than 3 items,
            // when they overflow the visible area.
            PanelTools.DestroyGameObject(m_TuiSongBtn);
            for (int i = 0; i < tuiSongSystemUnlockData.Count; i++)
            {
                GameObject go = PanelTools.AddChild(m_TuiSongBtn,m_TuiSongItem);
                // Items stack upward from y = 0, so the third item sits at (45, 220, 0).
                go.transform.localPosition = new Vector3(45,110*i,0);
                go.GetComponent<UIDragScrollView>().enabled = tuiSongSystemUnlockData.Count >3 ?true:false;
                // The TuiSongItem is not stored. It gets the unlock row and the new object when it
                // is constructed.
                new TuiSongItem(tuiSongSystemUnlockData[i], go);
            }
            m_TuiSongPar.enabled = tuiSongSystemUnlockData.Count > 3 ? true : false;
        }

        /// <summary>
        /// Opens the XiMei activity directly, without hiding this panel.
        /// </summary>
        private void OnXiMeiBtnClick(GameObject go)
        {
            DataMgr.DataManager.getNewActivityData().OpenSingleActivityPanel(ActivityType.CfXiMei);
        }

        /// <summary>
        /// Deferred guide check started by showGuide. It lights red points for unlocked features
        /// not yet clicked, then tries the main guide chain.
        /// </summary>
        private void onDelayFun()
        {
            // m_curCanOpenId is reset to -1 so that, after the loop, any other value shows that
            // one of the unlock guides claimed the screen. In that case the later guide chain is
            // skipped.
            Singleton<GuideManager>.me.m_curCanOpenId = -1;
            // Hides the background mask that onShow turned on.
            m_maskBg.SetActive(false);
            // Walks the whole unlock table. Null rows are skipped by the check below.
            for (int i=0;i <Singleton<Table<SystemUnlockData>>.me.datas.Length;i++)
            {
                SystemUnlockData data = Singleton<Table<SystemUnlockData>>.me.datas[i];
                // Passing false here, unlike the click handlers, keeps the check for each row
                // separate from the tap path.
                if (data != null && Singleton<SystemUnlockShowData>.me.CanOpen((SystemUnlockType) data.Id, false))
                {
                    // Features whose first-click flag is already stored in Guide.ClickFunc get no
                    // red point or guide again.
                    if (Utils.getGuideCommonValue(data.Id, Singleton<UserData>.me.player.Guide.ClickFunc))
                    {
                        continue;
                    }

                    // Each case lights the red point of the button the feature lives on. Most also
                    // start an activity guide with the index shown. The click handlers clear the
                    // same bit numbers (1, 2, 3, 9, 11) when the button is tapped.
                    switch (data.Id)
                    {
                        case 1:
                            // The tip objects are looked up lazily and cached, so later checks in
                            // the click handlers can test them for null.
                            if (m_godTips == null)
                            {
                                m_godTips = pRedGodRed;    
                            }
                            m_godTips.SetActive(true);
                            break;
                        case 2:
                            // The bag red point was found in Initimp, so no lazy lookup is needed.
                            m_bagTips.SetActive(true);
                            break;
                        case 3:
                            if (m_activityTips == null)
                            {
                                m_activityTips = PanelTools.Find(Root, "AnchorBottomRight/ButtonActive/RedPoint");
                            }
                            m_activityTips.SetActive(true);
                            break;
                        case 51:
                            if (m_activityTips == null)
                            {
                                m_activityTips = PanelTools.Find(Root, "AnchorBottomRight/ButtonActive/RedPoint");
                            }
                            m_activityTips.SetActive(true);
                            Singleton<GuideManager>.me.ActivityOpenGuide(8);
                            break;
                        case 4:
                            if (m_activityTips == null)
                            {
                                m_activityTips = PanelTools.Find(Root, "AnchorBottomRight/ButtonActive/RedPoint");
                            }
                            m_activityTips.SetActive(true);
                            Singleton<GuideManager>.me.ActivityOpenGuide(3);
                            break;
                        // Id 5 is unlocked but lights nothing and starts no guide.
                        case 5:
                            break;
                        case 6:
                            if (m_activityTips == null)
                            {
                                m_activityTips = PanelTools.Find(Root, "AnchorBottomRight/ButtonActive/RedPoint");
                            }
                            m_activityTips.SetActive(true);
                            Singleton<GuideManager>.me.ActivityOpenGuide(4);
                            break;
                        case 8:
                            if (m_activityTips == null)
                            {
                                m_activityTips = PanelTools.Find(Root, "AnchorBottomRight/ButtonActive/RedPoint");
                            }
                            m_activityTips.SetActive(true);
                            Singleton<GuideManager>.me.ActivityOpenGuide(5);
                            break;
                        // The shop red point was found in Initimp. FirstOpenShop clears it and bit
                        // 9.
                        case 9:
                            m_shopTips.SetActive(true);
                            break;
                        case 10:
                            if (m_activityTips == null)
                            {
                                m_activityTips = PanelTools.Find(Root, "AnchorBottomRight/ButtonActive/RedPoint");
                            }
                            m_activityTips.SetActive(true);
                            Singleton<GuideManager>.me.ActivityOpenGuide(2);
                            break;
                        // Reuses the labour red point found in Initimp.
                        case 11:
                            if (m_labourTips == null)
                            {
                                m_labourTips = pLabourRed;
                            }
                            m_labourTips.SetActive(true);
                            break;
                        case 12:
                            if (m_activityTips == null)
                            {
                                m_activityTips = PanelTools.Find(Root, "AnchorBottomRight/ButtonActive/RedPoint");
                            }
                            m_activityTips.SetActive(true);
                            Singleton<GuideManager>.me.ActivityOpenGuide(1);
                            break;
                        // Id 13 starts the equip guide and lights no red point.
                        case 13:
                            Singleton<GuideManager>.me.EquipOnGuide();
                            break;
                        case 14:
                            if (m_activityTips == null)
                            {
                                m_activityTips = PanelTools.Find(Root, "AnchorBottomRight/ButtonActive/RedPoint");
                            }
                            m_activityTips.SetActive(true);
                            Singleton<GuideManager>.me.ActivityOpenGuide(0);
                            break;
                        case 15:
                            if (m_activityTips == null)
                            {
                                m_activityTips = PanelTools.Find(Root, "AnchorBottomRight/ButtonActive/RedPoint");
                            }
                            m_activityTips.SetActive(true);
                            Singleton<GuideManager>.me.ActivityOpenGuide(6);
                            break;
                        // The world boss guide and red point apply only while the boss is open for
                        // everyone.
                        case 20:
                            if (DataMgr.DataManager.getNewActivityData().IsWorldBossOpenForAll())
                            {
                                if (m_activityTips == null)
                                {
                                    m_activityTips = PanelTools.Find(Root, "AnchorBottomRight/ButtonActive/RedPoint");
                                }
                                m_activityTips.SetActive(true);
                                Singleton<GuideManager>.me.ActivityOpenGuide(9);
                            }
                            break;
                        case 21:
                            if (m_activityTips == null)
                            {
                                m_activityTips = PanelTools.Find(Root, "AnchorBottomRight/ButtonActive/RedPoint");
                            }
                            m_activityTips.SetActive(true);
                            Singleton<GuideManager>.me.ActivityOpenGuide(7);
                            break;
                        case 61:
                            if (m_activityTips == null)
                            {
                                m_activityTips = PanelTools.Find(Root, "AnchorBottomRight/ButtonActive/RedPoint");
                            }
                            m_activityTips.SetActive(true);
                            Singleton<GuideManager>.me.ActivityOpenGuide(10);
                            break;
                        // Ids not listed above are passed over with no red point.
                        default:
                                break;
                    }
                }
            }
            // A guide claimed in the loop above ends the check here.
            if (Singleton<GuideManager>.me.m_curCanOpenId != -1)
            {
                return;
            }
            // When ReGuideMain returns true the rest of the chain is skipped.
            if (Singleton<GuideManager>.me.ReGuideMain())
            {
                return;
            }
            // Uid and nick are compared as strings for the step-1 test below.
            string UID = Singleton<UserData>.me.player.User.Uid;
            string NICK = Singleton<UserData>.me.player.User.Nick;
            // The guide is not restarted while step 1 of the guide panel is on screen for a player
            // whose nick still equals the uid.
            if (Singleton<GuideManager>.me.stepCount==1 && UID == NICK && PanelManage.me.GetPanel<UIGuidePanel>(PanelID.GuidePanel).IsVisible())
            {
                return;
            }
            // MainCallCard is tried first, then MainInstance. The first-login update runs only
            // when neither guide starts.
            if (!Singleton<GuideManager>.me.StartGuide(GuideType.MainCallCard))
            {
                // Reached only when the MainCallCard guide did not start.
                if (!Singleton<GuideManager>.me.StartGuide(GuideType.MainInstance))
                {
                    // Players below level 16 stay in first-login mode and only bump the counter.
                    // The first time the level check passes, IsFirstLogin flips to false and the
                    // deferred activity tips run once.
                    bool CurFirstLogin = IsFirstLogin;
                    if (IsLessNeedLevel())
                    {
                        // The counter only ever grows here. No method in this class reads it.
                        count++;   
                    }
                    else
                    {
                        IsFirstLogin = false;
                    }
                    if (CurFirstLogin && CurFirstLogin != IsFirstLogin)
                    {
                        UpdateActivityTips();
                    }
                }
            }
        }

        /// <summary>
        /// Checks days 1 to 7. Returning on the first day at 0 leaves the button as it was.
        /// </summary>
        public void Update7DayIcon()
        {
            // The seven-day gift button is hidden only once every one of the seven days reports a
            // non-zero state. A single day at 0 keeps it.
            for (int i = 1; i <= 7; i++)
            {
                if (DataMgr.DataManager.getMainActivityData().getDaysForSeven(i) == 0)
                {
                    return;
                }
            }
            m_GiftBtn.SetActive(false);
        }

        /// <summary>
        /// Greys the five bottom buttons whose systems are still locked. The check passes false,
        /// like onDelayFun.
        /// </summary>
        public void UpdateIconRefresh()
        {
            UpdateIcon(spGonghui,Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.LabourOpen,false));
            UpdateIcon(spHuoDong,Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.ActivityOpen,false));
            UpdateIcon(spShop,Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.ShopOpen,false));
            UpdateIcon(spBag,Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.BagOpen,false));
            UpdateIcon(spShenShou,Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.GodSystemOpen,false));
        }

        /// <summary>
        /// Only the atlas changes. Each sprite keeps its name, so both atlases must contain it.
        /// </summary>
        public void UpdateIcon(UISprite Type,bool isCanOpen)
        {
            if (isCanOpen)
            {
                // Unlocked systems use the normal main atlas.
                Type.atlas = Game.Ins.m_atlasALlPrefab.atlasMain;
            }
            else
            {
                Type.atlas = Game.Ins.m_atlasALlPrefab.atlasMainGrey;
            }
        }


        /// <summary>
        /// Both the chat button and the chat area open the full chat panel.
        /// </summary>
        private void OnChatShow(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChatPanel, null, true);
        }

        /// <summary>
        /// Opens the VIP panel in its detail view after hiding this one. It is not attached to a
        /// button here.
        /// </summary>
        private void OnPay(GameObject go)
        {
			SetVisible(false);
			PanelManage.me.GetPanel<UiVip>(PanelID.VipPanel).SetisInDetails(true);
			Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VipPanel, null, true);
        }

        /// <summary>
        /// Opens the growth panel without hiding this one.
        /// </summary>
        private void OnGrowthShow(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GrowthPanel, null, true);
        }
        /// <summary>
        /// Clears the god red point and guide bit 1 if it was lit, then opens the god panel when
        /// that system is unlocked.
        /// </summary>
        public void OnShowGodAnimation(GameObject go)
        {
            // The guide bit is saved only when the red point was showing, so an ordinary tap sends
            // nothing to the server.
            if (m_godTips && m_godTips.activeSelf)
            {
                m_godTips.SetActive(false);
                // Sets bit 1 in ClickFunc, which onDelayFun tests to skip id 1 from then on.
                Singleton<UserData>.me.player.Guide.ClickFunc = Utils.setGuideCommonValue(1, Singleton<UserData>.me.player.Guide.ClickFunc);
                // The updated guide value is saved through the guide manager. The false is passed
                // through unchanged.
                Singleton<GuideManager>.me.SendToSeverSave(false);
            }
            if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.GodSystemOpen, true))
            {
                SetVisible(false);
                // God data is prepared before the switch so the god panel opens on a fresh list.
                DataMgr.DataManager.getGodData().setGodList();
                DataMgr.DataManager.getGodData().ResData();
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GodPanel, null, true);
            }
        }
        /// <summary>
        /// Handler for both the diamond plus button and the VIP badge.
        /// </summary>
        private void ShowDiamondChongzhi(GameObject go)
        {
            SetVisible(false);
            // Tapping the VIP badge opens the VIP panel in its non-detail view; the diamond plus
            // button opens the detail view.
            PanelManage.me.GetPanel<UiVip>(PanelID.VipPanel).SetisInDetails(!go.name.Contains("Vip"));
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VipPanel, null, true);
        }
        /// <summary>
        /// Opens the hero summon screen, which needs its own scene.
        /// </summary>
        public void OnShowCall(GameObject go)
        {
            SetVisible(false);
            // The load callback is set before the scene switch so it runs when the call scene
            // finishes loading. onLoadComplete clears it, so it fires once.
            Game.Ins.m_SceneLoadCompleteAct = onLoadComplete;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.CallHeroPanel, GameData.CallSceneName, true);
        }
        /// <summary>
        /// Runs once when the call scene has loaded. It clears the global callback before building
        /// the 3D scene objects.
        /// </summary>
        void onLoadComplete()
        {
            Game.Ins.m_SceneLoadCompleteAct = null;
            // The summon panel's 3D objects are set up only after its scene exists.
            PanelManage.me.GetPanel<UiCallHero>(PanelID.CallHeroPanel).Set3DSceneObj();
        }
        /// <summary>
        /// Handler for the seven-day gift button hidden by Update7DayIcon.
        /// </summary>
        private void OnGiftHandle(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.Login7Day, null, true);
        }
        /// <summary>
        /// Opens the sign panel without hiding this one.
        /// </summary>
        private void OnSignHandle(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.SignPanel, null, true);
        }

        /// <summary>
        /// The request goes through HttpMgr with no URL parameters.
        /// </summary>
        private void OnShowOnlineReward(GameObject go)
        {
            // The online panel opens only after the reward items come back from the server.
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("event/onlinerewardItem", OpenOnlinePanel, false, new UrlParam[0]);
        }

        /// <summary>
        /// The reply data is not read here. Its arrival is the signal to open the panel.
        /// </summary>
        private void OpenOnlinePanel(List<MsgData> datas)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.NewOnLine, null, true);
        }
        /// <summary>
        /// Same order as onLegendSummon, with this panel hidden first.
        /// </summary>
        private void OnShowSaintSeiya(GameObject go)
        {
            SetVisible(false);
            UnityEngine.PlayerPrefs.SetInt(UiAllActivity.SaintSeiyaID,1);
            m_SaintSeiyaRedPoint.SetActive(DataMgr.DataManager.getAllActivityData().ShowRedPoint(UiAllActivity.SaintSeiyaID));
            DataMgr.DataManager.getAllActivityData().SetSelectID(UiAllActivity.SaintSeiyaID);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ActivitySaintSeiya, null, true);
        }
        /// <summary>
        /// Opens the first recharge panel. update() hides this button once the first charge is
        /// done.
        /// </summary>
        private void OnShowFirstRecharge(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.FirstRerchargePanel, null, true);
        }

        /// <summary>
        /// Opens the instance panel with its stop state reset.
        /// </summary>
        public void OnShowInstance(GameObject go)
        {
            // m_instanceTips is tested for null before use.
            if (m_instanceTips && m_instanceTips.activeSelf)
            {
                m_instanceTips.SetActive(false);
            }
            SetVisible(false);
            UIInstance UIIns = PanelManage.me.GetPanel<UIInstance>(PanelID.InstancePanel);
            // The instance panel's stop flag and index are reset so it opens from its start state.
            UIIns.m_isStillStop = false;
            UIIns.m_stillStopIndex = 0;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.InstancePanel, null, true);
        }

        private void OnShowLove(GameObject go)
        {

        }

        /// <summary>
        /// The pressed state and start time drive the long-press check in update(). The press
        /// position is stored so the tips panel can place itself near the touch.
        /// </summary>
        void onPressHandle(GameObject go, bool isPress)
        {
            // Stored on both press and release, so update() sees the release at once.
            mPressState = isPress;
            if (isPress)
            {
                // The world position of the press is stored on GameData before the tips panel
                // opens.
                GameData.Ins.MousePressPos = UICamera.currentCamera.ScreenToWorldPoint(Input.mousePosition);
                // The tips panel opens at the moment of the press, not after a delay.
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.TipsPanel, null, true);
                // The timestamp is taken after the switch call.
                mPressTime = Time.time;
            }
            else
            {
                // Releasing hides the tips panel through the switch hide mode.
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.TipsPanel, null, true);
            }
        }

        /// <summary>
        /// Opens the activity main panel when that system is unlocked, then clears the activity red
        /// point if it was lit.
        /// </summary>
        public void OnActivityShow(GameObject go)
        {
            if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.ActivityOpen, true))
            {
                SetVisible(false);
                // The scene name is passed with SwitchOnlyPanel mode.
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ActivityMainScenePanel, GameData.DefSceneName, true);
            }
            // The activity red point and guide bit 3 are cleared even when the system is still
            // locked.
            if (m_activityTips && m_activityTips.activeSelf)
            {
                m_activityTips.SetActive(false);
                Singleton<UserData>.me.player.Guide.ClickFunc = Utils.setGuideCommonValue(3, Singleton<UserData>.me.player.Guide.ClickFunc);
                Singleton<GuideManager>.me.SendToSeverSave(false);
            }
        }

        /// <summary>
        /// Opens the daily check activity and then tags the action panel with the same type.
        /// </summary>
        public void OnDailyQianDaoShow(GameObject go)
        {
            DataMgr.DataManager.getNewActivityData().OpenSingleActivityPanel(ActivityType.DailyCheck);
            // The tag is set after the open call.
            PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).SetTag(ActivityType.DailyCheck);
        }

        /// <summary>
        /// Handler for the seven-day login button.
        /// </summary>
        public void OnQiRiLiBaoShow(GameObject go)
        {
            DataMgr.DataManager.getAllActivityData().OpenActivityPanel(UiAllActivity.SevenDayLoginID);
        }

        /// <summary>
        /// Sets the welfare red point from the sign check. RefreshRedPoint calls this last, so its
        /// result replaces the welfare value UpdateShowNewActivityRedPoints set earlier.
        /// </summary>
        public void UpdateRed()
        {
            m_fuliRewardRed.SetActive(DataMgr.DataManager.getNewActivityData().CheckRedPointForSign());
        }

        /// <summary>
        /// Opens the mail panel without hiding this one.
        /// </summary>
        private void OnMailShow(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EmailPanel, null, true);
        }
        /// <summary>
        /// Opens the VIP shop panel. It is not attached to a button here.
        /// </summary>
        private void shopVipClick(GameObject go)
        {
			Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VipShopPanel, null, true);
        }

        /// <summary>
        /// Handler for the head icon.
        /// </summary>
        private void OnHeadIconClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.TeamInfoPanel, null, true);
        }

        /// <summary>
        /// Per-frame refresh. It copies the player's values into labels every frame and throttles
        /// the costlier chat refresh to once every 10 seconds.
        /// </summary>
        override public void update()
        {
            // Called first so the VIP check right after can override its result.
            SetHighShopXianShi();
            // From VIP 5 up the high shop button is always hidden, overriding what
            // SetHighShopXianShi just did.
            if (Singleton<UserData>.me.player.Vip >= 5)
            {
                m_HighShopBtn.SetActive(false);
            }
            // Chat and main-data refresh are throttled to once every 10 seconds. The throttle
            // starts again in onShow.
            if (Time.time - m_prevStartTime > 10.0f)
            {
                m_prevStartTime = Time.time;
                DataMgr.DataManager.getChatData().UpdateUiMainChatShow();
                // isUpdate is a delegate that may be unset, so it is null-checked before being
                // invoked.
                if (DataMgr.DataManager.getUiMainData().isUpdate != null)
                {
                    DataMgr.DataManager.getUiMainData().isUpdate();
                }
            }
            // Step -1 hides the online reward button. The layouts are recomputed only when
            // visibility actually flips, not every frame.
            if(Singleton<UserData>.me.player.Event.OnlineReward.Step == -1)
            {
                // Checked so the layout reruns only on the frame the button turns off.
                if(m_OnlineBtn.activeSelf)
                {
                    m_OnlineBtn.SetActive(false);
                    // Both layouts are redone so the other buttons close the gap left by the
                    // online button.
                    UpdateActivityPos();
                    UpdateShowNewActivityBtns();
                    UpdateActivitysBtnsPos();
                }
            }
            else
            {
                // Only on the frame the online button turns back on.
                if(!m_OnlineBtn.activeSelf)
                {
                    m_OnlineBtn.SetActive(true);
                    // UpdateShowNewActivityBtns, called right after, sets acBtn again from the
                    // activity data.
                    acBtn.SetActive(true);
                    UpdateShowNewActivityBtns();
                    UpdateActivityPos();
                    UpdateActivitysBtnsPos();
                }
                // Remaining cooldown from the online data, read every frame while the reward step
                // is not -1.
                long time = DataMgr.DataManager.getNewOnlineData().getCDTime();
                // A cooldown of 0 means the reward is ready, so both the button and the folding
                // activity button show red points.
                if(time == 0)
                {
                    pOnlineRed.SetActive(true);
                    pManiActivityRed.SetActive(true);
                    m_TimeLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name337);
                }
                else
                {
                    pOnlineRed.SetActive(false);
                    m_TimeLabel.text = Utils.GetTimeDiffFormatStringChina(time);
                }
            }
            // The first recharge button is hidden once after the first charge. It is never shown
            // again here.
            if (Singleton<UserData>.me.player.OneTime.FirstChargeDone && m_FirstrechargeBtn.activeSelf)
            {
                m_FirstrechargeBtn.SetActive(false);
            }
            coinTxt.text = Singleton<UserData>.me.player.Coin.ToString();
            diamondTxt.text = Singleton<UserData>.me.player.Diamond.ToString();
            // Shows current over maximum vigour, for example "45/120".
            vigourTxt.text = Singleton<UserData>.me.player.Vigour.Value.ToString() + "/" + Singleton<UserData>.me.player.Vigour.MaxValue;
            nickTxt.text = Singleton<UserData>.me.player.User.Nick;
            // Nick and level are written every frame, so renames and level-ups appear without any
            // event.
            lvTxt.text = Singleton<UserData>.me.player.TeamLevel.ToString();

			// VIP 0 or below shows a single "0" digit, 1 to 9 show one digit, and 10 or more show
			// two sprites. For VIP 12 that is "1" and "2". Values of 20 or more would need a
			// second digit above 9.
			if (Singleton<UserData>.me.player.Vip <= 0) {
				vipspr1.gameObject.SetActive (true);
				vipspr1.spriteName = "0";
				vipspr2.gameObject.SetActive (false);
			} else if(Singleton<UserData>.me.player.Vip < 10) {
				vipspr1.gameObject.SetActive (true);
				vipspr1.spriteName = Singleton<UserData>.me.player.Vip.ToString();
				vipspr2.gameObject.SetActive (false);
			}	else {
				vipspr1.gameObject.SetActive (true);
				vipspr2.gameObject.SetActive (true);
				vipspr1.spriteName = "1";
				// For VIP 12 this gives "2". VIP 20 or more would give a two-character sprite
				// name.
				vipspr2.spriteName = ( Singleton<UserData>.me.player.Vip -10 ).ToString();
			}
            // Holding the vigour button longer than 0.5 s reopens the tips panel if something hid
            // it while the press is still held. Releasing the button hides it in onPressHandle.
            if (mPressState && Time.time - mPressTime > 0.5f && !PanelManage.me.getPanelById(PanelID.TipsPanel).IsVisible())
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.TipsPanel, null, true);
            }
            // The flags are one-shot: the tweens restart, then the flags are cleared so the
            // animation plays once per change.
            if (DataMgr.DataManager.getUiMainData().IfCoinSure)
            {
                // Each tween is reset to its start and played forward, which restarts it even
                // mid-play.
                _cointxt.ResetToBeginning();
                _diamondtxt.ResetToBeginning();
                _cointxt.PlayForward();
                _diamondtxt.PlayForward();
                DataMgr.DataManager.getUiMainData().IfCoinSure = false;
            }
            if (DataMgr.DataManager.getUiMainData().IfVigourSure)
            {
                // The vigour flag also restarts the diamond tween.
                _vigourtxt.ResetToBeginning();
                _diamondtxt.ResetToBeginning();
                _vigourtxt.PlayForward();
                _diamondtxt.PlayForward();
                DataMgr.DataManager.getUiMainData().IfVigourSure = false;

            }
            // Assigned every frame. The setter returns early unless the level changed.
            VipLevel = Singleton<UserData>.me.player.Vip;
            // The VIP red point is recomputed every frame.
            m_vipRedPoint.SetActive(DataMgr.DataManager.getVipData().VipRedPoint());
            // The world boss label is written only while the boss is open, so it keeps its last
            // text otherwise.
            if (DataMgr.DataManager.getNewActivityData().IsWorldBossOpen())
            {
                // When the main-screen check passes, the label shows a fixed string instead of the
                // open time.
                if (DataMgr.DataManager.getWordBossData().CheckRedPointForMain())
                {
                    m_WorldTimeLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name1052);
                }
                else
                {
                    m_WorldTimeLabel.text = DataMgr.DataManager.getWordBossData().GetOpenTimeD();
                }
            }
            // Asks the watch video data to refresh every frame.
            RefreshWatchVideoMsg();
            // Keeps the watch countdown text current every frame.
            RefreshShowWatchTime();
        }

        /// <summary>
        /// Shows the player's power. The first call writes it directly, and later changes animate
        /// from the previous value.
        /// </summary>
        public void UpdatePowerLabel()
        {
            // Power is recomputed by UserData on each call.
            int currentPower = Singleton<UserData>.me.GetPower();
            // A stored power of 0 means nothing has been shown yet, so the value is written
            // directly. After that, changes animate from the old value to the new one.
            if (power == 0)
            {
                powerTxt.text = UserData.getPowerStr(currentPower);
            }
            else if (currentPower != power)
            {
                // The last argument is true below 1,000,000. For example 1,234,567 / 10000 = 123,
                // which gives false.
                Utils.PlayEffect(powerTxt, power, currentPower, (currentPower / 10000) < 100);
            }
            // Stored even when unchanged. If GetPower returns 0, the next call writes the label
            // directly again.
            power = currentPower;
        }

        /// <summary>
        /// Head red point shows while the frame data reports a new frame.
        /// </summary>
        public void RefreshTouXiangRedPoint()
        {
            m_TouXiangRedPoint.SetActive(DataMgr.DataManager.getFrameData().GetNewFrame());
        }

        /// <summary>
        /// Public so the shop can refresh its main-screen red point.
        /// </summary>
        public void UpdateShopRedPoint()
        {
            UpdateRedPoint(m_shopTips, DataMgr.DataManager.getShopDataManager().MainPanelRedPoint());
        }

		/// <summary>
		/// Public single-purpose refresh for the mail red point.
		/// </summary>
		public void UpdateMailRedPoint() {
			UpdateRedPoint (pMailRed, DataMgr.DataManager.getMailData ().CheckRedPoint ());
		}
        
        /// <summary>
        /// Recomputes the main-screen red points from the data managers. Most are written
        /// unconditionally; the carnival point is conditional.
        /// </summary>
        public void RefreshRedPoint()
        {
			
            // The labour red point follows the labour data alone. A lit guide tip shares the same
            // object.
            UpdateRedPoint(pLabourRed,DataMgr.DataManager.getLabourData().CheckRedPointForMain());
            UpdateRedPoint(pMailRed, DataMgr.DataManager.getMailData().CheckRedPoint());
            UpdateRedPoint(pTaskRed, DataMgr.DataManager.getQuestData().CheckRedPoint());
            UpdateRedPoint(pRollRed, DataMgr.DataManager.getCallRewardData().CheckRedPoint());
            UpdateRedPoint(pRedGodRed, DataMgr.DataManager.getGodData().MainSceneCheckGodRedPoint());
            // Shop red point from the shop manager's main-panel check.
            UpdateShopRedPoint();
            // The bag red point shows while the bag holds a gift. This overwrites a guide-lit bag
            // red point.
            UpdateRedPoint(m_bagTips, Singleton<UiBagData>.me.IsHaveGift());
            // Computed once and used for both hero red points below.
            bool isHaveNewHero = Singleton<UiListHeroData>.me.CheckHeroFrag();
            UpdateRedPoint(pNewHeroRed, isHaveNewHero);
            UpdateRedPoint(ximeiRedPoint, DataMgr.DataManager.getNewActivityData().CheckRedPointCfXiMei());
            // The hero button lights for new hero fragments or the card data's own main-screen
            // check.
            UpdateRedPoint(pHeroRed,isHaveNewHero||Singleton<UiCardData>.me.CheckRedPointForMain());
            RefreshTouXiangRedPoint();
            // The carnival red point is refreshed only while that activity is alive, and otherwise
            // keeps its last state.
            if (DataMgr.DataManager.getNewActivityData().CheckActivityAlive(ActivityType.OpenDressCarnival))
            {
               UpdateRedPoint(pCanivalRed, DataMgr.DataManager.getCarnivalData().CheckRedPointForMain());
            }
            // The world boss red point is written whether or not the boss is open.
            UpdateRedPoint(pWorldBossRedPoint,DataMgr.DataManager.getWordBossData().CheckRedPointForMain());
            // Runs last, so the sign-based welfare red point is the one that stays.
            UpdateRed();
        }
        /// <summary>
        /// Public single-purpose refresh for the labour red point.
        /// </summary>
        public void RefLabourRedPoint()
        {
            UpdateRedPoint(pLabourRed, DataMgr.DataManager.getLabourData().CheckRedPointForMain());
        }
        /// <summary>
        /// Thin wrapper over SetActive. pRedObj must not be null.
        /// </summary>
        void UpdateRedPoint(GameObject pRedObj, bool p)
        {
            pRedObj.SetActive(p);
        }

        public void UpdateHead()
        {
            // Head port 1000 with sex 0 uses a fixed sprite; every other combination goes through
            // the shared head lookup.
            if (Singleton<UserData>.me.player.User.HeadPort == 1000 && Singleton<UserData>.me.player.User.Sex == 0)
            {
                spHeadIcon.spriteName = "C0000_nv";
            }
            else
            {
                ParameterDef.SetHeadAtlasAndIcon(spHeadIcon, Singleton<UserData>.me.GetHeadPort());
            }
        }
        /// <summary>
        /// Sets the head frame border from the player's frame value.
        /// </summary>
        public void UpdateHeadKuang()
        {
            // Shown first, so only the default case below hides it.
            spKuang.gameObject.SetActive(true);
            string s = string.Empty;
            // Frames 0 to 8 map onto five sprite suffixes. Any other frame hides the border, and
            // the sprite name is still set with an empty suffix.
            switch (Singleton<UserData>.me.player.User.Frame)
            {
                case 0:
                    s = "0";
                    break;
                case 1:
                    s = "1";
                    break;
                case 2:
                    s = "1";
                    break;
                case 3:
                    s = "1";
                    break;
                case 4:
                    s = "2";
                    break;
                case 5:
                    s = "2";
                    break;
                case 6:
                    s = "3";
                    break;
                case 7:
                    s = "4";
                    break;
                case 8:
                    s = "5";
                    break;
                default:
                    spKuang.gameObject.SetActive(false);
                    break;
            }
            // Frame 5 gives "Team/Frame1002". Frame 8 gives "Team/Frame1005".
            spKuang.spriteName = "Team/Frame100" + s;
        }
        public void UiloveClick()
        {
           
        }

        /// <summary>
        /// Dispatches the five bottom-left menu buttons by name. Locked systems are refused through
        /// CanOpen, while red point cleanup still runs.
        /// </summary>
        public void OnMenuClickHandle(GameObject go)
        {
            // A name not found in MenuNameArr leaves tag at 0 and opens the hero list.
            int tag = 0;
            // Has no break, so the last match wins. The names are distinct, so at most one
            // matches.
            for (int i = 0; i < MenuNameArr.Length; i++)
            {
                if (MenuNameArr[i] == go.name)
                    tag = i;
            }
            switch (tag)
            {
                case 0:
                    SetVisible(false);
                    // The hero list opens with no unlock check.
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.HeroListPanel,null,true);
                    break;
                case 1:

                    // Bag access is gated by the bag unlock.
                    if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.BagOpen, true))
                    {
                        SetVisible(false);
                        Singleton<UiBagData>.me.OpenBagPanel();
                    }
                    // The bag red point is cleared, and guide bit 2 is saved, even when the bag is
                    // still locked and did not open.
                    if (m_bagTips.activeSelf)
                    {
                        m_bagTips.SetActive(false);
                        Singleton<UserData>.me.player.Guide.ClickFunc = Utils.setGuideCommonValue(2, Singleton<UserData>.me.player.Guide.ClickFunc);
                        Singleton<GuideManager>.me.SendToSeverSave(false);
                    }
                    break;
                case 2:
                    // Tasks open with no unlock check.
                    SetVisible(false);
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.TaskPanel,null,true);
                    break;
                case 3:
                    // Shop access is gated by the shop unlock.
                    if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.ShopOpen, true))
                    {
                        SetVisible(false);
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ShopMain2, null, true);
                    }
                    break;
                case 4:
                    if (Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.LabourOpen, true))
                    {
                        SetVisible(false);
                        // Labour id 0 means the player has no guild yet, so the create panel opens
                        // instead of the guild main panel.
                        if (Singleton<UserData>.me.player.Labour.Id == 0)
                            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourCreatPanel, null, true);
                        else
                            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourMainNew, null, true);
                    }
                    // The labour red point and guide bit 11 are cleared even when the guild system
                    // is locked.
                    if (m_labourTips && m_labourTips.activeSelf)
                    {
                        m_labourTips.SetActive(false);
                        Singleton<UserData>.me.player.Guide.ClickFunc = Utils.setGuideCommonValue(11, Singleton<UserData>.me.player.Guide.ClickFunc);
                        Singleton<GuideManager>.me.SendToSeverSave(false);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Public hook that clears the shop red point and saves guide bit 9 when the red point was
        /// showing.
        /// </summary>
        public void FirstOpenShop()
        {
            if (m_shopTips && m_shopTips.activeSelf)
            {
                m_shopTips.SetActive(false);
                // Bit 9 matches the shop case in onDelayFun, so the red point is not lit again.
                Singleton<UserData>.me.player.Guide.ClickFunc = Utils.setGuideCommonValue(9, Singleton<UserData>.me.player.Guide.ClickFunc);
                Singleton<GuideManager>.me.SendToSeverSave(false); 
            }
        }

        /// <summary>
        /// Handler for the coin plus button.
        /// </summary>
        void ShowDiamondtoCoin(GameObject go)
        {
			UiDiamondToCoin DiaToCon = PanelManage.me.GetPanel<UiDiamondToCoin>(PanelID.ChangeToCoin);

            // Opens the diamond-to-coin panel without hiding this one.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChangeToCoin, null, true);
        }
        /// <summary>
        /// The vigour plus button defers to GameData's vigour panel.
        /// </summary>
        void ShowDiamondtoVigour(GameObject go)
        {
            GameData.Ins.ShowVigourPanel();
        }

        void ShowPlayerInfo(GameObject go)
        {

        }
        /// <summary>
        /// Hides all pooled bubbles. They stay in the pool for reuse.
        /// </summary>
        public void HideAirBubble()
        {
            foreach (int id in m_AirBubblePool.Keys)
            {
                m_AirBubblePool[id].SetActive(false);
            }
        }

        public void ShowAirBubble(int id, int greetIndex, Vector3 pos)
        {
            // One bubble per id is kept in the pool. A bubble that is already showing is hidden
            // and then reused, so a new greeting replaces the old one instead of adding a second.
            if (m_AirBubblePool.ContainsKey(id))
            {
                // Hides the existing bubble for this id before it is reused.
                OnBack(m_AirBubblePool[id]);
            }
            // Returns the pooled object or a new clone, made active in both cases.
            GameObject go = GetAirBubbleObject(id);
            string s = null;
            // greetIndex 2 shows the win line, 1 the hit line and 0 the beaten line. Any other
            // value leaves the label text null.
            if (greetIndex == 2)
            {
                s = Singleton<Table<GreetData>>.me.GetById(id).WinGreet;
            }
            else if (greetIndex == 1)
            {
                s = Singleton<Table<GreetData>>.me.GetById(id).HitGreet;
            }
            else if (greetIndex == 0)
            {
                s = Singleton<Table<GreetData>>.me.GetById(id).BeatenGreet;
            }
            // The template must have a child named "Label".
            PanelTools.FindChild<UILabel>(go,"Label").text = s;
            // Stores the object, which is new or the same one, under its id.
            m_AirBubblePool[id] = go;
            // The world position is taken through the scene camera, moved 50 screen pixels right,
            // and mapped back through the UI camera. Without a current UI camera the bubble keeps
            // its old position.
            Vector3 screenPos = GameData.Ins.m_mainCamera.WorldToScreenPoint(pos);
            // Offsets the bubble 50 screen pixels to the right of the model's projected point.
            screenPos.x += 50;
            Vector3 worldPos = Vector3.zero;
            // UICamera.currentCamera is checked because it can be null.
            if (UICamera.currentCamera != null)
            {
                worldPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
                worldPos.z = 0;
                go.transform.position = worldPos;
            }
            // Fetches or adds the tween component once per object.
            ModelAirBubbleTween tween = Utils.getComponentSingleton<ModelAirBubbleTween>(go);
            // OnBack is the tween's callback; when invoked it hides the bubble.
            tween.Onback = OnBack;
            tween.Init();
        }
        /// <summary>
        /// Shared hide callback for bubbles. It deactivates the object and leaves it pooled.
        /// </summary>
        void OnBack(GameObject go)
        {
            go.SetActive(false);
        }

        /// <summary>
        /// Reuses the pooled object for the id, or clones the template under Root. The caller
        /// stores the result in the pool.
        /// </summary>
        GameObject GetAirBubbleObject(int iID)
        {
            GameObject go = null;
            if (m_AirBubblePool.ContainsKey(iID))
            {
                go = m_AirBubblePool[iID];
            }
            // A destroyed pooled object also compares equal to null under Unity's equality rules,
            // so it is replaced by a new clone.
            if (go == null)
            {
                // New bubbles are parented to Root.
                go = PanelTools.AddChild(Root, m_airBubble);
            }
            // Activated here, so a reused hidden bubble shows again.
            go.SetActive(true);
            return go;
        }

        /// <summary>
        /// On hide, the base hide runs and then the main scene is turned off, mirroring onShow.
        /// </summary>
        override protected void onHide()
        {
            base.onHide();
            // Paired with SetMainSceneShow(true) in onShow.
            Game.Ins.SetMainSceneShow(false);
        }

        /// <summary>
        /// Handler for the watch video button.
        /// </summary>
        public void OnShowWatchVideo(GameObject go)
        {
            // A positive remaining time means the video is still on cooldown, so a tip shows
            // instead of the video panel.
            long time = DataMgr.DataManager.getWatchVideoData().GetWatchSurplusTime(EPlayVideoType.Main);
            // Zero or below means the cooldown is over and the video can play.
            if (time > 0)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1466), ErrorID.Def);
            }
            else
            {
                // The play type is set before the switch so the video panel plays the main-screen
                // type.
                DataMgr.DataManager.getWatchVideoData().ePlayType = EPlayVideoType.Main;
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.WatchVideo, null, true);
            }
        }

        /// <summary>
        /// Decides the watch video button from the global send flag and the data layer, then
        /// refreshes its countdown.
        /// </summary>
        public void RefreShowWatchBtn()
        {
            // With video sending turned off the button is always hidden, whatever the data layer
            // reports.
            if (!GameData.Ins.m_bIsSendWatchVideo)
            {
                mWatchVideoBtn.SetActive(false);
            }
            else
            {
                // With sending on, visibility follows whether the main type can be watched.
                bool isShow = DataMgr.DataManager.getWatchVideoData().IsCanWatchType(EPlayVideoType.Main);
                mWatchVideoBtn.SetActive(isShow);
            }
            // Also refreshes the text on the first show, before update() takes over.
            RefreshShowWatchTime();
        }

        /// <summary>
        /// Runs every frame from update() and once from RefreShowWatchBtn. It does nothing while
        /// the button is hidden.
        /// </summary>
        void RefreshShowWatchTime()
        {
            // The label is cleared first so a finished cooldown shows no stale time.
            if (mWatchVideoBtn.activeSelf)
            {
                mWatchTimeLabel.text = String.Empty;
                long time = DataMgr.DataManager.getWatchVideoData().GetWatchSurplusTime(EPlayVideoType.Main);
                if (time > 0)
                {
                    mWatchTimeLabel.text = Utils.GetTimeDiffFormatString(time);
                }
            }
        }

        /// <summary>
        /// Per-frame call from update() into the watch video data.
        /// </summary>
        void RefreshWatchVideoMsg()
        {
            DataMgr.DataManager.getWatchVideoData().RefreshWatchVideoMsg();
        }
    }
}
