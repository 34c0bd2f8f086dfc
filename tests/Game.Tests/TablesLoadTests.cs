using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using BattleClient;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The tables as the start loads them: TableManager.Init reads every CsvDataBytes/NAME.bytes that the
    /// TableBytes build step made from Assets/Resources/Table/NAME.txt.
    /// </summary>
    public class TablesLoadTests
    {
        static readonly object s_lock = new object();
        static bool s_loaded;
        static bool s_completeSent;
        static int s_progressEvents;

        /// <summary>
        /// Listens from the start of the test process, ahead of the loading screen's own listeners.
        /// </summary>
        [ModuleInitializer]
        internal static void ListenFromTheStart()
        {
            ObserverEvent.AddEventListener(SLG.eEventType.LoadCsvComplete, args => s_completeSent = true);
            ObserverEvent.AddEventListener(SLG.eEventType.LoadCsvProgress, args => s_progressEvents++);
        }

        /// <summary>
        /// Starts the game as the player does, once: the Game's Start adds PanelInit, which opens the
        /// loading screen, whose show runs TableManager.Init. The frame loop runs until LoadCsvComplete.
        /// </summary>
        static void LoadTables()
        {
            lock (s_lock)
            {
                if (s_loaded) return;
                s_loaded = true;
                if (global::Game.Ins == null)
                {
                    new GameObject("Game").AddComponent<global::Game>();
                }
                else
                {
                    // An earlier test made the Game, and the start runs once in a process (GuideManager.Init):
                    // the load it began ends, then the tables load again as the loading screen loads them.
                    int wait = 0;
                    do
                    {
                        FrameLoop.Step();
                        Thread.Sleep(5);
                    }
                    while (++wait < 3000 && TableManager.me.GetLoadTablesCount() > 0);
                    s_completeSent = false;
                    s_progressEvents = 0;
                    global::Game.Ins.starupStartCoroutine(TableManager.me.Init());
                }
                for (int frame = 0; frame < 3000 && !s_completeSent; frame++)
                {
                    FrameLoop.Step();
                    // The rows are read on the thread pool; a little real time lets them finish before
                    // Init checks for the last one, as the frames of a device would.
                    Thread.Sleep(5);
                }
            }
        }

        [Fact]
        public void InitLoadsEveryTableAndSendsLoadCsvComplete()
        {
            LoadTables();

            Assert.True(s_completeSent);
            Assert.Equal(130, s_progressEvents);
            Assert.Equal(0, GameData.Ins.numThreads);
            Assert.Equal(0, TableManager.me.GetLoadTablesCount());
        }

        /// <summary>A table's bytes that read as no table (an empty file) leave it unread and end their thread, so the load
        /// still ends.</summary>
        [Fact]
        public void BytesThatReadAsNoTableEndTheirThread()
        {
            int threads = GameData.Ins.numThreads;
            typeof(Table<UnreadRow>).GetMethod("ProcessTableDataFile", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(Singleton<Table<UnreadRow>>.me, new object[] { new byte[0] });
            for (int wait = 0; wait < 400 && GameData.Ins.numThreads > threads; wait++) Thread.Sleep(5);
            Assert.Equal(threads, GameData.Ins.numThreads);
        }

        public class UnreadRow
        {
            public int Id { get; set; }
        }

        [Fact]
        public void ReadsACardItsSkillAndTheFirstInstanceById()
        {
            LoadTables();

            CardTableData card = Table<CardTableData>.me.GetById(10001);
            Assert.Equal("Swordsman", card.CardName);
            SkillTableData skill = Table<SkillTableData>.me.GetById(card.NormalSkill);
            Assert.Equal("Slash", skill.SkillName);
            Assert.Equal(1, skill.Level);
            InstanceData instance = Table<InstanceData>.me.GetById(10101);
            Assert.Equal(2, instance.StepCount);
            Assert.Equal(new[] { 10001, 10002 }, instance.BestHeros);
            Assert.NotNull(Table<MonsterGroupData>.me.GetById(instance.Step1));
            Assert.Null(Table<CardTableData>.me.GetById(99999));
        }

        /// <summary>
        /// The rows the jobs look up by the keys their code builds, to the furthest a new player can take them: the
        /// equipment's star bonuses and costs (quality * 100 + star), the held gems' breaks, the skills to the slot's
        /// top level, the heroes' strengthen blocks, the trial's rewards and previews, training branch 2, each crusade
        /// stage, chapter 2, the shops' refresh times, the guild's, gem and glory shops' reward tabs, the starting head, the prices
        /// of the equipment's star materials (read when short) and of the guild shop's goods, and of each of the day's six island robs.
        /// </summary>
        [Fact]
        public void EachJobFindsItsRowsByTheKeysItsCodeBuilds()
        {
            LoadTables();

            EquipmentData sword = Table<EquipmentData>.me.GetById(200101);
            int maxStar = new Client.Data.UiEquipStrengthData().getMaxUpStarNum(sword.Quality);
            Assert.True(sword.AddadAttr1Value.Length > maxStar && sword.AddadAttr2Value.Length > maxStar && sword.StarAttr2 != 0);
            for (int star = 0; star <= maxStar * 10; star++) Assert.NotNull(Table<EquipStarLevelData>.me.GetById(sword.Quality * 100 + star));
            foreach (int gem in new[] { 31001, 32001 }) Assert.NotNull(Table<GemStoneBreak>.me.GetById(gem * 100));
            foreach (int hero in new[] { 10001, 10002, 10003 })
            {
                for (int slot = 1; slot <= 3; slot++) Assert.NotNull(Table<SkillTableData>.me.GetById((hero * 10 + slot) * 1000 + 80));
                Client.Data.StrengthenData.getProValue(hero, Table<CardEnhanceLevelData>.me.datas.Length, 1);
            }
            foreach (InstanceData stage in Table<InstanceData>.me.datas)
                if (stage.MapType == 6) Assert.True(stage.Exp > 0 && stage.Coin > 0 && Table<ItemData>.me.GetById(stage.FirstDrop[0]) != null, stage.Name);
            foreach (int item in new[] { 10012, 10013, 10014, 9001, 9002, 9003 }) Assert.NotNull(Table<ItemData>.me.GetById(item));
            for (int stage = 1; stage <= 6; stage++) Assert.NotNull(Table<InstanceData>.me.GetById(70200 + stage));
            for (int stage = 1; stage <= 10; stage++) Assert.True(Table<ExpdData>.me.GetById(100 + stage) != null && Table<ExpdData>.me.GetById(200 + stage) != null);
            InstanceChapterData chapter2 = Table<InstanceChapterData>.me.GetById(102);
            Assert.Equal(Table<InstanceData>.me.GetById(Table<InstanceChapterData>.me.GetById(101).End).NextId, chapter2.Start);
            Assert.NotNull(Table<InstanceData>.me.GetById(chapter2.End));
            Assert.NotNull(Table<StarPrizeData>.me.GetById(102));
            foreach (int shop in new[] { 1, 2, 3, 4, 5, 6, 8, 9, 10, 11, 12 }) Assert.NotEmpty(Table<SystemRefreshTime>.me.GetById(shop).Time);
            Assert.NotEmpty(Table<LabourReardData>.me.datas);
            Assert.NotEmpty(Table<GemRewardData>.me.datas);
            Assert.NotEmpty(Table<GloryRewardData>.me.datas);
            foreach (EquipmentData equip in Table<EquipmentData>.me.datas)
                Assert.True(Table<ItemValueData>.me.GetById(equip.BaseItem) != null && Table<ItemValueData>.me.GetById(equip.SpecialItem) != null, equip.Name);
            foreach (ShopLabourData goods in Table<ShopLabourData>.me.datas) Assert.NotEqual(0, Table<ItemValueData>.me.GetById(goods.ItemId).LabourCoin);
            foreach (int rob in new[] { 26, 27 }) Assert.Equal(6, Table<SystemRefreshCostData>.me.GetById(rob).NeedMoney.Length);
            Assert.Equal("Figure1000", Utils.GetHeadName(1000));
        }

        [Fact]
        public void StringManagerGivesTheLoginPromptFromTheStringTable()
        {
            LoadTables();

            Assert.Equal("Please enter an account name.", StringManager.me.GetById(StringIndex.Name611));
        }

        /// <summary>
        /// Each StringIndex and MetaConfigIndex member that the game's sources name resolves through its
        /// manager: a missing row throws KeyNotFoundException, as on the screen that reads it.
        /// </summary>
        [Fact]
        public void EveryStringAndMetaIdTheCodeReadsHasARow()
        {
            LoadTables();

            string root = Path.GetDirectoryName(Application.dataPath);
            var missing = new SortedSet<string>();
            foreach (string file in Directory.GetFiles(Path.Combine(root, "src"), "*.cs", SearchOption.AllDirectories))
            {
                string source = File.ReadAllText(file);
                foreach (Match read in Regex.Matches(source, @"(StringIndex|MetaConfigIndex)\.Name(\d+)"))
                {
                    int id = int.Parse(read.Groups[2].Value);
                    try
                    {
                        if (read.Groups[1].Value == "StringIndex") StringManager.me.GetById(id);
                        else MetaConfigManager.me.GetById((MetaConfigIndex)id);
                    }
                    catch (KeyNotFoundException)
                    {
                        missing.Add(read.Value);
                    }
                }
            }
            Assert.Empty(missing);
        }
    }
}
