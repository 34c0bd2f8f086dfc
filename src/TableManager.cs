/*
 * Queues one deserialize callback per data table, each paired with a name, then runs them one by
 * one inside a Unity coroutine while reporting progress. Init clears the CSV-complete flag,
 * registers every callback, waits on ProcessVersionInfo, then yields each TableLoad.Loading() in
 * registration order and sends LoadCsvProgress after each. Once the queue is cleared and the flag
 * set, it waits for the login resource preload, saves the version file, and sends LoadCsvComplete
 * only if the flag still holds and GameData.Ins.numThreads is zero. The queue is the state shared
 * by Init and GetLoadTablesCount; it is filled and emptied within a single Init run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 数据管理器
/// </summary>
public class TableManager : Singleton<TableManager>
{
    /// <summary>
    /// Created with the manager; only ProcessVersionInfo uses it, starting it and polling IsEnd,
    /// and only when bundles are in use.
    /// </summary>
    private VersionResourceCtrl m_VersionCtrl = new VersionResourceCtrl();

    /// <summary>
    /// Pending loads in the order they must run; Init appends every entry, walks them by index,
    /// then clears the list.
    /// </summary>
    private List<TableLoad> m_listLoadTables = new List<TableLoad>();

    /// <summary>
    /// Only appends, so the order of calls here sets the order in which the Init loop runs the
    /// loads.
    /// </summary>
    private void AddLoadTable(TableLoad.InitLoad action, string strName)
    {
        m_listLoadTables.Add(new TableLoad(action, strName));
    }

    /// <summary>
    /// Reads the live list size: 0 before Init registers anything, the full total while loading
    /// runs, and 0 again after Init clears the list.
    /// </summary>
    public int GetLoadTablesCount()
    {
        return m_listLoadTables.Count;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public IEnumerator Init()
    {
        // Reset first so anything reading the flag treats table data as unfinished; it turns true
        // only after every queued Loading() has been yielded.
        GameData.Ins.mIsCsvLoadingComplete = false;

        //! 加载CSV
        AddLoadTable(Singleton<Table<CardTableData>>.me.DeSerializeNow, "Card");
        // Each entry binds DeSerializeNow on the object Singleton<Table<T>>.me returns at
        // registration, so rows end up in that shared instance; entries run in exactly this listed
        // order.
        AddLoadTable(Singleton<Table<CardBreakData>>.me.DeSerializeNow, "CardBreak");//卡牌转生
        AddLoadTable(Singleton<Table<CardFosterRequireData>>.me.DeSerializeNow, "CardFosterRequire");//卡牌培养需求数据
        AddLoadTable(Singleton<Table<CardFosterRuleData>>.me.DeSerializeNow, "CardFosterRule");//卡牌培养规则数据
        AddLoadTable(Singleton<Table<TotalSignData>>.me.DeSerializeNow, "CheckinAdd");//签到累计领取奖励数据
        AddLoadTable(Singleton<Table<PassiveSkillTableData>>.me.DeSerializeNow, "PassiveSkill");// 人物被动技能
        AddLoadTable(Singleton<Table<ArtifactSkillTableData>>.me.DeSerializeNow, "ArtifactSkill");// 法宝技能

        AddLoadTable(Singleton<Table<BuffTableData>>.me.DeSerializeNow, "Buff");
        // The name is passed to TableLoad exactly as written, lower case included, as with "vip"
        // further down.
        AddLoadTable(Singleton<Table<BattleClient.RoleGroupData>>.me.DeSerializeNow, "rolegroup");
        AddLoadTable(Singleton<Table<LevelData>>.me.DeSerializeNow, "Level");
        AddLoadTable(Singleton<Table<CardQualityLevelData>>.me.DeSerializeNow, "CardQualityLevel"); //卡牌品质生成规则
        AddLoadTable(Singleton<Table<LevelCardData>>.me.DeSerializeNow, "CardLevel");
        AddLoadTable(Singleton<Table<LevelAnimalData>>.me.DeSerializeNow, "AnimalLevel");

        AddLoadTable(Singleton<Table<ItemData>>.me.DeSerializeNow, "Item");
        AddLoadTable(Singleton<Table<InstanceChapterData>>.me.DeSerializeNow, "Chapter");

        // The string, not the type name, is what TableLoad receives; here TaskData is registered
        // as "Quest".
        AddLoadTable(Singleton<Table<TaskData>>.me.DeSerializeNow, "Quest");
        AddLoadTable(Singleton<Table<CardStarData>>.me.DeSerializeNow, "CardStarLevel");

        AddLoadTable(Singleton<Table<ActivityData>>.me.DeSerializeNow, "Activity"); //活动相关
        AddLoadTable(Singleton<Table<CashProductData>>.me.DeSerializeNow, "CashProduct"); //点金相关

        AddLoadTable(Singleton<Table<LoveTaskData>>.me.DeSerializeNow, "LoveTask"); //工作心情 情侣任务
        ///装备配表
        AddLoadTable(Singleton<Table<EquipmentData>>.me.DeSerializeNow, "Equipment");
        AddLoadTable(Singleton<Table<EquipStarLevelData>>.me.DeSerializeNow, "EquipStarLevel");
        AddLoadTable(Singleton<Table<EquipmentSplitData>>.me.DeSerializeNow, "EquipmentSplit");
        AddLoadTable(Singleton<Table<EquipSuitData>>.me.DeSerializeNow, "EquipSuit");  ///装备属性套装

        AddLoadTable(Singleton<Table<DropItemData>>.me.DeSerializeNow, "DropItem");
        // The names here do not follow the row types: Vigour2CoinData goes under "Diamond2Coin"
        // and VigourData under "Diamond2Vigour".
        AddLoadTable(Singleton<Table<Vigour2CoinData>>.me.DeSerializeNow, "Diamond2Coin");
        AddLoadTable(Singleton<Table<VigourData>>.me.DeSerializeNow, "Diamond2Vigour");
        // 古钱塔 buff百分比
        AddLoadTable(Singleton<Table<QCTBuffData>>.me.DeSerializeNow, "TowerBuff");

        AddLoadTable(Singleton<Table<ShopRuleData>>.me.DeSerializeNow, "ShopRule"); //商店刷新规则
        AddLoadTable(Singleton<Table<ShopLabourData>>.me.DeSerializeNow, "ShopLabour"); //查官商店
        AddLoadTable(Singleton<Table<SkillLabourData>>.me.DeSerializeNow, "LabourSkill");

        AddLoadTable(Singleton<Table<RandNickData>>.me.DeSerializeNow, "RandNick");

        AddLoadTable(Singleton<Table<TalentTreeData>>.me.DeSerializeNow, "TalentTree");

        AddLoadTable(Singleton<Table<TalentUpData>>.me.DeSerializeNow, "TalentUp"); // 突破概率

        AddLoadTable(Singleton<Table<BattleClient.InstanceData>>.me.DeSerializeNow, "Instance");
        AddLoadTable(Singleton<Table<BattleClient.MonsterGroupData>>.me.DeSerializeNow, "MonsterGroup");
        AddLoadTable(Singleton<Table<SceneConfigData>>.me.DeSerializeNow, "SceneConfig");
        AddLoadTable(Singleton<Table<FWordData>>.me.DeSerializeNow, "FWord");

        AddLoadTable(Singleton<Table<ArenaData>>.me.DeSerializeNow, "Arena");

        AddLoadTable(Singleton<Table<SkillTableData>>.me.DeSerializeNow, "Skill");

        AddLoadTable(Singleton<Table<SkillUpCoinData>>.me.DeSerializeNow, "SkillUpCoin");

        AddLoadTable(Singleton<Table<TowerReward>>.me.DeSerializeNow, "TowerReward");

        AddLoadTable(Singleton<Table<CoinRollItemData>>.me.DeSerializeNow, "CoinRollItem");
        AddLoadTable(Singleton<Table<ModelConfig>>.me.DeSerializeNow, "ModelConfig");
        AddLoadTable(Singleton<Table<DiamonRollItemData>>.me.DeSerializeNow, "DiamondRollItem");

        AddLoadTable(Singleton<Table<GreetData>>.me.DeSerializeNow, "Greet");
        AddLoadTable(Singleton<Table<Login7DayData>>.me.DeSerializeNow, "EventSevenSign");//!< 七天签到
        AddLoadTable(Singleton<Table<SystemUnlockData>>.me.DeSerializeNow, "SystemUnlock");
        AddLoadTable(Singleton<Table<StarPrizeData>>.me.DeSerializeNow, "StarPrize");

        AddLoadTable(Singleton<Table<UiLoadingTipsData>>.me.DeSerializeNow, "UiLoadingTips");

        AddLoadTable(Singleton<Table<UiGrowthData>>.me.DeSerializeNow, "GrowthFund");

        AddLoadTable(Singleton<Table<ProductData>>.me.DeSerializeNow, "Product");

        AddLoadTable(Singleton<Table<OnlineData>>.me.DeSerializeNow, "OnlineReward");
        AddLoadTable(Singleton<Table<VipLevelData>>.me.DeSerializeNow, "VipLevel");
        AddLoadTable(Singleton<Table<BattleClient.FriendshipData>>.me.DeSerializeNow, "Friendship");

        AddLoadTable(Singleton<Table<ComboData>>.me.DeSerializeNow, "Combo");

        AddLoadTable(Singleton<Table<StringTableData>>.me.DeSerializeNow, "StringTable");

        AddLoadTable(Singleton<Table<UseDiamondRewardData>>.me.DeSerializeNow, "UseDiamondReward");

        AddLoadTable(Singleton<Table<UseCoinRewardData>>.me.DeSerializeNow, "UseCoinReward");

        AddLoadTable(Singleton<Table<DiamondRollRewardData>>.me.DeSerializeNow, "DiamondRollReward");

        AddLoadTable(Singleton<Table<EventFpData>>.me.DeSerializeNow, "EventFP");

        AddLoadTable(Singleton<Table<DailyPayRewardData>>.me.DeSerializeNow, "DailyReward");
        AddLoadTable(Singleton<Table<EventData>>.me.DeSerializeNow, "Event");
        AddLoadTable(Singleton<Table<LimitData>>.me.DeSerializeNow, "LimitItem");
        AddLoadTable(Singleton<Table<RecommendRewardData>>.me.DeSerializeNow, "RecommendReward");
        AddLoadTable(Singleton<Table<LimitVipData>>.me.DeSerializeNow, "LimitItemVIP");
        AddLoadTable(Singleton<Table<CarnivalData>>.me.DeSerializeNow, "CarnivalReward");

        AddLoadTable(Singleton<Table<ItemSynthesis>>.me.DeSerializeNow, "ItemSynthesis");
        AddLoadTable(Singleton<Table<EquipmentRefinement>>.me.DeSerializeNow, "EquipmentRefinement");
        AddLoadTable(Singleton<Table<EquipCoinData>>.me.DeSerializeNow, "EquipCoin");

        AddLoadTable(Singleton<Table<KofRewardData>>.me.DeSerializeNow, "KofReward");
        AddLoadTable(Singleton<Table<PursuitSkillData>>.me.DeSerializeNow, "PursuitSkill");

        AddLoadTable(Singleton<Table<FrameTeamData>>.me.DeSerializeNow, "TitleFrame");
        AddLoadTable(Singleton<Table<SystemRefreshCostData>>.me.DeSerializeNow, "SystemRefreshCost");

        AddLoadTable(Singleton<Table<LabourDamageRewardData>>.me.DeSerializeNow, "LabourDamageReward");
        // AnimationUpStarData is registered as "TalentStar", distinct from the "TalentStarCost"
        // entry further down.
        AddLoadTable(Singleton<Table<AnimationUpStarData>>.me.DeSerializeNow, "TalentStar");
        AddLoadTable(Singleton<Table<ItemValueData>>.me.DeSerializeNow, "ItemValue");

        AddLoadTable(Singleton<Table<LabourRankingRewardData>>.me.DeSerializeNow, "LabourRankingReward");
        AddLoadTable(Singleton<Table<VipData>>.me.DeSerializeNow, "vip");
        AddLoadTable(Singleton<Table<ArenaPosRewardData>>.me.DeSerializeNow, "ArenaReward");
        AddLoadTable(Singleton<Table<StoryDialogData>>.me.DeSerializeNow, "StoryDialog");
        AddLoadTable(Singleton<Table<RechargeRewardData>>.me.DeSerializeNow, "RechargeReward");
        AddLoadTable(Singleton<Table<LabourSkillOpData>>.me.DeSerializeNow, "LabourSkillOptions");
        AddLoadTable(Singleton<Table<WorldBossRewardData>>.me.DeSerializeNow, "WorldBossReward");
        AddLoadTable(Singleton<Table<EquipStarSuitData>>.me.DeSerializeNow, "EquipStarSuit");
        AddLoadTable(Singleton<Table<ExpdData>>.me.DeSerializeNow, "Expd");
        AddLoadTable(Singleton<Table<PeakLevelData>>.me.DeSerializeNow, "PeakLevel");
        AddLoadTable(Singleton<Table<PeakSkillData>>.me.DeSerializeNow, "PeakSkill");
        AddLoadTable(Singleton<Table<TowerStepReward>>.me.DeSerializeNow, "TowerStepReward");
        AddLoadTable(Singleton<Table<SmeltShopData>>.me.DeSerializeNow, "ShopSmelt");
        AddLoadTable(Singleton<Table<ShopPointData>>.me.DeSerializeNow, "ShopPoint");
        AddLoadTable(Singleton<Table<SystemRefreshTime>>.me.DeSerializeNow, "SystemRefreshTime");
        // CardUpstarData takes "CardStar", while CardStarData was registered earlier as
        // "CardStarLevel"; the two names are easy to swap.
        AddLoadTable(Singleton<Table<CardUpstarData>>.me.DeSerializeNow, "CardStar");
        AddLoadTable(Singleton<Table<CardAdvancedData>>.me.DeSerializeNow, "CardQuality");
        AddLoadTable(Singleton<Table<GodAnimalStarupCost>>.me.DeSerializeNow, "TalentStarCost");
        AddLoadTable(Singleton<Table<GodAnimalData>>.me.DeSerializeNow, "AnimalData");
        AddLoadTable(Singleton<Table<CardEnchantData>>.me.DeSerializeNow, "CardEnchant");
        AddLoadTable(Singleton<Table<CardEnhanceData>>.me.DeSerializeNow, "CardEnhance");
        AddLoadTable(Singleton<Table<CardEnhanceLevelData>>.me.DeSerializeNow, "CardEnhanceLevel");
        AddLoadTable(Singleton<Table<CardMasterGrowthData>>.me.DeSerializeNow, "CardSuit");// 卡牌专属大师成长
        AddLoadTable(Singleton<Table<EquipMasterGrowthData>>.me.DeSerializeNow, "EquipGreatSuit");// 装备专属大师成长
        AddLoadTable(Singleton<Table<ItemGiftChooseData>>.me.DeSerializeNow, "ItemChoose");
        AddLoadTable(Singleton<Table<EmchantShopData>>.me.DeSerializeNow, "ShopEnchant");
        AddLoadTable(Singleton<Table<SeaRewardData>>.me.DeSerializeNow, "SeaReward");
        AddLoadTable(Singleton<Table<ExpdReward>>.me.DeSerializeNow, "ExpdReward");
        AddLoadTable(Singleton<Table<LabourReardData>>.me.DeSerializeNow, "LabourReward");
        AddLoadTable(Singleton<Table<ModelChangeData>>.me.DeSerializeNow, "ModelChange");
        AddLoadTable(Singleton<Table<GloryIntData>>.me.DeSerializeNow, "GloryInt");
        AddLoadTable(Singleton<Table<GloryLanData>>.me.DeSerializeNow, "GloryLan");
        AddLoadTable(Singleton<Table<GloryPointData>>.me.DeSerializeNow, "GloryPoint");
        AddLoadTable(Singleton<Table<GloryRewardData>>.me.DeSerializeNow, "GloryReward");

        AddLoadTable(Singleton<Table<ArtifactTableData>>.me.DeSerializeNow, "Artifact"); //法宝
        AddLoadTable(Singleton<Table<ArtifactLevelData>>.me.DeSerializeNow, "ArtifactLevel"); //法宝绚丽度 
        AddLoadTable(Singleton<Table<ArtifactSuitData>>.me.DeSerializeNow, "ArtifactSuit"); //法宝套装
        AddLoadTable(Singleton<Table<ArtifacetStrengthenTableData>>.me.DeSerializeNow, "ArtifactStrengthen"); //法宝强化
        AddLoadTable(Singleton<Table<ArtifactStarTableData>>.me.DeSerializeNow, "ArtifactStar"); //法宝升星
        AddLoadTable(Singleton<Table<ArtifactShopData>>.me.DeSerializeNow, "ShopArtifact"); //法宝商店
        AddLoadTable(Singleton<Table<AptitudeTableData>>.me.DeSerializeNow, "Aptitudes"); // 悟性
        AddLoadTable(Singleton<Table<GemStoneBreak>>.me.DeSerializeNow, "GemstoneBreak");
        AddLoadTable(Singleton<Table<GemStoneSuit>>.me.DeSerializeNow, "GemstoneSuit");
        AddLoadTable(Singleton<Table<GemEnhanceProperData>>.me.DeSerializeNow, "GemstoneStrengthenData");
        AddLoadTable(Singleton<Table<GemEnhanceCostData>>.me.DeSerializeNow, "GemstoneStrengthenCost");

        AddLoadTable(Singleton<Table<UtilsTweenData>>.me.DeSerializeNow, "UtilsTween");
        AddLoadTable(Singleton<Table<BagContentData>>.me.DeSerializeNow, "Bag"); // 背包容量
        AddLoadTable(Singleton<Table<GemRewardData>>.me.DeSerializeNow, "GemStepReward"); //挖宝奖励
        AddLoadTable(Singleton<Table<MineCaveConfigData>>.me.DeSerializeNow, "MineCaveConfig"); //抢矿配置
        AddLoadTable(Singleton<Table<MineCaveLevelData>>.me.DeSerializeNow, "MineCaveLevel");//矿洞基础采集等级数
        AddLoadTable(Singleton<Table<MineConfigData>>.me.DeSerializeNow, "MineConfig"); //挖宝配置
        AddLoadTable(Singleton<Table<MineEventData>>.me.DeSerializeNow, "MineEvent");//挖宝事件格子配置 
        // META配置
        AddLoadTable(Singleton<Table<MetaConfigTableData>>.me.DeSerializeNow, "Meta");
        // 先加载 Verion 信息
        yield return Game.Ins.starupStartCoroutine(ProcessVersionInfo());

        // Counting starts only after the version coroutine above has been yielded on, so table
        // loading follows version handling.
        int iLoadIndex = 0;
        // The total is taken once before the loop; every registration happens above, so it matches
        // the full list.
        int iLoadTableCount = m_listLoadTables.Count;

        Debuger.Log("iLoadTableCount(" + iLoadTableCount + ")");

        while (iLoadIndex < iLoadTableCount)
        {
            // Each Loading() result goes to Unity's coroutine scheduler before the index advances,
            // so entries run one per step, strictly in registration order.
            yield return m_listLoadTables[iLoadIndex].Loading();
            iLoadIndex++;
            // Sent after the increment, so the k-th event means k entries are done; with 5 entries
            // listeners receive exactly 5 events, the last just before the loop ends.
            ObserverEvent.SendEvent(SLG.eEventType.LoadCsvProgress, null);
            if (iLoadIndex >= iLoadTableCount)
            {
                break;
            }
        }

        // Drops the stored callbacks, so GetLoadTablesCount returns 0 from here on and a later
        // Init starts from an empty list.
        m_listLoadTables.Clear();
        // Set before the preload is yielded on, so code polling the flag sees table data as ready
        // while login resources are still loading.
        GameData.Ins.mIsCsvLoadingComplete = true;

        // Init does not go on to save the version file until this preload coroutine has been
        // yielded on.
        yield return Game.Ins.starupStartCoroutine(Singleton<LoginResPreLoad>.me.PreLoad());

        // Runs after every table load and the preload step, whether or not the completion event
        // below is sent.
        ResourceLoadConfig.SaveVerFile();
        // If numThreads is non-zero here, no LoadCsvComplete is sent from this coroutine and Init
        // simply ends.
        if (GameData.Ins.mIsCsvLoadingComplete && GameData.Ins.numThreads == 0 )
        {
            ObserverEvent.SendEvent(SLG.eEventType.LoadCsvComplete, null);
        }

    }

    // 加载Version
    public IEnumerator ProcessVersionInfo()
    {
        // Version control runs only in bundle mode; otherwise the method just waits the short
        // delay below.
        if (ResourceLoadConfig.IsUseBundle())
        {
            // new Ver
            m_VersionCtrl.StartUp();

            // Polls every 0.1 s, so the end is noticed up to about 0.1 s late; if IsEnd never
            // returns true, this loop never exits.
            while(!m_VersionCtrl.IsEnd())
            {
                yield return new WaitForSeconds(0.1f);
            }
            Debuger.Log("ProcessVersionInfo:");
        }
        // Reached in both branches, so each call waits at least 0.01 s before finishing.
        yield return new WaitForSeconds(0.01f);
    }
}
