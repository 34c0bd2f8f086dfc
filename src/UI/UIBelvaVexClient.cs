/*
 * Drives the in-battle HUD panel. Widgets are looked up in Initimp, refreshed in onShow, and then
 * updated by battle events routed into onEvent, which read role state from the BattleClient
 * singleton instead of keeping a copy. Role portraits are tied to battle positions through
 * dicRoleIcons, which UpdateBelvaVexRolesIcon fills, so HP, MP, death and queue updates only reach
 * positions that were given a slot there. The auto, speed, pause, skip and pass buttons write back
 * into BattleClient, into local settings through PlayerPrefabManager, and into the guide system.
 * Several tutorial prompts and combo effects are detected when a role property changes, then only
 * flagged and played on the next StepOver event.
 */
using Client;
using Client.Data;
using UI;
using UnityEngine;
using System.Collections.Generic;
using BattleClient;
using BattleInterface;
using DataMgr;

namespace UI
{
    using RoleProperty = BattleInterface.RoleProperty;
/// <summary>
/// Registered as PanelID.BattlePanelClient and built from the prefab path returned by GetResPath;
/// it overrides the PanelBase hooks Initimp, onShow, onHide and update.
/// </summary>
public class UIBelvaVexClient : PanelBase
{
    public override string GetResPath()
    {
        return "UIBattleClient.prefab";
    }

    public override PanelID GetPanelID()
    {
        return PanelID.BattlePanelClient;
    }

    /// <summary>
    /// Main HUD content root. UpdateGuideFirst only fires while it is active, and OnPassHandle
    /// turns it back on.
    /// </summary>
    GameObject pContent;

    GameObject mHp;
    GameObject mDropItems;
    GameObject mTipItem;
    GameObject mAutoBattleTip;
    public bool debugThis = false;

    /// <summary>
    /// Maps a battle position (an index into BattleClient.roles) to the roleIcons slot showing it.
    /// UpdateBelvaVexRolesIcon clears and refills it, and every per-position setter below ignores
    /// positions that are not keys here.
    /// </summary>
    Dictionary<int,int> dicRoleIcons = new Dictionary<int, int>();
    /// <summary>
    /// Five portrait slots filled right-aligned, so whenever at least one role is placed, the last
    /// used slot is index 4.
    /// </summary>
    public UiBattle_RoleIconClient[] roleIcons;

    UISlider slBossHp;
    UILabel labelBossDamageWorld;
    UISprite spBossIcon;
    UISlider slBossHpWorld;
    UISprite spBossHpWorld;
    UISprite spBossHpWorldBg;

    /// <summary>
    /// Four colours cycled by the world-boss bar: the fill uses index time%4 and the background the
    /// next index, so each 200000-point stage shows the following colour behind it.
    /// </summary>
    Color[] pBossHpColors;
    public GameObject btnAccelerate;
    GameObject btnAuto;
    GameObject btnJump;
    GameObject btnPause;
    GameObject btnContinue;
    GameObject btnQuit;
    GameObject btnWin;
    GameObject btnLose;
    GameObject pauseBattle;
    GameObject roleIconsObj;
    UISprite spAnimalIconForGuide;
	Transform trsBoxTuBiao;
	Transform trsCoinTuBiao;
	Transform trsTreasure;
    UISprite spCoinTuBiao;

    UILabel labelBoxCount;
    UILabel labelCoinCount;
    /// <summary>
    /// Running totals shown in the treasure labels; InitBattleDataWhenBattleStart zeroes them.
    /// </summary>
    int boxCount;
    int coinCount;
	
	UICardAnimalBattleClient animalBattleUI;

    public UILabel lbBattleWave;
    UILabel lbBattleRounds;
    public UILabel lbBattlesmallRounds;
    public UILabel lbBattleAnimalRound;

    public UISprite spriteAccelerate1;
    public UISprite spriteAccelerate2;
    public UISprite spriteAccelerate3;

    public UISprite spriteAuto;
    GameObject AutoEffect;

    /// <summary>
    /// Static, so entries outlive this panel instance. A role key being present marks that guide
    /// prompt as already started for that role; guideStructs serves the first guide, guideStructs2
    /// the second, third and fourth.
    /// </summary>
    public static Dictionary<ClientRole, GuideStruct> guideStructs = new Dictionary<ClientRole, GuideStruct>();
    public static Dictionary<ClientRole, GuideStruct> guideStructs2 = new Dictionary<ClientRole, GuideStruct>();
    public GameObject objAuto;
    GameObject objDanger;
    UILabel labelDanger;

    /// <summary>
    /// Speed setting whose integer value is cycled by OnButtonAccelerate and compared against 2 in
    /// UpdateGuideBegin; InitBattleAccelerateAndAuto seeds it from outside.
    /// </summary>
    BattleAccelerate currentAccelerate;
    BattlePlayPause currentPlayPause;

    /// <summary>
    /// Set by OnButtonJump and consumed at the next StepOver event, which ends the battle with
    /// BattleSkip. It is cleared on BattleStart and when role icons are rebuilt, so a pending
    /// request from one battle does not carry into the next.
    /// </summary>
    bool isSkipBattle = false;

    const PanelID id = PanelID.BattlePanelClient;

    GameObject passBtn;

    

    /// <summary>
    /// Only prefab entries 1, 4 and 6 are kept: the HP bar template for GetUIHp, the drop item
    /// template for ShowDropBoxItemAndMove, and the tip template for the auto-battle hint.
    /// </summary>
    protected override void Initimp(List<GameObject> prefabs)
    {
        mHp = prefabs[1];
        mDropItems = prefabs[4];
        mTipItem = prefabs[6];

        //Color
        pBossHpColors = new[]
        {
             new Color(202/255f,142/255f,26/255f)
            ,new Color(234/255f,5/255f,5/255f)
            ,new Color(23/255f,226/255f,8/255f)
            ,new Color(8/255f,163/255f,227/255f)
         };

        pContent = PanelTools.FindChild(Root, "Content");

        lbBattleWave = PanelTools.Find<UILabel>(Root, "Content/Waves/Label");
        lbBattleRounds = PanelTools.Find<UILabel>(Root, "Content/Rounds/Content/RoundsCount");
        lbBattleAnimalRound = PanelTools.Find<UILabel>( Root, "AnchorBottom/AnimalContent/BottomRight/AnimalHead/Count");
        btnAuto = PanelTools.Find(Root, "AnchorBottom/ButtonAuto");
        btnJump = PanelTools.Find( Root, "Content/TiaoGuo");
        btnPause = PanelTools.Find( Root, "Content/ZhanTing");
        btnContinue = PanelTools.Find(Root, "Content/UiBattlePause/JiXuButton");
        passBtn = PanelTools.Find(Root, "JumpPass");
        btnQuit = PanelTools.Find( Root, "Content/UiBattlePause/TuiChuButton");
        btnWin = PanelTools.Find(Root, "Content/UiBattlePause/Win");
        btnLose = PanelTools.Find( Root, "Content/UiBattlePause/Lose");

        slBossHp = PanelTools.Find<UISlider>(Root, "AnchorTopRight/BossHp");
        labelBossDamageWorld = PanelTools.Find<UILabel>(Root, "AnchorTopRight/DamageWorldLabel");
        spBossIcon = PanelTools.Find<UISprite>(Root, "AnchorTopRight/BossHpWorld");
        slBossHpWorld = PanelTools.Find<UISlider>(Root, "AnchorTopRight/BossHpWorld");
        spBossHpWorld = PanelTools.Find<UISprite>(Root, "AnchorTopRight/BossHpWorld/XueTiao");
        spBossHpWorldBg = PanelTools.Find<UISprite>(Root, "AnchorTopRight/BossHpWorld/XueTiaoBg");

        btnAccelerate = PanelTools.Find(Root, "Content/ButtonAccelerate");
        spriteAccelerate1 = PanelTools.Find<UISprite>(Root, "Content/ButtonAccelerate/Content/x1");
        spriteAccelerate2 = PanelTools.Find<UISprite>(Root, "Content/ButtonAccelerate/Content/x2");
        spriteAccelerate3 = PanelTools.Find<UISprite>(Root, "Content/ButtonAccelerate/Content/x3");

        trsBoxTuBiao = PanelTools.Find<Transform>(Root, "Content/Treasure/Content/BaoXiang/TuBiao");
        trsCoinTuBiao = PanelTools.Find<Transform>(Root, "Content/Treasure/Content/JinBi/TuBiao");
        spCoinTuBiao = PanelTools.Find<UISprite>(Root, "Content/Treasure/Content/JinBi/TuBiao");
        trsTreasure = PanelTools.Find<Transform>(Root, "Content/Treasure");
        labelBoxCount = PanelTools.Find<UILabel>(Root, "Content/Treasure/Content/BaoXiang/ShuZi");
        labelCoinCount = PanelTools.Find<UILabel>(Root, "Content/Treasure/Content/JinBi/ShuZi");

        spriteAuto = PanelTools.Find<UISprite>(Root, "AnchorBottom/ButtonAuto");
        AutoEffect = PanelTools.Find(Root, "AnchorBottom/ButtonAuto/Effect");
        objAuto = PanelTools.Find(Root, "AnchorBottom/ButtonAuto/Suo");

        // Adds a new UICardAnimalBattleClient component to the AnimalContent node; all later
        // animal calls go through this reference.
        animalBattleUI = PanelTools.Find(Root, "AnchorBottom/AnimalContent").AddComponent<UICardAnimalBattleClient>();

        pauseBattle = PanelTools.Find( Root, "Content/UiBattlePause");

        comboContent = PanelTools.FindChild<UiComboContentNew>(Root, "ComboContent");

        m_TeamBuff = PanelTools.FindChild(Root, "TeamBuff");
        m_TeamBuffLbl = PanelTools.FindChild<UILabel>(m_TeamBuff, "Label");

        // onPress fires with true on press and false on release, so the tip panel stays up only
        // while the buff badge is held.
        UIEventListener.Get(m_TeamBuff).onPress = onTipsHandler;

        // Slots come from the fixed child paths RoleIcon0 to RoleIcon4; the count 5 has to match
        // both these children and the pos < 5 guard in UpdateBelvaVexRolesIcon.
        roleIcons = new UiBattle_RoleIconClient[5];
        for (int i = 0; i < 5; i++)
        {
            string itemPath =  "AnchorBottom/RoleIcons/Content/RoleIcon" + i;
            UiBattle_RoleIconClient roleIcon = PanelTools.Find<UiBattle_RoleIconClient>(Root, itemPath);
            roleIcons[i] = roleIcon;
        }
        roleIconsObj = PanelTools.Find(Root, "AnchorBottom/RoleIcons");
        
        spAnimalIconForGuide = PanelTools.Find<UISprite>(Root, "Content/AnimalLockForGuide");

        objDanger = PanelTools.Find(Root, "Danger");
        labelDanger = PanelTools.Find<UILabel>(Root, "Danger/text");

        UIEventListener.Get(btnAuto).onClick = OnButtonAuto;
        UIEventListener.Get(btnAccelerate).onClick = OnButtonAccelerate;
        UIEventListener.Get(btnJump).onClick = OnButtonJump;
        UIEventListener.Get(btnPause).onClick = OnButtonPause;
        UIEventListener.Get(btnContinue).onClick = OnButtonBattleJixu;
        UIEventListener.Get(btnQuit).onClick = OnButtonQuitBattle;
        UIEventListener.Get(passBtn).onClick = OnPassHandle;

        // The pause overlay starts with continue and quit available and the win and lose buttons
        // hidden.
        btnContinue.SetActive(true);
        btnQuit.SetActive(true);
        btnWin.SetActive(false);
        btnLose.SetActive(false);

        // The panel stays hidden after setup until the panel system shows it.
        SetVisible(false);


    }

    /// <summary>
    /// On press, stores the pressed object's world position in GameData.mMousePressPos and then
    /// shows LabelTips as the only panel switch; on release, hides LabelTips.
    /// </summary>
    void onTipsHandler(GameObject go, bool state)
    {
        if (state)
        {
            GameData.Ins.mMousePressPos = go.transform.position;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabelTips);
        }
        else
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.LabelTips);
        }
    }

    /// <summary>
    /// Skip is allowed from VIP level 4 or once the round counter is past 5; otherwise a tip is
    /// shown. Even when allowed, nothing ends here: only isSkipBattle is set, and onEvent acts on
    /// it at the next StepOver.
    /// </summary>
    private void OnButtonJump( GameObject go)
    {
        if (Singleton<UserData>.me.player.Vip >= 4 || Singleton<BattleClient.BattleClient>.me.round>5)
        {
            isSkipBattle = true;
        }
        else
        {
            GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name699), 2);
        }
    }

    public void ShowContent(bool isshow)
    {
        pContent.SetActive(isshow);
    }

    /// <summary>
    /// Creates a new HP bar under the battle scene's dynamic UI root on every call, so each caller
    /// gets its own instance. Returns null when that root is not set.
    /// </summary>
    public UIHpBar GetUIHp()
    {
        Transform parent = BattleClientSystem.GetInstance.battleDynamicPanelRoot;

        if (parent == null)
        {
            return null;
        }

        GameObject go = PanelTools.AddChild(parent.gameObject, mHp);
        return go.GetComponent<UIHpBar>();
    }

    /// <summary>
    /// Resets both counters used by the locked-button sequence in OnButtonAuto and
    /// OnButtonAccelerate, so that sequence restarts each time the panel is shown.
    /// </summary>
    protected override void onShow()
    {
        base.onShow();
        GameData.Ins.skipguideIndexs[0]=0;
        GameData.Ins.skipguideIndexs[1]=0;
        //初始化跳过按钮
        if((GuideManager.me.stepCount-1)>0)
        {
            PanelManage.me.GetPanel<UiDialogCommon>(PanelID.DialogPanel).passBtn.SetActive(false);
            PanelManage.me.GetPanel<UiDialogCommon>(PanelID.DialogPanel).passBtn2.SetActive(true);
        }
        // Runs after the step-count check in every case, so at this point the dialog's second pass
        // button is the inverse of its first. The fake-battle branch below can still hide the
        // first without updating the second.
        PanelManage.me.GetPanel<UiDialogCommon>(PanelID.DialogPanel).passBtn2.SetActive(!PanelManage.me.GetPanel<UiDialogCommon>(PanelID.DialogPanel).passBtn.activeSelf );

        // In fake battles the pass control moves from the dialog panel to this panel's own
        // JumpPass button, which ends the battle through OnPassHandle.
        if (Singleton<BattleClient.BattleClient>.me.battleType == BattleType.BattleType_FakeBattle)
        {
            PanelManage.me.GetPanel<UiDialogCommon>(PanelID.DialogPanel).passBtn.SetActive(false);
            passBtn.SetActive(true);
        }else
        passBtn.SetActive(false);

        // Click handlers are assigned with = rather than added, so showing the panel again rebinds
        // each slot without stacking duplicate handlers.
        foreach (UiBattle_RoleIconClient icon in roleIcons)
        {
            UIEventListener.Get(icon.gameObject).onClick = OnButtonRoleIcon;
            icon.onShow();
        }

        // battleType
        spCoinTuBiao.spriteName = Singleton<BattleClient.BattleClient>.me.battleType == BattleType.BattleType_Trian && DataManager.getInstaceDescData().curretInstanceId % 70000 / 100 == 2 ? "common21" : "common22";

        // Resets the animal round text to 2, the same upper bound SetBattleRound clamps
        // nAnimalRound to.
        lbBattleAnimalRound.text = 2.ToString();
        pauseBattle.gameObject.SetActive(false);
        animalBattleUI.OnUIBattlePanelRefresh();

        // Debug mode (a BattleClientDebug instance exists) skips the guide hints and the restoring
        // of saved settings here; UpdateGuideBegin is also skipped below.
        if (!IsBattleDebugMode())
        {
            // Shows the animal lock hint only while the guide step is below 80 and instance 10210
            // is absent from the player's instance record.
            if (GuideManager.me.m_curStep < 80 && !Singleton<UserData>.me.player.Instance.Instances.ContainsKey(10210))
                spAnimalIconForGuide.gameObject.SetActive(true);
            else
                spAnimalIconForGuide.gameObject.SetActive(false);

            showGuide();

            BattleClient.BattleClient client = Singleton<BattleClient.BattleClient>.me;
            // The saved auto flag is only restored when auto can be clicked.
            // ChangeAutoButtonSprite then also applies the lock-overlay rules.
            if (client.CanClickAuto)
            {
                client.IsAutoBattle = PlayerPrefabManager.me.GetFromLocalBoolNormal(PlayerPreName.BattleAuto, false);
                ChangeAutoButtonSprite(client.IsAutoBattle);
            }
        }
        UpdateAllRolesHpMp();

        CheckIsShowBossHp();

        CheckisShowJumpObj();

        if (!IsBattleDebugMode())
        {
            UpdateGuideBegin();
        }

        // mBuffDefeat is read as parts per 10000 and shown as a percentage: 2500 gives
        // 2500/10000*100 = 25, displayed as "25%". A value of zero hides the badge.
        if (GameData.Ins.mBuffDefeat != 0)
        {
            m_TeamBuff.SetActive(true);
            m_TeamBuffLbl.text = System.Convert.ToInt32((float)GameData.Ins.mBuffDefeat / 10000.0f * 100.0f) + "%";
        }
        else
        {
            m_TeamBuff.SetActive(false);
        }
    }

    /// <summary>
    /// 根据跳转角色的权限，来判断是否显示按钮!!!
    /// </summary>
    private void CheckisShowJumpObj()
    {
        // Pause and skip are never shown together. Labour-instance and occupy battles show
        // neither, non-replay host-check battles show skip only, and every other case shows pause
        // only.
        if (Singleton<BattleClient.BattleClient>.me.battleType == BattleType.BattleType_LabourIns || Singleton<BattleClient.BattleClient>.me.battleType==BattleType.BattleType_Jiewel_Occupy)
        {
            btnPause.SetActive(false);
            btnJump.SetActive(false);
            return;
        }

        if (!Singleton<BattleClient.BattleClient>.me.replay && Singleton<BattleClient.BattleClient>.me.IsHostCheckBattleType())
        {
            btnPause.SetActive(false);
            btnJump.SetActive(true);
        }
        else
        {
            btnPause.SetActive(true);
            btnJump.SetActive(false);
        }
    }

    /// <summary>
    /// World-boss fights use the cumulative damage bar instead of the normal boss bar, and damageHp
    /// is zeroed before that bar is reset. Otherwise the normal bar is shown only if camp 1 has a
    /// special boss; the id ranges 39801-39806 and 39901-39906 select the rescaled display in
    /// SetBossHp.
    /// </summary>
    void CheckIsShowBossHp()
    {
        if (Singleton<BattleClient.BattleClient>.me.battleType == BattleType.BattleType_WorldBoss)
        {
            damageHp = 0;
            labelBossDamageWorld.gameObject.SetActive(true);
            ShowBossHpBarWorld(true);
            ShowBossHpBar(false);
        }
        else
        {
            slBossHpWorld.gameObject.SetActive(false);
            labelBossDamageWorld.gameObject.SetActive(false);
            ShowBossHpBar(false);
            if (!IsBattleDebugMode())
            {
                var boss = Singleton<BattleClient.BattleClient>.me.camps[1].GetSpecialBoss();
                if (boss != null)
                {
                    SetBossHp(boss.data.Hp, boss.data.MaxHp, (boss.data.Id>=39801 && boss.data.Id<=39806) || (boss.data.Id>=39901 && boss.data.Id<=39906));
                    ShowBossHpBar(true);
                }
            }
        }
    }

    void showGuide()
    {
        // Defers the auto-battle hint check by 0.1 through Game.Ins.InvokeFun.
        Game.Ins.InvokeFun(onDelayFun,0.1f);
    }
    /// <summary>
    /// The hint appears when auto battle is unlocked and guide flag 18 in ClickFunc is still unset;
    /// OnButtonAuto sets that flag when a visible hint is dismissed. Arena, online arena and
    /// capture battles hide an existing hint instead. The tip object is created once under the auto
    /// button's parent and reused afterwards.
    /// </summary>
    void onDelayFun()
    {
        if (SystemUnlockShowData.me.CanOpen(SystemUnlockType.AutoBattleOpen, false) && !Utils.getGuideCommonValue(18, Singleton<UserData>.me.player.Guide.ClickFunc))
        {
            if (Singleton<BattleClient.BattleClient>.me.battleType != BattleType.BattleType_Arena
            && Singleton<BattleClient.BattleClient>.me.battleType != BattleType.BattleType_ArenaOnLine &&
                Singleton<BattleClient.BattleClient>.me.battleType != BattleType.BattleType_Jiewel_Capture)
            {
                if (mAutoBattleTip == null)
                {
                    mAutoBattleTip = PanelTools.AddChild(btnAuto.transform.parent.gameObject, mTipItem);
                }
                mAutoBattleTip.transform.localPosition = btnAuto.transform.localPosition;
                mAutoBattleTip.SetActive(true);
            }
            else if (null != mAutoBattleTip)
            {
                mAutoBattleTip.SetActive(false);
            }
        }
    }

    public void UpdateRoleIcons()
    {
        foreach (UiBattle_RoleIconClient icon in roleIcons)
        {
            icon.onShow();
        }
    }

    public void UpdateRoleIconsInit()
    {
        foreach (UiBattle_RoleIconClient icon in roleIcons)
        {
            icon.onShowInit();
        }
    }

    /// <summary>
    /// The roleIndex &lt;= Length + 1 test admits positions 0 to 6, but only position 6 drives the
    /// energy slider and the animal skill buttons. Card roles then update their portrait HP/MP, and
    /// CardAnimal roles update the animal panel.
    /// </summary>
    void UpdateOneRole(ClientRole role)
    {
        if (role == null)
            return;

        //判断是否显示大招按钮
        if (role.roleIndex <= roleIcons.Length + 1)
        {
            bool useBig = role.CanUseBigSkill();
            if (role.roleIndex == 6)
            {//boss或动物大招
                // Efb is shown against a target of 6000; the same 6000 threshold triggers the
                // collecting-button guides in UpdateGuide and UpdateGuideFakeBattle.
                SetTargetEnergySliderValue((int)role.data.Efb, 6000, 1);
                if (useBig == true)
                {
                    ActiveBigSkillBtn(true);
                }
                else
                {
                    ActiveBigSkillBtn(false);
                }
                //动物小技能按钮显示
                bool useSmall = role.CanAnimalUseSmallSkill();
                if (useSmall == true)
                {
                    ActiveSmallSkillBtn(true);
                }
                else
                {
                    ActiveSmallSkillBtn(false);
                }
            }
        }

        if (role.type == RoleType.Card)
        {
            SetRoleHp(role.roleIndex, (int)role.data.Hp, (int)role.data.MaxHp);
            SetRoleMp(role.roleIndex, (int)role.data.Mp, (int)role.data.MaxMp, role.CanUseBigSkill());
        }
        else if (role.type == RoleType.CardAnimal)
        {
            animalBattleUI.UpdateSkillIcon();
            animalBattleUI.SetCardAnimalMPHPValue((int)role.data.Hp, (int)role.data.MaxHp, (int)role.data.Mp, (int)role.data.MaxMp);
        }
    }

    /// <summary>
    /// Hides LabelTips, unless in debug mode, and hides the auto-battle hint if it was created, so
    /// neither outlives the battle HUD.
    /// </summary>
    protected override void onHide()
    {
        base.onHide();

        if (!IsBattleDebugMode())
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.LabelTips);
        }
        
        if (null != mAutoBattleTip)
        {
            mAutoBattleTip.SetActive(false);
        }
    }

    /// <summary>
    /// Dispatches on eventType. The first chain is if/else-if; the buff attach and remove checks
    /// after it form a separate chain, so they are evaluated for every event but only match their
    /// own types.
    /// </summary>
    public void onEvent(BattleClient.BattleEvent evt)
    {

        // Work deferred from property-change handling runs here in a fixed order: the collecting
        // guide, the pending skip, the third and fourth guides, then the pending combo. A pending
        // skip calls EndBattle before the guides run.
        if (evt.eventType == BattleEventType.StepOver)
        {
            if(isCanBattleGuide3){
                BattleGuide3();
            }
            if(isSkipBattle)
            {
                isSkipBattle=false;
                BattleManageController.Instance.EndBattle(BattleResultType.BattleSkip);
            }
            //第三个小兵出现的时候弹出提示框
            if (isCanGuidThree)
            {
                ThreeGuidPlay();
            }
            //第四个小兵使用的时候弹出提示框
            if (isCanGuidFour)
            {
                FourGuidPlay();
            }

            //只在出手后，新回合开始播放buff表现效果
            if (isCanPlayCombo)
            {
                isCanPlayCombo = false;
                PlayCombo();
            }

        }
        else if (evt.eventType == BattleEventType.RoundOver)
        {
            // After a round ends, shows the next round number, the current round plus one.
            SetBattleRound((Singleton<BattleClient.BattleClient>.me.round + 1));
        }
        else if (evt.eventType == BattleEventType.RolePropertyChanged)
        {
            BattleEvent_RolePropertyChanged e = evt as BattleEvent_RolePropertyChanged;
            UpdateGuide(e.role, false);
            UpdateOneRole(e.role);

            // The normal boss bar follows special bosses, and also the boss in banch 2 of instance
            // 10110 when battleType is None outside debug mode.
            if (e.property == RoleProperty.Hp)
            {
                if (e.role.isSpecialBoss || (!IsBattleDebugMode() && Singleton<BattleClient.BattleClient>.me.battleType == BattleType.BattleType_None
                 && DataManager.getInstaceDescData().curretInstanceId == 10110 && Singleton<BattleClient.BattleClient>.me.banch == 2 && e.role.data.IsBoss==true ))
                {
                    SetBossHp((int)e.role.data.Hp, (int)e.role.data.MaxHp,(e.role.data.Id>=39801 && e.role.data.Id<=39806) || (e.role.data.Id>=39901 && e.role.data.Id<=39906));
                }
                else if (Singleton<BattleClient.BattleClient>.me.battleType == BattleType.BattleType_WorldBoss)
                {
                    // World-boss damage counts only roles at position 9 and above. Each change
                    // subtracts deita from damageHp, so a deita of -300 raises the total by 300.
                    if (e.role.roleIndex >= 9)//判断是第几波
                    {
                        damageHp -= e.deita;
                        SetBossHpForWorldBoss(damageHp);
                    }
                }
            }
        }
        else if (evt.eventType == BattleEventType.RoleBeDamage)
        {
            BattleEvent_RoleBeDamage e = evt as BattleEvent_RoleBeDamage;
            UpdateGuide(e.role, true);
        }
        else if (evt.eventType == BattleEventType.RoleDeath)
        {
            // Refreshes every portrait first, then the dead role's own HP/MP, then applies the
            // death state with its maximum values.
            foreach (UiBattle_RoleIconClient icon in roleIcons)
			{
				icon.onShow();
			}

            BattleEvent_Role e = evt as BattleEvent_Role;
            UpdateOneRole(e.role);
            RoleDeath(e.role.roleIndex, (int)e.role.data.MaxHp, (int)e.role.data.MaxMp);
        }
        else if (evt.eventType == BattleEventType.BattleOver)
        {
            UpdateRoleIcons();
        }
        else if (evt.eventType == BattleEventType.BattleStart)
        {
            // BattleStart refreshes positions 0 to 5 only. Fake battles skip roles not in battle,
            // matching the filter used when icons are built.
            for (int tempIndex = 0; tempIndex < 6; tempIndex++)
            {
                ClientRole role = Singleton<BattleClient.BattleClient>.me.roles[tempIndex];
                if (role != null)
                {
                    if (Singleton<BattleClient.BattleClient>.me.IsFakeBattle() && !role.isInBattle)
                    {
                        continue;
                    }
                    UpdateOneRole(role);
                }
            }
            isSkipBattle = false;
        }
        else if (evt.eventType == BattleEventType.ShowDanger)
        {
            BattleEvent_ShowDanger e = evt as BattleEvent_ShowDanger;
            ShowDanger(e.strTip);
        }
        if (evt.eventType == BattleEventType.RoleBuffAttached)
        {
            BattleEvent_RoleBuffAttached buffeventattached = evt as BattleEvent_RoleBuffAttached;

            // Only Silent buffs are handled here; the role is refreshed through UpdateOneRole,
            // which re-reads CanUseBigSkill and the animal skill checks.
            if (buffeventattached != null && buffeventattached.buff.type == BuffStatusType.Silent)
            {
                UpdateOneRole(buffeventattached.role);
            }
        }
        else if (evt.eventType == BattleEventType.RoleBuffRemoved)
        {
            BattleEvent_RoleBuffRemoved buffeventremoved = evt as BattleEvent_RoleBuffRemoved;

            if (buffeventremoved != null && buffeventremoved.buff.type == BuffStatusType.Silent)
            {
                UpdateOneRole(buffeventremoved.role);
            }
        }
    }

    /// <summary>
    /// Does the same HP/MP refresh as the tail of UpdateOneRole, without the position-6 energy and
    /// skill-button work or any guide checks. Does nothing when evt is not a property-change event.
    /// </summary>
    public void OnRolePropertyChanged(BattleEvent evt)
    {
        BattleEvent_RolePropertyChanged evnt = evt as BattleEvent_RolePropertyChanged;

        if (evnt != null)
        {
            if (evnt.role.type == RoleType.Card)
            {
                SetRoleHp(evnt.role.roleIndex, (int)evnt.role.data.Hp, (int)evnt.role.data.MaxHp);
                SetRoleMp(evnt.role.roleIndex, (int)evnt.role.data.Mp, (int)evnt.role.data.MaxMp, evnt.role.CanUseBigSkill());
            }
            else if (evnt.role.type == RoleType.CardAnimal)
            {
                animalBattleUI.UpdateSkillIcon();

                animalBattleUI.SetCardAnimalMPHPValue((int)evnt.role.data.Hp, (int)evnt.role.data.MaxHp, (int)evnt.role.data.Mp, (int)evnt.role.data.MaxMp);
            }
        }
    }

    /// <summary>
    /// Scans positions 0 to 8 once BattleClient has initialised. Roles without data are skipped,
    /// fake battles skip roles not in battle, and positions without a portrait are ignored by
    /// SetRoleHp and SetRoleMp.
    /// </summary>
    public void UpdateAllRolesHpMp()
    {
        if (Singleton<BattleClient.BattleClient>.me.hasInit)
        {
            for (int tempIndex = 0; tempIndex < 9; tempIndex++)
            {
                ClientRole role = Singleton<BattleClient.BattleClient>.me.roles[tempIndex];
                if (role != null)
                {
                    if (role.data == null)
                    {
                        continue;
                    }
                    if (Singleton<BattleClient.BattleClient>.me.IsFakeBattle() && !role.isInBattle)
                    {
                        continue;
                    }
                    SetRoleHp(role.roleIndex, (int)role.data.Hp, (int)role.data.MaxHp);
                    SetRoleMp(role.roleIndex, (int)role.data.Mp, (int)role.data.MaxMp, role.CanUseBigSkill());
                }
            }
        }
    }

    /// <summary>
    /// While auto battle is locked outside debug mode, each click raises skipguideIndexs[0], capped
    /// at skipguideIndexs[1] + 1, and OnButtonAccelerate's locked path raises [1], capped at [0].
    /// Repeated auto clicks alone stop at 1. Alternating auto, speed, auto, speed, auto, speed
    /// moves the pair through (1,0), (1,1), (2,1), (2,2), (3,2), (3,3), and that last speed click
    /// sees [0] == 3 and sets Game.Ins.isSkipGuid.
    /// </summary>
    void OnButtonAuto(GameObject go)
    {
        if (!IsBattleDebugMode() && !SystemUnlockShowData.me.CanOpen(SystemUnlockType.AutoBattleOpen, true))
        {
            GameData.Ins.skipguideIndexs[0]++;
            GameData.Ins.skipguideIndexs[0] = Mathf.Clamp(GameData.Ins.skipguideIndexs[0], 0, GameData.Ins.skipguideIndexs[1] + 1);
            return;
        }
        if (!Singleton<BattleClient.BattleClient>.me.CanClickAuto)
        {
            return;
        }
        // Dismissing a visible hint sets guide flag 18 and saves it, which stops onDelayFun from
        // showing the hint again.
        if (mAutoBattleTip && mAutoBattleTip.activeSelf)
        {
            mAutoBattleTip.SetActive(false);
            Singleton<UserData>.me.player.Guide.ClickFunc = Utils.setGuideCommonValue(18, Singleton<UserData>.me.player.Guide.ClickFunc);
            GuideManager.me.SendToSeverSave(false);
        }
        // Toggles auto, refreshes the button, then saves the value outside debug mode so the next
        // onShow can restore it.
        Singleton<BattleClient.BattleClient>.me.IsAutoBattle = !Singleton<BattleClient.BattleClient>.me.IsAutoBattle;
        ChangeAutoButtonSprite(Singleton<BattleClient.BattleClient>.me.IsAutoBattle);

        if (!IsBattleDebugMode())
        {
            PlayerPrefabManager.me.SetToLocalBoolNomal(PlayerPreName.BattleAuto, Singleton<BattleClient.BattleClient>.me.IsAutoBattle);
        }
    }

    /// <summary>
    /// Hides both pass buttons, shows the HUD content again, ends the battle as BattleBreak and
    /// switches back to the main background music.
    /// </summary>
    void OnPassHandle(GameObject go)
    {
        Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V8);
        PanelManage.me.GetPanel<UiDialogCommon>(PanelID.DialogPanel).passBtn.SetActive(false);
        passBtn.SetActive(false);
        pContent.gameObject.SetActive(true);
        BattleManageController.Instance.EndBattle(BattleResultType.BattleBreak);
        SingletonMonoBehaviour<AudioManager>.me.Play("Audios/bgm/uibgm/main", AudioManager.ChannelName.BgMusic, true);
    }

    void OnButtonQuitBattle(GameObject obj)
    {
        BattleManageController.Instance.EndBattle(BattleResultType.BattleBreak);
        SingletonMonoBehaviour<AudioManager>.me.Play("Audios/bgm/uibgm/main", AudioManager.ChannelName.BgMusic, true);
    }

    /// <summary>
    /// Returns the raw integer of the current speed; UpdateGuideBegin treats 2 as the top setting.
    /// </summary>
    public int IsOpenBattleAccelerateTriple()
    {
        return (int)currentAccelerate;
    }

    /// <summary>
    /// Outside debug mode, speed stays locked until instance 10104 has been cleared or is the
    /// current one; a locked click shows a tip and feeds the counter sequence described at
    /// OnButtonAuto. Unlocked players below team level 40 and below VIP 5 cycle with modulo 2 (0
    /// -&gt; 1 -&gt; 0); everyone else, and debug mode, cycle with modulo 3 (0 -&gt; 1 -&gt; 2
    /// -&gt; 0). A saved value of 2 under modulo 2 steps to (2+1)%2 = 1.
    /// </summary>
    public void OnButtonAccelerate(GameObject go)
    {
        Debuger.Log("Accelerate button is clicked");

        if (!IsBattleDebugMode())
        {
            if (!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(10104) && DataManager.getInstaceDescData().curretInstanceId != 10104)
            {
                Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V55);
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name347), 2);
                GameData.Ins.skipguideIndexs[1]++;
                GameData.Ins.skipguideIndexs[1] = Mathf.Clamp(GameData.Ins.skipguideIndexs[1], 0, GameData.Ins.skipguideIndexs[0]);
                if (GameData.Ins.skipguideIndexs[0] == 3)
                {
                    GameData.Ins.ShowTips("you have skip the guide!!!", 2);
                    Game.Ins.isSkipGuid = true;
                }

                return;
            }
            if (Singleton<UserData>.me.player.TeamLevel < 40 && Singleton<UserData>.me.player.Vip < 5)
            {
                currentAccelerate = (BattleAccelerate)(((int)currentAccelerate + 1) % 2);
            }
            else
            {
                currentAccelerate = (BattleAccelerate)(((int)currentAccelerate + 1) % 3);
            }
        }
        else
        {
            currentAccelerate = (BattleAccelerate)(((int)currentAccelerate + 1) % 3);
        }

        // The x1/x2/x3 sprites, the BattleClient speed and the saved setting are updated together;
        // debug mode skips the save.
        ChangeLabelAccelerate();
        Singleton<BattleClient.BattleClient>.me.SetAccelerate(currentAccelerate);

        if (!IsBattleDebugMode())
        {
            PlayerPrefabManager.me.SetToLocalInt(PlayerPreName.BattleSpeed, (int)currentAccelerate);
        }
    }

    /// <summary>
    /// Flips currentPlayPause and opens the pause overlay on every click; OnButtonBattleJixu forces
    /// Play and closes the overlay.
    /// </summary>
    void OnButtonPause(GameObject go)
    {
        if (currentPlayPause == BattlePlayPause.Play)
        {
            currentPlayPause = BattlePlayPause.Pause;
        }
        else
        {
            currentPlayPause = BattlePlayPause.Play;
        }
        pauseBattle.gameObject.SetActive(true);
        Singleton<BattleClient.BattleClient>.me.SetPlayPause(currentPlayPause);
    }

    void OnButtonBattleJixu(GameObject go)
    {
        currentPlayPause = BattlePlayPause.Play;
        pauseBattle.gameObject.SetActive(false);
        Singleton<BattleClient.BattleClient>.me.SetPlayPause(currentPlayPause);
    }

    /// <summary>
    /// Sets the speed sprites and auto visuals without telling BattleClient or touching saved
    /// settings. The int overload casts straight to the enum, so callers have to pass a value of a
    /// defined member.
    /// </summary>
    public void InitBattleAccelerateAndAuto(BattleAccelerate accelerate, bool isAuto)
    {
        currentAccelerate = accelerate;
        ChangeLabelAccelerate();
        ChangeAutoButtonSprite(isAuto);
    }

    public void InitBattleAccelerateAndAuto(int accelerate, bool isAuto)
    {
        InitBattleAccelerateAndAuto((BattleAccelerate)accelerate, isAuto);
    }

    /// <summary>
    /// Only records the state; BattleClient is not notified.
    /// </summary>
    public void InitBattlePlayPause(BattlePlayPause playpause)
    {
        currentPlayPause = playpause;
    }

    public void InitBattlePlayPause(int playpause)
    {
        InitBattlePlayPause((BattlePlayPause)playpause);
    }

    /// <summary>
    /// Exactly one of the x1/x2/x3 sprites ends up active; a value matching none of the three named
    /// members leaves the sprites as they were.
    /// </summary>
    void ChangeLabelAccelerate()
    {
        if (currentAccelerate == BattleAccelerate.BattleAccelerate_Normal)
        {
            spriteAccelerate3.gameObject.SetActive(false);
            spriteAccelerate1.gameObject.SetActive(true);
            spriteAccelerate2.gameObject.SetActive(false);
        }
        else if (currentAccelerate == BattleAccelerate.BattleAccelerate_Double)
        {
            spriteAccelerate3.gameObject.SetActive(false);
            spriteAccelerate1.gameObject.SetActive(false);
            spriteAccelerate2.gameObject.SetActive(true);
        }
        else if (currentAccelerate == BattleAccelerate.BattleAccelerate_Triple)
        {
            spriteAccelerate3.gameObject.SetActive(true);
            spriteAccelerate1.gameObject.SetActive(false);
            spriteAccelerate2.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Later checks override earlier ones. Replays and host-check battles show the lock overlay
    /// with the off sprite and no effect, whatever isAuto is. Outside debug mode the lock overlay
    /// is also forced while auto battle is not unlocked.
    /// </summary>
    void ChangeAutoButtonSprite(bool isAuto)
    {
        if (isAuto)
        {
            AutoEffect.SetActive(true);
            spriteAuto.spriteName = "Battle/Battling/Battling0031";
        }
        else
        {
            AutoEffect.SetActive(false);
            spriteAuto.spriteName = "Battle/Battling/Battling0029";
        }

        if (Singleton<BattleClient.BattleClient>.me.replay || Singleton<BattleClient.BattleClient>.me.IsHostCheckBattleType())
        {
            objAuto.SetActive(true);
            AutoEffect.SetActive(false);
            spriteAuto.spriteName = "Battle/Battling/Battling0029";
        }
        else
        {
            objAuto.SetActive(false);
        }

        if (!IsBattleDebugMode() && !SystemUnlockShowData.me.CanOpen(SystemUnlockType.AutoBattleOpen, false))
        {
            objAuto.SetActive(true);
        }
    }

    public void ShowBoxAndCoin(bool isShow)
    {
        trsTreasure.gameObject.SetActive(isShow);
    }
    /// <summary>
    /// code边上角色图腾处理
    /// </summary>
    void OnButtonRoleIcon(GameObject go)
    {
        Debuger.Log("OnButtonRoleIcon:" + go.name);

        // Host-check battles ignore portrait taps. Otherwise OnInput(pos, 2, false) reports
        // whether the position may act: fake battles only mark the queue state, while real battles
        // fire the skill when allowed. Guide callbacks pass the slot object directly, so it has to
        // carry a UiBattle_RoleIconClient.
        if (Singleton<BattleClient.BattleClient>.me.IsHostCheckBattleType())
        {
            return;
        }

        UiBattle_RoleIconClient icon = go.GetComponent<UiBattle_RoleIconClient>();

        int battlePos = icon.BattleRolePos;

        bool isCan = Singleton<BattleClient.BattleClient>.me.OnInput(battlePos, 2, false);

        if (Singleton<BattleClient.BattleClient>.me.IsFakeBattle())
        {
            icon.ShowInDeque(isCan);
            return;
        }

        if (isCan)
        {
            Singleton<BattleClient.BattleClient>.me.ManualFireSkill(battlePos, 2);
        }

        icon.ShowInDeque(isCan);
    }

    /// <summary>
    /// Hides every slot, drops its role reference and empties the position-to-slot map, so stale
    /// positions from the previous layout stop receiving updates.
    /// </summary>
    void ClearRoleIcons()
    {
        Debuger.Log("ClearRoleIcons:" + roleIcons.Length);
        dicRoleIcons.Clear();
        foreach (UiBattle_RoleIconClient icon in roleIcons)
        {
            icon.gameObject.SetActive(false);
            icon.role = null;
        }
    }

    /// <summary>
    /// Collects positions 0 to 5 from battleData, skipping null entries and, in fake battles, roles
    /// not in battle, then places them right-aligned with start = clamp(5 - count, 0, 5). Three
    /// roles land in slots 2, 3 and 4; six roles start at 0 and the sixth is dropped by the pos
    /// &lt; 5 check.
    /// </summary>
    public void UpdateBelvaVexRolesIcon(BattleData battleData)
    {
        ClearRoleIcons();

        List<UiBattle_RoleIconClient.RoleIconData> roleIconDatas = new List<UiBattle_RoleIconClient.RoleIconData>();

        BattleClient.BattleClient battle = Singleton<BattleClient.BattleClient>.me;
        for (int tempIndex = 0; tempIndex < 6; tempIndex++)
        {
            RoleData roleData = battleData.roles[tempIndex];
            if (roleData == null) continue;

            if (battle.IsFakeBattle())
            {
                if (battle.roles[tempIndex] != null)
                {
                    if (!battle.roles[tempIndex].isInBattle)
                    {
                        continue;
                    }
                }
            }

            UiBattle_RoleIconClient.RoleIconData iconData = new UiBattle_RoleIconClient.RoleIconData();
            // Star count and quality are raised to at least 1 before display.
            iconData.starCount = Mathf.Max(roleData.Start, 1);
            iconData.quality = Mathf.Max(roleData.Quality, 1);
            iconData.battlePos = tempIndex;
            iconData.strIcon = roleData.Icon;

            roleIconDatas.Add(iconData);

        }

        int start = Mathf.Clamp(roleIcons.Length - roleIconDatas.Count, 0, roleIcons.Length);

        for (int tempIndex = 0; tempIndex < roleIconDatas.Count; tempIndex++)
        {
            int pos = start + tempIndex;
            if (pos < 5)
            {
                AddRoleIcon(roleIconDatas[tempIndex], pos);
            }

        }

        isSkipBattle = false;
    }

    void AddRoleIcon(UiBattle_RoleIconClient.RoleIconData data, int pos)
    {
        UiBattle_RoleIconClient roleIcon = roleIcons[pos];
        roleIcon.gameObject.SetActive(true);
        roleIcon.Init();
        roleIcon.SetQuality(data.quality);
        roleIcon.SetRoleIcon(data.strIcon);
        roleIcon.SetStars(data.starCount);
        roleIcon.BattleRolePos = data.battlePos;
        // The portrait keeps the live ClientRole at that position, and dicRoleIcons records
        // position -> slot so later HP/MP and death calls find it.
        ClientRole role = Singleton<BattleClient.BattleClient>.me.roles[data.battlePos];
        roleIcon.role = role;
        roleIcon.ShowInDeque(false);

        dicRoleIcons[data.battlePos] = pos;
    }

    public void ShowBossHpBar(bool isShow)
    {
        slBossHp.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Picks a random starting colour from 0 to 3 (the int Range excludes 4) and a random offset
    /// between 0 and 200000 that is added to the damage only for the bar, then draws zero damage.
    /// The icon comes from the role at WorldBossIndex.
    /// </summary>
    public void ShowBossHpBarWorld(bool isShow)
    {
        colorFirst = UnityEngine.Random.Range(0, 4);//初始颜色
        bosshpFirst = UnityEngine.Random.Range(0f, 200000f);
        SetBossHpForWorldBoss(0.0f);

        slBossHpWorld.gameObject.SetActive(isShow);
        spBossIcon.spriteName = Singleton<BattleClient.BattleClient>.me.roles[Singleton<BattleClient.BattleClient>.me.WorldBossIndex].data.Icon;
    }

    /// <summary>
    /// For the listed boss ids the fill is remapped into 0.1-1.0: hp 500 of 1000 gives 0.5*0.9+0.1
    /// = 0.55, and at 0 hp 0.1 still shows.
    /// </summary>
    void SetBossHp(float hp, float maxHp, bool isEexpedBoss)
    {
        float v = 1.0f * hp / maxHp;
        if (isEexpedBoss)
        {
            slBossHp.value = v * 0.9f + 0.1f;
        }
        else
        {
            slBossHp.value = v;
        }
    }

    /// <summary>
    /// Adds the random offset, then shows what is left of the current 200000 stage. A total of
    /// 250000 leaves 250000%200000 = 50000, so the bar is (200000-50000)/200000 = 0.75. The stage
    /// count (int)total/200000 = 1 plus colorFirst picks the colours: with colorFirst 3, time is 4,
    /// so the fill uses colour 0 and the background colour 1. The label shows the raw damage
    /// without the offset.
    /// </summary>
    void SetBossHpForWorldBoss(float fdamage)
    {
        float damageHp=fdamage+bosshpFirst;//计算出总血量

        int tmpHP=200000;//200k为一个阶段
        float hpV=(tmpHP-1.0f*damageHp%tmpHP)/tmpHP;
        slBossHpWorld.value= hpV;

        int time=(int)damageHp/tmpHP+colorFirst;

        spBossHpWorld.color=pBossHpColors[time%4];
        spBossHpWorldBg.color=pBossHpColors[(time+1)%4];

        labelBossDamageWorld.text=Singleton<StringManager>.me.GetById(StringIndex.Name1051)+fdamage.ToString();
    }

    /// <summary>
    /// The per-position setters below share one rule: a position with no portrait slot is ignored
    /// without error.
    /// </summary>
    public void SetRoleHp(int battlePos, int hp, int maxHp)
    {
        if (dicRoleIcons.ContainsKey(battlePos))
        {
            int iconIndex = dicRoleIcons[battlePos];
            UiBattle_RoleIconClient icon = roleIcons[iconIndex];
            icon.SetHp(hp, maxHp);
        }
    }

    public void SetRoleMp(int battlePos, int mp, int maxMp, bool canShowMaxMp = false)
    {
        if (dicRoleIcons.ContainsKey(battlePos))
        {
            int inconPos = dicRoleIcons[battlePos];
            UiBattle_RoleIconClient icon = roleIcons[inconPos];
            icon.SetMp(mp, maxMp, canShowMaxMp);
        }
    }

    public void ShowInDequeLabel(int battlePos, bool isShow)
    {
        if (dicRoleIcons.ContainsKey(battlePos))
        {
            int iconIndex = dicRoleIcons[battlePos];
            UiBattle_RoleIconClient icon = roleIcons[iconIndex];
            icon.ShowInDeque(isShow);
        }
    }

    public void RoleDeath(int battlePos, int maxHp, int maxMp)
    {
        if (dicRoleIcons.ContainsKey(battlePos))
        {
            int iconIndex = dicRoleIcons[battlePos];
            UiBattle_RoleIconClient icon = roleIcons[iconIndex];
            icon.RoleDeath(maxHp, maxMp);
        }
    }

    /// <summary>
    /// Resets the animal panel, leaves animal mode so the role icon bar is visible, and zeroes the
    /// box and coin counters and their labels.
    /// </summary>
    public void InitBattleDataWhenBattleStart()
    {
        animalBattleUI.InitCardAnimalBattle();
        ExitCardAnimalBattle();

        boxCount = 0;
        coinCount = 0;
        labelBoxCount.text = boxCount.ToString();
        labelCoinCount.text = coinCount.ToString();

    }

    public void SetBattleWave(string waveStr)
    {
        lbBattleWave.text = waveStr;
    }

    /// <summary>
    /// The clamp and the label denominator depend on battleType: 6 for labour instances, 10 for
    /// training and world boss, 20 for every other type.
    /// </summary>
    public void SetBattleRound(int round)
    {
        if (Singleton<BattleClient.BattleClient>.me.battleType == BattleType.BattleType_LabourIns)
        {
            round = Mathf.Clamp(round, 0, 6);
            lbBattleRounds.text = round.ToString() + "/6";
        }
        else if (Singleton<BattleClient.BattleClient>.me.battleType == BattleType.BattleType_Trian ||
                 Singleton<BattleClient.BattleClient>.me.battleType == BattleType.BattleType_WorldBoss)
        {
            round = Mathf.Clamp(round, 0, 10);
            lbBattleRounds.text = round.ToString() + "/10";
        }
        else
        {
            round = Mathf.Clamp(round, 0, 20);
            lbBattleRounds.text = round.ToString() + "/20";
        }

        // While the animal round label is hidden, the round is recorded as the animal's start.
        // Once it is visible, nAnimalRound = clamp(2 - round + start, 1, 2): starting at round 3,
        // round 3 gives 2, round 4 gives 1, and round 5 gives 0, clamped up to 1.
        if (!lbBattleAnimalRound.gameObject.activeInHierarchy)
        {
            nAnimalStartRound = round;
        }
        else
        {
            Singleton<BattleClient.BattleClient>.me.nAnimalRound = Mathf.Clamp(2 - round + nAnimalStartRound, 1, 2);
            lbBattleAnimalRound.text = Singleton<BattleClient.BattleClient>.me.nAnimalRound.ToString();
        }
    }

    /// <summary>
    /// Starting round for the animal countdown, recorded by SetBattleRound while the animal label
    /// is hidden.
    /// </summary>
    private int nAnimalStartRound = 1;

    /// <summary>
    /// Thin forwards to the animal controller added in Initimp.
    /// </summary>
    public void SetTargetEnergySliderValue(int current, int target, float fTime)
    {
        animalBattleUI.SetTargetEnergySliderValue(current, target, fTime);
    }

    public void ReadyToCollecting(bool show)
    {
        animalBattleUI.ReadyToCollecting(show);
    }

    public void ReadyToShowNoAnimal(bool show)
    {
        animalBattleUI.ReadyToCollectingNo(show);
    }

    /// <summary>
    /// Entering animal mode hides the role icon bar and exiting shows it again, so the two bottom
    /// controls are not shown together.
    /// </summary>
    public void EnterCardAnimalBattle()
    {
        animalBattleUI.EnterCardAnimalBattle();
        roleIconsObj.SetActive(false);
    }

    public void ExitCardAnimalBattle()
    {
        animalBattleUI.ExitCardAnimalBattle();
        roleIconsObj.SetActive(true);
    }

    public void ActiveBigSkillBtn(bool isActive)
    {
        animalBattleUI.ActiveBigSkill(isActive);
    }

    public void ActiveSmallSkillBtn(bool isActive)
    {
        animalBattleUI.ActiveSmallSkill(isActive);
    }

    void TestWin(GameObject obj)
    {
        Singleton<BattleClient.BattleClient>.me.TestSetGameState(true);
    }

    void TestLose(GameObject obj)
    {
        Singleton<BattleClient.BattleClient>.me.TestSetGameState(false);
    }

    /// <summary>
    /// Projects the world position through the battle camera to screen space and back out through
    /// the current NGUI camera, with z flattened to 0 for the UI plane. A coinCount of -1 means a
    /// box and flies to the box icon; any other value flies to the coin icon and is passed on to
    /// the tween's end.
    /// </summary>
    public void MoveDropBoxToTarget(Transform fromTransform, float fDuration = 1f, int coinCount = -1)
    {
        Vector3 vec = BattleClientScene.GetInstance().GetBattleCamera().WorldToScreenPoint(fromTransform.position);
        Vector3 vecUI = UICamera.currentCamera.ScreenToWorldPoint(vec);

        GameObject boxObj = ObjectsPoolMgr.me.CreateEffectObject("UIPrefab/Effect/UI_Effect/", "UI_Effect_wuti_diaoluo");

        boxObj.SetActive(true);

        // Parented to the root UI panel with scale reset to one, so the pooled effect is placed in
        // UI space.
        boxObj.transform.parent = UIUtility.GetInstance().rootPanel.transform;
        boxObj.transform.localScale = Vector3.one;
        vecUI.z = 0;
        boxObj.transform.position = vecUI;

        Transform boxImage = trsBoxTuBiao;
        if (coinCount != -1)
        {
            boxImage = trsCoinTuBiao;
        }

        TweenObj(boxObj, vecUI, boxImage.position, fDuration, coinCount);
    }

    public void MoveEngryToTarget(Transform fromTransform, float fDuration = 1f, int coinCount = -1)
    {
    }

    /// <summary>
    /// callWhenFinished names a method that NGUI sends to eventReceiver, here the effect object
    /// itself, so a component on that object has to define TweenOverMoveBoxUI or
    /// TweenOverUpdateCoinCount. Coin drops also store the amount on TweenOverDestroy before
    /// playing.
    /// </summary>
    void TweenObj(GameObject objBox, Vector3 targetPos, Vector3 toPos, float fDuration, int CoinCount = -1)
    {
        TweenPosition tweenpos = Utils.getComponentSingleton<TweenPosition>(objBox);
        tweenpos.ResetToBeginning();
        TweenOverDestroy tweendestroy = Utils.getComponentSingleton<TweenOverDestroy>(objBox);
        tweenpos.from = targetPos;
        tweenpos.to = toPos;
        tweenpos.worldSpace = true;
        tweenpos.duration = fDuration;
        tweenpos.eventReceiver = objBox;
        if (CoinCount == -1)
        {
            tweenpos.callWhenFinished = "TweenOverMoveBoxUI";
        }
        else
        {
            tweendestroy.coinCount = CoinCount;
            tweenpos.callWhenFinished = "TweenOverUpdateCoinCount";
        }
        tweenpos.PlayForward();

    }

    /// <summary>
    /// Value stored in the static guide dictionaries; the shown code only tests whether a key is
    /// present.
    /// </summary>
    public class GuideStruct { public float Mp; }

    /// <summary>
    /// colorFirst and bosshpFirst are randomised by ShowBossHpBarWorld and only shift the
    /// world-boss bar's colour and fill, not the damage label.
    /// </summary>
    int colorFirst;//initial color
    float bosshpFirst;//Initial Blood
    /// <summary>
    /// Cumulative world-boss damage, zeroed by CheckIsShowBossHp and changed by each HP event's
    /// deita.
    /// </summary>
    float damageHp=0;//real damage

    /// <summary>
    /// Fires once per role, guarded by guideStructs, in instance 10101 within the first 15 guide
    /// steps, for role id 1031 at exactly full MP while the HUD content is visible. The guide
    /// highlights the role's portrait, and its callback taps it, resumes play and marks guide 1
    /// done. It indexes dicRoleIcons directly, so the role needs a portrait slot.
    /// </summary>
    void UpdateGuideFirst(ClientRole r,bool bedamage)
    {
            if (!bedamage)
            { 
                if(Singleton<GuideManager>.me.stepCount<=15
                &&GameData.Ins.currentInsanceId == 10101 
                && !Singleton<BattleClient.BattleClient>.me.hasFinishGuide1
                && r.roleIndex < 6 
                && r.data.Id == 1031 
                && r.data.MaxMp == r.data.Mp 
                && pContent.activeSelf && !guideStructs.ContainsKey(r))
                {
                    Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V19);

                    GameObject go = roleIcons[dicRoleIcons[r.roleIndex]].gameObject;

                    Singleton<GuideManager>.me.HidePanel();
                    Singleton<GuideManager>.me.StartBattleGuide(GuideType2.BattleFirst1, roleIcons[dicRoleIcons[r.roleIndex]].gameObject, () =>
                    {
                        OnButtonRoleIcon(go);
                        Singleton<BattleClient.BattleClient>.me.SetPlayPause(BattlePlayPause.Play);
                        Singleton<BattleClient.BattleClient>.me.hasFinishGuide1=true;
                    }, Singleton<StringManager>.me.GetById(StringIndex.Name696));

                    guideStructs.Add(r, new UIBelvaVexClient.GuideStruct());
                }
            }
    }

    /// <summary>
    /// Same shape as the first guide, for instance 10102, guide steps up to 21, role id 1001, MP at
    /// or above max and banch above 1; the once-only key goes into guideStructs2.
    /// </summary>
    void UpdateGuideSecond(ClientRole r,bool bedamage)
    {
            if (!bedamage)
            { 
                if(Singleton<GuideManager>.me.stepCount<=21
                && GameData.Ins.currentInsanceId == 10102 
                && !Singleton<BattleClient.BattleClient>.me.hasFinishGuide2
                && r.roleIndex < 6 
                && r.data.Id == 1001
                && r.data.MaxMp <= r.data.Mp 
                && Singleton<BattleClient.BattleClient>.me.banch>1 && !guideStructs2.ContainsKey(r))
                {
                    GameObject go = roleIcons[dicRoleIcons[r.roleIndex]].gameObject;

                    Singleton<GuideManager>.me.HidePanel();
                    Singleton<GuideManager>.me.StartBattleGuide(GuideType2.BattleFirst1, roleIcons[dicRoleIcons[r.roleIndex]].gameObject, () =>
                    {
                        OnButtonRoleIcon(go);

                        Singleton<BattleClient.BattleClient>.me.SetPlayPause(BattlePlayPause.Play);
                        Singleton<BattleClient.BattleClient>.me.hasFinishGuide2=true;
                    }, Singleton<StringManager>.me.GetById(StringIndex.Name698));

                    guideStructs2.Add(r, new UIBelvaVexClient.GuideStruct());
                }
            }
    }
    
    /// <summary>
    /// 第一次以远程法師出手
    /// </summary>
    /// <param name="r"></param>
    /// <param name="bedamage"></param>
    void UpdateGuideThree(ClientRole r,bool bedamage)
    {
            if (!bedamage)
            { 
                // Unlike the first two guides, this only records the role and sets isCanGuidThree;
                // ThreeGuidPlay shows the prompt at the next StepOver. It applies while
                // instanceId5 is the current instance and not yet in the player's record.
                if(!Singleton<UserData>.me.player.Instance.Instances.ContainsKey(Singleton<GuideManager>.me.instanceId5)
                && GameData.Ins.currentInsanceId == Singleton<GuideManager>.me.instanceId5
                && !Singleton<BattleClient.BattleClient>.me.hasFinishGuide3
                && r.roleIndex < 6 
                && r.data.Id == 1031
                && r.data.MaxMp <= r.data.Mp 
                && Singleton<BattleClient.BattleClient>.me.banch>1 && !guideStructs2.ContainsKey(r))
                {
                    isCanGuidThree=true;
                    roleThree=r;
                }
            }
    }

    /// <summary>
    /// Clears the flag first, then highlights roleThree's portrait; the callback taps it, resumes
    /// play and marks guide 3 done. Adding roleThree to guideStructs2 stops UpdateGuideThree and
    /// UpdateGuideFour from flagging that role again.
    /// </summary>
    void ThreeGuidPlay()
    {
        isCanGuidThree=false;

        Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V42);

        GameObject go = roleIcons[dicRoleIcons[roleThree.roleIndex]].gameObject;

        Singleton<GuideManager>.me.HidePanel();
        Singleton<GuideManager>.me.StartBattleGuide(GuideType2.BattleFirst1, roleIcons[dicRoleIcons[roleThree.roleIndex]].gameObject, () =>
        {
            OnButtonRoleIcon(go);

            Singleton<BattleClient.BattleClient>.me.SetPlayPause(BattlePlayPause.Play);
            Singleton<BattleClient.BattleClient>.me.hasFinishGuide3=true;
        }, Singleton<StringManager>.me.GetById(StringIndex.Name1204));

        guideStructs2.Add(roleThree, new UIBelvaVexClient.GuideStruct());
    }


    /// <summary>
    /// 遠程法師第一次使用大招的時候提示
    /// </summary>
    void UpdateGuideFour(ClientRole r,bool bedamage)
    {
            if (!bedamage)
            { 
                // Same conditions as the third guide but for role id 1010; FourGuidPlay shows the
                // prompt at the next StepOver.
                if( !Singleton<UserData>.me.player.Instance.Instances.ContainsKey(Singleton<GuideManager>.me.instanceId5)
                    && GameData.Ins.currentInsanceId == Singleton<GuideManager>.me.instanceId5
                    && !Singleton<BattleClient.BattleClient>.me.hasFinishGuide4
                    && r.roleIndex < 6 
                    && r.data.Id == 1010
                    && r.data.MaxMp <= r.data.Mp 
                    && Singleton<BattleClient.BattleClient>.me.banch>1 && !guideStructs2.ContainsKey(r))
                {
                    isCanGuidFour=true;
                    roleFour=r;
                }
            }
    }

    /// <summary>
    /// Mirrors ThreeGuidPlay for roleFour, but passes two strings to StartBattleGuide and reuses
    /// the V42 DataeyeStep.
    /// </summary>
    void FourGuidPlay()
    {
        isCanGuidFour=false;

        Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V42);

        GameObject go = roleIcons[dicRoleIcons[roleFour.roleIndex]].gameObject;

        Singleton<GuideManager>.me.HidePanel();
        Singleton<GuideManager>.me.StartBattleGuide(GuideType2.BattleFirst1, roleIcons[dicRoleIcons[roleFour.roleIndex]].gameObject, () =>
        {
            OnButtonRoleIcon(go);

            Singleton<BattleClient.BattleClient>.me.SetPlayPause(BattlePlayPause.Play);
            Singleton<BattleClient.BattleClient>.me.hasFinishGuide4=true;
        }, Singleton<StringManager>.me.GetById(StringIndex.Name411),Singleton<StringManager>.me.GetById(StringIndex.Name1205));

        guideStructs2.Add(roleFour, new UIBelvaVexClient.GuideStruct());
    }

    /// <summary>
    /// Runs only in fake battles. Each full-MP trigger appends the role id, and only when the list
    /// holds exactly one entry is the Name348 text shown; later prompts get an empty string.
    /// Position 6 at exactly 6000 Efb points the guide at the collecting button, whose callback
    /// presses it.
    /// </summary>
    void UpdateGuideFakeBattle(ClientRole r,bool bedamage)
    {
            if (!bedamage)
            { 
                if (Singleton<BattleClient.BattleClient>.me.battleType == BattleType.BattleType_FakeBattle)
                {
                    
                    // This fires whenever a player-side role with an icon slot has exactly full
                    // MP on a property change, with no once-only check.
                    if (r.data.MaxMp == r.data.Mp && r.roleIndex < 6 && dicRoleIcons.ContainsKey(r.roleIndex))
                    {
                        Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V7);
                        guideBigSkillCardIds.Add(r.data.Id);
                        Debuger.Log("UpdateGuide:" + Singleton<BattleClient.BattleClient>.me.step);
                            
                        GameObject go = roleIcons[dicRoleIcons[r.roleIndex]].gameObject;
                        string s = string.Empty;

                        if (guideBigSkillCardIds.Count == 1)
                        {
                            s = Singleton<StringManager>.me.GetById(StringIndex.Name348);
                        }
                        Singleton<GuideManager>.me.StartBattleGuide4(go, s, () =>
                        {
                            OnButtonRoleIcon(go);
                        });
                    }

                    if (r.roleIndex == 6 && r.data.Efb == 6000)
                    {

                        Singleton<GuideManager>.me.StartBattleGuide4(animalBattleUI.btnCollecting, Singleton<StringManager>.me.GetById(StringIndex.Name349), () =>
                        {
                            animalBattleUI.OnButtonCollecting(null);
                         });
                        
                    }

                }
            }
    }

    /// <summary>
    /// Role ids collected by fake-battle guide triggers; only its count is read, to pick the first
    /// prompt's text.
    /// </summary>
    List<int> guideBigSkillCardIds = new List<int>();

    /// <summary>
    /// Instance 10104 waits 0.1, then guides to the speed button; the callback resumes play and
    /// presses it, which OnButtonAccelerate allows because 10104 is the current instance. Instance
    /// 10301 guides to the collecting button when position 6 is filled. Elsewhere, players at team
    /// level 40 or VIP 5 with guide flag 23 set either get flag 24 recorded (speed already at value
    /// 2) or a delayed speed-button guide.
    /// </summary>
    void UpdateGuideBegin()
    {
        if (BattleClientDebug.GetInstance() != null)
            return;

        if (GameData.Ins.currentInsanceId == 10104)
        {
            Game.Ins.InvokeFun(() =>
            {
                Singleton<GuideManager>.me.StartBattleGuide6(btnAccelerate, Singleton<StringManager>.me.GetById(StringIndex.Name690), () =>
                {
                    Singleton<BattleClient.BattleClient>.me.SetPlayPause(BattlePlayPause.Play);

                    OnButtonAccelerate(null);
                });
            }, 0.1f);
        }
        else if (GameData.Ins.currentInsanceId == 10301)
        {
                ClientRole r = Singleton<BattleClient.BattleClient>.me.roles[6];
                if (r != null)
                {
                    Singleton<GuideManager>.me.StartBattleGuide5(animalBattleUI.btnCollecting, Singleton<StringManager>.me.GetById(StringIndex.Name691), () =>
                    {

                        Singleton<BattleClient.BattleClient>.me.SetPlayPause(BattlePlayPause.Play);
                    });
                    }
        }
        else
        {

            if (Singleton<UserData>.me.player.TeamLevel >= 40 || Singleton<UserData>.me.player.Vip >= 5)
            {
                if (Utils.getGuideValue(23))
                {

                    // 加速按钮
                    if (PanelManage.me.GetPanel<UIBelvaVexClient>(PanelID.BattlePanelClient).IsOpenBattleAccelerateTriple()==2)
                    {
                        Utils.setGuideValue(24);
                        Singleton<GuideManager>.me.SendToSeverSave(false);
                    }
                    else
                    {

                        Game.Ins.InvokeFun(() =>
                        {
                            Singleton<GuideManager>.me.StartBattleGuide7(btnAccelerate, Singleton<StringManager>.me.GetById(StringIndex.Name700), () =>
                            {
                                OnButtonAccelerate(null);
                            });
                        }, 0.1f);
                    }
                }
            }
        }
    }

    #region Update
    /// <summary>
    /// Pending state for the third and fourth guides, set by UpdateGuideThree and UpdateGuideFour
    /// and consumed by ThreeGuidPlay and FourGuidPlay at StepOver.
    /// </summary>
    ClientRole roleThree;
    ClientRole roleFour;
    bool isCanGuidThree = false;
    bool isCanGuidFour = false;
    #endregion
    
    /// <summary>
    /// onEvent calls this with bedamage false for property changes and true for damage. Every
    /// sub-check does nothing when bedamage is true, so damage events start no guide here. Nothing
    /// runs before BattleClient has initialised.
    /// </summary>
    public void UpdateGuide(ClientRole r,bool bedamage)
    {
        if (IsBattleDebugMode())
        {
            return;
        }

        if (Singleton<BattleClient.BattleClient>.me.hasInit)
        {
            //第一次法师出手提示
            UpdateGuideFirst(r,bedamage);
            //第一次散兵出手提示
            UpdateGuideSecond(r,bedamage);
            //第二次法师出手提示
            UpdateGuideThree(r,bedamage);
            //第一次法师使用大招的时候提示
            UpdateGuideFour(r,bedamage);

            if(!bedamage){
            ClientRole enemyRole = Singleton<BattleClient.BattleClient>.me.roles[6];
            // In instance 10301, enemy position 6 at 6000 Efb or more flags the collecting guide
            // for the next StepOver when the panel is visible; when it is hidden, guide flag 15 is
            // set instead.
            if (enemyRole != null &&GameData.Ins.currentInsanceId == 10301)
            {
                if (enemyRole.data.Efb >= 6000)
                {
                    if(IsVisible()){
                        isCanBattleGuide3=true;
                    }else{
                        Utils.setGuideValue(15);
                    }
                }
            }
            }
            
            //FakeBattle的大招引导！！
            UpdateGuideFakeBattle(r,bedamage);
            
        }
    }

    /// <summary>
    /// Clears the flag and runs the collecting-button guide; its first callback presses the button.
    /// </summary>
    void BattleGuide3()
    {
        isCanBattleGuide3=false;

        Singleton<GuideManager>.me.StartBattleGuide3(animalBattleUI.btnCollecting, () =>
        {
            animalBattleUI.OnButtonCollecting(null);
        }, () =>
        {
            Game.Ins.InvokeFun(() =>
            {
            }, 3f);
        });

    }

    public override void update()
    {

    }

    /// <summary>
    /// Unknown item ids do nothing. The item icon appears at the projected drop point, its tween
    /// starts 120 local units higher, and it flies to the box icon.
    /// </summary>
    public void ShowDropBoxItemAndMove(Transform fromTransform, int itemId)
    {
        Vector3 vec = BattleClientScene.GetInstance().GetBattleCamera().WorldToScreenPoint(fromTransform.position);
        Vector3 vecUI = UICamera.currentCamera.ScreenToWorldPoint(vec);

        vecUI.z = 0;

        ItemData data = Singleton<Table<ItemData>>.me.GetById(itemId);

        if (data != null)
        {
            GameObject go = PanelTools.AddChild(BattleClientSystem.GetInstance.battleDynamicPanelRoot.gameObject, mDropItems);


            ParameterDef.SetItemAtlasAndIcon(go.GetComponent<UISprite>(), data.Icon);

            go.transform.position = vecUI;

            Vector3 pos = go.transform.localPosition;
            pos.y += 120;

            UIDropItem dropItem = go.GetComponent<UIDropItem>();
            dropItem.targetTrs = trsBoxTuBiao.position;
            dropItem.BeginItemTween(pos);
        }

    }

    public void AddBoxCount()
    {
        boxCount++;
        labelBoxCount.text = boxCount.ToString();
    }

    /// <summary>
    /// The parameter shadows the field, hence this.coinCount. The total keeps growing until
    /// InitBattleDataWhenBattleStart zeroes it.
    /// </summary>
    public void AddCoinCount(int coinCount)
    {
        this.coinCount += coinCount;
        labelCoinCount.text = this.coinCount.ToString();

    }

    /// <summary>
    /// True exactly when a BattleClientDebug instance exists; guide, saved-setting and timer
    /// choices throughout the panel branch on this.
    /// </summary>
    bool IsBattleDebugMode()
    {
        if (BattleClientDebug.GetInstance()==null)
        {
            return false;
        }

        return true;
    }


    #region 危险提示
    /// <summary>
    /// GetComponentsInChildren with true includes inactive children, so the alpha tweens restart
    /// even while the warning is hidden. The colour tween is disabled after 3 and the warning
    /// hidden after 4, using Game.Ins timers normally and BattleClientDebug timers in debug mode.
    /// </summary>
    public void ShowDanger(string str)
    {
        TweenAlpha[] tweenAlpha = objDanger.transform.GetComponentsInChildren<TweenAlpha>(true);
        TweenColor tweencolor = labelDanger.gameObject.GetComponent<TweenColor>();
        tweencolor.PlayForward();
        for (int i = 0; i < tweenAlpha.Length; i++)
        {
            tweenAlpha[i].ResetToBeginning();
            tweenAlpha[i].PlayForward();
        }
        labelDanger.text = str;
        objDanger.SetActive(true);

        if (!IsBattleDebugMode())
        {
            Game.Ins.InvokeFun(() =>
            {
                tweencolor.enabled = false;
            }, 3f);
            Game.Ins.InvokeFun(() =>
            {
                objDanger.SetActive(false);

            }, 4f);
        }
        else
        {
            BattleClientDebug.GetInstance().InvokeFun(() =>
            {
                tweencolor.enabled = false;
            }, 3f);
            BattleClientDebug.GetInstance().InvokeFun(() =>
            {
                objDanger.SetActive(false);

            }, 4f);
        }
    }
    #endregion

    /// <summary>
    /// Team buff badge: onShow shows it when mBuffDefeat is non-zero, and pressing it shows
    /// LabelTips.
    /// </summary>
    private GameObject m_TeamBuff;
    private UILabel m_TeamBuffLbl;

    UiComboContentNew comboContent;

    /// <summary>
    /// Pending combo captured by ShowCombo; isCanPlayCombo gates PlayCombo at StepOver and is
    /// cleared before the effect plays.
    /// </summary>
    ClientRole roleForCombo;
    int comboId1;
    int comboId2;
    bool isFirstCombo;
    bool isCanPlayCombo = false;
    /// <summary>
    /// Ignores roles not in battle and special bosses. It only stores the role and ids; PlayCombo
    /// runs at the next StepOver, so a later call made before then replaces an earlier one.
    /// </summary>
    public void ShowCombo(ClientRole role, int comboId1, int comboId2,bool isHaveFirst)
    {
        if (!role.isInBattle || role.isSpecialBoss)
        {
            return;
        }
        roleForCombo = role;
        this.comboId1 = comboId1;
        this.comboId2 = comboId2;
        this.isFirstCombo = isHaveFirst;
        isCanPlayCombo = true;
  
    }
    /// <summary>
    /// An id of 0 means no combo and is passed as null instead of being looked up.
    /// </summary>
    void PlayCombo()
    {
        ComboData data1 = comboId1 == 0 ? null : Singleton<Table<ComboData>>.me.GetById(comboId1);
        ComboData data2 = comboId2 == 0 ? null : Singleton<Table<ComboData>>.me.GetById(comboId2);
        comboContent.ShowEffect(data1, data2, roleForCombo, isFirstCombo);
    }


    #region Update
    /// <summary>
    /// Set by UpdateGuide and consumed by BattleGuide3 at the next StepOver.
    /// </summary>
    bool isCanBattleGuide3=false;
    #endregion
}
}
