/*
 * Bootstraps the client and acts as its navigation hub between screens and scenes. Awake sets
 * frame rate, screen ratio, exception reporting and a role-update listener, and fills the list of
 * panel ids kept out of back navigation; Start picks the API base URL, loads shared prefabs and
 * initialises resource, level, effect and SDK singletons. SwitchPanel is the main entry point:
 * GameData.m_panelId together with m_sceneName and m_switchType form the current navigation entry,
 * which is pushed onto PanelManage's stack before being replaced whenever GetIsAdd allows it.
 * Scene changes run through StartLoading_1 or _LoadingScene, which poll LevelManage every frame to
 * drive the loading panel and then set up cameras and touch handling for the loaded scene. A
 * separate one-second repeating tick raises UpdateCDTimeDo until no subscriber is left.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UI;

/// <summary>
/// Intended to sit on a scene object named "Game"; Ins finds it by that name, and persistent
/// objects are kept alive across loads by DontDestroyOnloadObject.
/// </summary>
public class Game : MonoBehaviour
{
    /// <summary>
    /// Callback type used by InvokeFun and DelayFun.
    /// </summary>
    public delegate void BackDelegate ();
    /// <summary>
    /// Signature of the UpdateCDTimeDo event, which InvokeDo raises once a second.
    /// </summary>
    public delegate void UpdateCD ();
    public delegate void BackDataDelegate ();
    public bool mMultiplatform;
    public bool isSkipGuid;
    [HideInInspector]
    public string Urlpath;
    /// <summary>
    /// Read only in Start, where it chooses outUrlpath or localUrlpath for Urlpath; changing it
    /// after Start does not change GameData.Ins.hostURL.
    /// </summary>
    public bool useOutNetUrl;
    public string localUrlpath = "http://192.168.1.220:80/api/";
    public string outUrlpath = "http://192.168.1.220:80/api/";
    public int ThaiMolLevel = 10;
    public bool ThaiisUseGoogle = true;

    public Font mFont = null;
    public UIRoot mUIRoot = null;

    private static Game ins;

    public bool IsFinalPackage;
    public Shader roleDeathShader;


    //额外的UI长宽比
    public float fScreenPx;

    [HideInInspector]
    public AtlasAllPrefab
            m_atlasALlPrefab;
    public Shader GreyShader;
    public Shader NormalShader;
    public GameObject ScreenBottomBg;
    [HideInInspector]
    public GameObject mBagItemPrefab;
    public GameObject mRewardItemPrefab;
    /// <summary>
    /// Cache for Ins, filled on the first successful lookup.
    /// </summary>
    private static Game m_Gmae;
    public EReleaseVersion eReleaseVersion;
    public ELoginType m_eLoginType;
    /// <summary>
    /// Scene object name searched by GetRoleGroupObject; its presence tells SwitchPanel that the
    /// main scene is already loaded.
    /// </summary>
    private const string ROLE_GROUP = "roleGroup";
    /// <summary>
    /// Cached role group; set back to null whenever a non-main scene is switched to, so the next
    /// lookup searches the new scene again.
    /// </summary>
    private GameObject objRoleGroup = null;
    private ExceptionReportCtrl m_ExceptionReport;


    /// <summary>
    /// Panel shown by the last SwitchSceneAndPanel call; StartLoading_1 reads it after an async
    /// load to show that panel's guide.
    /// </summary>
    private UI.PanelID m_SwitchScenPpanelId;

    /// <summary>
    /// Scene part of the current navigation entry, pushed with GameData.m_panelId and m_switchType
    /// by AddpanelToStack.
    /// </summary>
    private string m_sceneName;
    /// <summary>
    /// Switch type part of the current navigation entry; starts as NULL so the first pushed entry
    /// carries no switch type.
    /// </summary>
    private SwitchPanelType m_switchType = SwitchPanelType.NULL;
    /// <summary>
    /// Finds the "Game" object lazily; if the object or component is missing it returns null
    /// without caching, so every later call searches again.
    /// </summary>
    public static Game Ins {
        get {
            if (m_Gmae == null) {
                GameObject objGame = GameObject.Find ("Game");
                if (null != objGame) {
                    Game game = objGame.GetComponent<Game> ();
                    if (null != game) {
                        m_Gmae = game;
                        return m_Gmae;
                    }
                }
                return null;
            }
            return m_Gmae;
        }
    }

    /// <summary>
    /// Panel ids that are never recorded in the back stack; GetIsAdd rejects any id found here.
    /// </summary>
    private List<PanelID> mPanelIds = new List<PanelID> ();

    private MainRoleScene mMainRoleScene = null;

    /// <summary>
    /// True once the main scene needs no more loading; SwitchSceneAndPanel clears it only when it
    /// starts an async load of the main scene.
    /// </summary>
    private bool m_bIsLoadMainSceneEnd = false;
    /// <summary>
    /// Set when a SwitchSceneAndPanel targets MainPanel, so its guide is shown either at once or
    /// after the load finishes.
    /// </summary>
    private bool m_bShowGuideLoadMainScene = false;

    /// <summary>
    /// If set, StartLoading_1 invokes it instead of showing the main guide; it is never cleared
    /// here, so it runs after every later load until the owner resets it.
    /// </summary>
    public System.Action m_SceneLoadCompleteAct = null;

    public GameObject game;

    /// <summary>
    /// Written by LoadSceneByName and read by the _LoadingScene coroutine; a second call before the
    /// first finishes overwrites it for both.
    /// </summary>
    bool showLoading;

    public BackDelegate OnCallbackHandle;
    /// <summary>
    /// Holds the last callback passed to InvokeFun; DelayFun invokes its own copy, not this field.
    /// </summary>
    public BackDelegate mOnCallBack;
    public BackDelegate OnCallbackDataHandle;

    /// <summary>
    /// Called once from Awake. Each id added here is treated as a transient screen (tips, popups,
    /// results, login and similar), so opening it never pushes the previous screen onto the back
    /// stack.
    /// </summary>
    private void AddPanels ()
    {
        mPanelIds.Add (UI.PanelID.Null);
        mPanelIds.Add (UI.PanelID.EquipQuery);
        mPanelIds.Add (UI.PanelID.EquipTips);
        mPanelIds.Add (UI.PanelID.EquipQueryDetail);// 装备录
        mPanelIds.Add (UI.PanelID.LoginPanel);
        mPanelIds.Add (UI.PanelID.LoginSDKPanel);
        mPanelIds.Add (UI.PanelID.ChinaGuestPanel);
        mPanelIds.Add (UI.PanelID.ChinaLoginPanel);
        mPanelIds.Add (UI.PanelID.ChinaMainPanel);
        mPanelIds.Add (UI.PanelID.ChinaRegisterPanel);
        mPanelIds.Add (UI.PanelID.ChinaSelectServerPanel);
        mPanelIds.Add (UI.PanelID.EquipResolveFinish);
        mPanelIds.Add (UI.PanelID.EquipResolve);
        mPanelIds.Add (UI.PanelID.EquipUpStar);
        mPanelIds.Add (UI.PanelID.EquipResolveInfo);
        mPanelIds.Add (UI.PanelID.LoadingRes);
        mPanelIds.Add (UI.PanelID.EffectCommonPanel);
        mPanelIds.Add (UI.PanelID.BattleWinPanel);
        mPanelIds.Add (UI.PanelID.CrusadeWinPanel);
        mPanelIds.Add (UI.PanelID.ArenaWinPanel);
        mPanelIds.Add (UI.PanelID.TrainWinPanel);
        mPanelIds.Add (UI.PanelID.BattleFailPanel);
        mPanelIds.Add (UI.PanelID.CrusadeListPanel);
        mPanelIds.Add (UI.PanelID.MailRewardPanel);
        mPanelIds.Add (UI.PanelID.RewardBase);
        mPanelIds.Add (UI.PanelID.LoadingPanel);
        mPanelIds.Add (UI.PanelID.AccquireTalkPanel);
        mPanelIds.Add (UI.PanelID.DialogPanel);
        mPanelIds.Add (UI.PanelID.ArenaRewardPanel);
        mPanelIds.Add (UI.PanelID.ChangeToVigour);
        mPanelIds.Add (UI.PanelID.InstanceResetPanel);
        mPanelIds.Add (UI.PanelID.TeamUpdatePanel);
        mPanelIds.Add (UI.PanelID.ChatPanel);
        mPanelIds.Add (UI.PanelID.ShopBuyPanel);
        mPanelIds.Add (UI.PanelID.ArenaShopBuyPanel);
        mPanelIds.Add (UI.PanelID.CrusadeShopBuyPanel);
        mPanelIds.Add (UI.PanelID.CrusadeSkip);
        mPanelIds.Add (UI.PanelID.LabourShopBuyPanel);
        mPanelIds.Add (UI.PanelID.ArenaShopRefPanel);
        mPanelIds.Add (UI.PanelID.ShopRefPanel);
        mPanelIds.Add (UI.PanelID.CrusadeShopRefPanel);
        mPanelIds.Add (UI.PanelID.LabourShopRefPanel);
        mPanelIds.Add (UI.PanelID.GetNewGodPanel);
        mPanelIds.Add (UI.PanelID.ActionPanel);
        mPanelIds.Add (UI.PanelID.ArenaPlayerInfoPanel);
        mPanelIds.Add (UI.PanelID.ArenaRulePanel);
        mPanelIds.Add (UI.PanelID.EquipChangePanel);
        mPanelIds.Add (UI.PanelID.BagSellPanel);
        mPanelIds.Add (UI.PanelID.GainPanel);
        mPanelIds.Add (UI.PanelID.QualitySuccessPanel);
        mPanelIds.Add (UI.PanelID.StarSuccessPanel);
        mPanelIds.Add (UI.PanelID.TeamExchangePanel);
        mPanelIds.Add (UI.PanelID.TeamNameRandomPanel);
        mPanelIds.Add (UI.PanelID.TeamNameHeadPanel);
        mPanelIds.Add (UI.PanelID.TaskRewardPanel);
        mPanelIds.Add (UI.PanelID.ChooseHeroPanel);
        mPanelIds.Add (UI.PanelID.InstanceSweepPanel);
        mPanelIds.Add (UI.PanelID.TeamInfoPanel);
        mPanelIds.Add (UI.PanelID.TipsPanel);
        mPanelIds.Add (UI.PanelID.LabourWorshipPanel);
        mPanelIds.Add (UI.PanelID.LabourLogPanel);
        mPanelIds.Add (UI.PanelID.PromptPanel2);
        mPanelIds.Add (UI.PanelID.LabourWorshipGetPanel);
        mPanelIds.Add (UI.PanelID.LabourMgrIconPanel);
        mPanelIds.Add (UI.PanelID.LabourMgrSetPanel);
        mPanelIds.Add (UI.PanelID.LabourMgrPanel);
        mPanelIds.Add (UI.PanelID.VigourGoodsBuy);
        mPanelIds.Add (UI.PanelID.LabourMgrNoticePanel);
        mPanelIds.Add (UI.PanelID.LabourMgrApplyPanel);
        mPanelIds.Add (UI.PanelID.LabourMgrMemberPanel);
        mPanelIds.Add (UI.PanelID.InstanceResetPanel);
        mPanelIds.Add (UI.PanelID.InstanceSweepPanel);
        mPanelIds.Add (UI.PanelID.EmailPanel);
        mPanelIds.Add (UI.PanelID.LabourMgrPopPanel);
        mPanelIds.Add (UI.PanelID.GuidePanel);
        mPanelIds.Add (UI.PanelID.ChangeToSkillPoint);
        mPanelIds.Add (UI.PanelID.UnlockFunPanel);
        mPanelIds.Add (UI.PanelID.ShopSellPanel);
        mPanelIds.Add (UI.PanelID.UiStarRewardPanel);
        mPanelIds.Add (UI.PanelID.VigourGoodsUsePanel);
        mPanelIds.Add (UI.PanelID.UIQUIT);
        mPanelIds.Add (UI.PanelID.GridEnemyCheck);
        mPanelIds.Add (UI.PanelID.UnlockGodAnimal);
        mPanelIds.Add (UI.PanelID.SelectServer);
        mPanelIds.Add (UI.PanelID.TvPanel);
        mPanelIds.Add (UI.PanelID.OnlineRewardPanel);
        mPanelIds.Add (UI.PanelID.FakeTextPanel);
        mPanelIds.Add (UI.PanelID.SubtitlesPanel);
        mPanelIds.Add (UI.PanelID.LoginSelectRolePanel);
        mPanelIds.Add (UI.PanelID.NoticePanel);
        mPanelIds.Add (UI.PanelID.ChangeToCoin);
        mPanelIds.Add (UI.PanelID.VipUpPanel);
        mPanelIds.Add (UI.PanelID.CallRewardPanel);
        mPanelIds.Add (UI.PanelID.QuickMenu);
        mPanelIds.Add (UI.PanelID.ComboPanel);
        mPanelIds.Add (UI.PanelID.StartTitles);

        // {大航海
        mPanelIds.Add (UI.PanelID.GreatSelectWayTips);
        mPanelIds.Add (UI.PanelID.GreatLuXian);
        mPanelIds.Add (UI.PanelID.GreatLabourConvoy);
        mPanelIds.Add (UI.PanelID.GreatBoatDetail);
        mPanelIds.Add (UI.PanelID.GreatBoatRule);
        mPanelIds.Add (UI.PanelID.GreatIslandRule);
        mPanelIds.Add (UI.PanelID.GreatNotice);
        mPanelIds.Add (UI.PanelID.GreatRobIsland);
        mPanelIds.Add (UI.PanelID.GreatGetBoatReward);
        mPanelIds.Add (UI.PanelID.GreatShopRefPanel);
        mPanelIds.Add (UI.PanelID.GreatShopBuyPanel);
        mPanelIds.Add (UI.PanelID.InstanceBoxTips);
        mPanelIds.Add (UI.PanelID.GreatBattleWin);
        // }

        //{王国之巅
        mPanelIds.Add (UI.PanelID.KOFMatchingPanel);
        mPanelIds.Add (UI.PanelID.KOFReadyPanel);
        mPanelIds.Add (UI.PanelID.KOFWinPanel);
        mPanelIds.Add (UI.PanelID.BattleKOFPanel);
        mPanelIds.Add (UI.PanelID.KOFRankPanel);
        mPanelIds.Add (UI.PanelID.KOFFailPanel);
        mPanelIds.Add (UI.PanelID.ArenaOnlinePlayerinfo);
        mPanelIds.Add (UI.PanelID.KOFRulePanel);
        mPanelIds.Add (UI.PanelID.KOFRewardPanel);
		mPanelIds.Add (UI.PanelID.KOFDposLookPanel);
		mPanelIds.Add (UI.PanelID.KOFPromotionPanel);
		mPanelIds.Add (UI.PanelID.KOFPromotionBeforePanel);
		//}
        mPanelIds.Add (UI.PanelID.FrameTeamPanel);
        mPanelIds.Add (UI.PanelID.CardBagLevelUpPanel);
        mPanelIds.Add (UI.PanelID.CardLevelUpPanel);
        mPanelIds.Add (UI.PanelID.GodLevelUpPanel);
        mPanelIds.Add (UI.PanelID.CardAdvancedTips);

        mPanelIds.Add (UI.PanelID.LabourTreasureTips);
        mPanelIds.Add (UI.PanelID.LabourInsRank);
        mPanelIds.Add (UI.PanelID.LabourInsSupport);
        mPanelIds.Add (UI.PanelID.LabourInsBooty);
        mPanelIds.Add (UI.PanelID.LabourInsPersonalRew);
        mPanelIds.Add (UI.PanelID.LabourInsBootyDetail);
        mPanelIds.Add (UI.PanelID.LabourInsAllotRecordPanel);
        mPanelIds.Add (UI.PanelID.VipShopRefPanel);
        mPanelIds.Add (UI.PanelID.VipShopBuyPanel);

        mPanelIds.Add (UI.PanelID.LabourInsBattleFinishStatsPanel);
        mPanelIds.Add (UI.PanelID.LabourInsRulePanel);
        mPanelIds.Add (UI.PanelID.LabourInsBattleFinishPanel);
        mPanelIds.Add (UI.PanelID.XianShiBuyPanel);
        mPanelIds.Add (UI.PanelID.SignReward);

        // 战力比拼
        mPanelIds.Add (UI.PanelID.ZhanLiBiPinTips);
        mPanelIds.Add (UI.PanelID.GreatLog);

        // 功能开启弹框
        mPanelIds.Add (UI.PanelID.OpenSystemPanel);

        // 神兵
        mPanelIds.Add (UI.PanelID.GodTuPoPanel);
        mPanelIds.Add (UI.PanelID.GodUpStarPanel);

        //新账号系统：
        mPanelIds.Add (UI.PanelID.TwAccountBind);//绑定账号
        mPanelIds.Add (UI.PanelID.TwAccountManager);//账号管理
        mPanelIds.Add (UI.PanelID.TwBindInfo);//绑定账号信息
        mPanelIds.Add (UI.PanelID.TwForgetPwd);//忘记密码
        mPanelIds.Add (UI.PanelID.TwGameAgree);//协议
        mPanelIds.Add (UI.PanelID.TwLoginMain);//登录

        //台湾登录跳转
        mPanelIds.Add (UI.PanelID.MlLoginMain);
		
        mPanelIds.Add (UI.PanelID.TwRegister);//注册
        mPanelIds.Add (UI.PanelID.ChatSelect);//聊天
        mPanelIds.Add (UI.PanelID.UIHighShopTip);//提示

        //替换提交奖励弹出提示面板
        mPanelIds.Add (UI.PanelID.promptPanelNew);
        mPanelIds.Add (UI.PanelID.promptPanelQuit);// 泰语台退出
        mPanelIds.Add (UI.PanelID.XiMeiFuLi);//兑换码

        mPanelIds.Add (UI.PanelID.DuiHuan);
        mPanelIds.Add (UI.PanelID.QianCengTaGetReward);
        mPanelIds.Add (UI.PanelID.QCTBuyReward);
        mPanelIds.Add (UI.PanelID.QCTTop);
        mPanelIds.Add (UI.PanelID.QCTRule);
        mPanelIds.Add (UI.PanelID.QCTSweepBuyBox);
        mPanelIds.Add (UI.PanelID.EquipRefineSelectItem);
        mPanelIds.Add (UI.PanelID.EquipHeCheng);
        mPanelIds.Add (UI.PanelID.EquipHeChengSelectItem);
        mPanelIds.Add (UI.PanelID.EquipRongLian);
        mPanelIds.Add (UI.PanelID.EquipRongLianSelect);
        mPanelIds.Add (UI.PanelID.RongLianShopBuy);
        mPanelIds.Add (UI.PanelID.RongLianShopRef);
        mPanelIds.Add (UI.PanelID.NewOnLine);
        mPanelIds.Add (UI.PanelID.NewOnLineThiShi);
       mPanelIds.Add (UI.PanelID.PeakLevelPanel);
        mPanelIds.Add (UI.PanelID.QianCengTaRank);
        mPanelIds.Add (UI.PanelID.SeawayYuYueTip);
        mPanelIds.Add (UI.PanelID.LabourTreasureCallReward);

        mPanelIds.Add (UI.PanelID.EquipSmeltShopItemInfo);
        mPanelIds.Add (UI.PanelID.ShopPointBuyPanel);
        mPanelIds.Add (UI.PanelID.FakeMaskChange);
        mPanelIds.Add (UI.PanelID.ActivityTipsOpen);
        mPanelIds.Add (UI.PanelID.GuideNewHero);
        mPanelIds.Add (UI.PanelID.BattleHeroShow);
        mPanelIds.Add (UI.PanelID.NewShopBuyPanel);
        mPanelIds.Add (UI.PanelID.NewShopRefPanel);
        mPanelIds.Add (UI.PanelID.UICardUpstarView);
        mPanelIds.Add (UI.PanelID.UIRelifeTip);
        mPanelIds.Add (UI.PanelID.UIGridGodDataShowPanel);
        mPanelIds.Add (UI.PanelID.UiFriendActivationPanel);
        mPanelIds.Add (UI.PanelID.UiCardAdvanceTiShiPanel);
        mPanelIds.Add (UI.PanelID.UIUpSuccess);
        mPanelIds.Add (UI.PanelID.UITextTipsPanel);
        mPanelIds.Add (UI.PanelID.LabelTips);
        mPanelIds.Add (UI.PanelID.GiftChoose);
        mPanelIds.Add (UI.PanelID.GiftRandom);
        mPanelIds.Add (UI.PanelID.GiftChoosePrivew);
        mPanelIds.Add (UI.PanelID.RankingPanel);
        mPanelIds.Add (UI.PanelID.LabourSkillPanel);
	
        mPanelIds.Add (UI.PanelID.ArenaOnlineRanking);
        mPanelIds.Add (UI.PanelID.ArenaOnlineJifen);//积分赛
        mPanelIds.Add (UI.PanelID.UiPromopts);
        mPanelIds.Add (UI.PanelID.ArenaOnlineRule);
        mPanelIds.Add (UI.PanelID.ArtifactSelect);
        mPanelIds.Add (UI.PanelID.SelectChest);

        mPanelIds.Add (UI.PanelID.SingleMinePanel);
        mPanelIds.Add (UI.PanelID.GuildMineHostileForces);
        mPanelIds.Add (UI.PanelID.GuildMineSlave);
        mPanelIds.Add (UI.PanelID.GuildMineInfo);
        mPanelIds.Add (UI.PanelID.GuildMineRecord);
        mPanelIds.Add (UI.PanelID.ArtifactBuyTip);
        mPanelIds.Add (UI.PanelID.ArtifactSkill);

        //宝石
        mPanelIds.Add (UI.PanelID.GemSelect);
        mPanelIds.Add (UI.PanelID.GemModeShopBuy);
        mPanelIds.Add (UI.PanelID.GemSuit);
        mPanelIds.Add (UI.PanelID.MineChapTipPanel);
        mPanelIds.Add (UI.PanelID.WatchVideo);

        //新的矿场
        mPanelIds.Add (UI.PanelID.MineRulePanel);
        mPanelIds.Add (UI.PanelID.MineInfoPanel);
        mPanelIds.Add (UI.PanelID.MineRewardPanel);
        mPanelIds.Add (UI.PanelID.FullScreenEffectPanel);
        mPanelIds.Add (UI.PanelID.MineAdditionPanel);
        mPanelIds.Add (UI.PanelID.UnClickPanel);
        mPanelIds.Add (UI.PanelID.GemTip);

        mPanelIds.Add (UI.PanelID.RoutineRechargeEvent);
    }

    /// <summary>
    /// Returns true only if the id is not in mPanelIds and is not already the current panel.
    /// Example: current MainPanel, target MainPanel gives false, so no duplicate entry; target
    /// TipsPanel gives false because it is listed; target GuildMiningMain gives true.
    /// </summary>
    public bool GetIsAdd (UI.PanelID id)
    {
        if (!mPanelIds.Contains (id)) {
            if (GameData.m_panelId == id) {
                return false;
            }

            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Clears the current navigation entry; SwitchHidePanel calls it before BackPrevPanel.
    /// </summary>
    public void BackJumpInitNull ()
    {
        GameData.m_panelId = UI.PanelID.Null;
        m_sceneName = null;
    }

    /// <summary>
    /// Makes the main panel and main scene the current entry without showing anything or touching
    /// the stack.
    /// </summary>
    public void RestPanel ()
    {
        GameData.m_panelId = UI.PanelID.MainPanel;
        m_sceneName = GameData.MainSceneName;
    }

    /// <summary>
    /// Raised only at the end of _LoadingScene; loads started through SwitchPanel, LoadLevel or
    /// AsyLoadLevel do not raise it.
    /// </summary>
    public event VoidDelegate loadSceneOver;

    /// <summary>
    /// A switch that names no screen: SwitchHidePanel this way goes back to the previous screen,
    /// as the callers that spell it out pass (PanelID.Null, null, false).
    /// </summary>
    public void SwitchPanel (SwitchPanelType switchPanel)
    {
        // SwitchHidePanel with onlyHide false takes the back-navigation branch; any other type
        // passes PanelID.Null on to the full overload.
        SwitchPanel (switchPanel, PanelID.Null, null, false);
    }

    public void SwitchPanel (SwitchPanelType switchPanel, UI.PanelID panelId, string sceneName = null, bool onlyHide = true)
    {
        // Set for every call, including hides, while GameData.m_panelId changes only when an entry
        // is pushed.
        GameData.m_curPanelId = panelId;

        switch (switchPanel) {
            case SwitchPanelType.SwitchOnlyPanel:
                // Pushes the previous entry before the fields below overwrite it; without this
                // order the stack would receive the new panel instead of the one being left.
                if (GetIsAdd (panelId)) {
                    Debuger.LogWarning ("AddpanelToStack(" + GameData.m_panelId + ")");
                    PanelManage.me.AddpanelToStack (m_switchType, GameData.m_panelId, m_sceneName);

                    // Only the recorded entry changes here: it is stored as a scene-and-panel
                    // switch to the tower scene, so returning to it later can reload that scene,
                    // while this call still only shows the panel.
                    if (panelId == PanelID.QianCengTaPanel) {
                        //这个要特殊处理
                        switchPanel = SwitchPanelType.SwitchSceneAndPanel;
                        sceneName = UI.UiActivityMainScene.TowerSceneName;
                    }
                    GameData.m_panelId = panelId;
                    m_sceneName = sceneName;
                    m_switchType = switchPanel;
                }
                // The first-charge panel needs the main panel visible beneath it, so MainPanel is
                // shown first if hidden.
                if(panelId == PanelID.ActivityFirstCharge)
                {
                    if (!PanelManage.me.IsVisiblePanelById(PanelID.MainPanel))
                    {
                        PanelManage.me.getPanelById(PanelID.MainPanel).SetVisible(true);
                    }
                }
                // Shown whether or not an entry was pushed.
                PanelManage.me.getPanelById (panelId).SetVisible (true);
                if (panelId == UI.PanelID.MainPanel) {
                    PanelManage.me.GetPanel<UiMain> (panelId).showGuide ();
                }
                break;

            // onlyHide true (the default) just hides panelId; false resets the current entry and
            // lets PanelManage restore the previous screen.
            case SwitchPanelType.SwitchHidePanel:
                if (!onlyHide) {
                    
                    BackJumpInitNull ();
                    PanelManage.me.BackPrevPanel ();
                } else {
                    PanelManage.me.getPanelById (panelId).SetVisible (false);
                }
                break;

            case SwitchPanelType.SwitchSceneAndPanel:
                m_SwitchScenPpanelId = panelId;
                m_bShowGuideLoadMainScene = false;

                // Assumed finished unless an async main-scene load starts below; this lets the
                // guide check at the end of this case run at once when nothing needs loading.
                m_bIsLoadMainSceneEnd = true;
                if (m_SwitchScenPpanelId != PanelID.Null) {
                    PanelManage.me.getPanelById (m_SwitchScenPpanelId).SetVisible (true);
                    if (m_SwitchScenPpanelId == UI.PanelID.MainPanel) {
                        m_bShowGuideLoadMainScene = true;
                    }
                }

                // Main scene: music is registered first, and a load starts only if another scene
                // was current and no role group object exists yet. Example: main to main with the
                // role group present does no load, both flags stay true, and the guide is shown
                // right away.
                if (sceneName == GameData.MainSceneName) {
                    SingletonMonoBehaviour<AudioManager>.me.PlayRegistPanel ("Audios/bgm/uibgm/main", m_SwitchScenPpanelId, AudioManager.ChannelName.BgMusic, true);

                    if (m_sceneName != sceneName && (!GetRoleGroupObject())) {
                        m_bIsLoadMainSceneEnd = false;
                        AsyLoadLevel (sceneName);
                    }
                } else {
                    // Any other scene drops the cached role group, since it belongs to the scene
                    // being left.
                    objRoleGroup = null;
                    if (m_sceneName != sceneName || sceneName == "sceneName") {
                        AsyLoadLevel (sceneName);
                    }
                }
                
                // Only reached with both flags true when no main-scene load was started; otherwise
                // StartLoading_1 shows the guide after loading.
                if (m_bShowGuideLoadMainScene && m_bIsLoadMainSceneEnd) {
                    PanelManage.me.GetPanel<UiMain> (m_SwitchScenPpanelId).showGuide ();
                }
                // Comes after the load checks above, because they compare against the previous
                // m_sceneName, which is overwritten here.
                if (GetIsAdd (panelId)) {
                    PanelManage.me.AddpanelToStack (m_switchType, GameData.m_panelId, m_sceneName);
                    GameData.m_panelId = panelId;
                    m_sceneName = sceneName;
                    m_switchType = switchPanel;
                }
                break;

            // Always reloads through LoadLevel, even when the scene is unchanged, and drops the
            // cached role group first.
            case SwitchPanelType.SwitchPanelAndClearScene:
                objRoleGroup = null;
                if (GetIsAdd (panelId)) {
                    PanelManage.me.AddpanelToStack (m_switchType, GameData.m_panelId, m_sceneName);
                    GameData.m_panelId = panelId;
                    m_sceneName = sceneName;
                    m_switchType = switchPanel;
                } else if (panelId == UI.PanelID.LoginPanel || panelId == UI.PanelID.SelectServer) {
                    GameData.m_panelId = UI.PanelID.Null;
                    m_switchType = SwitchPanelType.NULL;
                    m_sceneName = null;
                }

                // PanelID.Null means a scene change with no panel to show.
                if (panelId != PanelID.Null) {
                    PanelManage.me.getPanelById (panelId).SetVisible (true);
                    if (panelId == UI.PanelID.MainPanel) {
                        PanelManage.me.GetPanel<UiMain> (panelId).showGuide ();
                    }
                }
                LoadLevel (sceneName);
                break;
        }
    }

    /// <summary>
    /// Full scene change: shows the loading panel, keeps persistent objects, removes all effects,
    /// then starts the load coroutine.
    /// </summary>
    public void LoadLevel (string levelName)
    {
        Debuger.Log ("levelName : " + levelName);
        UI.Uiloading uiLoading = PanelManage.me.GetPanel<UI.Uiloading> (PanelID.LoadingPanel);
        uiLoading.ShowTexRand ();
        uiLoading.SetVisible (true);

        DontDestroyOnloadObject ();

        Singleton<EffectResMgr>.me.RemoveAll ();

        StartCoroutine (StartLoading_1 (levelName));

        // Runs after StartCoroutine, which executes the coroutine up to its first yield, so the
        // async load has already begun when unused assets are released.
        Resources.UnloadUnusedAssets ();
    }

    /// <summary>
    /// Lighter scene change than LoadLevel: effects and unused assets are left alone, and actBack
    /// replaces the per-scene setup at the end of StartLoading_1.
    /// </summary>
    public void AsyLoadLevel (string levelName, System.Action actBack = null)
    {
        Debuger.Log ("AsyLoadLevel:" + levelName);
        PanelManage.me.GetPanel<UI.Uiloading> (PanelID.LoadingPanel).ShowTexRand ();
        PanelManage.me.getPanelById (PanelID.LoadingPanel).SetVisible (true);
        DontDestroyOnloadObject ();

        StartCoroutine (StartLoading_1 (levelName, actBack));
    }

    /// <summary>
    /// Called before every load so the Game object, the UI root and both pool containers survive
    /// the scene change.
    /// </summary>
    public void DontDestroyOnloadObject ()
    {
        DontDestroyOnLoad (Ins.gameObject);
        DontDestroyOnLoad (mUIRoot.gameObject);
        DontDestroyOnLoad (Singleton<ObjectsPoolMgr>.me.GetPoolContainObject ());
        DontDestroyOnLoad (Singleton<ObjectsPoolMgr>.me.GetSeawayPoolContainObject ());
    }

    /// <summary>
    /// Shared load coroutine for LoadLevel and AsyLoadLevel: polls LevelManage each frame, hides
    /// the loading UI, then runs completion callbacks and per-scene setup.
    /// </summary>
    private IEnumerator StartLoading_1 (string scene, System.Action actBack = null)
    {
        Debuger.Log ("StartLoading_1:scene(" + scene + ")");
        // Solid clearing plus the bottom background covers the screen while no scene is rendered;
        // both are restored after loading.
        UICamera.currentCamera.clearFlags = CameraClearFlags.SolidColor;
        ScreenBottomBg.SetActive (true);
        Uiloading uiLoading = PanelManage.me.GetPanel<UI.Uiloading> (PanelID.LoadingPanel);

        LevelManage levelMgr = Singleton<LevelManage>.me;
        levelMgr.LoadLevelAsync (scene, true);
        while (!levelMgr.IsLoadLevelEnd()) {
            float fProgress = levelMgr.GetLoadProgress ();
            uiLoading.ShowLoading (fProgress);
            yield return new WaitForEndOfFrame ();
        }
        // Shows the final progress once more, since the loop exits before reporting the last
        // value.
        uiLoading.ShowLoading (levelMgr.GetLoadProgress ());
        uiLoading.SetVisible (false);
        UICamera.currentCamera.clearFlags = CameraClearFlags.Depth;
        ScreenBottomBg.SetActive (false);
        // Set for any scene, which releases a guide deferred by SwitchSceneAndPanel.
        m_bIsLoadMainSceneEnd = true;

        if (null != m_SceneLoadCompleteAct) {
            m_SceneLoadCompleteAct.Invoke ();
        } else if (m_bShowGuideLoadMainScene && m_bIsLoadMainSceneEnd) {
            PanelManage.me.GetPanel<UiMain> (m_SwitchScenPpanelId).showGuide ();
        }

        // A supplied callback replaces the scene-specific setup below; main or sea-way scenes
        // loaded with a callback skip camera and touch setup here.
        if (null != actBack) {
            actBack.Invoke ();
            actBack = null;
        } else if (scene == GameData.MainSceneName) {
            //进入主界面调用
            mMainRoleScene = GetRoleGroupObject ().GetComponent<MainRoleScene> ();
            GameData.Ins.m_mainCamera = GameObject.Find ("CameraAnchor/Main Camera").GetComponent<Camera> ();
            mMainRoleScene.UpdateRole ();
            SceneTouch sceneTouch = PanelManage.me.getPanelById (PanelID.MainPanel).Root.getComponentSingleton<SceneTouch> ();
            sceneTouch.SetLength (PanelID.MainPanel);
            sceneTouch.Init (PanelID.MainPanel);

        } else if (scene == GameData.SeaWaySceneName) {
            // Sea-way scene: same camera lookup, with touch handling bound to the GreatRoute
            // panel.
            GameData.Ins.m_mainCamera = GameObject.Find ("CameraAnchor/Main Camera").GetComponent<Camera> ();
            SceneTouch sceneTouch = PanelManage.me.getPanelById (PanelID.GreatRoute).Root.getComponentSingleton<SceneTouch> ();
            sceneTouch.SetLength (PanelID.GreatRoute);
            sceneTouch.Init (PanelID.GreatRoute);
        } else if (scene == GameData.CallSceneName) {
            // Call scene: turns on the object found under "CameraAnchor1".
            SetMainSceneShow (true);
        }
    }

    /// <summary>
    /// Listener for MainUpdateRole registered in Awake; does nothing until the main scene has been
    /// loaded once and mMainRoleScene is set.
    /// </summary>
    private void onAnyToMainRoleUpdate (ObserverEventArgs eventType)
    {
        if (mMainRoleScene != null) {
            mMainRoleScene.UpdateRole ();
        }
    }

    /// <summary>
    /// Runs before Start, so the panel list and exception reporter exist before any SwitchPanel
    /// call from Start-time components.
    /// </summary>
    void Awake ()
    {
        StartupConfig cStartupConfig = new StartupConfig ();
        cStartupConfig.Init ();

        m_ExceptionReport = new ExceptionReportCtrl ();
        m_ExceptionReport.Init ();

        // Width over height as a float, e.g. 1920 by 1080 gives about 1.78.
        fScreenPx = (float)Screen.width / (float)Screen.height;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        ObserverEvent.AddEventListener (SLG.eEventType.MainUpdateRole, this.onAnyToMainRoleUpdate);

        // Unity ignores targetFrameRate while vSync is on, so vSync is disabled first.
        QualitySettings.vSyncCount = 0;

        AddPanels ();

        
        // 60 fps by default, lowered to 30 on Android and iOS.
        int nFrame = 60;
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            nFrame = 30;
        }
        Application.targetFrameRate = nFrame;
    }

    private void InitCallBack ()
    {
        Debuger.Log ("*************** init true");
    }

    void OnApplicationPause (bool isPause)
    {
    }

    /// <summary>
    /// Saves the resource version file and informs the SDK on exit.
    /// </summary>
    private void OnApplicationQuit ()
    {
        ResourceLoadConfig.SaveVerFile ();
        Singleton<U8SDKMgr>.me.OnQuit ();
    }

    /// <summary>
    /// Order matters: Urlpath is chosen before being copied to GameData.Ins.hostURL, and the panel
    /// initialiser is added after the resource singletons it may rely on are ready.
    /// </summary>
    private void Start ()
    {
        Urlpath = useOutNetUrl ? outUrlpath : localUrlpath;
        
        Singleton<ResourceDownManager>.me.Init ();

        // Resources.Load returns null for a missing asset, and the "as GameObject" casts then
        // leave the prefab fields null as well.
        m_atlasALlPrefab = Resources.Load<AtlasAllPrefab> ("AtlasAll");

        mBagItemPrefab = Resources.Load ("UIPrefab/UiBagItem") as GameObject;
        mRewardItemPrefab = Resources.Load ("UIPrefab/UITaskFinishRwardItem") as GameObject;

        Singleton<ActorResMgr>.me.Init ();
        Singleton<LevelManage>.me.Init ();
        Singleton<EffectResMgr>.me.Init ();

        SingletonMonoBehaviour<AudioManager>.me.StopAll ();
        
        Net.DataTrigger.Load ();
        
        GameData.Ins.hostURL = Urlpath;

        gameObject.AddComponent<UI.PanelInit> ();
        // init sdk
        Singleton<U8SDKMgr>.me.Init();
    }


    void cnInstallDataStatisticsHandle (string result)
    {
        Debuger.Log (result);
    }

    /// <summary>
    /// Exposes the reporter created in Awake; null if read before Awake runs.
    /// </summary>
    public ExceptionReportCtrl exceptionReport {
        get {
            return m_ExceptionReport;
        }
    }

    public void AppsFlyerTrack (string name, Dictionary<string,string> dic, string str)
    {
    }

    /// <summary>
    /// Each frame: a desktop-only F8 shortcut, the back or Escape key handling, then the resource
    /// download and exception report ticks.
    /// </summary>
    void Update ()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
            if (Input.GetKey (KeyCode.Escape)) {//Android back键  
            }
        } else {
            // Desktop shortcut: hides every panel, requests guild mining list data, then opens the
            // guild mining screen.
            if (Input.GetKeyDown (KeyCode.F8)) {
                PanelManage.me.HideAll ();
                DataMgr.DataManager.getGuildMiningData ().SendGetListData ();
                SwitchPanel (SwitchPanelType.SwitchOnlyPanel, PanelID.GuildMiningMain);
            }
        }
        // Escape, which Android also reports for its back key, opens the quit panel unless the SDK
        // supplies its own exit flow.
        if (Input.GetKeyDown (KeyCode.Escape)) {//Android back键  
            if(!Singleton<U8SDKMgr>.me.IsSupportExit())
            {
                    Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIQUIT);
            }
            else
            {
                Singleton<U8SDKMgr>.me.SendSDKExit();
            }
            
        }
        Singleton<ResourceDownManager>.me.Update ();

        m_ExceptionReport.OnUpdate ();
    }

    /// <summary>
    /// 注册等级改变事件
    /// </summary>
    public void RegisterSceneLoadOver (VoidDelegate newEvent)
    {
        // Null handlers are ignored, so registering null never changes the event.
        if (newEvent != null) {
            loadSceneOver += newEvent;
        }
    }

    /// <summary>
    /// 注销等级改变事件
    /// </summary>
    public void UnRegisterSceneLoadOver (VoidDelegate newEvent)
    {
        if (newEvent != null) {
            loadSceneOver -= newEvent;
        }
    }

    /// <summary>
    /// Hides all panels first; with showLoading false the scene still loads, just without the
    /// loading panel.
    /// </summary>
    public void LoadSceneByName (string sceneName, bool showLoading = true)
    {
        this.showLoading = showLoading;
        PanelManage.me.HideAll ();
        if (showLoading) {
            PanelManage.me.GetPanel<UI.Uiloading> (UI.PanelID.LoadingPanel).ShowTexRand ();
            PanelManage.me.getPanelById (UI.PanelID.LoadingPanel).SetVisible (true);
        }
        StartCoroutine (_LoadingScene (sceneName));
    }

    /// <summary>
    /// Waits one second, then polls SceneResPreLoad every 0.1 s until it finishes, and only then
    /// starts the level load; the clear flags return to Depth whether or not loading was shown.
    /// </summary>
    IEnumerator _LoadingScene (string strNam)
    {
        Debuger.Log ("_LoadingScene:" + strNam);
        UICamera.currentCamera.clearFlags = CameraClearFlags.SolidColor;

        Uiloading uiLoading = PanelManage.me.GetPanel<UI.Uiloading> (PanelID.LoadingPanel);

        if (showLoading) {
            uiLoading.SetVisible (true);
        }
        yield return new WaitForSeconds (1f);
        while (!Singleton<SceneResPreLoad>.me.IsEnd()) {
            yield return new WaitForSeconds (0.1f);
        }
        LevelManage levelMgr = Singleton<LevelManage>.me;
        levelMgr.LoadLevelAsync (strNam, true);
        while (!levelMgr.IsLoadLevelEnd()) {
            float fProgress = levelMgr.GetLoadProgress ();
            Debuger.Log ("_LoadingScene:progress(" + fProgress + ")");
            uiLoading.ShowLoading (fProgress);
            yield return new WaitForEndOfFrame ();
        }
        UICamera.currentCamera.clearFlags = CameraClearFlags.Depth;
        if (showLoading) {
            uiLoading.ShowLoading (levelMgr.GetLoadProgress ());
            uiLoading.SetVisible (false);
        }
        // Subscribers run once per completed load and stay registered until removed with
        // UnRegisterSceneLoadOver.
        if (loadSceneOver != null) {
            //scene load end do action 

            loadSceneOver ();
        }
    }

    /// <summary>
    /// Calls onCallBack after time seconds of scaled game time; the callback must not be null,
    /// since DelayFun invokes it without a check.
    /// </summary>
    public void InvokeFun (BackDelegate onCallBack, float time)
    {
        
        mOnCallBack = onCallBack;
        StartCoroutine (DelayFun (time, onCallBack));
    }

    IEnumerator DelayFun (float time, BackDelegate onCallBack)
    {
        yield return new WaitForSeconds (time);
        onCallBack ();
    }

    /// <summary>
    /// Lets code outside a MonoBehaviour run coroutines on this object; they stop if this object is
    /// disabled or destroyed.
    /// </summary>
    public Coroutine starupStartCoroutine (IEnumerator ienumerator)
    {
        return StartCoroutine (ienumerator);
    }

    /// <summary>
    /// Searches only while the cache is empty; Unity's null check also treats a destroyed object as
    /// null, so a stale entry triggers a new search.
    /// </summary>
    private GameObject GetRoleGroupObject ()
    {
        if (null == objRoleGroup) {
            objRoleGroup = GameObject.Find (ROLE_GROUP);
        }
        return objRoleGroup;
    }

    // uncity : camera.main 性能低下，要这么写
    public void SetUICameraClearFlags (CameraClearFlags flagClear)
    {
        Camera camUI = UICamera.currentCamera;
        if (null != camUI) {
            camUI.clearFlags = flagClear;
        } else {
            
            GameObject objRoot = PanelManage.me.getRoot ();
            if (null != objRoot) {
                GameObject objCamera = Utils.FindGameObjectInChildren ("Camera", objRoot.transform);
                if (null != objCamera) {
                    camUI = objCamera.GetComponent<Camera> ();
                    if (null != camUI) {
                        camUI.clearFlags = flagClear;
                    } else {
                        Debug.LogWarning ("camUI == null!");
                    }
                } else {
                    Debug.LogWarning ("objCamera == null!");
                }
            } else {
                Debug.LogWarning ("objRoot == null!");
            }
        }
    }

    /// <summary>
    /// Shows the resource loading panel only when no BattleClientDebug instance exists; unused
    /// assets are released in both cases.
    /// </summary>
    public void StartLoadingPanel ()
    {
        if (BattleClient.BattleClientDebug.GetInstance () == null)
            Ins.SwitchPanel (SwitchPanelType.SwitchOnlyPanel, PanelID.LoadingRes);
        Resources.UnloadUnusedAssets ();
    }

    public event UpdateCD UpdateCDTimeDo;
    public bool isDoing;

    /// <summary>
    /// Starts InvokeDo immediately and then once a second; isDoing, set by InvokeDo, keeps a
    /// running tick from being started twice.
    /// </summary>
    public void InvokeRepet ()
    {
        if (isDoing)
            return;
        InvokeRepeating ("InvokeDo", 0, 1f);
    }

    /// <summary>
    /// Raises UpdateCDTimeDo while it has subscribers; once the last one unsubscribes, the next
    /// tick cancels the repetition and clears isDoing.
    /// </summary>
    public void InvokeDo ()
    {
        if (UpdateCDTimeDo != null) {
            isDoing = true;
            UpdateCDTimeDo ();
        } else {
            CancleInvokeDo ();
        }
    }

    public void CancleInvokeDo ()
    {
        isDoing = false;
        Debuger.Log ("Close  InvokeRepeating Do");
        CancelInvoke ("InvokeDo");
    }

    GameObject mainCamera;

    /// <summary>
    /// The looked-up object is cached, so it can be shown again after being hidden without another
    /// scene search.
    /// </summary>
    public void SetMainSceneShow (bool bShow)
    {
        if (mainCamera == null) {

            mainCamera = ParameterDef.SceneFindGameObject ("CameraAnchor1");

        }

        if (mainCamera != null) {

            mainCamera.SetActive (bShow);
        }
    }

    #region 水久活动特效
    GameObject mSceneEffect;
    GameObject mSceneObj;

    /// <summary>
    /// GameObject.Find returns only active objects, so caching both references on the first call is
    /// what lets SetSceneActive(true) re-enable them after they have been hidden.
    /// </summary>
    public void SetSceneActive (bool isShow)
    {
        

        if(mSceneObj == null)
        {
            mSceneObj = GameObject.Find("Scene");
        }
        if (mSceneObj != null)
        {

            mSceneObj.SetActive(isShow);
        }

        if(mSceneEffect == null)
        {
            mSceneEffect = GameObject.Find("SeawayEffects");
        }
        if (mSceneEffect != null)
        {
            mSceneEffect.SetActive(isShow);
        }
    }

    #endregion

}
