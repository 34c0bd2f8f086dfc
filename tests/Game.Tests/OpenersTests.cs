using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Client.Data;
using DataMgr;
using UI;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The screens opened from what opens each in the game, with the game started and logged in through
    /// the server stand-in: a click on the object the opener wired to its handler, or the opener's own method
    /// (a reply handler, a part of a screen).
    /// </summary>
    public class OpenersTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                FrameLoop.Step();
                Thread.Sleep(5);
            }
        }

        /// <summary>The start (Player's first scene and its server stand-in), logged in to the main screen.</summary>
        static GameServer.Server LogIn()
        {
            GameServer.Server server = ScreensTests.Start();
            for (int i = 0; i < 3000 && Player.Program.Find("loginBtn") == null; i++) Frames(1);
            Player.Program.Run("type Login Input opener");
            Player.Program.Run("click loginBtn");
            for (int i = 0; i < 3000 && !PanelManage.me.IsVisiblePanelById(PanelID.MainPanel); i++) Frames(1);
            Assert.True(PanelManage.me.IsVisiblePanelById(PanelID.MainPanel));
            return server;
        }

        /// <summary>Opens the opener screen as the game does, then clicks the object it wired to handler (or calls
        /// handler, where the screen wired a lambda or sets the listener later).</summary>
        static void Open(PanelID opener, string handler)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, opener, null, true);
            Frames(30);
            Call(PanelManage.me.getPanelById(opener), handler);
        }

        /// <summary>The opener's own method: a click (or a press held down) on the object wired to it under a screen
        /// or a part, else the call.</summary>
        static void Call(object opener, string method, params object[] args)
        {
            GameObject root = opener is PanelBase panel ? panel.Root : opener is Component c ? c.gameObject : null;
            if (root != null && args.Length == 0)
            {
                foreach (UIEventListener listener in root.GetComponentsInChildren<UIEventListener>(true))
                {
                    if (listener.onClick != null && listener.onClick.Method.Name == method)
                    {
                        Player.Program.Click(listener.gameObject);
                        return;
                    }
                    if (listener.onPress != null && listener.onPress.Method.Name == method)
                    {
                        listener.gameObject.SendMessage("OnPress", true);
                        return;
                    }
                }
            }
            MethodInfo m = opener.GetType().GetMethod(method, Any);
            if (args.Length == 0 && m.GetParameters().Length == 1) args = new object[] { root ?? new GameObject(method) };
            m.Invoke(opener, args);
        }

        static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, Any).GetValue(owner);
        }

        /// <summary>A click on the object at path under a screen.</summary>
        static void Click(PanelID screen, string path)
        {
            Player.Program.Click(PanelTools.Find(PanelManage.me.getPanelById(screen).Root, path));
        }

        /// <summary>The part of a screen (a MonoBehaviour its prefab holds) that opens the next one, the screen open.</summary>
        static T Part<T>(PanelID screen) where T : Component
        {
            GameObject root = Shown(screen).Root;
            return root.GetComponentInChildren<T>(true) ?? root.AddComponent<T>();
        }

        /// <summary>The screen, opened as the game does unless it is open.</summary>
        static PanelBase Shown(PanelID screen)
        {
            if (!PanelManage.me.IsVisiblePanelById(screen)) Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, screen, null, true);
            return PanelManage.me.getPanelById(screen);
        }

        /// <summary>The first chapter's map (art that is not shipped, a placeholder) holds one stage object a stage
        /// of its Chapter row (10101-10102).</summary>
        static void Chapter()
        {
            GameObject map = (GameObject)Resources.Load("UIPrefab/instance/InstanceItem101");
            map.GetComponent<UiInstanceGroup>().InstanceGroup = new[] { map.transform.Find("Mission1").gameObject, map.transform.Find("Mission2").gameObject };
        }

        /// <summary>The line-up of a battle, from the screen that starts it (the stage's, chosen on the map).</summary>
        static void Grid(GridType type, PanelID desc, string handler)
        {
            DataManager.getInstaceDescData().curretInstanceId = GameData.Ins.currentInsanceId = 10101;
            DataManager.getGridData().m_gridType = type;
            Open(desc, handler);
        }

        /// <summary>The card the card screen shows (the player's first), as the card list's click chooses it.</summary>
        static void CardChosen()
        {
            Singleton<UiCardData>.me.card = Singleton<CardList>.me.cards[0];
        }

        /// <summary>A step taken at a team level the player has reached (the system it opens is unlocked, or the
        /// grid still locks its help slots: level 1).</summary>
        static void Level(int teamLevel, Action step)
        {
            int level = Singleton<UserData>.me.player.TeamLevel;
            Singleton<UserData>.me.player.TeamLevel = teamLevel;
            try
            {
                step();
            }
            finally
            {
                Singleton<UserData>.me.player.TeamLevel = level;
            }
        }

        static void China(int accountType, string handler)
        {
            GameData.Ins.m_cnAccountType = accountType;
            Open(PanelID.ChinaRegisterPanel, handler);
        }

        /// <summary>The sea route screen, opened as the main screen's button opens it.</summary>
        static PanelBase Sea()
        {
            Open(PanelID.MainPanel, "GotoSeaway");
            Frames(100);
            return Shown(PanelID.GreatRoute);
        }

        /// <summary>A request of a second player (the rival, at team level 30, where robbing opens) on the sea route,
        /// with the id it sends.</summary>
        static void Rival(GameServer.Server server, string path, string id)
        {
            if (server.Store.Find("rival") == null)
            {
                server.Store.Handle("login", new Dictionary<string, string> { ["uid"] = "rival" });
                server.Store.Find("rival").Player["TeamLevel"] = 30;
            }
            server.Store.Handle(path, new Dictionary<string, string> { ["sid"] = server.Store.Find("rival").Sid, ["id"] = id });
        }

        [Fact]
        public void EachScreenOpensFromItsOpener()
        {
            GameServer.Server server = LogIn();
            // an artifact the server gave, in its bag and as its reply's data trigger adds it to the client's
            var artifact = new Net.Data.Artifect { Id = 900001, ArtifactId = 400101, Level = 1 };
            server.Store.Find("opener").Player["Bag"]["Artifact"][artifact.Id.ToString()] = Newtonsoft.Json.Linq.JObject.FromObject(artifact);
            Singleton<ArtifactList>.me.UpdateArtifectList(artifact);
            var openers = new (PanelID screen, Action open, string shows)[]
            {
                // the main screen's buttons
                (PanelID.ChatSelect, () => Open(PanelID.MainPanel, "OnOpenChatSelectClick"), null),
                (PanelID.UIRelifeMaster, () => Open(PanelID.MainPanel, "OnReLifeShow"), null),
                (PanelID.ActivityMainScenePanel, () => Open(PanelID.MainPanel, "OnActivityShow"), null),
                (PanelID.RoutineRechargeEvent, () => Open(PanelID.MainPanel, "OnShowOneDayRecahrge"), null),
                (PanelID.PeakLevelPanel, () => Open(PanelID.MainPanel, "OnPeakLevelHandle"), "Lv0"),
                // the card screen and what it opens, the rebirth screen and what it opens
                (PanelID.UiCardAdvanceTiShiPanel, () => { CardChosen(); Call(Part<UICardQualityPanel>(PanelID.CardPanel), "OnBtnClicck"); }, "Swordsman"),
                (PanelID.AptitudeMain, () => { CardChosen(); Call(Part<UiCardMain>(PanelID.CardPanel), "OnAptitudeHandle"); }, "Attack"),
                (PanelID.GemSelect, () => { CardChosen(); Call(((UIGemItem[])Field(Part<UiCardMain>(PanelID.CardPanel), "gemItems"))[0], "OnToGemSelectPanle"); }, null),
                (PanelID.ArtifactSelect, () => { CardChosen(); Level(42, () => Call(Shown(PanelID.CardPanel), "OnToArtifactChange")); }, "Sky Blade"),
                (PanelID.ArtifactMain, () => { Call(Part<ArtifactSelectItem>(PanelID.ArtifactSelect), "OnChooseClick"); Frames(100); Level(42, () => Call(Shown(PanelID.CardPanel), "onToArtifactHave")); }, "Sky Blade"),
                (PanelID.RelifeGemSelect, () => Call(Part<UIResolveGemCommon>(PanelID.UIRelifeMaster), "SelectHandel"), null),
                (PanelID.EquipRongLianSelect, () => Open(PanelID.UIRelifeMaster, "OnSelectClick"), null),
                (PanelID.UIUpSuccess, () => { CardChosen(); DataManager.getUiCardAdvancedData().m_showCard = Singleton<UiCardData>.me.card; DataManager.getUiCardAdvancedData().getEnchantData().SendNetMsg(); Frames(100); }, "Swordsman"),
                // the shops: the shop list's tag, then an item of the shop
                (PanelID.NewShopPanel, () => { Open(PanelID.ShopMain2, "OnClick"); Frames(100); }, null),
                (PanelID.NewShopBuyPanel, () => Call(Part<UiShopItem3>(PanelID.NewShopPanel), "OnItemClick"), "Sorceress Soul"),
                // the gem shop opens on its achievements; its toggle shows the goods
                (PanelID.GemModeShopBuy, () => { DataManager.getShopDataManager().OpenShop(NewShopType.NGem); Frames(100); Click(PanelID.NewShopPanel, "ChengJiu"); Call(Part<UiShopItem3>(PanelID.NewShopPanel), "OnItemClick"); }, "Small EXP Potion"),
                (PanelID.ArtifactBuyTip, () => { Shown(PanelID.SelectChest); Click(PanelID.SelectChest, "ArtifactChest"); Call(Shown(PanelID.UIEnchantPanel), "ExchangeHandle"); Call(Shown(PanelID.EnchantShop), "OnItemClick"); Click(PanelID.ChestBuyPanel, "WuPinTu/TuPian"); }, "Sky Blade Piece"),
                // the China login screens, from the register screen
                (PanelID.ChinaLoginPanel, () => Open(PanelID.ChinaRegisterPanel, "OnGotoLoginClick"), null),
                (PanelID.ChinaSelectServerPanel, () => Open(PanelID.ChinaRegisterPanel, "switchPanel"), null),
                (PanelID.ChinaMainPanel, () => China(1, "OnCancleClick"), null),
                (PanelID.ChinaGuestPanel, () => China(2, "OnCancleClick"), null),
                // the activities
                (PanelID.SevenDayLogin, () => Call(new GameObject("UiSaintSeiyaItem").AddComponent<SaintSeiyaItemData>(), "onJumptoLogin"), null),
                (PanelID.ArenaOnline, () => { Open(PanelID.MainPanel, "OnActivityShow"); Click(PanelID.ActivityMainScenePanel, "Grid/Item8"); Level(35, () => Click(PanelID.ActivityMainScenePanel, "GoTo")); }, null),
                (PanelID.ArenaOnlineGridDefend, () => Open(PanelID.ArenaOnline, "OnDefendClick"), null),
                (PanelID.ArenaOnlineJifen, () => Open(PanelID.ArenaOnline, "OnJiFenClick"), null),
                (PanelID.ArenaOnlineRanking, () => { DataManager.getArenaOnlineData().SendAllTopMsg(1); Frames(100); }, "opener"),
                (PanelID.ArenaOnlinePlayerinfo, () => { DataManager.getArenaOnlineData().SendPlayerInfoMsg(1, 1); Frames(100); }, "opener"),
                (PanelID.InstanceBoxTips, () => { Chapter(); Open(PanelID.InstancePanel, "OnCloseButtonPress"); }, "1000"),
                // the line-ups, from the screens that start their battles
                (PanelID.GridInstancePanel, () => Level(1, () => Grid(GridType.InstanceGrid, PanelID.InstanceDescPanel, "OnBagOverFlowHandle")), "Unlocks at level 3."),
                (PanelID.GridTrainPanel, () => Grid(GridType.TrainGrid, PanelID.InstanceDescPanel, "OnBagOverFlowHandle"), null),
                (PanelID.GridHeroTrain, () => Grid(GridType.HeroTrain, PanelID.InstanceDescPanel, "OnBagOverFlowHandle"), null),
                (PanelID.GridLabourInstance, () => Open(PanelID.LabourInsDesc, "OnFightClick"), null),
                (PanelID.GridMineAttackGrid, () => Call(DataManager.getMineData(), "OccupyMine"), null),
                (PanelID.GridEscortAttackShip, () => Level(1, () => { Rival(server, "seaway/selectseaway", "1"); Rival(server, "seaway/selfguard", "1"); Call(Sea(), "OnShipModelClick", server.Store.Find("rival").Pid.ToString()); Frames(100); Level(30, () => Call(Shown(PanelID.GreatBoatDetail), "OnQiangDuoClick")); Frames(100); }), "Unlocks at level 3."),
                (PanelID.GreatMyBoatDefend, () => Level(1, () => { Call(Sea(), "OnHuSongBtnClick"); Frames(100); Call(Shown(PanelID.GreatMyShip), "OnStartBtnClick"); Frames(30); Open(PanelID.GreatLuXian, "OnMyselfHuSongClick"); }), "Unlocks at level 3."),
                (PanelID.GridEscortAttackLand, () => Level(1, () => { Rival(server, "seaway/attackislandstart", "2"); Call(Sea(), "OnIslandModelClick", "2"); Frames(100); Call(Shown(PanelID.GreatRobIsland), "OnRobBtnClick"); }), "Unlocks at level 3."),
                (PanelID.GreatZhenRongGrid, () => Level(1, () => { Call(Sea(), "OnIslandModelClick", "1"); Call(Shown(PanelID.PromptPanel3), "OnClose"); Frames(300); Call(Shown(PanelID.GreatMyIsland), "OnTiaoZhengBtnClick"); }), "Unlocks at level 3."),
                (PanelID.GridMineDefendGrid, () => Level(50, () => { DataManager.getMineData().SendGetMineData(); Frames(100); Open(PanelID.MineMainPanel, "OnDefendGridClick"); }), null),
            };
            List<string> failed = new List<string>();
            foreach (var row in openers)
            {
                try
                {
                    // hidden first, where an earlier row showed it
                    if (PanelManage.me.IsVisiblePanelById(row.screen)) PanelManage.me.getPanelById(row.screen).Root.SetActive(false);
                    row.open();
                    Frames(5);
                    if (!PanelManage.me.IsVisiblePanelById(row.screen)) failed.Add(row.screen + ": not shown");
                    else if (row.shows != null && !Array.Exists(PanelManage.me.getPanelById(row.screen).Root.GetComponentsInChildren<UILabel>(), l => l.text == row.shows))
                        failed.Add(row.screen + ": shows no \"" + row.shows + "\"");
                }
                catch (Exception e)
                {
                    failed.Add(row.screen + ": " + (e.InnerException ?? e));
                }
            }
            Assert.True(failed.Count == 0, string.Join("\n", failed));
        }
    }
}
