// Build step of the stand-in player, not part of the game: makes Assets/StreamingAssets/CsvDataBytes/NAME.bytes,
// which Table<T>.DeSerializeNow reads at start, from Assets/Resources/Table/NAME.txt with the game's own
// Table<T>.SerializeNow, for every table TableManager.Init loads (the same types and names, in its order).
// Building this project runs it (see TableBytes.csproj); `dotnet run --project stubs/TableBytes` does it by hand.
using System;
using System.IO;
using UnityEngine;

namespace TableBytes
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Type and file names need not match: TotalSignData, for example, is read from
            // CheckinAdd.txt.
            Make<CardTableData>("Card");
            Make<CardBreakData>("CardBreak");
            Make<CardFosterRequireData>("CardFosterRequire");
            Make<CardFosterRuleData>("CardFosterRule");
            Make<TotalSignData>("CheckinAdd");
            Make<PassiveSkillTableData>("PassiveSkill");
            Make<ArtifactSkillTableData>("ArtifactSkill");
            Make<BuffTableData>("Buff");
            Make<BattleClient.RoleGroupData>("rolegroup");
            Make<LevelData>("Level");
            Make<CardQualityLevelData>("CardQualityLevel");
            Make<LevelCardData>("CardLevel");
            Make<LevelAnimalData>("AnimalLevel");
            Make<ItemData>("Item");
            Make<InstanceChapterData>("Chapter");
            Make<TaskData>("Quest");
            Make<CardStarData>("CardStarLevel");
            Make<ActivityData>("Activity");
            Make<CashProductData>("CashProduct");
            Make<LoveTaskData>("LoveTask");
            Make<EquipmentData>("Equipment");
            Make<EquipStarLevelData>("EquipStarLevel");
            Make<EquipmentSplitData>("EquipmentSplit");
            Make<EquipSuitData>("EquipSuit");
            Make<DropItemData>("DropItem");
            Make<Vigour2CoinData>("Diamond2Coin");
            Make<VigourData>("Diamond2Vigour");
            Make<QCTBuffData>("TowerBuff");
            Make<ShopRuleData>("ShopRule");
            Make<ShopLabourData>("ShopLabour");
            Make<SkillLabourData>("LabourSkill");
            Make<RandNickData>("RandNick");
            Make<TalentTreeData>("TalentTree");
            Make<TalentUpData>("TalentUp");
            Make<BattleClient.InstanceData>("Instance");
            Make<BattleClient.MonsterGroupData>("MonsterGroup");
            Make<SceneConfigData>("SceneConfig");
            Make<FWordData>("FWord");
            Make<ArenaData>("Arena");
            Make<SkillTableData>("Skill");
            Make<SkillUpCoinData>("SkillUpCoin");
            Make<TowerReward>("TowerReward");
            Make<CoinRollItemData>("CoinRollItem");
            Make<ModelConfig>("ModelConfig");
            Make<DiamonRollItemData>("DiamondRollItem");
            Make<GreetData>("Greet");
            Make<Login7DayData>("EventSevenSign");
            Make<SystemUnlockData>("SystemUnlock");
            Make<StarPrizeData>("StarPrize");
            Make<UiLoadingTipsData>("UiLoadingTips");
            Make<UiGrowthData>("GrowthFund");
            Make<ProductData>("Product");
            Make<OnlineData>("OnlineReward");
            Make<VipLevelData>("VipLevel");
            Make<BattleClient.FriendshipData>("Friendship");
            Make<ComboData>("Combo");
            Make<StringTableData>("StringTable");
            Make<UseDiamondRewardData>("UseDiamondReward");
            Make<UseCoinRewardData>("UseCoinReward");
            Make<DiamondRollRewardData>("DiamondRollReward");
            Make<EventFpData>("EventFP");
            Make<DailyPayRewardData>("DailyReward");
            Make<EventData>("Event");
            Make<LimitData>("LimitItem");
            Make<RecommendRewardData>("RecommendReward");
            Make<LimitVipData>("LimitItemVIP");
            Make<CarnivalData>("CarnivalReward");
            Make<ItemSynthesis>("ItemSynthesis");
            Make<EquipmentRefinement>("EquipmentRefinement");
            Make<EquipCoinData>("EquipCoin");
            Make<KofRewardData>("KofReward");
            Make<PursuitSkillData>("PursuitSkill");
            Make<FrameTeamData>("TitleFrame");
            Make<SystemRefreshCostData>("SystemRefreshCost");
            Make<LabourDamageRewardData>("LabourDamageReward");
            Make<AnimationUpStarData>("TalentStar");
            Make<ItemValueData>("ItemValue");
            Make<LabourRankingRewardData>("LabourRankingReward");
            Make<VipData>("vip");
            Make<ArenaPosRewardData>("ArenaReward");
            Make<StoryDialogData>("StoryDialog");
            Make<RechargeRewardData>("RechargeReward");
            Make<LabourSkillOpData>("LabourSkillOptions");
            Make<WorldBossRewardData>("WorldBossReward");
            Make<EquipStarSuitData>("EquipStarSuit");
            Make<ExpdData>("Expd");
            Make<PeakLevelData>("PeakLevel");
            Make<PeakSkillData>("PeakSkill");
            Make<TowerStepReward>("TowerStepReward");
            Make<SmeltShopData>("ShopSmelt");
            Make<ShopPointData>("ShopPoint");
            Make<SystemRefreshTime>("SystemRefreshTime");
            Make<CardUpstarData>("CardStar");
            Make<CardAdvancedData>("CardQuality");
            Make<GodAnimalStarupCost>("TalentStarCost");
            Make<GodAnimalData>("AnimalData");
            Make<CardEnchantData>("CardEnchant");
            Make<CardEnhanceData>("CardEnhance");
            Make<CardEnhanceLevelData>("CardEnhanceLevel");
            Make<CardMasterGrowthData>("CardSuit");
            Make<EquipMasterGrowthData>("EquipGreatSuit");
            Make<ItemGiftChooseData>("ItemChoose");
            Make<EmchantShopData>("ShopEnchant");
            Make<SeaRewardData>("SeaReward");
            Make<ExpdReward>("ExpdReward");
            Make<LabourReardData>("LabourReward");
            Make<ModelChangeData>("ModelChange");
            Make<GloryIntData>("GloryInt");
            Make<GloryLanData>("GloryLan");
            Make<GloryPointData>("GloryPoint");
            Make<GloryRewardData>("GloryReward");
            Make<ArtifactTableData>("Artifact");
            Make<ArtifactLevelData>("ArtifactLevel");
            Make<ArtifactSuitData>("ArtifactSuit");
            Make<ArtifacetStrengthenTableData>("ArtifactStrengthen");
            Make<ArtifactStarTableData>("ArtifactStar");
            Make<ArtifactShopData>("ShopArtifact");
            Make<AptitudeTableData>("Aptitudes");
            Make<GemStoneBreak>("GemstoneBreak");
            Make<GemStoneSuit>("GemstoneSuit");
            Make<GemEnhanceProperData>("GemstoneStrengthenData");
            Make<GemEnhanceCostData>("GemstoneStrengthenCost");
            Make<UtilsTweenData>("UtilsTween");
            Make<BagContentData>("Bag");
            Make<GemRewardData>("GemStepReward");
            Make<MineCaveConfigData>("MineCaveConfig");
            Make<MineCaveLevelData>("MineCaveLevel");
            Make<MineConfigData>("MineConfig");
            Make<MineEventData>("MineEvent");
            Make<MetaConfigTableData>("Meta");
            // This line is reached only when no Make call threw, so the count printed equals the
            // number of Make calls above.
            Console.WriteLine("TableBytes: " + s_count + " tables written to " + Application.streamingAssetsPath + "/CsvDataBytes");
            return 0;
        }

        static int s_count;

        static void Make<T>(string name) where T : class, new()
        {
            // A missing text table throws out of Main uncaught, so no table listed after it is
            // written and the run fails instead of returning 0.
            if (!File.Exists(Application.dataPath + "/Resources/Table/" + name + ".txt"))
            {
                throw new FileNotFoundException("no table data", "Assets/Resources/Table/" + name + ".txt");
            }
            // SerializeNow is given the name relative to Resources and without extension, e.g.
            // "Table/Card" for Assets/Resources/Table/Card.txt.
            Singleton<Table<T>>.me.SerializeNow("Table/" + name);
            // Counts only the tables that passed the check and whose SerializeNow returned, for
            // the summary line Main prints.
            s_count++;
        }
    }
}
