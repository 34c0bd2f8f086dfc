/*
 * Sets up the screen system once, when this component starts. It gives PanelManage a factory for
 * each listed PanelID, each building that screen's panel class, and then the prefab paths each
 * screen loads under the same IDs. With both tables filled, it starts the object pool, resource
 * pool and tutorial system, reads the saved music and sound switches into GameData, and asks Game
 * for the loading screen unless a BattleClientDebug instance exists. Afterwards it only forwards
 * Unity's Update and OnGUI calls to PanelManage, and it releases PanelManage when destroyed. An
 * ID's factory class and its prefab paths are linked only by sharing that PanelID across
 * InitFactory and InitResource.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Unity drives this component through its message methods: Start once before the first Update,
    /// Update once per frame, OnGUI once for each IMGUI event, and OnDestroy when the object goes
    /// away. The registrations made in Start live in PanelManage, which this class fills, then
    /// ticks and finally releases. If two instances were active, each would call the registration
    /// methods again and each would forward Update and OnGUI, so PanelManage would be ticked twice
    /// per frame.
    /// </summary>
    public class PanelInit : MonoBehaviour
    {
        /// <summary>
        /// PlayVideo writes 1 under this key. Any other code that reads or clears the flag must use
        /// exactly this spelling.
        /// </summary>
        private const string STR_IS_ALREADY_PLAY = "IsAlreadyPlay";

        Dictionary<PanelID, List<string>> m_panelResource = new Dictionary<PanelID, List<string>>();

        /// <summary>
        /// Start does all of its work in one call, in a fixed order: registration, then the shared
        /// managers, then saved settings, then the first screen. Unity runs Start before this
        /// component's first Update and OnGUI. The forwarding methods below therefore never reach
        /// PanelManage before the factories and prefab lists exist. Any new setup step that opens a
        /// screen belongs after InitFactory and InitResource in this sequence.
        /// </summary>
        private void Start()
        {
            // Screens are registered before anything else runs. The loading screen requested at
            // the end of Start uses the LoadingPanel factory and its "Uiloading" prefab, so both
            // must already be registered when that request is made.
            InitFactory();
            // Prefab paths are added after the factories, so every screen has both its factory and
            // its resource list in place before the pools, the tutorial system or the loading
            // screen start.
            InitResource();
            // The object pool, resource pool and tutorial system start after the registration
            // calls and before the loading screen is requested, so they are ready by the time a
            // screen is built.
            ObjectsPoolMgr.me.Init();//初始化对象池                      
            // The resource pool starts right after the object pool. Like that pool, it starts only
            // after InitResource has run, so every prefab path registered in this file is already
            // in PanelManage when either pool initialises. Moving either Init call above
            // InitFactory or InitResource would start that pool before any screen from this file
            // is registered.
            ResourcesPoolMgr.me.Init();
            // The tutorial system starts after both pools and before the audio switches are read.
            // Because the loading screen request comes last, the tutorial system is always started
            // before this method requests a screen.
            GuideManager.me.Init();
            // The stored music and sound flags default to true. On a first run with no saved
            // value, music and sound effects are both on.
            GameData.Ins.canMusicPlay = PlayerPrefabManager.me.GetFromLocalBool(PlayerPreName.SoundMusicBool, true);
            // Music and sound effects are stored under two separate keys and read separately, so
            // one can be on while the other is off. Each read falls back to true on its own: a
            // player who saved only the music switch as false still gets sound effects on.
            GameData.Ins.canSoundPlay = PlayerPrefabManager.me.GetFromLocalBool(PlayerPreName.SoundEffectBool, true);
            // The loading screen is requested only when no BattleClientDebug instance exists. When
            // one does exist, Start leaves the loading screen closed and the code shown here opens
            // no first screen.
            if (BattleClient.BattleClientDebug.GetInstance() == null)
            {
                // By the time this request is made, PanelManage already holds the LoadingPanel
                // factory, which builds Uiloading, and the "Uiloading" prefab path. GameData's two
                // audio flags have also been set from saved values, so code run from the loading
                // screen sees the values read just above.
                Game.Ins.StartLoadingPanel();
            }
            if (m_panelResource != null)
            {
            }



        }

        void OnBackHandle(PanelBase pBase, object o)
        {

            Debuger.Log("pbase = " + pBase);
        }

        /// <summary>
        /// PanelManage is released when this component is destroyed. Its registrations and state
        /// are therefore tied to this object's lifetime, and destroying this object while screens
        /// are still in use ends them with it.
        /// </summary>
        private void OnDestroy()
        {
            // After OnDestroy, Unity calls neither Update nor OnGUI on this component again, so
            // the relays below have delivered their last tick before Release runs. Release is
            // called on the PanelManage type itself, not through the member that the rest of this
            // file uses for registration and ticking.
            PanelManage.Release();

        }
        #region 遗留的
        /// <summary>
        /// The Serializable attribute lets Unity store PanelData instances in serialized fields,
        /// such as a list set up in the inspector. Each instance pairs one PanelID with its
        /// prefabs.
        /// </summary>
        [Serializable]
        public class PanelData
        {
            public PanelID panelid;
            public List<GameObject> prefabs;
        }
        #endregion

        /// <summary>
        /// PanelManage gets its IMGUI pass only through this relay. If this component is disabled,
        /// Unity stops calling OnGUI and the panel manager gets no GUI events.
        /// </summary>
        void OnGUI()
        {
            // Unity can call OnGUI several times in one frame, once for each GUI event such as
            // layout and repaint. PanelManage's OnGui is therefore called at that rate, not once
            // per frame as update is.
            PanelManage.me.OnGui();
        }
        /// <summary>
        /// This is the only per-frame tick passed to PanelManage in this file. If this component is
        /// disabled, Unity stops calling Update and no panel is updated.
        /// </summary>
        void Update()
        {
            PanelManage.me.update();
        }

        /// <summary>
        /// This registers one factory per PanelID. The generic argument is the panel class built
        /// for that ID. ID and class names do not always match; for example, PromptPanel3 builds
        /// UiPrompt3 and UiPromopts builds UiAreanOnlineBuyTimes. Each new screen needs a line here
        /// as well as its prefab paths in InitResource.
        /// </summary>
        void InitFactory()
        {

            // The loading screen's factory is registered first. Start depends on it through the
            // loading screen request.
            PanelManage.me.AddPanelFactory(PanelID.LoadingPanel, new PanelFactory<Uiloading>());
            // The equipment screens are registered as a group. The resolve, resolve-finish, query
            // and query-detail IDs each build a class named after the ID, and EquipResolveInfo
            // builds UiEquipResolveInfo. Their prefab paths are added in InitResource in a
            // different order from this list, so an equipment screen's factory line and its
            // resource lines are not side by side.
            PanelManage.me.AddPanelFactory(PanelID.EquipResolve, new PanelFactory<UIEquipResolve>());
            PanelManage.me.AddPanelFactory(PanelID.EquipResolveFinish, new PanelFactory<UIEquipResolveFinish>());
            PanelManage.me.AddPanelFactory(PanelID.EquipQuery, new PanelFactory<UIEquipQuery>());
            PanelManage.me.AddPanelFactory(PanelID.EquipResolveInfo, new PanelFactory<UiEquipResolveInfo>());
            PanelManage.me.AddPanelFactory(PanelID.EquipQueryDetail, new PanelFactory<UIEquipQueryDetail>());
            // MainPanel builds UiMain, but its root prefab in InitResource is "UiMain2". The class
            // name and prefab name are linked only through this ID. Renaming either one means
            // checking both this line and the MainPanel entries in InitResource.
            PanelManage.me.AddPanelFactory(PanelID.MainPanel, new PanelFactory<UiMain>());
            // Two login screens are registered back to back. LoginPanel builds UILogin from the
            // single "UILogin" prefab. LoginSDKPanel builds UILoginSdk, whose prefab path is
            // spelled "UILoginSDK" with different capitals from the class name, and it also lists
            // two server list items.
            PanelManage.me.AddPanelFactory(PanelID.LoginPanel, new PanelFactory<UILogin>());
            PanelManage.me.AddPanelFactory(PanelID.LoginSDKPanel, new PanelFactory<UILoginSdk>());
            // EquipUpStar builds UIUpStartEquip, a class whose name does not follow the ID. Its
            // only prefab is "UIEquip2/UiEquipUpStar".
            PanelManage.me.AddPanelFactory(PanelID.EquipUpStar, new PanelFactory<UIUpStartEquip>());
            PanelManage.me.AddPanelFactory(PanelID.EquipChangePanel, new PanelFactory<UiEquipChange>());
            // HeroListPanel builds UiListhero and loads "UiListHero" plus two card prefabs,
            // "HeroCard" and "HeroCard2". "HeroCard" is also listed for UIRelifeMaster, so a
            // change to that prefab shows up on both screens.
            PanelManage.me.AddPanelFactory(PanelID.HeroListPanel, new PanelFactory<UiListhero>());
            PanelManage.me.AddPanelFactory(PanelID.CardPanel, new PanelFactory<UiCard>());
            // PromptPanel, PromptPanel2 and PromptPanelTired each load one prefab named after the
            // ID ("UiPromopt", "UiPromopt2", "UiPromoptTired"). The prompt classes keep the
            // "Promopt" spelling in some names and "Prompt" in others, so a search for one
            // spelling does not find them all.
            PanelManage.me.AddPanelFactory(PanelID.PromptPanel, new PanelFactory<UiPromopt>());
            // The PromptPanel2 and PromptPanel3 IDs each map to their own class, but
            // PromptPanel3's prefab in InitResource is "UiDiamondToVigour", not a "UiPromopt3"
            // asset.
            PanelManage.me.AddPanelFactory(PanelID.PromptPanel2, new PanelFactory<UiPrompt2>());
            PanelManage.me.AddPanelFactory(PanelID.PromptPanel3, new PanelFactory<UiPrompt3>());
            PanelManage.me.AddPanelFactory(PanelID.PromptPanelTired, new PanelFactory<UiPromoptTired>());
            // BagPanel builds UIBag and lists three prefabs: the bag root "UIBag", the shared
            // "UiBagItem" and "BagTab". UIBagMain, registered much further down, is a separate
            // screen with its own "UiBagMain" and "UiBagMainItem" prefabs and reuses none of
            // these.
            PanelManage.me.AddPanelFactory(PanelID.BagPanel, new PanelFactory<UIBag>());
            // The two vigour item screens are separate IDs. VigourGoodsUsePanel loads
            // "UiVigourGoodsUse" and VigourGoodsBuy loads "UiVigourGoodsBuy". Neither shares the
            // "UiDiamondToVigour" prefab that ChangeToVigour loads.
            PanelManage.me.AddPanelFactory(PanelID.VigourGoodsUsePanel, new PanelFactory<UiVigourGoodsUsePanel>());
            PanelManage.me.AddPanelFactory(PanelID.VigourGoodsBuy, new PanelFactory<UiVigourGoodsBuyPanel>());
            PanelManage.me.AddPanelFactory(PanelID.BagSellPanel, new PanelFactory<UIBagSell>());
            // DialogPanel builds UiDialogCommon from "Dialog/UiDialogCommon", the only path in the
            // table under the "Dialog/" folder.
            PanelManage.me.AddPanelFactory(PanelID.DialogPanel, new PanelFactory<UiDialogCommon>());
            // TaskPanel and TaskRewardPanel each pair a root prefab with an item prefab. The
            // reward pair, "UiTaskReward" and "UITaskFinishRwardItem", is also registered for
            // UiStarRewardPanel, so edits to either prefab reach both reward screens. The item
            // path must keep that exact spelling.
            PanelManage.me.AddPanelFactory(PanelID.TaskPanel, new PanelFactory<UiTask>());
            PanelManage.me.AddPanelFactory(PanelID.TaskRewardPanel, new PanelFactory<UiTaskReward>());
            // InstancePanel's four entries mix folders: its root and chapter item at the top
            // level, a hand tip under "UiTips/" and an open-system effect under "guide/".
            // InstanceResetPanel loads "instance/UiCreamBuy", and InstanceSweepPanel loads from
            // "instance/UiInstanceSweep/", a folder one level deeper.
            PanelManage.me.AddPanelFactory(PanelID.InstancePanel, new PanelFactory<UIInstance>());
            PanelManage.me.AddPanelFactory(PanelID.InstanceDescPanel, new PanelFactory<UiInstanceDesc>());
            PanelManage.me.AddPanelFactory(PanelID.InstanceResetPanel, new PanelFactory<UiInstanceReset>());
            // BattleWinPanel (UiWin) lists five prefabs, among them a head item, star item and
            // unlock effect. BattleFailPanel (UIBattleFail) lists one. ArenaWinPanel,
            // CrusadeWinPanel, GreatBattleWin, KOFWinPanel, TrainWinPanel, WorldBossFinishPanel
            // and LabourInsBattleFinishPanel are separate IDs with their own factories further
            // down.
            PanelManage.me.AddPanelFactory(PanelID.BattleWinPanel, new PanelFactory<UiWin>());
            PanelManage.me.AddPanelFactory(PanelID.BattleFailPanel, new PanelFactory<UIBattleFail>());
            PanelManage.me.AddPanelFactory(PanelID.CallHeroPanel, new PanelFactory<UiCallHero>());
            // The chest and enchant screens load their prefabs from "UiShop/". ChestBuyPanel
            // builds UIChestBuyPanel, but its prefab is "UiShop/UiShopJiFenBuy", the same path
            // ShopPointBuyPanel lists. The two screens therefore build different classes over one
            // prefab.
            PanelManage.me.AddPanelFactory(PanelID.SelectChest, new PanelFactory<UISelectChest>());
            PanelManage.me.AddPanelFactory(PanelID.UIEnchantPanel, new PanelFactory<UIEnchantChest>());
            PanelManage.me.AddPanelFactory(PanelID.EnchantPreview, new PanelFactory<UIEnchantPreview>());
            PanelManage.me.AddPanelFactory(PanelID.EnchantShop, new PanelFactory<UIEnchantShop>());
            PanelManage.me.AddPanelFactory(PanelID.ChestBuyPanel, new PanelFactory<UIChestBuyPanel>());
            // ArtifactBuyTip builds UIArtifactTip from "UiArtifact/UiArtifactTips". The other
            // artifact screens, ArtifactSelect, ArtifactMain and ArtifactSkill, are registered
            // much later but load from the same "UiArtifact/" folder.
            PanelManage.me.AddPanelFactory(PanelID.ArtifactBuyTip, new PanelFactory<UIArtifactTip>());
            // GodPanel builds UiNewGodPanel from "UiGodAnimal/UiGodAnimalMain" with three more
            // entries. The "UiGodAnimal/" folder also holds the prefabs for GetNewGodPanel and
            // GodTuPoPanel. GodLevelUpPanel and GodUpStarPanel load theirs from elsewhere:
            // "UiCard/UiCardLevelUpMain" and "UiUpStarSuccess".
            PanelManage.me.AddPanelFactory(PanelID.GodPanel, new PanelFactory<UiNewGodPanel>());
            PanelManage.me.AddPanelFactory(PanelID.InstanceSweepPanel, new PanelFactory<UIInstanceSweep>());
            // EmailPanel builds UIEmail from "UiEmail/UiEmailMain" and its item. MailRewardPanel,
            // registered later, is a separate screen with the top-level "UiMailReward" prefab.
            PanelManage.me.AddPanelFactory(PanelID.EmailPanel, new PanelFactory<UIEmail>());
            // VipShopBuyPanel builds UIVipShopBuy, while the VIP shop itself (VipShopPanel) builds
            // UiShopVip further down. The buy screen's only prefab is "UiShop/UiShopBuy".
            PanelManage.me.AddPanelFactory(PanelID.VipShopBuyPanel, new PanelFactory<UIVipShopBuy>());
            // The crusade shop, rule and skip screens are registered together. The rule and skip
            // prefabs, like every other crusade path that uses the folder, sit under "UiCursade/",
            // spelled that way. The shop pair instead use the shared shop refresh and buy prefabs.
            PanelManage.me.AddPanelFactory(PanelID.CrusadeShopBuyPanel, new PanelFactory<UiCrusadeShopBuy>());
            PanelManage.me.AddPanelFactory(PanelID.CrusadeShopRefPanel, new PanelFactory<UiCrusadeShopRef>());
            PanelManage.me.AddPanelFactory(PanelID.CrusadeRulePanel, new PanelFactory<UiCrusadeRule>());
            PanelManage.me.AddPanelFactory(PanelID.CrusadeSkip, new PanelFactory<UiCrusadeSkip>());
            // LabourInsRulePanel is registered here, away from the other labour instance screens,
            // but its prefab still sits with them under "UiLabour/UiLabourInstance/".
            PanelManage.me.AddPanelFactory(PanelID.LabourInsRulePanel, new PanelFactory<UiLabourInsRulePanel>());
            // ShopPanel builds UIShopManager and VipShopPanel builds UiShopVip, yet both list the
            // same two prefabs, "UiShop/UiShopMain" and "UiShop/UiShopItem". Whatever differs
            // between the two screens lies in the class each factory builds. "UiShop/UiShopItem"
            // is also listed for ShopSellPanel.
            PanelManage.me.AddPanelFactory(PanelID.ShopPanel, new PanelFactory<UIShopManager>());
            PanelManage.me.AddPanelFactory(PanelID.ShopBuyPanel, new PanelFactory<UIShopBuy>());
            PanelManage.me.AddPanelFactory(PanelID.ShopRefPanel, new PanelFactory<UiShopRef>());
            // CallRewardPanel builds UiCallReward, a class named like its root prefab.
            // LabourTreasureCallReward builds a different class, UiLabourTreasureCallReward, over
            // the same six prefab paths.
            PanelManage.me.AddPanelFactory(PanelID.CallRewardPanel, new PanelFactory<UiCallReward>());
            PanelManage.me.AddPanelFactory(PanelID.VipShopPanel, new PanelFactory<UiShopVip>());
            // ChangeToCoin builds UiDiamondToCoin from "UiDiamondToCoin" and
            // "UiDiamondToCoinItem". In InitResource the two entries are separated by chat and
            // growth lines, so both must be found when changing this screen.
            PanelManage.me.AddPanelFactory(PanelID.ChangeToCoin, new PanelFactory<UiDiamondToCoin>());
            PanelManage.me.AddPanelFactory(PanelID.ChatPanel, new PanelFactory<UIChat>());
            PanelManage.me.AddPanelFactory(PanelID.GrowthPanel, new PanelFactory<UiGrowth>());
            // The diamond conversion IDs ChangeToCoin, ChangeToVigour and ChangeToSkillPoint build
            // UiDiamondToCoin, UiDiamondToVigour and UiDiamondToSkillPoint. Of their prefabs, only
            // ChangeToVigour's is also registered under other IDs.
            PanelManage.me.AddPanelFactory(PanelID.ChangeToVigour, new PanelFactory<UiDiamondToVigour>());
            PanelManage.me.AddPanelFactory(PanelID.BattleStartPanel, new PanelFactory<UiBattleStart>());
            PanelManage.me.AddPanelFactory(PanelID.TipsPanel, new PanelFactory<UITips>());
            // The loading screens have separate IDs. LoadingPanel builds Uiloading. LoadingRes
            // builds UiLoadingRes from "UiLoadingRes/UiLoadingResMain". LoadingHttp, further down,
            // builds UIHttpLoading from "UiHttploading". Only LoadingPanel's registration is
            // relied on by Start.
            PanelManage.me.AddPanelFactory(PanelID.LoadingRes, new PanelFactory<UiLoadingRes>());
            // SelectServer builds uiSelectServer, whose name starts with a lowercase letter, and
            // lists four prefabs from "UiLoadingRes/": the screen itself plus the list,
            // recommended and server items.
            PanelManage.me.AddPanelFactory(PanelID.SelectServer, new PanelFactory<uiSelectServer>());
            // BattlePanelClient builds UIBelvaVexClient, a class name unrelated to the ID. Its
            // resources are seven prefabs, starting with "UIBattleClient" and including HP, buff,
            // drop and combo prefabs and "NewSystem3".
            PanelManage.me.AddPanelFactory(PanelID.BattlePanelClient, new PanelFactory<UIBelvaVexClient>());
            // The ID and class use the spelling "Accquire", while the prefab path added in
            // InitResource is "UiAcquireTalk". A path must keep the asset's own spelling, whatever
            // the ID is called.
            PanelManage.me.AddPanelFactory(PanelID.AccquireTalkPanel, new PanelFactory<UiAccquireTalk>());
            // The team screens build classes whose names only partly follow the IDs.
            // TeamNameRandomPanel builds UiModify over "Team/UiModifyNick", TeamNameHeadPanel
            // builds UiModifyIcon, and TeamExchangePanel builds UiTeamExchange over
            // "Team/UiExchangeCode".
            PanelManage.me.AddPanelFactory(PanelID.TeamInfoPanel, new PanelFactory<UiTeamInfo>());
            PanelManage.me.AddPanelFactory(PanelID.TeamNameRandomPanel, new PanelFactory<UiModify>());
            PanelManage.me.AddPanelFactory(PanelID.TeamNameHeadPanel, new PanelFactory<UiModifyIcon>());
            PanelManage.me.AddPanelFactory(PanelID.TeamUpdatePanel, new PanelFactory<UiTeamUpdate>());
            PanelManage.me.AddPanelFactory(PanelID.TeamExchangePanel, new PanelFactory<UiTeamExchange>());
            // ActivityPanel, ActivityDescPanel and ActivityTipsPanel load from
            // "UiActivityInstance/". ActivityMainScenePanel loads "UiActivity/UiActivityMain4"
            // with a bag item and effects. These are two different folders despite the similar
            // IDs.
            PanelManage.me.AddPanelFactory(PanelID.ActivityPanel, new PanelFactory<UIActivity>());
            PanelManage.me.AddPanelFactory(PanelID.ActivityDescPanel, new PanelFactory<UiActivityDesc>());
            PanelManage.me.AddPanelFactory(PanelID.ActivityTipsPanel, new PanelFactory<UiActivityTips>());
            PanelManage.me.AddPanelFactory(PanelID.ActivityMainScenePanel, new PanelFactory<UiActivityMainScene>());
            // MailRewardPanel builds UIMailReward from "UiMailReward" and "UiBagItem". RewardBase
            // and QianCengTaGetReward list the same pair but build UIRewardBase and
            // UiQCTGetRewardPanel, so three classes share one prefab.
            PanelManage.me.AddPanelFactory(PanelID.MailRewardPanel, new PanelFactory<UIMailReward>());
            // The labour screens are registered mostly in one block. LabourPanel (UiLabourMain)
            // and LabourMainNew (UiLabourMainNewPanel, registered much later) are different
            // screens with the different roots "UiLabour/UiLabourMain" and
            // "UiLabour/UiLabourMain2". Most labour prefabs sit under "UiLabour/". The shop pair
            // and the treasure reward screen reuse shared prefabs.
            PanelManage.me.AddPanelFactory(PanelID.LabourPanel, new PanelFactory<UiLabourMain>());
            PanelManage.me.AddPanelFactory(PanelID.LabourCreatPanel, new PanelFactory<UiLabourCreat>());
            PanelManage.me.AddPanelFactory(PanelID.LabourLogPanel, new PanelFactory<UiLabourLog>());
            // The labour management IDs map to prefabs whose names differ from the IDs.
            // LabourMgrPopPanel loads "UiLabourMgrMemberManagementPopup". LabourMgrMemberPanel
            // builds UiLabourMember and loads "UiLabourMgrMemberManagement" with its item.
            // LabourMgrSetPanel loads "UiLabourMgrSetting". LabourMgrApplyPanel loads
            // "UiLabourMgrApplyConfirm" and its item.
            PanelManage.me.AddPanelFactory(PanelID.LabourMgrApplyPanel, new PanelFactory<UiLabourMgrApply>());
            PanelManage.me.AddPanelFactory(PanelID.LabourMgrPopPanel, new PanelFactory<UiLabourMgrPop>());
            PanelManage.me.AddPanelFactory(PanelID.LabourMgrMemberPanel, new PanelFactory<UiLabourMember>());
            PanelManage.me.AddPanelFactory(PanelID.LabourMgrNoticePanel, new PanelFactory<UiLabourMgrNotice>());
            PanelManage.me.AddPanelFactory(PanelID.LabourMgrSetPanel, new PanelFactory<UiLabourMgrSet>());
            PanelManage.me.AddPanelFactory(PanelID.LabourMgrPanel, new PanelFactory<UiLabourMgr>());
            PanelManage.me.AddPanelFactory(PanelID.LabourMgrIconPanel, new PanelFactory<UiLabourMgrIcon>());
            PanelManage.me.AddPanelFactory(PanelID.LabourWorshipPanel, new PanelFactory<UiLabourWorship>());
            PanelManage.me.AddPanelFactory(PanelID.LabourWorshipGetPanel, new PanelFactory<UiLabourWorshipGet>());
            // LabourSkillPanel (UiLabourSkill) loads "UiLabour/UiLabourSkill" and
            // "UiLabour/UiSkillItem". LabourSkillUpPanel, registered much later as
            // UILabourSkillUpPanel, loads "UiLabour/UiLabourResearch".
            PanelManage.me.AddPanelFactory(PanelID.LabourSkillPanel, new PanelFactory<UiLabourSkill>());
            // VipShopRefPanel sits inside the labour block, but it is a VIP shop screen and its
            // resource is the shared "UiShop/UiShopRefresh".
            PanelManage.me.AddPanelFactory(PanelID.VipShopRefPanel, new PanelFactory<UIVipShopRef>());
            PanelManage.me.AddPanelFactory(PanelID.LabourShopRefPanel, new PanelFactory<UiLabourShopRef>());
            PanelManage.me.AddPanelFactory(PanelID.LabourShopBuyPanel, new PanelFactory<UiLabourShopBuy>());
            // LabourTreasurePanel and LabourTreasureTips load their own "UiLabour/" prefabs. The
            // reward screen registered between them borrows the call reward set.
            PanelManage.me.AddPanelFactory(PanelID.LabourTreasurePanel, new PanelFactory<UiLabourTreasure>());
            PanelManage.me.AddPanelFactory(PanelID.LabourTreasureCallReward, new PanelFactory<UiLabourTreasureCallReward>());
            PanelManage.me.AddPanelFactory(PanelID.LabourTreasureTips, new PanelFactory<UiLabourTreasureTips>());
            // GridLabourInstance builds UiGrid1LabourIns, following the "UiGrid1"/"UIGrid1" naming
            // of the other grid classes, and its resources are the shared grid container and cell.
            PanelManage.me.AddPanelFactory(PanelID.GridLabourInstance, new PanelFactory<UiGrid1LabourIns>());
            PanelManage.me.AddPanelFactory(PanelID.LabourInsBattleFinishPanel, new PanelFactory<UiLabourInsFinish>());
            PanelManage.me.AddPanelFactory(PanelID.LabourInsBattleFinishStatsPanel, new PanelFactory<UiLabourInsStats>());
            // The main and chapter IDs cross over in their prefab names. LabourInsMainPanel
            // (UiLabourInsMain) loads "UiLabourInstanceChapter" and its item, while
            // LabourInsChapter (class spelled UiLabourInsChaper) loads "UiLabourInstanceMain".
            // Match by ID, not by name, when editing either screen.
            PanelManage.me.AddPanelFactory(PanelID.LabourInsMainPanel, new PanelFactory<UiLabourInsMain>());
            PanelManage.me.AddPanelFactory(PanelID.LabourInsChapter, new PanelFactory<UiLabourInsChaper>());
            PanelManage.me.AddPanelFactory(PanelID.LabourInsBooty, new PanelFactory<UiLabourInsBooty>());
            PanelManage.me.AddPanelFactory(PanelID.LabourInsBootyDetail, new PanelFactory<UiLabourInsBootyDetail>());
            PanelManage.me.AddPanelFactory(PanelID.LabourInsCount, new PanelFactory<UiLabourInsCount>());
            PanelManage.me.AddPanelFactory(PanelID.LabourInsDesc, new PanelFactory<UiLabourInsDesc>());
            PanelManage.me.AddPanelFactory(PanelID.LabourInsSupport, new PanelFactory<UiLabourInsSupport>());
            PanelManage.me.AddPanelFactory(PanelID.LabourInsRank, new PanelFactory<UiLabourInsRank>());
            PanelManage.me.AddPanelFactory(PanelID.LabourInsPersonalRew, new PanelFactory<UiLabourInsPersonalRew>());
            PanelManage.me.AddPanelFactory(PanelID.LabourInsAllotRecordPanel, new PanelFactory<UiLabourInsAllotRecordPanel>());
            // CrusadeListPanel builds UICrusadeList and CrusadeWinPanel builds UiWinCrusade. The
            // list screen also loads "grid/CrusadeHeadItem1" from the grid folder.
            // CrusadeModeSelectPanel and ExpedPanel, registered later, take their prefabs from the
            // same "UiCursade/" folder.
            PanelManage.me.AddPanelFactory(PanelID.CrusadeListPanel, new PanelFactory<UICrusadeList>());
            PanelManage.me.AddPanelFactory(PanelID.CrusadeWinPanel, new PanelFactory<UiWinCrusade>());
            // The arena screens load from "UiArena/". ArenaPanel (UIArena) adds "grid/UiGridItem1"
            // and "UiArena/UiArenaPaiMingItem". That ranking item is also listed for ArenaTopPanel
            // and ArenaRulePanel, and ArenaTopPanel lists six prefabs in total.
            PanelManage.me.AddPanelFactory(PanelID.ArenaPanel, new PanelFactory<UIArena>());
            PanelManage.me.AddPanelFactory(PanelID.ArenaTopPanel, new PanelFactory<UIArenaTop>());
            PanelManage.me.AddPanelFactory(PanelID.ArenaRulePanel, new PanelFactory<UIArenaRule>());
            // The three upgrade result IDs build UiUpQualitySuccess, UiUpstarSuccess and
            // UIUpSuccessPanel. QualitySuccessPanel and StarSuccessPanel load top-level prefabs
            // with "UiHeadItem" and a head effect. UIUpSuccess loads from "UiCard/" and shares
            // only the star effect with StarSuccessPanel.
            PanelManage.me.AddPanelFactory(PanelID.QualitySuccessPanel, new PanelFactory<UiUpQualitySuccess>());
            PanelManage.me.AddPanelFactory(PanelID.StarSuccessPanel, new PanelFactory<UiUpstarSuccess>());
            PanelManage.me.AddPanelFactory(PanelID.UIUpSuccess, new PanelFactory<UIUpSuccessPanel>());
            PanelManage.me.AddPanelFactory(PanelID.ArenaRecordPanel, new PanelFactory<UIArenaRecord>());
            PanelManage.me.AddPanelFactory(PanelID.ArenaOnlineRecordPanel, new PanelFactory<UiArenaOnlineRecordPanel>());
            // ArenaPlayerInfoPanel builds UIArenaPlayerInfo and ArenaOnlinePlayerinfo builds
            // UiArenaOnlinePlayerInfo, two classes over the same "UiArena/UiArenaTips" and tips
            // item. The second ID's lowercase "info" is part of its enum name.
            PanelManage.me.AddPanelFactory(PanelID.ArenaPlayerInfoPanel, new PanelFactory<UIArenaPlayerInfo>());
            PanelManage.me.AddPanelFactory(PanelID.ArenaOnlinePlayerinfo, new PanelFactory<UiArenaOnlinePlayerInfo>());
            PanelManage.me.AddPanelFactory(PanelID.ArenaShopBuyPanel, new PanelFactory<UIArenaShopBuy>());
            PanelManage.me.AddPanelFactory(PanelID.ArenaShopRefPanel, new PanelFactory<UIArenaShopRef>());
            // ArenaRewardPanel loads "UiArena/UiArenaReward" alone. ArenaRankRewardPanel loads
            // "UiArena/UiArenaRankAward" with "UiArena/ArenaRewardTaskItem". These are separate
            // screens with separate prefabs.
            PanelManage.me.AddPanelFactory(PanelID.ArenaRewardPanel, new PanelFactory<UiArenaReward>());
            PanelManage.me.AddPanelFactory(PanelID.ArenaWinPanel, new PanelFactory<UiWinArena>());
            PanelManage.me.AddPanelFactory(PanelID.ArenaRankRewardPanel, new PanelFactory<UIArenaRankReward>());
            // EffectCommonPanel builds UIEffectCommon and lists seven prefabs, mostly under
            // "Effect/" and "Effect/UI_Effect/", plus "UiCard/TY_SJ_Upgrade". Several of these are
            // effects rather than a screen root.
            PanelManage.me.AddPanelFactory(PanelID.EffectCommonPanel, new PanelFactory<UIEffectCommon>());
            // LoginSelectRolePanel builds UiLoginSelectRole, but its prefab is "Team/UiTeamName"
            // in the team folder rather than a login folder.
            PanelManage.me.AddPanelFactory(PanelID.LoginSelectRolePanel, new PanelFactory<UiLoginSelectRole>());
            // HeadTips, ItemTips, EquipTips and LabelTips load from "UiTips/", but SkillTips loads
            // "UiCard/UiSkillTips". LabelTips builds UiLabelTip, singular, matching its prefab.
            PanelManage.me.AddPanelFactory(PanelID.HeadTips, new PanelFactory<UiHeadTips>());
            PanelManage.me.AddPanelFactory(PanelID.ItemTips, new PanelFactory<UiItemTips>());
            PanelManage.me.AddPanelFactory(PanelID.EquipTips, new PanelFactory<UiEquipTips>());
            PanelManage.me.AddPanelFactory(PanelID.LabelTips, new PanelFactory<UiLabelTip>());
            PanelManage.me.AddPanelFactory(PanelID.SkillTips, new PanelFactory<UiSkillTips>());
            // GainPanel builds UIHeroGain from "UiGain/UiGain" and "UiGain/UiGainItem".
            // NoticePanel builds UiNotice from "UiNotice/UiNoticeMain". Each of these folders is
            // used by one screen only.
            PanelManage.me.AddPanelFactory(PanelID.GainPanel, new PanelFactory<UIHeroGain>());
            PanelManage.me.AddPanelFactory(PanelID.NoticePanel, new PanelFactory<UiNotice>());
            PanelManage.me.AddPanelFactory(PanelID.GetNewGodPanel, new PanelFactory<UiGetNewGodTalk>());
            // GridInstancePanel through GridGodAnimalPanel build one UIGrid1* class each, and
            // GridGodAnimalPanel's class is spelled UIGrid1GodAimal. GridHeroTrain builds
            // UiGridHeroTrain and GridEnemyCheck builds UiCheckTeam, so not every grid class
            // follows the UIGrid1 pattern.
            PanelManage.me.AddPanelFactory(PanelID.GridInstancePanel, new PanelFactory<UIGrid1Instance>());
            PanelManage.me.AddPanelFactory(PanelID.GridArenaDefendPanel, new PanelFactory<UIGrid1ArenaDefend>());
            PanelManage.me.AddPanelFactory(PanelID.GridArenaAttackPanel, new PanelFactory<UIGrid1ArenaAttack>());
            PanelManage.me.AddPanelFactory(PanelID.GridCrusadePanel, new PanelFactory<UIGrid1Crusade>());
            PanelManage.me.AddPanelFactory(PanelID.GridTrialPanel, new PanelFactory<UIGrid1Trial>());
            PanelManage.me.AddPanelFactory(PanelID.GridTrainPanel, new PanelFactory<UIGrid1Train>());
            PanelManage.me.AddPanelFactory(PanelID.GridGodAnimalPanel, new PanelFactory<UIGrid1GodAimal>());
            PanelManage.me.AddPanelFactory(PanelID.GridHeroTrain, new PanelFactory<UiGridHeroTrain>());
            PanelManage.me.AddPanelFactory(PanelID.GridEnemyCheck, new PanelFactory<UiCheckTeam>());
            // GuidePanel builds UIGuidePanel from "guide/GuidePanel" plus a hand tip effect. The
            // "guide/" folder is also used by several other screens for unlock and open-system
            // effects.
            PanelManage.me.AddPanelFactory(PanelID.GuidePanel, new PanelFactory<UIGuidePanel>());
            PanelManage.me.AddPanelFactory(PanelID.LoadingHttp, new PanelFactory<UIHttpLoading>());
            PanelManage.me.AddPanelFactory(PanelID.ChangeToSkillPoint, new PanelFactory<UiDiamondToSkillPoint>());
            // Login7Day builds Login7DayRewardPanel from the "UiEvents/" folder, which no other ID
            // uses. SevenDayLogin, registered at the end, is a separate screen that loads
            // "UiActivity/UiSevenDayLogin".
            PanelManage.me.AddPanelFactory(PanelID.Login7Day, new PanelFactory<Login7DayRewardPanel>());
            // UnlockFunPanel (UIUnlockFunPanel) and UnlockGodAnimal (UiUnlockGodAnimal) load
            // "guide/UiUnlock" and "guide/UiUnlockGodAnimal".
            PanelManage.me.AddPanelFactory(PanelID.UnlockFunPanel, new PanelFactory<UIUnlockFunPanel>());
            PanelManage.me.AddPanelFactory(PanelID.UnlockGodAnimal, new PanelFactory<UiUnlockGodAnimal>());
            PanelManage.me.AddPanelFactory(PanelID.ActionPanel, new PanelFactory<UiActionPanel>());
            // UISystemSetPanel builds UISystemSet from "Team/UiSystemSet". UIQUIT (UIQuit,
            // "Team/UiQuit") and promptPanelQuit (UIUserQuit, "Team/UiQuitAccount") are two
            // separate quit screens with separate prefabs.
            PanelManage.me.AddPanelFactory(PanelID.UISystemSetPanel, new PanelFactory<UISystemSet>());
            PanelManage.me.AddPanelFactory(PanelID.ShopSellPanel, new PanelFactory<UiShopSell>());
            PanelManage.me.AddPanelFactory(PanelID.UIQUIT, new PanelFactory<UIQuit>());
            PanelManage.me.AddPanelFactory(PanelID.UiStarRewardPanel, new PanelFactory<UiStarRewardPanel>());
            // ReconnectionTipsPanel builds ReconnectionTips from the top-level "UiHttpChongLian"
            // prefab.
            PanelManage.me.AddPanelFactory(PanelID.ReconnectionTipsPanel, new PanelFactory<ReconnectionTips>());
            // VipPanel builds UiVip from "UiVip/UiVipMain" and its item. The same "UiVip/" folder
            // serves VipTishiPanel, VipUpPanel, UIVipDrawPanel and PaySelectPanel.
            PanelManage.me.AddPanelFactory(PanelID.VipPanel, new PanelFactory<UiVip>());
            PanelManage.me.AddPanelFactory(PanelID.TvPanel, new PanelFactory<UiTvPanel>());
            // SignPanel builds UISign and lists four prefabs: "UiOperate/UISign", two sign item
            // variants and the shared bag item. SignReward loads "UiOperate/UISignReward".
            PanelManage.me.AddPanelFactory(PanelID.SignPanel, new PanelFactory<UISign>());
            PanelManage.me.AddPanelFactory(PanelID.SignReward, new PanelFactory<UISignReward>());
            // Three online reward IDs exist. OnlineRewardPanel (UIOnline) loads
            // "UiOperate/UiOnlineReward", which NewOnLine (UiNewOnlinePanel) also lists with its
            // item. OnlineReward (UiOnlineReward) loads a prefab of the same name from
            // "UiActivity/", which is a different asset.
            PanelManage.me.AddPanelFactory(PanelID.OnlineRewardPanel, new PanelFactory<UIOnline>());
            // FirstRerchargePanel builds UIFirstRecharge from "UiOperate/UiFirstRechargeReward".
            // ActivityFirstCharge builds UiFirstCharge from "UiActivity/FirstCharge". The ID's
            // "Rercharge" spelling is part of the enum name.
            PanelManage.me.AddPanelFactory(PanelID.FirstRerchargePanel, new PanelFactory<UIFirstRecharge>());
            // FakeTextPanel builds UIFakeTextPanel from "FakeBattle/UiFakeBattleOver".
            // FakeMaskChange, registered later, is the only other ID loading from "FakeBattle/".
            PanelManage.me.AddPanelFactory(PanelID.FakeTextPanel, new PanelFactory<UIFakeTextPanel>());
            // SubtitlesPanel loads "UiSubtitles" and StartTitles (UiTitles) loads "UiTitles". Both
            // are single top-level prefabs.
            PanelManage.me.AddPanelFactory(PanelID.SubtitlesPanel, new PanelFactory<UISubtitlesPanel>());
            PanelManage.me.AddPanelFactory(PanelID.LabourSkillUpPanel, new PanelFactory<UILabourSkillUpPanel>());
            PanelManage.me.AddPanelFactory(PanelID.ComboPanel, new PanelFactory<UICombo>());
            PanelManage.me.AddPanelFactory(PanelID.StartTitles, new PanelFactory<UiTitles>());
            // QuickMenu builds UIQuickMenu, but its prefab is named "UiQuickList".
            PanelManage.me.AddPanelFactory(PanelID.QuickMenu, new PanelFactory<UIQuickMenu>());
            // Most Great* IDs load from "UiSeaway/". GreatZhenRongGrid (UIGrid1SeawayDefend),
            // GreatMyBoatDefend (UIGrid1SeawayDefendShip), GridEscortAttackLand
            // (UIGrid1SeawayAtcIsland) and GridEscortAttackShip (UIGrid1SeawayAtcShip) are grid
            // screens over the shared grid prefabs. The shop pair uses the shared shop prefabs.
            PanelManage.me.AddPanelFactory(PanelID.GreatRoute, new PanelFactory<UIGreatRoutePanel>());
            PanelManage.me.AddPanelFactory(PanelID.GreatMyIsland, new PanelFactory<UIMyIslandPanel>());
            PanelManage.me.AddPanelFactory(PanelID.GreatLuXian, new PanelFactory<UIGreatLuXianPanel>());
            PanelManage.me.AddPanelFactory(PanelID.GreatMyShip, new PanelFactory<UIGreatMyShipPanel>());
            PanelManage.me.AddPanelFactory(PanelID.GreatZhenRongGrid, new PanelFactory<UIGrid1SeawayDefend>());
            PanelManage.me.AddPanelFactory(PanelID.GreatShopRefPanel, new PanelFactory<UIGreatShopRef>());
            PanelManage.me.AddPanelFactory(PanelID.GreatShopBuyPanel, new PanelFactory<UIGreatShopBuyPanel>());
            // RongLianShopBuy and RongLianShopRef are registered inside the Great block and use
            // the shared shop buy and refresh prefabs. EquipRongLianShop, registered later, is a
            // different screen with "UiShop/UiShopEquip" and "UiShop/UiShopItem2".
            PanelManage.me.AddPanelFactory(PanelID.RongLianShopBuy, new PanelFactory<UiRongLianShopBuy>());
            PanelManage.me.AddPanelFactory(PanelID.RongLianShopRef, new PanelFactory<UiRongLianShopRef>());
            PanelManage.me.AddPanelFactory(PanelID.GridEscortAttackLand, new PanelFactory<UIGrid1SeawayAtcIsland>());
            PanelManage.me.AddPanelFactory(PanelID.GridEscortAttackShip, new PanelFactory<UIGrid1SeawayAtcShip>());
            PanelManage.me.AddPanelFactory(PanelID.GreatBoatDetail, new PanelFactory<UIGreatBoatDetail>());
            PanelManage.me.AddPanelFactory(PanelID.GreatLabourConvoy, new PanelFactory<UISeawayLabourConvoy>());
            PanelManage.me.AddPanelFactory(PanelID.GreatMyBoatDefend, new PanelFactory<UIGrid1SeawayDefendShip>());
            // GreatLog builds UIGreatLogPanel from "UiSeaway/UiSeawayRecord" and its item.
            // GreatRobIsland lists three prefabs, one of which is the arena tips item
            // "UiArena/UiArenaTipsItem".
            PanelManage.me.AddPanelFactory(PanelID.GreatLog, new PanelFactory<UIGreatLogPanel>());
            PanelManage.me.AddPanelFactory(PanelID.GreatRobIsland, new PanelFactory<UIGreatRobIslandPanel>());
            PanelManage.me.AddPanelFactory(PanelID.GreatBoatRule, new PanelFactory<UIGreatBoatRule>());
            PanelManage.me.AddPanelFactory(PanelID.GreatIslandRule, new PanelFactory<UIGreatIslandRule>());
            PanelManage.me.AddPanelFactory(PanelID.GreatNotice, new PanelFactory<UIGreatNoticePanel>());
            // GreatSelectWayTips builds UIGreatSelexTips. Its resources are
            // "UiSeaway/UiSeawaySelectWayTips" and "grid/UiGridItem1".
            PanelManage.me.AddPanelFactory(PanelID.GreatSelectWayTips, new PanelFactory<UIGreatSelexTips>());
            // GreatBattleWin builds UiWinSeaway, and its prefab "UiSeaway/UiWinSeaway" has the
            // same name as the class, unlike most Great* screens.
            PanelManage.me.AddPanelFactory(PanelID.GreatBattleWin, new PanelFactory<UiWinSeaway>());
            PanelManage.me.AddPanelFactory(PanelID.GreatGetBoatReward, new PanelFactory<UIGreatGetBoatRewardPanel>());
            // The KOF screens load from "UiKOF/". KOFMainPanel builds UIKOFMain from
            // "UiKOF/UiKOFMian", spelled that way. KOFDposLookPanel builds UIKOFLevelPreview over
            // "UiKOFLevelCheck" and an effect. KOFPromotionBeforePanel builds UIKOFTips over
            // "UiKOFPrompt". KOFPromotionPanel loads "UiKOFInfo".
            PanelManage.me.AddPanelFactory(PanelID.KOFMainPanel, new PanelFactory<UIKOFMain>());
            PanelManage.me.AddPanelFactory(PanelID.GridKofGrid, new PanelFactory<UIGridKOF>());
            PanelManage.me.AddPanelFactory(PanelID.KOFMatchingPanel, new PanelFactory<UIKOFMatching>());
            PanelManage.me.AddPanelFactory(PanelID.KOFReadyPanel, new PanelFactory<UIKOFReady>());
            PanelManage.me.AddPanelFactory(PanelID.BattleKOFPanelClient, new PanelFactory<UIBattleKOFClient>());
            PanelManage.me.AddPanelFactory(PanelID.KOFWinPanel, new PanelFactory<UIKOFWin>());
            PanelManage.me.AddPanelFactory(PanelID.KOFRankPanel, new PanelFactory<UIKOFRank>());
            PanelManage.me.AddPanelFactory(PanelID.KOFFailPanel, new PanelFactory<UIKOFFail>());
            PanelManage.me.AddPanelFactory(PanelID.KOFRulePanel, new PanelFactory<UIKOFRule>());
            PanelManage.me.AddPanelFactory(PanelID.KOFRewardPanel, new PanelFactory<UIKOFReward>());
            PanelManage.me.AddPanelFactory(PanelID.KOFPromotionPanel, new PanelFactory<UIKOFPromotion>());
            PanelManage.me.AddPanelFactory(PanelID.KOFDposLookPanel, new PanelFactory<UIKOFLevelPreview>());
            PanelManage.me.AddPanelFactory(PanelID.KOFPromotionBeforePanel, new PanelFactory<UIKOFTips>());
            // SkillTalentRefreshPanel builds SkillTalentRefresh from "UiCard/UiTalentConcise". The
            // "UiCard/" folder holds prefabs for many card and hero screens, not only CardPanel.
            PanelManage.me.AddPanelFactory(PanelID.SkillTalentRefreshPanel, new PanelFactory<SkillTalentRefresh>());
            // FrameTeamPanel builds UIFrameTeam from "Team/UiTeamFrameMain" and
            // "Team/UiTeamFrameItem".
            PanelManage.me.AddPanelFactory(PanelID.FrameTeamPanel, new PanelFactory<UIFrameTeam>());
            // CardBagLevelUpPanel loads the select list "UiCard/UiCardLevelUpSelect" and its item.
            // CardLevelUpPanel (UICardLevelup) and GodLevelUpPanel (UIGodLevelup) both load
            // "UiCard/UiCardLevelUpMain", so two classes share that prefab.
            PanelManage.me.AddPanelFactory(PanelID.CardBagLevelUpPanel, new PanelFactory<UICardBagLevelup>());
            PanelManage.me.AddPanelFactory(PanelID.CardLevelUpPanel, new PanelFactory<UICardLevelup>());
            PanelManage.me.AddPanelFactory(PanelID.ExpedPanel, new PanelFactory<UIExpedMain>());
            PanelManage.me.AddPanelFactory(PanelID.GodLevelUpPanel, new PanelFactory<UIGodLevelup>());
            // ActivityTrainPanel builds UIActivityTrian and ActivityGodAnimalPanel builds
            // UIActivityShenShou, names that differ from the IDs. ActivityTrialPanel builds
            // UIActivityTrial and lists four prefabs, a main prefab and three numbered items.
            PanelManage.me.AddPanelFactory(PanelID.ActivityFirstCharge, new PanelFactory<UiFirstCharge>());
            PanelManage.me.AddPanelFactory(PanelID.ActivityTrainPanel, new PanelFactory<UIActivityTrian>());
            PanelManage.me.AddPanelFactory(PanelID.ActivityGodAnimalPanel, new PanelFactory<UIActivityShenShou>());
            PanelManage.me.AddPanelFactory(PanelID.ActivityTrialPanel, new PanelFactory<UIActivityTrial>());
            PanelManage.me.AddPanelFactory(PanelID.ActivitySaintSeiya, new PanelFactory<UISaintSeiya>());
            // CardAdvancedTips builds AdvancedTips from "UiCard/UiAdvancedTips1".
            // UiCardAdvanceTiShiPanel, registered later, is a separate screen with
            // "UiCard/UiTalentTuPo".
            PanelManage.me.AddPanelFactory(PanelID.CardAdvancedTips, new PanelFactory<AdvancedTips>());
            // DiamondCallReward, CoinCallReward, CfCoinRewardPanel, DiamondReward and
            // CfDiamondRewardPanel build five different classes (UiDiamondCallRewardPanel,
            // UiCoinCallReward, UiCfCoinPanel, UiDiamondReward, UiCfDiamondPanel). Their prefab
            // pair is the same for all five.
            PanelManage.me.AddPanelFactory(PanelID.DiamondCallReward, new PanelFactory<UiDiamondCallRewardPanel>());
            PanelManage.me.AddPanelFactory(PanelID.CoinCallReward, new PanelFactory<UiCoinCallReward>());
            PanelManage.me.AddPanelFactory(PanelID.CfCoinRewardPanel, new PanelFactory<UiCfCoinPanel>());
            PanelManage.me.AddPanelFactory(PanelID.DiamondReward, new PanelFactory<UiDiamondReward>());
            PanelManage.me.AddPanelFactory(PanelID.CfDiamondRewardPanel, new PanelFactory<UiCfDiamondPanel>());
            PanelManage.me.AddPanelFactory(PanelID.PayBack, new PanelFactory<UiPayBackPanel>());
            // ZhanLiBiPin loads four prefabs from "UiOperate/UiZhanLiPaiMing/", a subfolder that
            // no other ID uses.
            PanelManage.me.AddPanelFactory(PanelID.ZhanLiBiPin, new PanelFactory<ZhanLiBiPinPanel>());
            PanelManage.me.AddPanelFactory(PanelID.ZhanLiBiPinTips, new PanelFactory<UiZhanLiTips>());
            // MonthCardPanel builds UiMouthCardPanel, spelled that way, while its prefab is
            // "UiOperate/UiMonthCard".
            PanelManage.me.AddPanelFactory(PanelID.MonthCardPanel, new PanelFactory<UiMouthCardPanel>());
            // DailyPayPanel (UiDailyPayPanel) and CfDailyPayPanel (UiCfDailyPayPanel) both load
            // "UiOperate/UiDailyRecharge", two classes over one prefab.
            PanelManage.me.AddPanelFactory(PanelID.DailyPayPanel, new PanelFactory<UiDailyPayPanel>());
            PanelManage.me.AddPanelFactory(PanelID.XianShiPanel, new PanelFactory<UiXianShiPanel>());
            PanelManage.me.AddPanelFactory(PanelID.XianShiBuyPanel, new PanelFactory<UiXianShiBuyPanel>());
            // CarnivalPanel builds UICarnival and lists three prefabs. CarnivalFinalRewardPanel
            // builds UICanivalFinalReward, spelled that way, from "UiOperate/UiCarnivalReward".
            PanelManage.me.AddPanelFactory(PanelID.CarnivalPanel, new PanelFactory<UICarnival>());
            PanelManage.me.AddPanelFactory(PanelID.CarnivalFinalRewardPanel, new PanelFactory<UICanivalFinalReward>());
            // LoginSelectPanel loads "UiLoadingRes/UiLoginSelect". ThaiLoginSelectPanel and
            // ChinaMainPanel have their own select prefabs under "UiThai/" and "UiChinalogin/".
            PanelManage.me.AddPanelFactory(PanelID.LoginSelectPanel, new PanelFactory<UiLoginSelect>());
            PanelManage.me.AddPanelFactory(PanelID.ChooseHeroPanel, new PanelFactory<UiChooseHeroPanel>());
            PanelManage.me.AddPanelFactory(PanelID.OpenSystemPanel, new PanelFactory<UiOpenSystemPanel>());
            // TrainWinPanel builds UiWinTrian from "UiActivity/UiTrianWin". Its other two entries,
            // "UiBagItem" and "UIWinStarItem", are also listed for BattleWinPanel.
            PanelManage.me.AddPanelFactory(PanelID.TrainWinPanel, new PanelFactory<UiWinTrian>());
            PanelManage.me.AddPanelFactory(PanelID.LimitVipPanel, new PanelFactory<UiLimitVipPanel>());
            PanelManage.me.AddPanelFactory(PanelID.GodTuPoPanel, new PanelFactory<UiGodTuPoPanel>());
            PanelManage.me.AddPanelFactory(PanelID.GodUpStarPanel, new PanelFactory<UiUpStarGodPanel>());
            // VipTishiPanel builds UiVipTiShi and VipUpPanel builds UIVipUp, each from one prefab
            // under "UiVip/".
            PanelManage.me.AddPanelFactory(PanelID.VipTishiPanel, new PanelFactory<UiVipTiShi>());
            PanelManage.me.AddPanelFactory(PanelID.VipUpPanel, new PanelFactory<UIVipUp>());
            PanelManage.me.AddPanelFactory(PanelID.InstanceBoxTips, new PanelFactory<UiInstanceBoxTips>());
            // The seven Tw* IDs each load one prefab from "UiTaiWan/UiLogin/", and TwLoginMain
            // adds the three server list items. Several prefab names differ from the IDs.
            // TwForgetPwd loads "UiCustomService", TwGameAgree loads "UiManagementRules",
            // TwAccountBind loads "UiBindExplain" and TwBindInfo loads "UiBind".
            PanelManage.me.AddPanelFactory(PanelID.TwLoginMain, new PanelFactory<UITwLoginMain>());
            PanelManage.me.AddPanelFactory(PanelID.TwAccountManager, new PanelFactory<UITwAccountManager>());
            PanelManage.me.AddPanelFactory(PanelID.TwBindInfo, new PanelFactory<UITwBindInfo>());
            PanelManage.me.AddPanelFactory(PanelID.TwForgetPwd, new PanelFactory<UITwForgetPwd>());
            PanelManage.me.AddPanelFactory(PanelID.TwGameAgree, new PanelFactory<UiTwGameAgree>());
            PanelManage.me.AddPanelFactory(PanelID.TwAccountBind, new PanelFactory<UITwAccountBind>());
            PanelManage.me.AddPanelFactory(PanelID.TwRegister, new PanelFactory<UITwRegister>());
            PanelManage.me.AddPanelFactory(PanelID.ChatSelect, new PanelFactory<ChatSelectPanel>());
            // DiamondRechargeTotal builds UIDiamondRewardTotal and CfRechargePanel builds
            // UiCfRechargePanel. Both load the diamond call reward pair.
            PanelManage.me.AddPanelFactory(PanelID.DiamondRechargeTotal, new PanelFactory<UIDiamondRewardTotal>());
            PanelManage.me.AddPanelFactory(PanelID.CfRechargePanel, new PanelFactory<UiCfRechargePanel>());
            // The lowercase "cf" in cfTotalLogin and the capital "CF" in CFForcesUpPanel below are
            // part of the enum names. The other Cf IDs use "Cf".
            PanelManage.me.AddPanelFactory(PanelID.cfTotalLogin, new PanelFactory<UiCfLoginTotal>());
            PanelManage.me.AddPanelFactory(PanelID.CfForcesToPanel, new PanelFactory<UICfForcesToPanel>());
            // LoginVipActivity builds UILoginVip from "UiOperate/UiLoginVip" and
            // "UiOperate/UiUiVipZengSongItem". The doubled "UiUi" is part of that path.
            PanelManage.me.AddPanelFactory(PanelID.LoginVipActivity, new PanelFactory<UILoginVip>());
            PanelManage.me.AddPanelFactory(PanelID.CFForcesUpPanel, new PanelFactory<UiCfForcesUp>());
            PanelManage.me.AddPanelFactory(PanelID.UIVipDrawPanel, new PanelFactory<UIVipDraw>());
            // HeroTuJian builds UiHeroTuJianPanel from "UiCard/UiPokedex", a prefab name unrelated
            // to the ID.
            PanelManage.me.AddPanelFactory(PanelID.HeroTuJian, new PanelFactory<UiHeroTuJianPanel>());
            PanelManage.me.AddPanelFactory(PanelID.DialMain, new PanelFactory<UIDial>());
            PanelManage.me.AddPanelFactory(PanelID.RewardBase, new PanelFactory<UIRewardBase>());
            PanelManage.me.AddPanelFactory(PanelID.LabourMainNew, new PanelFactory<UiLabourMainNewPanel>());
            PanelManage.me.AddPanelFactory(PanelID.UIHighShopTip, new PanelFactory<UIHighShopTips>());
            // promptPanelNew, with a lowercase first letter, builds UiPromptnew over
            // "UiDiamondToVigour". That prefab is also loaded by PromptPanel3 and ChangeToVigour.
            PanelManage.me.AddPanelFactory(PanelID.promptPanelNew, new PanelFactory<UiPromptnew>());
            PanelManage.me.AddPanelFactory(PanelID.promptPanelQuit, new PanelFactory<UIUserQuit>());
            PanelManage.me.AddPanelFactory(PanelID.PaySelectPanel, new PanelFactory<UiPaySelect>());
            // MlLoginMain loads "UiMa/UILoginMainMa" and ThaiLoginMain loads
            // "UiThai/UILoginMainThai", each with the three shared server list items.
            // ThaiPaySelectPanel loads "UiThai/UiSelectionMethodThai", and PaySelectPanel loads
            // "UiVip/UiSelectionMethod".
            PanelManage.me.AddPanelFactory(PanelID.MlLoginMain, new PanelFactory<UIMlLoginMain>());
            PanelManage.me.AddPanelFactory(PanelID.ThaiPaySelectPanel, new PanelFactory<UiThaiPaySelect>());
            PanelManage.me.AddPanelFactory(PanelID.ThaiLoginMain, new PanelFactory<UIThaiLoginMain>());
            // XiMeiFuLi builds UiCfRollDiamondPanel from "UiOperate/UiXiMeiFuLi". CfGwelfare
            // builds UiCfGwelfareInfoPanel from "UiOperate/UiFuLiHuoDong". DuiHuan builds
            // UiDuiHuanPanel from "UiThai/UiDuiHuanThai".
            PanelManage.me.AddPanelFactory(PanelID.XiMeiFuLi, new PanelFactory<UiCfRollDiamondPanel>());
            PanelManage.me.AddPanelFactory(PanelID.CfGwelfare, new PanelFactory<UiCfGwelfareInfoPanel>());
            PanelManage.me.AddPanelFactory(PanelID.DuiHuan, new PanelFactory<UiDuiHuanPanel>());
            PanelManage.me.AddPanelFactory(PanelID.CfDiamondCall, new PanelFactory<UiCfDiamondCallPanel>());
            PanelManage.me.AddPanelFactory(PanelID.CfDailyPayPanel, new PanelFactory<UiCfDailyPayPanel>());
            // The QianCengTa screens load mainly from "UiQianCengTa/". CrusadeModeSelectPanel,
            // registered in their midst, belongs to the crusade group. QCTRule builds
            // UiQCTRolePanel over "UiQianCengTaRule". QCTTop and QianCengTaRank are separate
            // ranking screens with different prefabs.
            PanelManage.me.AddPanelFactory(PanelID.QianCengTaPanel, new PanelFactory<UiQianCengTaPanel>());
            PanelManage.me.AddPanelFactory(PanelID.QianCengTaListPanel, new PanelFactory<UiQianCengTaListPanel>());
            PanelManage.me.AddPanelFactory(PanelID.CrusadeModeSelectPanel, new PanelFactory<UICrusadeSelectMode>());
            PanelManage.me.AddPanelFactory(PanelID.QianCengTaBuffPanel, new PanelFactory<UiQianCengTaBuffPanel>());
            // WorldBossMain loads "UiWorldBoss/UiWorldBossMain" and its item. WorldBossFinishPanel
            // loads "UiWorldBoss/UiWorldBossWin" with a bag item. GridWorldBoss and
            // GridWorldBossDefend are grid screens over the shared grid prefabs.
            PanelManage.me.AddPanelFactory(PanelID.WorldBossMain, new PanelFactory<UiWorldBossMain>());
            PanelManage.me.AddPanelFactory(PanelID.WorldBossFinishPanel, new PanelFactory<UiWorldBossFinish>());
            PanelManage.me.AddPanelFactory(PanelID.GridWorldBoss, new PanelFactory<UIGridWorldBoss>());
            PanelManage.me.AddPanelFactory(PanelID.GridWorldBossDefend, new PanelFactory<UIGridWorldBossDefend>());
            PanelManage.me.AddPanelFactory(PanelID.QianCengTaGetReward, new PanelFactory<UiQCTGetRewardPanel>());
            PanelManage.me.AddPanelFactory(PanelID.QCTBuyReward, new PanelFactory<UiQianCengTaOpenReward>());
            PanelManage.me.AddPanelFactory(PanelID.QCTHeroList, new PanelFactory<UiQCTSelectHeroPanel>());
            PanelManage.me.AddPanelFactory(PanelID.GridQianCengTa, new PanelFactory<UiQianCengGrid>());
            PanelManage.me.AddPanelFactory(PanelID.QCTSaoDang, new PanelFactory<UiQianCengTaSaoDangPanel>());
            PanelManage.me.AddPanelFactory(PanelID.QCTSweepBuyBox, new PanelFactory<UiSweepOpenBoxPanel>());
            PanelManage.me.AddPanelFactory(PanelID.QCTTop, new PanelFactory<UiQCTTopPanel>());
            PanelManage.me.AddPanelFactory(PanelID.QCTRule, new PanelFactory<UiQCTRolePanel>());
            PanelManage.me.AddPanelFactory(PanelID.ThaiLoginSelectPanel, new PanelFactory<UIThaiLoginSelectPanel>());
            // EquipRefineSelectItem (UiEquipSelectItem) and EquipHeChengSelectItem
            // (UiEquipHeChengSelectItem) build different classes over the same two prefabs,
            // "UiEquip2/UiEquipSelectDaoJu" and its item.
            PanelManage.me.AddPanelFactory(PanelID.EquipRefineSelectItem, new PanelFactory<UiEquipSelectItem>());
            PanelManage.me.AddPanelFactory(PanelID.EquipHeChengSelectItem, new PanelFactory<UiEquipHeChengSelectItem>());
            PanelManage.me.AddPanelFactory(PanelID.EquipHeCheng, new PanelFactory<UiEquipHeChengPanel>());
            PanelManage.me.AddPanelFactory(PanelID.EquipRongLian, new PanelFactory<UiEquipRongLianPanel>());
            // UIRelifeMaster builds UIReLifeMaster and lists three prefabs:
            // "UiEquip2/UIReLifeMaster", "UiBagItem" and "HeroCard". UIRelifeTip builds TipRelife
            // from "UiEquip2/TipsRelife".
            PanelManage.me.AddPanelFactory(PanelID.UIRelifeMaster, new PanelFactory<UIReLifeMaster>());
            // GiftChoose builds UIItemGiftChoosePanel and GiftChoosePrivew builds
            // UIChooseRewardPrivew, and both list "UiShop/UiGiftSelectTuBiao". GiftRandom builds
            // UIItemRandomPanel from "UiShop/UirandomGiftSelect", with a lowercase "r".
            PanelManage.me.AddPanelFactory(PanelID.GiftChoose, new PanelFactory<UIItemGiftChoosePanel>());
            PanelManage.me.AddPanelFactory(PanelID.GiftChoosePrivew, new PanelFactory<UIChooseRewardPrivew>());
            PanelManage.me.AddPanelFactory(PanelID.GiftRandom, new PanelFactory<UIItemRandomPanel>());
            PanelManage.me.AddPanelFactory(PanelID.UIRelifeTip, new PanelFactory<TipRelife>());
            PanelManage.me.AddPanelFactory(PanelID.EquipRongLianSelect, new PanelFactory<UiEquipRongLianSelect>());
            // ArtifactSkill builds ArtifaceSkillPanel, spelled that way. ArtifactSelect and
            // ArtifactSkill each load a root and an item from "UiArtifact/", and ArtifactMain
            // loads its root only.
            PanelManage.me.AddPanelFactory(PanelID.ArtifactSelect, new PanelFactory<UIArtifactSelect>());
            PanelManage.me.AddPanelFactory(PanelID.ArtifactMain, new PanelFactory<UIArtifactMain>());
            PanelManage.me.AddPanelFactory(PanelID.ArtifactSkill, new PanelFactory<ArtifaceSkillPanel>());
            PanelManage.me.AddPanelFactory(PanelID.NewOnLine, new PanelFactory<UiNewOnlinePanel>());
            PanelManage.me.AddPanelFactory(PanelID.NewOnLineThiShi, new PanelFactory<UiNewOnlineTiShiPanel>());
            // PeakLevelPanel builds UiPeakLevelPanel from "Team/UiDianFengDengJiMain" with an
            // effect from "UiCard/".
            PanelManage.me.AddPanelFactory(PanelID.PeakLevelPanel, new PanelFactory<UiPeakLevelPanel>());
            PanelManage.me.AddPanelFactory(PanelID.SeawayYuYueTip, new PanelFactory<UiSeawayYuyueTishi>());
            PanelManage.me.AddPanelFactory(PanelID.QianCengTaRank, new PanelFactory<UiQianCengTaRankPanel>());
            // EquipStarMaster loads "UiEquip2/UiEquipShengXingDaShiMain". EquipRongLianShop builds
            // UiEquipRongLianDuiHuanPanel and EquipSmeltShopItemInfo builds
            // UiEquipRongLianBuyItemInfo, both from "UiShop/" prefabs.
            PanelManage.me.AddPanelFactory(PanelID.EquipStarMaster, new PanelFactory<UiEquipStarMaster>());
            PanelManage.me.AddPanelFactory(PanelID.EquipRongLianShop, new PanelFactory<UiEquipRongLianDuiHuanPanel>());
            PanelManage.me.AddPanelFactory(PanelID.EquipSmeltShopItemInfo, new PanelFactory<UiEquipRongLianBuyItemInfo>());
            PanelManage.me.AddPanelFactory(PanelID.ShopPointPanel, new PanelFactory<UiShopPointPanel>());
            PanelManage.me.AddPanelFactory(PanelID.ShopPointBuyPanel, new PanelFactory<UiShopPointBuyPanel>());
            PanelManage.me.AddPanelFactory(PanelID.FakeMaskChange, new PanelFactory<UIFakeMaskChange>());
            PanelManage.me.AddPanelFactory(PanelID.ActivityTipsOpen, new PanelFactory<UINewActivityTips>());
            // The China* IDs build UIChinal* classes, except ChinaSelectServerPanel, which builds
            // UIChinaSelectServer. Their prefabs sit under "UiChinalogin/", except the server
            // select screen, which borrows a Tw login prefab.
            PanelManage.me.AddPanelFactory(PanelID.ChinaMainPanel, new PanelFactory<UIChinalMain>());
            PanelManage.me.AddPanelFactory(PanelID.ChinaLoginPanel, new PanelFactory<UIChinalLogin>());
            PanelManage.me.AddPanelFactory(PanelID.ChinaGuestPanel, new PanelFactory<UIChinalGuest>());
            PanelManage.me.AddPanelFactory(PanelID.ChinaRegisterPanel, new PanelFactory<UIChinalRegister>());
            PanelManage.me.AddPanelFactory(PanelID.ChinaSelectServerPanel, new PanelFactory<UIChinaSelectServer>());
            // GuideNewHero loads "guide/UiGuideNewHero". BattleHeroShow builds
            // UiBattleHeroShowPanel from "grid/UiHeroShow". That prefab sits in the grid folder
            // but is neither the grid container nor the grid cell.
            PanelManage.me.AddPanelFactory(PanelID.GuideNewHero, new PanelFactory<UIGuideNewHero>());
            PanelManage.me.AddPanelFactory(PanelID.BattleHeroShow, new PanelFactory<UiBattleHeroShowPanel>());
            PanelManage.me.AddPanelFactory(PanelID.ExchangePanel, new PanelFactory<UiCfExchangePanel>());
            // ShopMain2 loads "UiShop/UiShopMain2" and its item. NewShopPanel (UiShopClassPanel)
            // lists three prefabs: "UiShop/UiShopClass", "UiShopItem3" and "UiShopItem4".
            // NewShopBuyPanel and NewShopRefPanel use the shared buy and refresh prefabs.
            PanelManage.me.AddPanelFactory(PanelID.ShopMain2, new PanelFactory<UiShopMain2Panel>());
            PanelManage.me.AddPanelFactory(PanelID.NewShopPanel, new PanelFactory<UiShopClassPanel>());
            PanelManage.me.AddPanelFactory(PanelID.NewShopBuyPanel, new PanelFactory<UiShopBuyPanel>());
            PanelManage.me.AddPanelFactory(PanelID.NewShopRefPanel, new PanelFactory<UiShopRefPanel>());
            // The card view IDs each load one or two prefabs, mostly from "UiCard/".
            // UIGridGodDataShowPanel builds UIGodGridDataShow from "grid/UIGridRule", and
            // UiFriendActivationPanel builds UIFriendActive from "UiCard/UiBindingActivation".
            PanelManage.me.AddPanelFactory(PanelID.UICardUpstarView, new PanelFactory<UICardUpstarView>());
            PanelManage.me.AddPanelFactory(PanelID.UICardAdvancedPanel, new PanelFactory<UiCardAdvancedPanel>());
            PanelManage.me.AddPanelFactory(PanelID.UIMasterGrowthPanel, new PanelFactory<UiMasterGrowthPanel>());
            PanelManage.me.AddPanelFactory(PanelID.UIGridGodDataShowPanel, new PanelFactory<UIGodGridDataShow>());
            PanelManage.me.AddPanelFactory(PanelID.UiFriendActivationPanel, new PanelFactory<UIFriendActive>());
            PanelManage.me.AddPanelFactory(PanelID.UiCardAdvanceTiShiPanel, new PanelFactory<UiCardTuPoTiShiPanel>());
            PanelManage.me.AddPanelFactory(PanelID.UITextTipsPanel, new PanelFactory<UITextTipsPanel>());
            // RankingPanel builds UiRankingPanel from three prefabs under "Ranking/", a folder no
            // other ID uses. ArenaOnlineRule's "UiGloryPeak/Rankings" is a different asset.
            PanelManage.me.AddPanelFactory(PanelID.RankingPanel, new PanelFactory<UiRankingPanel>());
            // The ArenaOnline IDs load from "UiGloryPeak/", apart from the two grid screens.
            // ArenaOnlineGridAttack's grid prefabs are added in InitResource well before
            // ArenaOnlineGridDefend's, so the pair is not side by side there.
            PanelManage.me.AddPanelFactory(PanelID.ArenaOnline, new PanelFactory<UiArenaOnlinePanel>());
            PanelManage.me.AddPanelFactory(PanelID.ArenaOnlineGridDefend, new PanelFactory<UiArenaOnlineGridDefend>());
            PanelManage.me.AddPanelFactory(PanelID.ArenaOnlineGridAttack, new PanelFactory<UiArenaOnlineGridAttack>());
            PanelManage.me.AddPanelFactory(PanelID.ArenaOnlineRanking, new PanelFactory<UiArenaOnlineRankingPanel>());
            PanelManage.me.AddPanelFactory(PanelID.CFSinglPay, new PanelFactory<UiCfSingleRecharge>());
            PanelManage.me.AddPanelFactory(PanelID.ArenaOnlineJifen, new PanelFactory<UiArenaOnlineJiFenReward>());
            // The UiPromopts ID builds the arena buy-times class. Its prefab in InitResource is
            // "UiPromopt3", so the ID name matches the prefab, not the class.
            PanelManage.me.AddPanelFactory(PanelID.UiPromopts, new PanelFactory<UiAreanOnlineBuyTimes>());
            PanelManage.me.AddPanelFactory(PanelID.ArenaOnlineRule, new PanelFactory<UiArenaOnlineRulePanel>());
            // AptitudeMain builds UIChanllengeMain from "UiCard/UiChallengeMain". The ID, the
            // class spelling and the prefab name all differ.
            PanelManage.me.AddPanelFactory(PanelID.AptitudeMain, new PanelFactory<UIChanllengeMain>());
            // The guild mining IDs load from "UiHomeFight/". GuildMineHostileForces and
            // GuildMineSlave each list a root and two numbered items, and GuildMineGridDefend uses
            // the shared grid prefabs. The separate Mine* IDs further down use the "UiMine/"
            // folder instead.
            PanelManage.me.AddPanelFactory(PanelID.GuildMiningMain, new PanelFactory<UiGuildMiningMainPanel>());
            PanelManage.me.AddPanelFactory(PanelID.SingleMinePanel, new PanelFactory<UiSingleMinePanel>());
            PanelManage.me.AddPanelFactory(PanelID.GuildMineHostileForces, new PanelFactory<UiGuildMineHostileForces>());
            PanelManage.me.AddPanelFactory(PanelID.GuildMineSlave, new PanelFactory<UiGuildMineSlavePanel>());
            PanelManage.me.AddPanelFactory(PanelID.GuildMineInfo, new PanelFactory<UiGuildMineInfoPanel>());
            PanelManage.me.AddPanelFactory(PanelID.GuildMineRecord, new PanelFactory<UiGuildMineRecordPanel>());
            PanelManage.me.AddPanelFactory(PanelID.GuildMineGridDefend, new PanelFactory<UiGuildMineGridDefend>());
            // GemMain builds GemstoneMain from "UiCard/GemstoneMain". GemStoneShow builds
            // GemstoneShowPanel from "UiCard/GemstoneMain1". GemTip builds GemstoneTips from
            // "UiShop/UiTarotTips". GemModeShopBuy loads "UiShop/GemModeShopBuy". The gem screens
            // are spread over two folders.
            PanelManage.me.AddPanelFactory(PanelID.GemMain, new PanelFactory<GemstoneMain>());
            PanelManage.me.AddPanelFactory(PanelID.GemSelect, new PanelFactory<GemSelectPanel>());
            PanelManage.me.AddPanelFactory(PanelID.GemStoneShow, new PanelFactory<GemstoneShowPanel>());
            PanelManage.me.AddPanelFactory(PanelID.GemSuit, new PanelFactory<GemstoneSuitPanel>());
            PanelManage.me.AddPanelFactory(PanelID.GemTip, new PanelFactory<GemstoneTips>());
            PanelManage.me.AddPanelFactory(PanelID.UIBagMain, new PanelFactory<UIBagMain>());
            PanelManage.me.AddPanelFactory(PanelID.GemModeShopBuy, new PanelFactory<UiGemModeShopBuy>());
            PanelManage.me.AddPanelFactory(PanelID.RelifeGemSelect, new PanelFactory<UIRelifeGemSelect>());
            // UnClickPanel builds UiUnClick from the top-level "UiUnClickPanel".
            PanelManage.me.AddPanelFactory(PanelID.UnClickPanel, new PanelFactory<UiUnClick>());
            // The Mine* screens load from "UiMine/". MineInfoPanel builds UiMineInfomation,
            // spelled that way, and MineMainPanel and MineAfterMainPanel each load their own root
            // and item ("UiMineMain"/"UiMineItem" and "UiMineMain1"/"UiMineItem1").
            PanelManage.me.AddPanelFactory(PanelID.MineMainPanel, new PanelFactory<UiMineMain>());
            PanelManage.me.AddPanelFactory(PanelID.MineAfterMainPanel, new PanelFactory<UiMineAfterMain>());
            PanelManage.me.AddPanelFactory(PanelID.MineInfoPanel, new PanelFactory<UiMineInfomation>());
            PanelManage.me.AddPanelFactory(PanelID.MineRewardPanel, new PanelFactory<UiMineReward>());
            PanelManage.me.AddPanelFactory(PanelID.MineRulePanel, new PanelFactory<UiMineRule>());
            PanelManage.me.AddPanelFactory(PanelID.MineChapTipPanel, new PanelFactory<UiMineChapTips>());
            PanelManage.me.AddPanelFactory(PanelID.MineAdditionPanel, new PanelFactory<UiMineAddition>());
            // FullScreenEffectPanel builds UiDenseFog from "UiDenseFogPanel". WatchVideo builds
            // UIWatchVideo from "UiVideoReward". Neither prefab name follows its ID.
            PanelManage.me.AddPanelFactory(PanelID.FullScreenEffectPanel, new PanelFactory<UiDenseFog>());
            PanelManage.me.AddPanelFactory(PanelID.GridMineDefendGrid, new PanelFactory<UiGridMineDefend>());
            PanelManage.me.AddPanelFactory(PanelID.GridMineAttackGrid, new PanelFactory<UiGridMineAttack>());
            PanelManage.me.AddPanelFactory(PanelID.WatchVideo, new PanelFactory<UIWatchVideo>());
            // The remaining activity IDs load from "UiActivity/". RoutineRechargeActivity and
            // RoutineRechargeEvent build UiRoutineChargeActivity and UIRoutineRechargeEvents, and
            // the event screen lists three prefabs.
            PanelManage.me.AddPanelFactory(PanelID.RoutineRechargeActivity, new PanelFactory<UiRoutineChargeActivity>());
            PanelManage.me.AddPanelFactory(PanelID.RoutineRechargeEvent, new PanelFactory<UIRoutineRechargeEvents>());
            PanelManage.me.AddPanelFactory(PanelID.LifeTimeMember, new PanelFactory<UiLifetimeMember>());
            PanelManage.me.AddPanelFactory(PanelID.TimeLimitedRebate, new PanelFactory<UiTimeLimitedRebate>());
            PanelManage.me.AddPanelFactory(PanelID.TimedLogin, new PanelFactory<UiTimedLogin>());
            PanelManage.me.AddPanelFactory(PanelID.OnlineReward, new PanelFactory<UiOnlineReward>());
            PanelManage.me.AddPanelFactory(PanelID.SevenDayLogin, new PanelFactory<UISevenDayLogin>());
            // LegendSummon is the last factory registered and builds UiLegendSummon. Its three
            // prefabs, also the last entries in InitResource, are "UiLegendSummon",
            // "LegendBoxItem" and "LegendRewarsItem", spelled that way.
            PanelManage.me.AddPanelFactory(PanelID.LegendSummon, new PanelFactory<UiLegendSummon>());

        }

        /// <summary>
        /// This registers the prefab paths each screen needs. A screen can have several entries.
        /// Shared prefabs such as "UiBagItem", "grid/UIGrid" or "UiShop/UiShopBuy" are listed again
        /// under every screen that uses them rather than once globally. Paths use '/' as the folder
        /// separator and must match the asset path and name exactly, including case and spaces.
        /// </summary>
        void InitResource()
        {
            // This is the loading screen's prefab. It must be registered before Start requests the
            // loading screen.
            PanelManage.me.addResource(PanelID.LoadingPanel, "Uiloading");
            // Each addResource call attaches one path to one PanelID. A screen with several
            // prefabs, such as LoginSDKPanel below, gets one call per path, made in the order
            // written here.
            PanelManage.me.addResource(PanelID.LoginPanel, "UILogin");
            PanelManage.me.addResource(PanelID.LoginSDKPanel, "UILoginSDK");
            // The SDK login screen also lists the server list and server item prefabs from
            // UiLoadingRes, the same ones used by SelectServer and the regional login screens.
            PanelManage.me.addResource(PanelID.LoginSDKPanel, "UiLoadingRes/UiServerListItem");
            PanelManage.me.addResource(PanelID.LoginSDKPanel, "UiLoadingRes/UiServerItem");
            // Equipment prefabs are split between two spellings of the folder name: "UiEquip2/"
            // for this screen and the later equipment screens, and "UIEquip2/" for the query,
            // up-star, change and resolve screens. A search for one spelling will not find every
            // equipment path.
            PanelManage.me.addResource(PanelID.EquipResolveInfo, "UiEquip2/UiEquipResolveInfo");
            PanelManage.me.addResource(PanelID.EquipResolveInfo, "UiBagItem");
            PanelManage.me.addResource(PanelID.EquipQuery, "UIEquip2/UiEquipQuery");
            PanelManage.me.addResource(PanelID.EquipQuery, "UIEquip2/UiEquipQueryItem");
            PanelManage.me.addResource(PanelID.EquipQueryDetail, "UIEquip2/UiEquipQueryDetail");
            PanelManage.me.addResource(PanelID.EquipUpStar, "UIEquip2/UiEquipUpStar");
            PanelManage.me.addResource(PanelID.EquipChangePanel, "UIEquip2/UiEquipChange");
            PanelManage.me.addResource(PanelID.EquipChangePanel, "UIEquip2/UiEquipBagItem");
            PanelManage.me.addResource(PanelID.EquipResolve, "UIEquip2/UIEquipResolve");
            PanelManage.me.addResource(PanelID.EquipResolveFinish, "UIEquip2/UIEquipResolveFinish");
            PanelManage.me.addResource(PanelID.EquipResolveFinish, "UiBagItem");
            PanelManage.me.addResource(PanelID.EquipResolve, "UIEquip2/UIEquipResolveItem");

            // The main screen's entries include a tip prefab and "TuiSongItem" alongside its root
            // prefab "UiMain2".
            PanelManage.me.addResource(PanelID.MainPanel, "UiMain2");
            PanelManage.me.addResource(PanelID.MainPanel, "UiTips/UiMainAirTip");
            PanelManage.me.addResource(PanelID.MainPanel, "NewSystem1");
            PanelManage.me.addResource(PanelID.MainPanel, "NewSystem1");
            PanelManage.me.addResource(PanelID.MainPanel, "TuiSongItem");

            PanelManage.me.addResource(PanelID.HeroListPanel, "UiListHero");
            PanelManage.me.addResource(PanelID.HeroListPanel, "HeroCard");
            PanelManage.me.addResource(PanelID.HeroListPanel, "HeroCard2");

            PanelManage.me.addResource(PanelID.CardPanel, "UiCard/UiCard2");
            PanelManage.me.addResource(PanelID.PromptPanel, "UiPromopt");
            PanelManage.me.addResource(PanelID.PromptPanel2, "UiPromopt2");

            // PromptPanel3 uses the "UiDiamondToVigour" prefab, which ChangeToVigour and
            // promptPanelNew also use. Editing that prefab changes all three screens.
            PanelManage.me.addResource(PanelID.PromptPanel3, "UiDiamondToVigour");
            PanelManage.me.addResource(PanelID.PromptPanelTired, "UiPromoptTired");


            PanelManage.me.addResource(PanelID.BagPanel, "UIBag");
            PanelManage.me.addResource(PanelID.BagPanel, "UiBagItem");
            PanelManage.me.addResource(PanelID.BagPanel, "BagTab");
            PanelManage.me.addResource(PanelID.BagSellPanel, "UIBagSellPanel");
            PanelManage.me.addResource(PanelID.VigourGoodsUsePanel, "UiVigourGoodsUse");

            PanelManage.me.addResource(PanelID.DialogPanel, "Dialog/UiDialogCommon");

            PanelManage.me.addResource(PanelID.TaskPanel, "UiTask");
            PanelManage.me.addResource(PanelID.TaskPanel, "UITaskItem");
            PanelManage.me.addResource(PanelID.TaskRewardPanel, "UiTaskReward");
            PanelManage.me.addResource(PanelID.TaskRewardPanel, "UITaskFinishRwardItem");

            PanelManage.me.addResource(PanelID.InstancePanel, "UIInstance");
            PanelManage.me.addResource(PanelID.InstancePanel, "UIInstanceChapterItem");
            PanelManage.me.addResource(PanelID.InstancePanel, "UiTips/UiHandTip");
            PanelManage.me.addResource(PanelID.InstancePanel, "guide/OpenSystemEffectInstance");
            PanelManage.me.addResource(PanelID.InstanceDescPanel, "UiInstanceDesc");
            PanelManage.me.addResource(PanelID.InstanceDescPanel, "UiBagItem");
            PanelManage.me.addResource(PanelID.InstanceDescPanel, "InstanceStar");
            PanelManage.me.addResource(PanelID.InstanceDescPanel, "UiHeadItem");
            PanelManage.me.addResource(PanelID.InstanceResetPanel, "instance/UiCreamBuy");

            PanelManage.me.addResource(PanelID.BattleWinPanel, "UiWin");
            PanelManage.me.addResource(PanelID.BattleWinPanel, "UiWinHeadItem");
            PanelManage.me.addResource(PanelID.BattleWinPanel, "UiBagItem");
            PanelManage.me.addResource(PanelID.BattleWinPanel, "UIWinStarItem");
            PanelManage.me.addResource(PanelID.BattleWinPanel, "guide/UnLockAnimalEff");
            PanelManage.me.addResource(PanelID.BattleFailPanel, "UiBattleFail");
            // CallHeroPanel's only entry is "Uidrawcard", which shares no name with its class
            // UiCallHero.
            PanelManage.me.addResource(PanelID.CallHeroPanel, "Uidrawcard");
            PanelManage.me.addResource(PanelID.SelectChest, "UiShop/UiSelectChest");
            PanelManage.me.addResource(PanelID.UIEnchantPanel, "UiShop/UiEnchantChest");
            PanelManage.me.addResource(PanelID.UIEnchantPanel, "UiBagItem");
            PanelManage.me.addResource(PanelID.EnchantPreview, "UiShop/UiEnchantPreview");
            PanelManage.me.addResource(PanelID.EnchantPreview, "UiBagItem");
            PanelManage.me.addResource(PanelID.EnchantShop, "UiShop/UiEnchantShop");
            PanelManage.me.addResource(PanelID.EnchantShop, "UiShop/UiEnchantShopItem");

            PanelManage.me.addResource(PanelID.ChestBuyPanel, "UiShop/UiShopJiFenBuy");
            PanelManage.me.addResource(PanelID.ArtifactBuyTip, "UiArtifact/UiArtifactTips");

            PanelManage.me.addResource(PanelID.GodPanel, "UiGodAnimal/UiGodAnimalMain");
            PanelManage.me.addResource(PanelID.GodPanel, "UiGodAnimal/UiGodSkillItem");
            PanelManage.me.addResource(PanelID.GodPanel, "guide/OpenSystemEffectGod");
            PanelManage.me.addResource(PanelID.GodPanel, "UiGodAnimal/TouXiang");


            PanelManage.me.addResource(PanelID.InstanceSweepPanel, "instance/UiInstanceSweep/UiInstanceSweep");
            PanelManage.me.addResource(PanelID.InstanceSweepPanel, "instance/UiInstanceSweep/UiInstanceSweepItem");
            PanelManage.me.addResource(PanelID.InstanceSweepPanel, "UiBagItem");
            PanelManage.me.addResource(PanelID.InstanceSweepPanel, "UiBagItem");

            PanelManage.me.addResource(PanelID.EmailPanel, "UiEmail/UiEmailMain");
            PanelManage.me.addResource(PanelID.EmailPanel, "UiEmail/UiEmailMainItem");

            PanelManage.me.addResource(PanelID.CrusadeRulePanel, "UiCursade/UiCrusadeRule");

            PanelManage.me.addResource(PanelID.CrusadeSkip, "UiCursade/UiCrusadeSkip");
            PanelManage.me.addResource(PanelID.CrusadeModeSelectPanel, "UiCursade/UISelectMode");

            PanelManage.me.addResource(PanelID.ShopPanel, "UiShop/UiShopMain");
            PanelManage.me.addResource(PanelID.ShopPanel, "UiShop/UiShopItem");
            PanelManage.me.addResource(PanelID.ShopRefPanel, "UiShop/UiShopRefresh");
            PanelManage.me.addResource(PanelID.ShopBuyPanel, "UiShop/UiShopBuy");
            PanelManage.me.addResource(PanelID.RongLianShopRef, "UiShop/UiShopRefresh");
            PanelManage.me.addResource(PanelID.RongLianShopBuy, "UiShop/UiShopBuy");

            PanelManage.me.addResource(PanelID.CrusadeShopRefPanel, "UiShop/UiShopRefresh");
            PanelManage.me.addResource(PanelID.CrusadeShopBuyPanel, "UiShop/UiShopBuy");

            PanelManage.me.addResource(PanelID.VipShopPanel, "UiShop/UiShopMain");
            PanelManage.me.addResource(PanelID.VipShopPanel, "UiShop/UiShopItem");
            PanelManage.me.addResource(PanelID.CallRewardPanel, "UiCallReward");
            PanelManage.me.addResource(PanelID.CallRewardPanel, "UiBagItem");
            // These four card effect prefabs come with the call reward screen.
            // LabourTreasureCallReward registers the same root prefab and the same four effects,
            // so both screens depend on them.
            PanelManage.me.addResource(PanelID.CallRewardPanel, "Effect/UI_Effect/Card_Effect2_blue");
            PanelManage.me.addResource(PanelID.CallRewardPanel, "Effect/UI_Effect/Card_Effect2_purple");
            PanelManage.me.addResource(PanelID.CallRewardPanel, "Effect/UI_Effect/Card_Effect2_orange");
            PanelManage.me.addResource(PanelID.CallRewardPanel, "Effect/UI_Effect/Card_Effect2_blue_shanguang");

            // CFSinglPay uses the diamond call reward prefab and item. The same pair is registered
            // for DiamondCallReward, CoinCallReward, DiamondReward, CfDiamondRewardPanel,
            // CfCoinRewardPanel, DiamondRechargeTotal, CfRechargePanel, cfTotalLogin and
            // CfDiamondCall. Changing that prefab changes all of these screens.
            PanelManage.me.addResource(PanelID.CFSinglPay, "UiOperate/UiDiamondCallReward");
            PanelManage.me.addResource(PanelID.CFSinglPay, "UiOperate/UiDiamondCallRewardItem");
            PanelManage.me.addResource(PanelID.ChangeToCoin, "UiDiamondToCoin");
            PanelManage.me.addResource(PanelID.ChatPanel, "UiChat/UiChatMain");
            PanelManage.me.addResource(PanelID.ChatPanel, "UiChat/UiChatItem");
            PanelManage.me.addResource(PanelID.GrowthPanel, "UiOperate/UiGrowthFund");
            PanelManage.me.addResource(PanelID.GrowthPanel, "UiOperate/UiGrowthFundItem");
            PanelManage.me.addResource(PanelID.ChangeToCoin, "UiDiamondToCoinItem");
            PanelManage.me.addResource(PanelID.ChangeToVigour, "UiDiamondToVigour");
            PanelManage.me.addResource(PanelID.VigourGoodsBuy, "UiVigourGoodsBuy");
            PanelManage.me.addResource(PanelID.ChangeToSkillPoint, "UiDiamondToSkillPoint");
            PanelManage.me.addResource(PanelID.BattleStartPanel, "UiBattleStart");
            PanelManage.me.addResource(PanelID.TipsPanel, "UiTips/UiTips");
            PanelManage.me.addResource(PanelID.LoadingRes, "UiLoadingRes/UiLoadingResMain");
            PanelManage.me.addResource(PanelID.SelectServer, "UiLoadingRes/UiSelectServer");
            PanelManage.me.addResource(PanelID.SelectServer, "UiLoadingRes/UiServerListItem");
            PanelManage.me.addResource(PanelID.SelectServer, "UiLoadingRes/UiServerRecommendItem");
            PanelManage.me.addResource(PanelID.SelectServer, "UiLoadingRes/UiServerItem");
            PanelManage.me.addResource(PanelID.BattlePanelClient, "UIBattleClient");
            PanelManage.me.addResource(PanelID.BattlePanelClient, "UiHPClient");
            PanelManage.me.addResource(PanelID.BattlePanelClient, "UiBuff");
            PanelManage.me.addResource(PanelID.BattlePanelClient, "UiCutting");
            PanelManage.me.addResource(PanelID.BattlePanelClient, "ItemBattleDrop");
            PanelManage.me.addResource(PanelID.BattlePanelClient, "UiComboInBattle");
            PanelManage.me.addResource(PanelID.BattlePanelClient, "NewSystem3");
            PanelManage.me.addResource(PanelID.AccquireTalkPanel, "UiAcquireTalk");

            // The team screens load from the "Team/" folder, and each has its own prefab, except
            // TeamNameHeadPanel, which also lists "UiHeadTeamItem".
            PanelManage.me.addResource(PanelID.TeamInfoPanel, "Team/UiTeamInfo");
            PanelManage.me.addResource(PanelID.TeamNameRandomPanel, "Team/UiModifyNick");
            PanelManage.me.addResource(PanelID.TeamNameHeadPanel, "Team/UiModifyIcon");
            PanelManage.me.addResource(PanelID.TeamNameHeadPanel, "UiHeadTeamItem");
            PanelManage.me.addResource(PanelID.TeamUpdatePanel, "Team/UiTeamUpdate");
            PanelManage.me.addResource(PanelID.TeamExchangePanel, "Team/UiExchangeCode");


            PanelManage.me.addResource(PanelID.ActivityPanel, "UiActivityInstance/UiActivityInstanceMain");
            PanelManage.me.addResource(PanelID.ActivityDescPanel, "UiActivityInstance/UiActivityInstanceDesc");
            PanelManage.me.addResource(PanelID.ActivityTipsPanel, "UiActivityInstance/UiActivityInstanceMainTips");
            PanelManage.me.addResource(PanelID.ActivityMainScenePanel, "UiActivity/UiActivityMain4");
            PanelManage.me.addResource(PanelID.ActivityFirstCharge, "UiActivity/FirstCharge");
            PanelManage.me.addResource(PanelID.ActivitySaintSeiya, "UiActivity/UiSaintSeiya");
            PanelManage.me.addResource(PanelID.ActivitySaintSeiya, "UiActivity/UiSaintSeiyaItem");
            PanelManage.me.addResource(PanelID.ActivitySaintSeiya, "UiActivity/UiSaintSeiyaRing");
            PanelManage.me.addResource(PanelID.ActivityMainScenePanel, "UiBagItem");
            PanelManage.me.addResource(PanelID.ActivityMainScenePanel, "UI_Effect_HuoDongKaiQi");
            PanelManage.me.addResource(PanelID.ActivityMainScenePanel, "guide/OpenSystemEffectJingJiChang");
            PanelManage.me.addResource(PanelID.ActivityMainScenePanel, "guide/OpenSystemEffectJingJiChang");

            PanelManage.me.addResource(PanelID.MailRewardPanel, "UiMailReward");
            PanelManage.me.addResource(PanelID.MailRewardPanel, "UiBagItem");

            PanelManage.me.addResource(PanelID.LabourPanel, "UiLabour/UiLabourMain");
            PanelManage.me.addResource(PanelID.LabourPanel, "UiLabour/UiLabourMainItem");
            PanelManage.me.addResource(PanelID.LabourMainNew, "UiLabour/UiLabourMain2");

            PanelManage.me.addResource(PanelID.LabourMgrPanel, "UiLabour/UiLabourMgr");
            PanelManage.me.addResource(PanelID.LabourMgrApplyPanel, "UiLabour/UiLabourMgrApplyConfirm");
            PanelManage.me.addResource(PanelID.LabourMgrApplyPanel, "UiLabour/UiLabourMgrApplyConfirmItem");
            PanelManage.me.addResource(PanelID.LabourMgrPopPanel, "UiLabour/UiLabourMgrMemberManagementPopup");
            PanelManage.me.addResource(PanelID.LabourMgrMemberPanel, "UiLabour/UiLabourMgrMemberManagement");
            PanelManage.me.addResource(PanelID.LabourMgrMemberPanel, "UiLabour/UiLabourMgrMemberManagementItem");
            PanelManage.me.addResource(PanelID.LabourCreatPanel, "UiLabour/UiLabourCreateMain");
            PanelManage.me.addResource(PanelID.LabourCreatPanel, "UiLabour/UiLabourApplyItem");
            PanelManage.me.addResource(PanelID.LabourMgrNoticePanel, "UiLabour/UiLabourMgrNotice");
            PanelManage.me.addResource(PanelID.LabourMgrSetPanel, "UiLabour/UiLabourMgrSetting");
            PanelManage.me.addResource(PanelID.LabourLogPanel, "UiLabour/UiLabourLog");
            PanelManage.me.addResource(PanelID.LabourMgrIconPanel, "UiLabour/UiLabourIcon");
            PanelManage.me.addResource(PanelID.LabourWorshipPanel, "UiLabour/UiLabourWorshipMain");
            PanelManage.me.addResource(PanelID.LabourWorshipGetPanel, "UiLabour/UiLabourWorshipGet");
            PanelManage.me.addResource(PanelID.LabourSkillPanel, "UiLabour/UiLabourSkill");
            PanelManage.me.addResource(PanelID.LabourSkillPanel, "UiLabour/UiSkillItem");
            PanelManage.me.addResource(PanelID.LabourSkillUpPanel, "UiLabour/UiLabourResearch");

            PanelManage.me.addResource(PanelID.LabourShopRefPanel, "UiShop/UiShopRefresh");
            PanelManage.me.addResource(PanelID.LabourShopBuyPanel, "UiShop/UiShopBuy");

            PanelManage.me.addResource(PanelID.LabourTreasurePanel, "UiLabour/UiLabourTreasureMain");
            PanelManage.me.addResource(PanelID.LabourTreasurePanel, "UiLabour/UiLabourTreasureItem");
            // The guild treasure reward screen reuses the call reward prefab, the bag item and the
            // four card effects registered for CallRewardPanel.
            PanelManage.me.addResource(PanelID.LabourTreasureCallReward, "UiCallReward");
            PanelManage.me.addResource(PanelID.LabourTreasureCallReward, "UiBagItem");
            PanelManage.me.addResource(PanelID.LabourTreasureCallReward, "Effect/UI_Effect/Card_Effect2_blue");
            PanelManage.me.addResource(PanelID.LabourTreasureCallReward, "Effect/UI_Effect/Card_Effect2_purple");
            PanelManage.me.addResource(PanelID.LabourTreasureCallReward, "Effect/UI_Effect/Card_Effect2_orange");
            PanelManage.me.addResource(PanelID.LabourTreasureCallReward, "Effect/UI_Effect/Card_Effect2_blue_shanguang");
            PanelManage.me.addResource(PanelID.LabourTreasureTips, "UiLabour/UiLabourTips");

            //劳动异变
            PanelManage.me.addResource(PanelID.LabourInsMainPanel, "UiLabour/UiLabourInstance/UiLabourInstanceChapter");
            PanelManage.me.addResource(PanelID.LabourInsMainPanel, "UiLabour/UiLabourInstance/UiLabourInstanceChapterItem");
            // The "UiLabour/UiLabourInstance/" subfolder holds every labour instance prefab in the
            // lines that follow, except the shared "UiBagItem" and "grid/UiGridItem1" that
            // LabourInsDesc also lists.
            PanelManage.me.addResource(PanelID.LabourInsChapter, "UiLabour/UiLabourInstance/UiLabourInstanceMain");
            PanelManage.me.addResource(PanelID.LabourInsBooty, "UiLabour/UiLabourInstance/UiLabourInstanceBooty");
            PanelManage.me.addResource(PanelID.LabourInsBooty, "UiLabour/UiLabourInstance/UiLabourInstanceBootyItem");
            PanelManage.me.addResource(PanelID.LabourInsBootyDetail, "UiLabour/UiLabourInstance/UiLabourInstanceBootyDetails");
            PanelManage.me.addResource(PanelID.LabourInsBootyDetail, "UiLabour/UiLabourInstance/UiLabourInstanceBootyDetailsItem");
            PanelManage.me.addResource(PanelID.LabourInsDesc, "UiLabour/UiLabourInstance/UiLabourInstanceDesc");
            PanelManage.me.addResource(PanelID.LabourInsDesc, "UiBagItem");
            PanelManage.me.addResource(PanelID.LabourInsDesc, "UiLabour/UiLabourInstance/UiLabourInstanceZhuLiItem");
            PanelManage.me.addResource(PanelID.LabourInsDesc, "grid/UiGridItem1");
            PanelManage.me.addResource(PanelID.LabourInsCount, "UiLabour/UiLabourInstance/UiLabourInstanceCount");
            PanelManage.me.addResource(PanelID.LabourInsRank, "UiLabour/UiLabourInstance/UiLabourInstanceRank");
            PanelManage.me.addResource(PanelID.LabourInsRank, "UiLabour/UiLabourInstance/UiLabourInstanceRankItem");
            PanelManage.me.addResource(PanelID.LabourInsSupport, "UiLabour/UiLabourInstance/UiLabourInstanceSupport");
            PanelManage.me.addResource(PanelID.LabourInsPersonalRew, "UiLabour/UiLabourInstance/UiLabourInstancePersonalReward");
            // The allot record prefab and its item have a doubled "UiUi" at the start of the asset
            // name. The path must keep it as written.
            PanelManage.me.addResource(PanelID.LabourInsAllotRecordPanel, "UiLabour/UiLabourInstance/UiUiLabourInstanceAllotRecord");
            PanelManage.me.addResource(PanelID.LabourInsAllotRecordPanel, "UiLabour/UiLabourInstance/UiUiLabourInstanceAllotRecordItem");

            PanelManage.me.addResource(PanelID.LabourInsBattleFinishPanel, "UiLabour/UiLabourInstance/UiLabourInstanceWin");
            // The battle finish stats screen uses the same "UiLabourInstanceCount" prefab as
            // LabourInsCount.
            PanelManage.me.addResource(PanelID.LabourInsBattleFinishStatsPanel, "UiLabour/UiLabourInstance/UiLabourInstanceCount");
            PanelManage.me.addResource(PanelID.LabourInsRulePanel, "UiLabour/UiLabourInstance/UiLabourInstanceRule");

            PanelManage.me.addResource(PanelID.CrusadeListPanel, "UiCursade/UICrusadeList");
            PanelManage.me.addResource(PanelID.CrusadeListPanel, "grid/CrusadeHeadItem1");
            PanelManage.me.addResource(PanelID.CrusadeWinPanel, "UiCursade/UiCrusadeWin");
            PanelManage.me.addResource(PanelID.CrusadeWinPanel, "UiBagItem");
            PanelManage.me.addResource(PanelID.ArenaPanel, "UiArena/UiArenaMain");
            PanelManage.me.addResource(PanelID.ArenaPanel, "grid/UiGridItem1");
            PanelManage.me.addResource(PanelID.ArenaPanel, "UiArena/UiArenaPaiMingItem");
            PanelManage.me.addResource(PanelID.ArenaTopPanel, "UiArena/UiArenaRanking");
            PanelManage.me.addResource(PanelID.ArenaTopPanel, "UiArena/UiArenaRankingItem");
            PanelManage.me.addResource(PanelID.ArenaTopPanel, "UiArena/UiArenaPaiMingItem");
            PanelManage.me.addResource(PanelID.ArenaTopPanel, "UiArena/UiArenaRankingFirstItem");
            PanelManage.me.addResource(PanelID.ArenaTopPanel, "UiArena/UiArenaRankingSecondItem");
            PanelManage.me.addResource(PanelID.ArenaTopPanel, "UiArena/UiArenaRankingThirdItem");

            PanelManage.me.addResource(PanelID.ArenaRulePanel, "UiArena/UiArenaRule");
            PanelManage.me.addResource(PanelID.ArenaRulePanel, "UiArena/UiArenaPaiMingItem");
            PanelManage.me.addResource(PanelID.ArenaRewardPanel, "UiArena/UiArenaReward");
            PanelManage.me.addResource(PanelID.ArenaWinPanel, "UiArena/UiArenaWin");
            PanelManage.me.addResource(PanelID.ArenaRankRewardPanel, "UiArena/UiArenaRankAward");
            PanelManage.me.addResource(PanelID.ArenaRankRewardPanel, "UiArena/ArenaRewardTaskItem");
            // QualitySuccessPanel's head effect is "UI_Effect_UiHeadItem", while StarSuccessPanel,
            // UIUpSuccess and GodUpStarPanel list "UI_Effect_UiHeadItem_Stars". The two names are
            // separate effect assets.
            PanelManage.me.addResource(PanelID.QualitySuccessPanel, "UiUpQualitySuccess");
            PanelManage.me.addResource(PanelID.QualitySuccessPanel, "UiHeadItem");
            PanelManage.me.addResource(PanelID.QualitySuccessPanel, "Effect/UI_Effect/UI_Effect_UiHeadItem");
            PanelManage.me.addResource(PanelID.StarSuccessPanel, "UiUpStarSuccess");
            PanelManage.me.addResource(PanelID.StarSuccessPanel, "UiHeadItem");
            PanelManage.me.addResource(PanelID.StarSuccessPanel, "Effect/UI_Effect/UI_Effect_UiHeadItem_Stars");
            PanelManage.me.addResource(PanelID.UIUpSuccess, "UiCard/UiUpSuccess");
            PanelManage.me.addResource(PanelID.UIUpSuccess, "Effect/UI_Effect/UI_Effect_UiHeadItem_Stars");
            PanelManage.me.addResource(PanelID.UIUpSuccess, "UiCard/UiUpSuccessItem");
            PanelManage.me.addResource(PanelID.ArenaRecordPanel, "UiArena/UiArenaRecord");
            PanelManage.me.addResource(PanelID.ArenaRecordPanel, "UiArena/UiArenaRecordItem");
            // The online arena record screen shares the record, record item and "ShuZi" prefabs
            // with ArenaRecordPanel.
            PanelManage.me.addResource(PanelID.ArenaOnlineRecordPanel, "UiArena/UiArenaRecord");
            PanelManage.me.addResource(PanelID.ArenaOnlineRecordPanel, "UiArena/UiArenaRecordItem");
            PanelManage.me.addResource(PanelID.ArenaOnlineRecordPanel, "UiArena/ShuZi");
            PanelManage.me.addResource(PanelID.ArenaRecordPanel, "UiArena/ShuZi");
            PanelManage.me.addResource(PanelID.ArenaPlayerInfoPanel, "UiArena/UiArenaTips");
            PanelManage.me.addResource(PanelID.ArenaPlayerInfoPanel, "UiArena/UiArenaTipsItem");
            PanelManage.me.addResource(PanelID.ArenaOnlinePlayerinfo, "UiArena/UiArenaTips");
            PanelManage.me.addResource(PanelID.ArenaOnlinePlayerinfo, "UiArena/UiArenaTipsItem");
            PanelManage.me.addResource(PanelID.ArenaShopRefPanel, "UiShop/UiShopRefresh");
            PanelManage.me.addResource(PanelID.ArenaShopBuyPanel, "UiShop/UiShopBuy");

            // EffectCommonPanel's seven paths are added one after another. Any new common effect
            // for that screen is added here as another line with the same ID.
            PanelManage.me.addResource(PanelID.EffectCommonPanel, "Effect/UIEffect");
            PanelManage.me.addResource(PanelID.EffectCommonPanel, "UiCard/TY_SJ_Upgrade");
            PanelManage.me.addResource(PanelID.EffectCommonPanel, "Effect/UIEffectTag");
            PanelManage.me.addResource(PanelID.EffectCommonPanel, "Effect/UIEffectNum");
            PanelManage.me.addResource(PanelID.EffectCommonPanel, "Effect/DeadTips");
            PanelManage.me.addResource(PanelID.EffectCommonPanel, "Effect/UI_Effect/Card_Effect1");
            PanelManage.me.addResource(PanelID.EffectCommonPanel, "Effect/UI_Effect/UIEffectCallBg");

            PanelManage.me.addResource(PanelID.LoginSelectRolePanel, "Team/UiTeamName");

            PanelManage.me.addResource(PanelID.HeadTips, "UiTips/UiHeadTips");
            PanelManage.me.addResource(PanelID.ItemTips, "UiTips/UiItemTips");
            PanelManage.me.addResource(PanelID.EquipTips, "UiTips/UiEquipTips");
            PanelManage.me.addResource(PanelID.LabelTips, "UiTips/UiLabelTip");
            PanelManage.me.addResource(PanelID.SkillTips, "UiCard/UiSkillTips");

            PanelManage.me.addResource(PanelID.GainPanel, "UiGain/UiGain");
            PanelManage.me.addResource(PanelID.GainPanel, "UiGain/UiGainItem");
            PanelManage.me.addResource(PanelID.NoticePanel, "UiNotice/UiNoticeMain");
            PanelManage.me.addResource(PanelID.GetNewGodPanel, "UiGodAnimal/UiGodAnimalGet");

            // Most grid screens follow the same pattern: the container "grid/UIGrid" plus the cell
            // "grid/UiGrid1Item". GridEnemyCheck swaps the container for "grid/UiCheckTeam1", and
            // GridKofGrid uses "UiKOF/UiKOFZhenRong".
            PanelManage.me.addResource(PanelID.GridInstancePanel, "grid/UIGrid");
            PanelManage.me.addResource(PanelID.GridInstancePanel, "grid/UiGrid1Item");
            PanelManage.me.addResource(PanelID.GridArenaDefendPanel, "grid/UIGrid");
            PanelManage.me.addResource(PanelID.GridArenaDefendPanel, "grid/UiGrid1Item");
            PanelManage.me.addResource(PanelID.GridArenaAttackPanel, "grid/UIGrid");
            PanelManage.me.addResource(PanelID.GridArenaAttackPanel, "grid/UiGrid1Item");
            PanelManage.me.addResource(PanelID.GridCrusadePanel, "grid/UIGrid");
            PanelManage.me.addResource(PanelID.GridCrusadePanel, "grid/UiGrid1Item");
            PanelManage.me.addResource(PanelID.GridTrialPanel, "grid/UIGrid");
            PanelManage.me.addResource(PanelID.GridTrialPanel, "grid/UiGrid1Item");
            PanelManage.me.addResource(PanelID.GridHeroTrain, "grid/UIGrid");
            PanelManage.me.addResource(PanelID.GridHeroTrain, "grid/UiGrid1Item");
            PanelManage.me.addResource(PanelID.GridTrainPanel, "grid/UIGrid");
            PanelManage.me.addResource(PanelID.GridTrainPanel, "grid/UiGrid1Item");
            PanelManage.me.addResource(PanelID.GridGodAnimalPanel, "grid/UIGrid");
            PanelManage.me.addResource(PanelID.GridGodAnimalPanel, "grid/UiGrid1Item");
            PanelManage.me.addResource(PanelID.GridLabourInstance, "grid/UIGrid");
            PanelManage.me.addResource(PanelID.GridLabourInstance, "grid/UiGrid1Item");
            // GridEnemyCheck keeps the shared grid cell but uses its own container prefab.
            PanelManage.me.addResource(PanelID.GridEnemyCheck, "grid/UiCheckTeam1");
            PanelManage.me.addResource(PanelID.GridEnemyCheck, "grid/UiGrid1Item");
            PanelManage.me.addResource(PanelID.GridMineAttackGrid, "grid/UIGrid");
            PanelManage.me.addResource(PanelID.GridMineAttackGrid, "grid/UiGrid1Item");
            PanelManage.me.addResource(PanelID.GridMineDefendGrid, "grid/UIGrid");
            PanelManage.me.addResource(PanelID.GridMineDefendGrid, "grid/UiGrid1Item");

            // GuidePanel's hand effect "Effect/UI_Effect/UI_Effect_UiHandTip" is a different asset
            // from "UiTips/UiHandTip", which InstancePanel lists.
            PanelManage.me.addResource(PanelID.GuidePanel, "guide/GuidePanel");
            PanelManage.me.addResource(PanelID.GuidePanel, "Effect/UI_Effect/UI_Effect_UiHandTip");
            PanelManage.me.addResource(PanelID.LoadingHttp, "UiHttploading");

            PanelManage.me.addResource(PanelID.Login7Day, "UiEvents/UiEvents");
            PanelManage.me.addResource(PanelID.Login7Day, "UiEvents/UiEventsItem");
            PanelManage.me.addResource(PanelID.Login7Day, "UiBagItem");

            PanelManage.me.addResource(PanelID.UnlockFunPanel, "guide/UiUnlock");
            PanelManage.me.addResource(PanelID.UnlockGodAnimal, "guide/UiUnlockGodAnimal");
            PanelManage.me.addResource(PanelID.UISystemSetPanel, "Team/UiSystemSet");
            PanelManage.me.addResource(PanelID.ShopSellPanel, "UiShop/UiShopSell");
            PanelManage.me.addResource(PanelID.ShopSellPanel, "UiShop/UiShopItem");
            PanelManage.me.addResource(PanelID.UIQUIT, "Team/UiQuit");
            PanelManage.me.addResource(PanelID.UiStarRewardPanel, "UiTaskReward");
            PanelManage.me.addResource(PanelID.UiStarRewardPanel, "UITaskFinishRwardItem");
            PanelManage.me.addResource(PanelID.ReconnectionTipsPanel, "UiHttpChongLian");
            PanelManage.me.addResource(PanelID.VipPanel, "UiVip/UiVipMain");
            PanelManage.me.addResource(PanelID.VipPanel, "UiVip/UiVipItem");
            PanelManage.me.addResource(PanelID.TvPanel, "UiTv");

            PanelManage.me.addResource(PanelID.SignPanel, "UiOperate/UISign");
            PanelManage.me.addResource(PanelID.SignPanel, "UiOperate/UiSignItem");
            PanelManage.me.addResource(PanelID.SignPanel, "UiOperate/UiSignItem2");
            PanelManage.me.addResource(PanelID.SignPanel, "UiBagItem");
            PanelManage.me.addResource(PanelID.SignReward, "UiOperate/UISignReward");
            PanelManage.me.addResource(PanelID.OnlineRewardPanel, "UiOperate/UiOnlineReward");
            PanelManage.me.addResource(PanelID.FirstRerchargePanel, "UiOperate/UiFirstRechargeReward");
            PanelManage.me.addResource(PanelID.FakeTextPanel, "FakeBattle/UiFakeBattleOver");
            PanelManage.me.addResource(PanelID.SubtitlesPanel, "UiSubtitles");
            PanelManage.me.addResource(PanelID.ComboPanel, "UiCard/UiCombo");
            PanelManage.me.addResource(PanelID.ComboPanel, "UiCard/UiComboItem");
            PanelManage.me.addResource(PanelID.ActionPanel, "UiOperate/UiOperateMain");
            PanelManage.me.addResource(PanelID.ActionPanel, "UiOperate/UiOperateMainItem");
            PanelManage.me.addResource(PanelID.StartTitles, "UiTitles");
            PanelManage.me.addResource(PanelID.QuickMenu, "UiQuickList");

            // GreatRoute lists three prefabs: "UiSeawayMain", "UiSeawayInfo" and
            // "UiSeawayIslandItem". The island item is separate from the "UiSeawayIsland" root
            // that GreatMyIsland loads.
            PanelManage.me.addResource(PanelID.GreatRoute, "UiSeaway/UiSeawayMain");
            PanelManage.me.addResource(PanelID.GreatRoute, "UiSeaway/UiSeawayInfo");
            PanelManage.me.addResource(PanelID.GreatRoute, "UiSeaway/UiSeawayIslandItem");
            PanelManage.me.addResource(PanelID.GreatMyIsland, "UiSeaway/UiSeawayIsland");
            PanelManage.me.addResource(PanelID.GreatMyIsland, "UiBagItem");
            PanelManage.me.addResource(PanelID.GreatLuXian, "UiSeaway/UiSeawaySelectWay");
            PanelManage.me.addResource(PanelID.GreatMyShip, "UiSeaway/UiSeawayCarry");
            PanelManage.me.addResource(PanelID.GreatMyShip, "UiBagItem");
            PanelManage.me.addResource(PanelID.GreatZhenRongGrid, "grid/UIGrid");
            PanelManage.me.addResource(PanelID.GreatZhenRongGrid, "grid/UiGrid1Item");
            PanelManage.me.addResource(PanelID.GridEscortAttackLand, "grid/UIGrid");
            PanelManage.me.addResource(PanelID.GridEscortAttackLand, "grid/UiGrid1Item");
            PanelManage.me.addResource(PanelID.GridEscortAttackShip, "grid/UIGrid");
            PanelManage.me.addResource(PanelID.GridEscortAttackShip, "grid/UiGrid1Item");
            PanelManage.me.addResource(PanelID.GreatBoatDetail, "UiSeaway/UiSeawayBoatDetails");
            PanelManage.me.addResource(PanelID.GreatBoatDetail, "UiBagItem");
            PanelManage.me.addResource(PanelID.GreatLabourConvoy, "UiSeaway/UiSeawayLabourConvoy");
            PanelManage.me.addResource(PanelID.GreatLabourConvoy, "UiSeaway/UiSeawayLabourConvoyItem");
            PanelManage.me.addResource(PanelID.GreatMyBoatDefend, "grid/UIGrid");
            PanelManage.me.addResource(PanelID.GreatMyBoatDefend, "grid/UiGrid1Item");
            PanelManage.me.addResource(PanelID.GreatLog, "UiSeaway/UiSeawayRecord");
            PanelManage.me.addResource(PanelID.GreatLog, "UiSeaway/UiSeawayRecordItem");
            PanelManage.me.addResource(PanelID.GreatRobIsland, "UiSeaway/UiSeawayIslandDetails");
            PanelManage.me.addResource(PanelID.GreatRobIsland, "UiBagItem");
            PanelManage.me.addResource(PanelID.GreatRobIsland, "UiArena/UiArenaTipsItem");
            PanelManage.me.addResource(PanelID.GreatIslandRule, "UiSeaway/UiSeawayIslandRule");
            PanelManage.me.addResource(PanelID.GreatBoatRule, "UiSeaway/UiSeawayCarryRule");
            PanelManage.me.addResource(PanelID.GreatNotice, "UiSeaway/UiSeawayNotice");
            PanelManage.me.addResource(PanelID.GreatNotice, "UiBagItem");
            PanelManage.me.addResource(PanelID.GreatShopRefPanel, "UiShop/UiShopRefresh");
            PanelManage.me.addResource(PanelID.GreatShopBuyPanel, "UiShop/UiShopBuy");
            PanelManage.me.addResource(PanelID.GreatBattleWin, "UiSeaway/UiWinSeaway");
            PanelManage.me.addResource(PanelID.GreatBattleWin, "UiBagItem");
            PanelManage.me.addResource(PanelID.GreatGetBoatReward, "UiSeaway/UiSeawayFinish");
            PanelManage.me.addResource(PanelID.GreatGetBoatReward, "UiBagItem");
            PanelManage.me.addResource(PanelID.GreatSelectWayTips, "UiSeaway/UiSeawaySelectWayTips");
            PanelManage.me.addResource(PanelID.GreatSelectWayTips, "grid/UiGridItem1");

            // Two grid item names look alike but are different assets. "grid/UiGridItem1" is
            // listed for KOFMainPanel, KOFRankPanel, ArenaPanel, LabourInsDesc and
            // GreatSelectWayTips. "grid/UiGrid1Item" is the cell used by the grid screens and
            // KOFReadyPanel.
            PanelManage.me.addResource(PanelID.KOFMainPanel, "UiKOF/UiKOFMian");
            PanelManage.me.addResource(PanelID.KOFMainPanel, "grid/UiGridItem1");
            PanelManage.me.addResource(PanelID.BattleKOFPanel, "UiKOF/UiKOFBattle");
            PanelManage.me.addResource(PanelID.BattleKOFPanelClient, "UiKOF/UiKOFBattle");
            // The KOF lineup grid uses a KOF-specific container with the shared grid cell.
            PanelManage.me.addResource(PanelID.GridKofGrid, "UiKOF/UiKOFZhenRong");
            PanelManage.me.addResource(PanelID.GridKofGrid, "grid/UiGrid1Item");
            PanelManage.me.addResource(PanelID.KOFMatchingPanel, "UiKOF/UiKOFMatch");
            PanelManage.me.addResource(PanelID.KOFReadyPanel, "UiKOF/UiKOFPrepare");
            PanelManage.me.addResource(PanelID.KOFReadyPanel, "grid/UiGrid1Item");
            PanelManage.me.addResource(PanelID.KOFWinPanel, "UiKOF/UiKOFWin");
            PanelManage.me.addResource(PanelID.KOFRankPanel, "UiKOF/UiKOFRank");
            PanelManage.me.addResource(PanelID.KOFRankPanel, "UiKOF/UiKOFRankItem");
            PanelManage.me.addResource(PanelID.KOFRankPanel, "grid/UiGridItem1");
            PanelManage.me.addResource(PanelID.KOFFailPanel, "UiKOF/UiKOFFail");
            PanelManage.me.addResource(PanelID.KOFRulePanel, "UiKOF/UiKOFRule");
            PanelManage.me.addResource(PanelID.KOFRewardPanel, "UiKOF/UiKOFReward");
            PanelManage.me.addResource(PanelID.KOFPromotionPanel, "UiKOF/UiKOFInfo");
            PanelManage.me.addResource(PanelID.KOFDposLookPanel, "UiKOF/UiKOFLevelCheck");
            PanelManage.me.addResource(PanelID.KOFDposLookPanel, "Effect/UI_Effect/UI_Effect_KOF_TaiZi");
            PanelManage.me.addResource(PanelID.KOFPromotionBeforePanel, "UiKOF/UiKOFPrompt");
            PanelManage.me.addResource(PanelID.SkillTalentRefreshPanel, "UiCard/UiTalentConcise");
            PanelManage.me.addResource(PanelID.FrameTeamPanel, "Team/UiTeamFrameMain");
            PanelManage.me.addResource(PanelID.FrameTeamPanel, "Team/UiTeamFrameItem");
            PanelManage.me.addResource(PanelID.CardBagLevelUpPanel, "UiCard/UiCardLevelUpSelect");
            PanelManage.me.addResource(PanelID.CardBagLevelUpPanel, "UiCard/UiCardLevelUpSelectItem");
            PanelManage.me.addResource(PanelID.CardLevelUpPanel, "UiCard/UiCardLevelUpMain");
            // ExpedPanel loads "UiCursade/UiCursadeMain2" from the crusade folder, so its prefab
            // sits with the crusade screens even though its ID and class (UIExpedMain) do not
            // mention crusade.
            PanelManage.me.addResource(PanelID.ExpedPanel, "UiCursade/UiCursadeMain2");
            PanelManage.me.addResource(PanelID.GodLevelUpPanel, "UiCard/UiCardLevelUpMain");
            PanelManage.me.addResource(PanelID.ActivityTrainPanel, "UiActivity/UiXiuXingZhiDi");
            PanelManage.me.addResource(PanelID.ActivityGodAnimalPanel, "UiActivity/UiShenYuanLaoLong");
            // This asset name contains a space, and the path must keep it for the lookup to match.
            PanelManage.me.addResource(PanelID.ActivityGodAnimalPanel, "UiActivity/newGodItem 1");
            PanelManage.me.addResource(PanelID.ActivityTrialPanel, "UiActivity/UiYongZheShiLianMain");
            PanelManage.me.addResource(PanelID.ActivityTrialPanel, "UiActivity/UiShiLianItem1");
            PanelManage.me.addResource(PanelID.ActivityTrialPanel, "UiActivity/UiShiLianItem2");
            PanelManage.me.addResource(PanelID.ActivityTrialPanel, "UiActivity/UiShiLianItem3");
            PanelManage.me.addResource(PanelID.CardAdvancedTips, "UiCard/UiAdvancedTips1");

            // Shop refresh and buy screens across features all point to "UiShop/UiShopRefresh" and
            // "UiShop/UiShopBuy". This includes the VIP, guild, arena, crusade, route, smelting
            // and new shop screens, and XianShiBuyPanel.
            PanelManage.me.addResource(PanelID.VipShopRefPanel, "UiShop/UiShopRefresh");
            PanelManage.me.addResource(PanelID.VipShopBuyPanel, "UiShop/UiShopBuy");
            PanelManage.me.addResource(PanelID.DiamondCallReward, "UiOperate/UiDiamondCallReward");
            PanelManage.me.addResource(PanelID.DiamondCallReward, "UiOperate/UiDiamondCallRewardItem");

            PanelManage.me.addResource(PanelID.CoinCallReward, "UiOperate/UiDiamondCallReward");
            PanelManage.me.addResource(PanelID.CoinCallReward, "UiOperate/UiDiamondCallRewardItem");
            PanelManage.me.addResource(PanelID.DiamondReward, "UiOperate/UiDiamondCallReward");
            PanelManage.me.addResource(PanelID.DiamondReward, "UiOperate/UiDiamondCallRewardItem");

            PanelManage.me.addResource(PanelID.CfDiamondRewardPanel, "UiOperate/UiDiamondCallReward");
            PanelManage.me.addResource(PanelID.CfDiamondRewardPanel, "UiOperate/UiDiamondCallRewardItem");
            PanelManage.me.addResource(PanelID.CfCoinRewardPanel, "UiOperate/UiDiamondCallReward");
            PanelManage.me.addResource(PanelID.CfCoinRewardPanel, "UiOperate/UiDiamondCallRewardItem");

            PanelManage.me.addResource(PanelID.CfForcesToPanel, "UiOperate/UiZhanLiJiangLi");
            PanelManage.me.addResource(PanelID.CfForcesToPanel, "UiOperate/UiZhanLiJiangLiItem");

            PanelManage.me.addResource(PanelID.LoginVipActivity, "UiOperate/UiLoginVip");
            PanelManage.me.addResource(PanelID.LoginVipActivity, "UiOperate/UiUiVipZengSongItem");

            PanelManage.me.addResource(PanelID.CFForcesUpPanel, "UiOperate/UiTiShengZhanLiJiangLi");
            PanelManage.me.addResource(PanelID.CFForcesUpPanel, "UiOperate/UiTiShengZhanLiJiangLiItem");

            PanelManage.me.addResource(PanelID.PayBack, "UiOperate/UiRechargeRebateReward");
            PanelManage.me.addResource(PanelID.ZhanLiBiPin, "UiOperate/UiZhanLiPaiMing/UiZhanLiBiPinMain");
            PanelManage.me.addResource(PanelID.ZhanLiBiPin, "UiOperate/UiZhanLiPaiMing/UiZhanLiBiPinHDPMItem");
            PanelManage.me.addResource(PanelID.ZhanLiBiPin, "UiOperate/UiZhanLiPaiMing/UiZhanLiBiPinPMJLItem");
            PanelManage.me.addResource(PanelID.ZhanLiBiPin, "UiOperate/UiZhanLiPaiMing/UiZhanLiBiPinZLJLItem");
            // The combat power tips screen reuses the arena tips prefab and its item, as
            // ArenaPlayerInfoPanel and ArenaOnlinePlayerinfo do.
            PanelManage.me.addResource(PanelID.ZhanLiBiPinTips, "UiArena/UiArenaTips");
            PanelManage.me.addResource(PanelID.ZhanLiBiPinTips, "UiArena/UiArenaTipsItem");
            PanelManage.me.addResource(PanelID.MonthCardPanel, "UiOperate/UiMonthCard");

            PanelManage.me.addResource(PanelID.DailyPayPanel, "UiOperate/UiDailyRecharge");
            PanelManage.me.addResource(PanelID.XianShiPanel, "UiOperate/UiXianShiReward");
            PanelManage.me.addResource(PanelID.XianShiPanel, "UiOperate/UiXianShiRewardItem");
            PanelManage.me.addResource(PanelID.XianShiBuyPanel, "UiShop/UiShopBuy");

            PanelManage.me.addResource(PanelID.CarnivalPanel, "UiOperate/UiCarnival");
            PanelManage.me.addResource(PanelID.CarnivalPanel, "UiOperate/UiCarnivalItem");
            PanelManage.me.addResource(PanelID.CarnivalPanel, "UiBagItem");
            PanelManage.me.addResource(PanelID.CarnivalFinalRewardPanel, "UiOperate/UiCarnivalReward");

            PanelManage.me.addResource(PanelID.LoginSelectPanel, "UiLoadingRes/UiLoginSelect");
            PanelManage.me.addResource(PanelID.ChooseHeroPanel, "UiCard/UiChooseHero");
            PanelManage.me.addResource(PanelID.OpenSystemPanel, "guide/UiOpenPrompt");
            PanelManage.me.addResource(PanelID.TrainWinPanel, "UiActivity/UiTrianWin");
            PanelManage.me.addResource(PanelID.TrainWinPanel, "UiBagItem");
            PanelManage.me.addResource(PanelID.TrainWinPanel, "UIWinStarItem");
            PanelManage.me.addResource(PanelID.GodTuPoPanel, "UiGodAnimal/UiTuPo");
            PanelManage.me.addResource(PanelID.LimitVipPanel, "UiOperate/UiDiscountMain");
            // GodUpStarPanel uses the same three prefabs as StarSuccessPanel: the up-star result,
            // the head item and the star effect.
            PanelManage.me.addResource(PanelID.GodUpStarPanel, "UiUpStarSuccess");
            PanelManage.me.addResource(PanelID.GodUpStarPanel, "UiHeadItem");
            PanelManage.me.addResource(PanelID.GodUpStarPanel, "Effect/UI_Effect/UI_Effect_UiHeadItem_Stars");
            PanelManage.me.addResource(PanelID.VipTishiPanel, "UiVip/UiVipTiShi");
            PanelManage.me.addResource(PanelID.VipUpPanel, "UiVip/UiVipUp");
            PanelManage.me.addResource(PanelID.InstanceBoxTips, "instance/InstanceBaoXiangTips");
            PanelManage.me.addResource(PanelID.InstanceBoxTips, "UiBagItem");
            // Each regional login main screen lists its own root prefab plus the same three server
            // list prefabs from UiLoadingRes.
            PanelManage.me.addResource(PanelID.TwLoginMain, "UiTaiWan/UiLogin/UILoginMain");
            PanelManage.me.addResource(PanelID.TwLoginMain, "UiLoadingRes/UiServerListItem");
            PanelManage.me.addResource(PanelID.TwLoginMain, "UiLoadingRes/UiServerRecommendItem");
            PanelManage.me.addResource(PanelID.TwLoginMain, "UiLoadingRes/UiServerItem");
            PanelManage.me.addResource(PanelID.TwAccountManager, "UiTaiWan/UiLogin/UIAccountManagement");
            PanelManage.me.addResource(PanelID.TwBindInfo, "UiTaiWan/UiLogin/UiBind");
            PanelManage.me.addResource(PanelID.TwForgetPwd, "UiTaiWan/UiLogin/UiCustomService");
            PanelManage.me.addResource(PanelID.TwGameAgree, "UiTaiWan/UiLogin/UiManagementRules");
            PanelManage.me.addResource(PanelID.TwAccountBind, "UiTaiWan/UiLogin/UiBindExplain");
            PanelManage.me.addResource(PanelID.TwRegister, "UiTaiWan/UiLogin/UiRegister");
            PanelManage.me.addResource(PanelID.ChatSelect, "Team/UiChatSet");


            PanelManage.me.addResource(PanelID.DiamondRechargeTotal, "UiOperate/UiDiamondCallReward");
            PanelManage.me.addResource(PanelID.DiamondRechargeTotal, "UiOperate/UiDiamondCallRewardItem");
            PanelManage.me.addResource(PanelID.CfRechargePanel, "UiOperate/UiDiamondCallReward");
            PanelManage.me.addResource(PanelID.CfRechargePanel, "UiOperate/UiDiamondCallRewardItem");

            PanelManage.me.addResource(PanelID.cfTotalLogin, "UiOperate/UiDiamondCallReward");
            PanelManage.me.addResource(PanelID.cfTotalLogin, "UiOperate/UiDiamondCallRewardItem");

            PanelManage.me.addResource(PanelID.UIVipDrawPanel, "UiVip/UiVipDraw");

            PanelManage.me.addResource(PanelID.HeroTuJian, "UiCard/UiPokedex");

            PanelManage.me.addResource(PanelID.DialMain, "UiOperate/UIDial");

            // RewardBase and QianCengTaGetReward both display through the mail reward prefab with
            // bag items.
            PanelManage.me.addResource(PanelID.RewardBase, "UiMailReward");
            PanelManage.me.addResource(PanelID.RewardBase, "UiBagItem");

            PanelManage.me.addResource(PanelID.UIHighShopTip, "UiShop/UiHighShop");

            PanelManage.me.addResource(PanelID.promptPanelNew, "UiDiamondToVigour");//充值钻石模板
            PanelManage.me.addResource(PanelID.promptPanelQuit, "Team/UiQuitAccount");//退出登录

            PanelManage.me.addResource(PanelID.PaySelectPanel, "UiVip/UiSelectionMethod");

            PanelManage.me.addResource(PanelID.MlLoginMain, "UiMa/UILoginMainMa");
            PanelManage.me.addResource(PanelID.MlLoginMain, "UiLoadingRes/UiServerListItem");
            PanelManage.me.addResource(PanelID.MlLoginMain, "UiLoadingRes/UiServerRecommendItem");
            PanelManage.me.addResource(PanelID.MlLoginMain, "UiLoadingRes/UiServerItem");
            PanelManage.me.addResource(PanelID.ThaiPaySelectPanel, "UiThai/UiSelectionMethodThai");
            PanelManage.me.addResource(PanelID.ThaiLoginMain, "UiThai/UILoginMainThai");
            PanelManage.me.addResource(PanelID.ThaiLoginMain, "UiLoadingRes/UiServerListItem");
            PanelManage.me.addResource(PanelID.ThaiLoginMain, "UiLoadingRes/UiServerRecommendItem");
            PanelManage.me.addResource(PanelID.ThaiLoginMain, "UiLoadingRes/UiServerItem");

            PanelManage.me.addResource(PanelID.XiMeiFuLi, "UiOperate/UiXiMeiFuLi");
            PanelManage.me.addResource(PanelID.CfGwelfare, "UiOperate/UiFuLiHuoDong");
            PanelManage.me.addResource(PanelID.DuiHuan, "UiThai/UiDuiHuanThai");

            PanelManage.me.addResource(PanelID.ActivityTipsOpen, "UiOperate/UiActiveTips");
            PanelManage.me.addResource(PanelID.CfDiamondCall, "UiOperate/UiDiamondCallReward");
            PanelManage.me.addResource(PanelID.CfDiamondCall, "UiOperate/UiDiamondCallRewardItem");

            PanelManage.me.addResource(PanelID.CfDailyPayPanel, "UiOperate/UiDailyRecharge");
            PanelManage.me.addResource(PanelID.QianCengTaPanel, "UiQianCengTa/UiQianCengTaMain");
            PanelManage.me.addResource(PanelID.QianCengTaListPanel, "UiQianCengTa/UIQianCengTaList");
            PanelManage.me.addResource(PanelID.QianCengTaBuffPanel, "UiQianCengTa/UiQianCengTaBuff");
            PanelManage.me.addResource(PanelID.QCTHeroList, "UiQianCengTa/SelectHero");
            PanelManage.me.addResource(PanelID.QCTHeroList, "UiQianCengTa/SelectHeroItem");

            PanelManage.me.addResource(PanelID.WorldBossMain, "UiWorldBoss/UiWorldBossMain");
            PanelManage.me.addResource(PanelID.WorldBossMain, "UiWorldBoss/UiWorldBossItem");
            PanelManage.me.addResource(PanelID.WorldBossFinishPanel, "UiWorldBoss/UiWorldBossWin");
            PanelManage.me.addResource(PanelID.WorldBossFinishPanel, "UiBagItem");

            PanelManage.me.addResource(PanelID.GridWorldBoss, "grid/UIGrid");
            PanelManage.me.addResource(PanelID.GridWorldBoss, "grid/UiGrid1Item");
            PanelManage.me.addResource(PanelID.GridWorldBossDefend, "grid/UIGrid");
            PanelManage.me.addResource(PanelID.GridWorldBossDefend, "grid/UiGrid1Item");

            PanelManage.me.addResource(PanelID.QianCengTaGetReward, "UiMailReward");
            PanelManage.me.addResource(PanelID.QianCengTaGetReward, "UiBagItem");

            // QCTBuyReward (UiQianCengTaOpenReward) and QCTSweepBuyBox (UiSweepOpenBoxPanel) both
            // load "UiQianCengTa/UiBaoXiang", two classes over one prefab.
            PanelManage.me.addResource(PanelID.QCTBuyReward, "UiQianCengTa/UiBaoXiang");

            PanelManage.me.addResource(PanelID.GridQianCengTa, "grid/UIGrid");
            PanelManage.me.addResource(PanelID.GridQianCengTa, "grid/UiGrid1Item");
            PanelManage.me.addResource(PanelID.ArenaOnlineGridAttack, "grid/UIGrid");
            PanelManage.me.addResource(PanelID.ArenaOnlineGridAttack, "grid/UiGrid1Item");
            // QCTSaoDang builds UiQianCengTaSaoDangPanel from "UiQianCengTa/UiQianCengTaWanCheng"
            // with the shared bag item.
            PanelManage.me.addResource(PanelID.QCTSaoDang, "UiQianCengTa/UiQianCengTaWanCheng");
            PanelManage.me.addResource(PanelID.QCTSaoDang, "UiBagItem");
            PanelManage.me.addResource(PanelID.QCTSweepBuyBox, "UiQianCengTa/UiBaoXiang");
            PanelManage.me.addResource(PanelID.QCTTop, "UiQianCengTa/UiQianCengTaRanking");
            PanelManage.me.addResource(PanelID.QCTTop, "UiQianCengTa/UiQianCengTaRankingItem");

            PanelManage.me.addResource(PanelID.QCTRule, "UiQianCengTa/UiQianCengTaRule");

            PanelManage.me.addResource(PanelID.ThaiLoginSelectPanel, "UiThai/UILoginSelectThai");

            PanelManage.me.addResource(PanelID.EquipRefineSelectItem, "UiEquip2/UiEquipSelectDaoJu");
            PanelManage.me.addResource(PanelID.EquipRefineSelectItem, "UiEquip2/UiEquipSelectDaoJuItem");
            PanelManage.me.addResource(PanelID.EquipHeChengSelectItem, "UiEquip2/UiEquipSelectDaoJu");
            PanelManage.me.addResource(PanelID.EquipHeChengSelectItem, "UiEquip2/UiEquipSelectDaoJuItem");
            PanelManage.me.addResource(PanelID.EquipHeCheng, "UiEquip2/UiEquipHeCheng");

            PanelManage.me.addResource(PanelID.EquipRongLian, "UiEquip2/UiEquipRongLian");
            PanelManage.me.addResource(PanelID.EquipRongLian, "UiBagItem");

            PanelManage.me.addResource(PanelID.UIRelifeMaster, "UiEquip2/UIReLifeMaster");

            PanelManage.me.addResource(PanelID.UIRelifeMaster, "UiBagItem");
            PanelManage.me.addResource(PanelID.UIRelifeMaster, "HeroCard");

            PanelManage.me.addResource(PanelID.GiftChoose, "UiShop/UiGiftSelect");
            PanelManage.me.addResource(PanelID.GiftChoose, "UiShop/UiGiftSelectTuBiao");

            PanelManage.me.addResource(PanelID.GiftChoosePrivew, "UiShop/UiGiftSelectPreview");
            PanelManage.me.addResource(PanelID.GiftChoosePrivew, "UiShop/UiGiftSelectTuBiao");

            // GiftRandom has only this one entry. Unlike the other two gift screens, it lists no
            // "UiGiftSelectTuBiao".
            PanelManage.me.addResource(PanelID.GiftRandom, "UiShop/UirandomGiftSelect");

            PanelManage.me.addResource(PanelID.EquipRongLianSelect, "UiEquip2/UiEquipSelect");
            PanelManage.me.addResource(PanelID.EquipRongLianSelect, "UiEquip2/UiEquipSelectItem");

            PanelManage.me.addResource(PanelID.ArtifactSelect, "UiArtifact/UiArtifactSelect");
            PanelManage.me.addResource(PanelID.ArtifactSelect, "UiArtifact/UiArtifactSelectItem");

            PanelManage.me.addResource(PanelID.ArtifactSkill, "UiArtifact/UiArtifactSkill");
            PanelManage.me.addResource(PanelID.ArtifactSkill, "UiArtifact/UiArtifactSkillItem");

            PanelManage.me.addResource(PanelID.ArtifactMain, "UiArtifact/UiArtifactMain");

            PanelManage.me.addResource(PanelID.EquipRongLianSelect, "UiEquip2/UiEquipSelect");

            PanelManage.me.addResource(PanelID.NewOnLine, "UiOperate/UiOnlineReward");
            PanelManage.me.addResource(PanelID.NewOnLine, "UiOperate/UiOnlineRewardItem");
            PanelManage.me.addResource(PanelID.NewOnLineThiShi, "UiOperate/UiOnlineRewardTiShi");

            PanelManage.me.addResource(PanelID.PeakLevelPanel, "Team/UiDianFengDengJiMain");
            PanelManage.me.addResource(PanelID.PeakLevelPanel, "UiCard/UI_Effect_ShengJiMiaoShu");
            PanelManage.me.addResource(PanelID.SeawayYuYueTip, "UiSeaway/UiSeawayYuYue");

            PanelManage.me.addResource(PanelID.QianCengTaRank, "UiQianCengTa/UiQianCengTaRankMain");
            PanelManage.me.addResource(PanelID.QianCengTaRank, "UiQianCengTa/UiQianCengTaRankItem");

            PanelManage.me.addResource(PanelID.EquipStarMaster, "UiEquip2/UiEquipShengXingDaShiMain");

            // The smelting exchange screen uses "UiShopItem2", not the "UiShopItem" that
            // ShopPanel, VipShopPanel and ShopSellPanel list, so changes to one item prefab do not
            // reach the other screens.
            PanelManage.me.addResource(PanelID.EquipRongLianShop, "UiShop/UiShopEquip");
            PanelManage.me.addResource(PanelID.EquipRongLianShop, "UiShop/UiShopItem2");
            PanelManage.me.addResource(PanelID.EquipSmeltShopItemInfo, "UiShop/UiShopEquipDaoJu");
            PanelManage.me.addResource(PanelID.ShopPointPanel, "UiShop/UiShopJiFen");
            PanelManage.me.addResource(PanelID.ShopPointPanel, "UiShop/UiShopJiFenItem");
            PanelManage.me.addResource(PanelID.ShopPointBuyPanel, "UiShop/UiShopJiFenBuy");
            PanelManage.me.addResource(PanelID.FakeMaskChange, "FakeBattle/UiFakeMaskTween");
            // ChinaMainPanel loads the select prefab and ChinaLoginPanel loads the main prefab, so
            // the ID names and the prefab names do not line up one to one. ChinaRegisterPanel
            // loads "UiChinaLoginCreate".
            PanelManage.me.addResource(PanelID.ChinaMainPanel, "UiChinalogin/UiChinaLoginSelect");
            PanelManage.me.addResource(PanelID.ChinaLoginPanel, "UiChinalogin/UiChinaLoginMain");
            PanelManage.me.addResource(PanelID.ChinaGuestPanel, "UiChinalogin/UiChinaLoginGuest");
            PanelManage.me.addResource(PanelID.ChinaRegisterPanel, "UiChinalogin/UiChinaLoginCreate");
            // The China server select screen uses the Taiwan login main prefab as its root,
            // together with the shared server list prefabs.
            PanelManage.me.addResource(PanelID.ChinaSelectServerPanel, "UiTaiWan/UiLogin/UILoginMain");
            PanelManage.me.addResource(PanelID.ChinaSelectServerPanel, "UiLoadingRes/UiServerListItem");
            PanelManage.me.addResource(PanelID.ChinaSelectServerPanel, "UiLoadingRes/UiServerRecommendItem");
            PanelManage.me.addResource(PanelID.ChinaSelectServerPanel, "UiLoadingRes/UiServerItem");

            PanelManage.me.addResource(PanelID.GuideNewHero, "guide/UiGuideNewHero");
            PanelManage.me.addResource(PanelID.BattleHeroShow, "grid/UiHeroShow");
            PanelManage.me.addResource(PanelID.ExchangePanel, "UiOperate/UiExchange");
            PanelManage.me.addResource(PanelID.ExchangePanel, "UiOperate/UiExchangeItem");
            PanelManage.me.addResource(PanelID.ShopMain2, "UiShop/UiShopMain2");
            PanelManage.me.addResource(PanelID.ShopMain2, "UiShop/UiShopMain2Item");
            PanelManage.me.addResource(PanelID.NewShopPanel, "UiShop/UiShopClass");
            PanelManage.me.addResource(PanelID.NewShopPanel, "UiShop/UiShopItem3");
            PanelManage.me.addResource(PanelID.NewShopPanel, "UiShop/UiShopItem4");
            PanelManage.me.addResource(PanelID.NewShopBuyPanel, "UiShop/UiShopBuy");
            PanelManage.me.addResource(PanelID.NewShopRefPanel, "UiShop/UiShopRefresh");
            PanelManage.me.addResource(PanelID.UICardUpstarView, "UiCard/UiUpStarPreview");
            PanelManage.me.addResource(PanelID.UICardAdvancedPanel, "UiCard/UiTalent");
            PanelManage.me.addResource(PanelID.UICardAdvancedPanel, "UiCard/UiTalentItem");
            PanelManage.me.addResource(PanelID.UIMasterGrowthPanel, "UiCard/UiGrowing");
            PanelManage.me.addResource(PanelID.UIGridGodDataShowPanel, "grid/UIGridRule");
            PanelManage.me.addResource(PanelID.UiFriendActivationPanel, "UiCard/UiBindingActivation");
            PanelManage.me.addResource(PanelID.UiCardAdvanceTiShiPanel, "UiCard/UiTalentTuPo");
            // UITextTipsPanel is registered under the same name for its ID, its class and its root
            // prefab, plus the grid effect "UiCard/UI_Effect_grid".
            PanelManage.me.addResource(PanelID.UITextTipsPanel, "UITextTipsPanel");
            PanelManage.me.addResource(PanelID.UITextTipsPanel, "UiCard/UI_Effect_grid");
            PanelManage.me.addResource(PanelID.UIRelifeTip, "UiEquip2/TipsRelife");
            PanelManage.me.addResource(PanelID.RankingPanel, "Ranking/UiMainRanking");
            PanelManage.me.addResource(PanelID.RankingPanel, "Ranking/UiMainRankingClassItem");
            PanelManage.me.addResource(PanelID.RankingPanel, "Ranking/UiMainRankingListItem");

            PanelManage.me.addResource(PanelID.ArenaOnline, "UiGloryPeak/UiGloryPeakMain");
            PanelManage.me.addResource(PanelID.ArenaOnline, "UiGloryPeak/UiGloryPeakMainItem");
            PanelManage.me.addResource(PanelID.ArenaOnlineGridDefend, "grid/UIGrid");
            PanelManage.me.addResource(PanelID.ArenaOnlineGridDefend, "grid/UiGrid1Item");
            PanelManage.me.addResource(PanelID.ArenaOnlineRanking, "UiGloryPeak/UiGloryPeakRanking");
            PanelManage.me.addResource(PanelID.ArenaOnlineRanking, "UiGloryPeak/UiGloryPeakRankingItem");
            PanelManage.me.addResource(PanelID.ArenaOnlineJifen, "UiGloryPeak/UiGloryPeakIntegral");
            PanelManage.me.addResource(PanelID.ArenaOnlineJifen, "UiGloryPeak/UiGloryPeakIntegralItem");
            PanelManage.me.addResource(PanelID.ArenaOnlineJifen, "UiBagItem");
            PanelManage.me.addResource(PanelID.UiPromopts, "UiPromopt3");
            PanelManage.me.addResource(PanelID.ArenaOnlineRule, "UiGloryPeak/UiGloryPeakRule");
            PanelManage.me.addResource(PanelID.ArenaOnlineRule, "UiGloryPeak/Rankings");

            PanelManage.me.addResource(PanelID.AptitudeMain, "UiCard/UiChallengeMain");//挑战信息界面
            // GuildMiningMain's root and item are "UiHomeFightMain" and "UiHomeFightMainItem". The
            // prefab names follow the folder, not the ID.
            PanelManage.me.addResource(PanelID.GuildMiningMain, "UiHomeFight/UiHomeFightMain");
            PanelManage.me.addResource(PanelID.GuildMiningMain, "UiHomeFight/UiHomeFightMainItem");
            PanelManage.me.addResource(PanelID.SingleMinePanel, "UiHomeFight/UiHomeFightNormal");
            PanelManage.me.addResource(PanelID.GuildMineHostileForces, "UiHomeFight/UiHomeFightDiDui");
            PanelManage.me.addResource(PanelID.GuildMineHostileForces, "UiHomeFight/UiHomeFightDiDuiItem1");
            PanelManage.me.addResource(PanelID.GuildMineHostileForces, "UiHomeFight/UiHomeFightDiDuiItem2");

            PanelManage.me.addResource(PanelID.GuildMineSlave, "UiHomeFight/UiHomeFightNuLi");
            PanelManage.me.addResource(PanelID.GuildMineSlave, "UiHomeFight/UiHomeFightNuLiItem1");
            PanelManage.me.addResource(PanelID.GuildMineSlave, "UiHomeFight/UiHomeFightNuLiItem2");

            PanelManage.me.addResource(PanelID.GuildMineInfo, "UiHomeFight/UiHomeFightXiangQing");
            PanelManage.me.addResource(PanelID.GuildMineInfo, "UiHomeFight/UiHomeFightXiangQingItem");

            PanelManage.me.addResource(PanelID.GuildMineRecord, "UiHomeFight/UiHomeFightZhanJi");
            PanelManage.me.addResource(PanelID.GuildMineRecord, "UiHomeFight/UiHomeFightZhanJiItem");

            PanelManage.me.addResource(PanelID.GuildMineGridDefend, "grid/UIGrid");
            PanelManage.me.addResource(PanelID.GuildMineGridDefend, "grid/UiGrid1Item");

            // GemMain lists one prefab, while GemSelect lists three: the choose list, its item and
            // a piece item.
            PanelManage.me.addResource(PanelID.GemMain, "UiCard/GemstoneMain");
            PanelManage.me.addResource(PanelID.GemSelect, "UiCard/UiGemstoneChoose");
            PanelManage.me.addResource(PanelID.GemSelect, "UiCard/UiGemstoneChooseItem");
            PanelManage.me.addResource(PanelID.GemSelect, "UiCard/UiGemstoneChoosePieceItem");
            PanelManage.me.addResource(PanelID.GemStoneShow, "UiCard/GemstoneMain1");
            PanelManage.me.addResource(PanelID.GemSuit, "UiCard/GemSuitPanel");
            PanelManage.me.addResource(PanelID.GemTip, "UiShop/UiTarotTips");

            PanelManage.me.addResource(PanelID.UIBagMain, "UiBagMain");
            PanelManage.me.addResource(PanelID.UIBagMain, "UiBagMainItem");

            PanelManage.me.addResource(PanelID.GemModeShopBuy, "UiShop/GemModeShopBuy");
            // The relife gem selection uses the gem choose prefab and item, but not the piece item
            // that GemSelect also registers.
            PanelManage.me.addResource(PanelID.RelifeGemSelect, "UiCard/UiGemstoneChoose");
            PanelManage.me.addResource(PanelID.RelifeGemSelect, "UiCard/UiGemstoneChooseItem");

            PanelManage.me.addResource(PanelID.UnClickPanel, "UiUnClickPanel");
            // MineMainPanel and MineAfterMainPanel load numbered variants of the same names,
            // "UiMineMain"/"UiMineItem" and "UiMineMain1"/"UiMineItem1", so the trailing digit
            // decides which screen a prefab belongs to.
            PanelManage.me.addResource(PanelID.MineMainPanel, "UiMine/UiMineMain");
            PanelManage.me.addResource(PanelID.MineMainPanel, "UiMine/UiMineItem");
            PanelManage.me.addResource(PanelID.MineAfterMainPanel, "UiMine/UiMineMain1");
            PanelManage.me.addResource(PanelID.MineAfterMainPanel, "UiMine/UiMineItem1");
            // MineAfterMainPanel also lists a hand guide prefab and a name effect prefab besides
            // its main prefab and item.
            PanelManage.me.addResource(PanelID.MineAfterMainPanel, "UiMine/MineOneKeyFindHand");
            PanelManage.me.addResource(PanelID.MineAfterMainPanel, "UiMine/MineNameEffect");
            PanelManage.me.addResource(PanelID.MineInfoPanel, "UiMine/UiMineInfomation");
            PanelManage.me.addResource(PanelID.MineInfoPanel, "UiMine/UiMineRewardItem1");
            PanelManage.me.addResource(PanelID.MineInfoPanel, "UiMine/UiMineRewardItem2");
            PanelManage.me.addResource(PanelID.MineRewardPanel, "UiMine/UiMineReward");
            PanelManage.me.addResource(PanelID.MineRewardPanel, "UiMine/UiMineRewardItem");
            // Reward items 1, 3 and 2 are all listed for the mine reward screen. Items 1 and 2 are
            // also used by MineInfoPanel.
            PanelManage.me.addResource(PanelID.MineRewardPanel, "UiMine/UiMineRewardItem1");
            PanelManage.me.addResource(PanelID.MineRewardPanel, "UiMine/UiMineRewardItem3");
            PanelManage.me.addResource(PanelID.MineRewardPanel, "UiMine/UiMineRewardItem2");
            // MineRulePanel and MineAdditionPanel each list a root and one item. MineChapTipPanel
            // lists only "UiMine/UiMineChapTips".
            PanelManage.me.addResource(PanelID.MineRulePanel, "UiMine/UiMineRule");
            PanelManage.me.addResource(PanelID.MineRulePanel, "UiMine/UiMineRuleItem");
            PanelManage.me.addResource(PanelID.MineChapTipPanel, "UiMine/UiMineChapTips");
            PanelManage.me.addResource(PanelID.MineAdditionPanel, "UiMine/UiMineAddition");
            PanelManage.me.addResource(PanelID.MineAdditionPanel, "UiMine/UiMineCurrentAdditionItem");

            PanelManage.me.addResource(PanelID.FullScreenEffectPanel, "UiDenseFogPanel");
            PanelManage.me.addResource(PanelID.WatchVideo, "UiVideoReward");
            // The activity screens from here to the end load from "UiActivity/" and each lists its
            // root first, then one or more item prefabs. RoutineRechargeEvent's three entries
            // include "UiDiamondsItem".
            PanelManage.me.addResource(PanelID.RoutineRechargeActivity, "UiActivity/UiRoutineRechargeActivities");
            PanelManage.me.addResource(PanelID.RoutineRechargeActivity, "UiActivity/UiActivityItem");
            PanelManage.me.addResource(PanelID.RoutineRechargeEvent, "UiActivity/UiRoutineRechargeEvents");
            PanelManage.me.addResource(PanelID.RoutineRechargeEvent, "UiActivity/RoutineRechargeItem");
            PanelManage.me.addResource(PanelID.RoutineRechargeEvent, "UiActivity/UiDiamondsItem");
            PanelManage.me.addResource(PanelID.LifeTimeMember, "UiActivity/UiLifetimeMember");
            PanelManage.me.addResource(PanelID.TimeLimitedRebate, "UiActivity/UiTimeLimitedRebate");
            PanelManage.me.addResource(PanelID.TimedLogin, "UiActivity/UiTimedLogin");
            PanelManage.me.addResource(PanelID.TimedLogin, "UiActivity/TimedLoginItem");
            PanelManage.me.addResource(PanelID.OnlineReward, "UiActivity/UiOnlineReward");
            PanelManage.me.addResource(PanelID.OnlineReward, "UiActivity/UiOnlineRewardItem");
            PanelManage.me.addResource(PanelID.SevenDayLogin, "UiActivity/UiSevenDayLogin");
            PanelManage.me.addResource(PanelID.SevenDayLogin, "UiActivity/UiSignDayItem");
            // These three lines are the last registrations Start makes before the pools start. A
            // screen added after them in this method is still registered before ObjectsPoolMgr
            // starts.
            PanelManage.me.addResource(PanelID.LegendSummon, "UiActivity/UiLegendSummon");
            PanelManage.me.addResource(PanelID.LegendSummon, "UiActivity/LegendBoxItem");
            PanelManage.me.addResource(PanelID.LegendSummon, "UiActivity/LegendRewarsItem");
        }

        /// <summary>
        /// This is a coroutine, so it runs only when passed to StartCoroutine. It waits 0.1
        /// seconds, marks the flag as set, and then reads the music and sound settings again with
        /// the same true defaults that Start uses.
        /// </summary>
        IEnumerator PlayVideo()
        {
            yield return new WaitForSeconds(0.1f);
            // The flag is written before the audio settings are read again. If the coroutine is
            // stopped during the wait, neither step runs.
            PlayerPrefs.SetInt(STR_IS_ALREADY_PLAY, 1);
            GameData.Ins.canMusicPlay = PlayerPrefabManager.me.GetFromLocalBool(PlayerPreName.SoundMusicBool, true);
            GameData.Ins.canSoundPlay = PlayerPrefabManager.me.GetFromLocalBool(PlayerPreName.SoundEffectBool, true);
        }
    }
}
