// Stand-in for the game server's battles: a fight's start takes the stage's vigour and hands the client the line-ups (the player's
// cards from the card table, the monster groups of the instance table) and the seed; the client fights
// it; the finish records the result it sends and gives the instance's coin, exp and drop. A fight against another
// player that the server decides (the client plays the start's Result) is won by the stronger line-up (no odds are drawn here).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static partial class Routes
    {
        /// <summary>The stage a fight names by its chapter and place in it: the chapter's (Chapter type * 100 + cid) first stage and those after it,
        /// as the client's map counts them (UIInstance: Start + i).</summary>
        static int InstanceId(Ctx c)
        {
            int type = Math.Max(1, c.Int("type", 1));
            return c.T.Int("Chapter", type * 100 + c.Int("cid"), "Start", type * 10000 + c.Int("cid") * 100 + 1) + c.Int("index") - 1;
        }

        /// <summary>A card as a battle takes it (BattleClient.BattleServerCard), its stats from the card table at its level, star and
        /// quality (Seed.Prop, as its Fight.Props: a hero not hurt is at its FinalHp).</summary>
        static JObject BattleCard(Ctx c, JObject card)
        {
            int id = (int)card["Id"], level = (int)card["Level"];
            int hp = Seed.Prop(c.T, card, "CardHp", "HealthGrowth");
            return new JObject
            {
                ["Id"] = id, ["Type"] = card["Type"], ["Skills"] = card["Skills"], ["PassSkills"] = card["PassSkills"], ["ArtifactSkills"] = new JArray(0, 0),
                ["PursuitSkills"] = card["PursuitSkills"], ["Quality"] = card["Quality"], ["Star"] = card["Star"], ["Level"] = level,
                ["MaxHp"] = hp, ["Hp"] = hp, ["Lp"] = card["Lp"], ["Ap"] = Seed.Prop(c.T, card, "Ap", "ApGrowth"), ["Vp"] = 0,
                ["Dpp"] = Seed.Prop(c.T, card, "Dpp", "DppGrowth"), ["Dmp"] = Seed.Prop(c.T, card, "Dmp", "DmpGrowth"),
                ["Sp"] = c.T.Int("Card", id, "Sp", 0), ["Cp"] = c.T.Int("Card", id, "Cp", 0), ["Dcp"] = c.T.Int("Card", id, "Dcp", 0),
                ["Tp"] = Seed.Prop(c.T, card, "Tp", "TpGrowth"), ["Dtp"] = Seed.Prop(c.T, card, "Dtp", "DtpGrowth"), ["Op"] = 0,
                ["Mp"] = c.T.Int("Card", id, "MP", 0), ["Talent"] = card["Talent"], ["Rhp"] = c.T.Int("Card", id, "Rhp", 0),
                ["Rep"] = c.T.Int("Card", id, "Rep", 0), ["Break"] = false
            };
        }

        /// <summary>The cards of a line-up: the requesting side's (self) the form's heros (and the battle animal) as sent, or KOF's
        /// three picks (id1-id3) in their order, else (a start that sends neither) the player's own line-up; a rival's its own line-up.</summary>
        static JArray LineUp(Ctx c, JObject player, bool self = false)
        {
            List<int> ids = new List<int>();
            if (self && c.Has("heros")) ids.AddRange(c.Ints("heros"));
            else if (self && c.Has("id1")) ids.AddRange(new[] { c.Int("id1"), c.Int("id2"), c.Int("id3") });
            else foreach (JToken t in (JArray)player["Embattle"]["Heros"]) ids.Add((int)t);
            int ba = self && c.Has("ba") ? c.Int("ba") : (int)player["Embattle"]["BattleAnimal"];
            if (ba != 0) ids.Add(ba);
            JArray list = new JArray();
            foreach (int id in ids)
            {
                JObject card = id == 0 ? null : player["Cards"][id.ToString()] as JObject;
                if (card != null) list.Add(BattleCard(c, card));
            }
            return list;
        }

        static ulong BattleSeed(Ctx c)
        {
            return (ulong)(Ctx.Now * 7919 + c.A.Pid);
        }

        static void PveStart(Ctx c)
        {
            PveStart(c, true);
        }

        /// <summary>A fight's start; one of an instance needs its row, the legion's and the world boss's fight their own monsters.</summary>
        static void PveStart(Ctx c, bool instance, int id = 0)
        {
            if (id == 0) id = InstanceId(c);
            if (instance && c.T.Row("Instance", id) == null)
            {
                c.Error("no such instance");
                return;
            }
            JArray groups = new JArray();
            int steps = c.T.Int("Instance", id, "StepCount", 3);
            for (int i = 1; i <= steps; i++)
            {
                int g = c.T.Int("Instance", id, "Step" + i, 0);
                if (g != 0) groups.Add(g);
            }
            // The legion's boss (its fight of type 3) keeps its hp between fights, so the client takes each monster's hp from the
            // start (Monsters, by role slot: the monsters of group j at 9 * (j + 1) on): its share of what the dungeon keeps
            // (whole for the world boss, or with no dungeon).
            JArray monsters = new JArray();
            JObject legion = !instance && c.Int("type") == 3 ? LegionOf(c) : null;
            for (int slot = 0; !instance && slot < 9 * (groups.Count + 1); slot++)
            {
                int group = slot < 9 ? 0 : (int)groups[slot / 9 - 1], m = c.T.Int("MonsterGroup", group, "M" + (slot % 9 + 1), 0);
                monsters.Add(new JObject { ["Id"] = m, ["Hp"] = MonsterHp(c, legion, group, slot % 9), ["Mp"] = 0 });
            }
            JArray self = LineUp(c, c.P, true);
            c.A.Fought = self.Select(card => (int)card["Id"]).ToArray();
            c.Send(Ack.ACK_START_INSTANCE, new JObject
            {
                ["InstanceId"] = id,
                ["PveStruct"] = new JObject
                {
                    ["Self"] = self, ["MonsterGroup"] = groups, ["Monsters"] = monsters, ["CallAnimalStep"] = 0, ["StartGroup"] = 0,
                    ["Seed"] = BattleSeed(c), ["BattleType"] = c.Int("battletype"), ["SelfFPBuff"] = 0, ["TargetFPBuff"] = 0, ["DefeatBuff"] = 0
                },
                ["DropPacks"] = new JObject { ["DropCoin"] = c.T.Int("Instance", id, "Coin", 0) }
            });
        }

        /// <summary>The key a stage's fights of the day count under, as the client reads them: the trial's stages (map type 6)
        /// and the divine beasts' (8) under their activity, a training stage (7) under its branch, another stage its own.</summary>
        static int TimesKey(Ctx c, int id)
        {
            int map = c.T.Int("Instance", id, "MapType", 0);
            return map == 6 ? 60000 : map == 7 ? id / 100 * 100 : map == 8 ? 80000 : id;
        }

        /// <summary>A won fight (star above 0) is recorded with its best star and gives the instance's coin and exp (the team's and
        /// each hero's of the fight's start). A
        /// training fight sends the share of its boss's health taken, in percent: a star for each third begun.</summary>
        static void PveFinish(Ctx c)
        {
            int id = InstanceId(c), star = c.Int("star");
            if (c.Int("type", 1) == 7) star = Math.Min(3, (star + 32) / 33);
            if (star <= 0 || c.T.Row("Instance", id) == null) return;
            JObject done = (JObject)c.P["Instance"]["Instances"];
            bool first = done[id.ToString()] == null;
            if (first || (int)done[id.ToString()] < star) done[id.ToString()] = star;
            // The furthest stage reached: of the normal chapters (type 1) or the elite ones (type 2).
            string reached = c.Int("type", 1) == 2 ? "HighChapter" : "Chapter";
            if (first && c.Int("type", 1) <= 2 && (int)c.P["Instance"][reached][0] * 100 + (int)c.P["Instance"][reached][1] < id % 10000)
                c.P["Instance"][reached] = new JArray((id % 10000) / 100, id % 100);
            c.Send(Ack.ACK_INSTANCE, new JObject { ["InstanceId"] = id, ["Star"] = star });
            if (c.Int("type", 1) == 1) AdvanceQuests(c, 3, 1);
            CountTimes(c, id, 1);
            int coin = c.T.Int("Instance", id, "Coin", 0), exp = c.T.Int("Instance", id, "Exp", 0);
            if (coin != 0) c.Coin(coin);
            if (exp != 0)
            {
                TeamExp(c, exp);
                // each hero that fought gains the exp too (ACK_LEVEL_AND_EXP: the win screen's heads)
                foreach (JObject card in (c.A.Fought ?? new int[0]).Select(c.Card))
                    if (card != null && (int)card["Type"] == 1) CardExp(c, card, exp);
            }
            Dictionary<int, int> items = StageDrops(c, id);
            if (first)
            {
                int[] drop = Ints(Get(c.T.Row("Instance", id), "FirstDrop")), counts = Ints(Get(c.T.Row("Instance", id), "FirstDropCount"));
                for (int i = 0; i < drop.Length; i++) items[drop[i]] = items.GetValueOrDefault(drop[i]) + (i < counts.Length ? counts[i] : 1);
            }
            // a hero's id (card type 1) comes as its souls, held or not, after the other items; a divine beast's as the beast
            var souls = items.Where(item => c.T.Int("Card", item.Key, "Type", 0) == 1).ToList();
            foreach (var soul in souls) items.Remove(soul.Key);
            c.Give(items);
            foreach (var soul in souls) c.Item(soul.Key, soul.Value);
        }

        /// <summary>A stage's drop: the items of the DropItem rows its Drop1-Drop5 name, each its Count.</summary>
        static Dictionary<int, int> StageDrops(Ctx c, int id)
        {
            Dictionary<int, int> items = new Dictionary<int, int>();
            for (int d = 1; d <= 5; d++)
            {
                int row = c.T.Int("Instance", id, "Drop" + d, 0);
                int[] ids = c.T.Ints("DropItem", row, "Items"), counts = c.T.Ints("DropItem", row, "Count");
                for (int i = 0; row != 0 && i < ids.Length; i++) items[ids[i]] = items.GetValueOrDefault(ids[i]) + (i < counts.Length ? counts[i] : 1);
            }
            return items;
        }

        /// <summary>The opponent: another account's player when pid names one, else the player's own line-up.</summary>
        static JObject Opponent(Ctx c)
        {
            foreach (string f in new[] { "pid", "id" })
            {
                Account a = c.S.FindPid(c.Long(f));
                if (a != null) return a.Player;
            }
            return c.P;
        }

        static JObject PvpBody(Ctx c)
        {
            return PvpBody(c, Opponent(c));
        }

        static JObject PvpBody(Ctx c, JObject opponent)
        {
            JArray self = LineUp(c, c.P, true), target = LineUp(c, opponent);
            return new JObject
            {
                ["PvpStruct"] = new JObject { ["Self"] = self, ["Target"] = target, ["Seed"] = BattleSeed(c), ["BattleType"] = c.Int("battletype") },
                ["Result"] = new JObject
                {
                    ["ErrorCode"] = 0, ["Self"] = Results(self), ["Target"] = new JArray(), ["WinBattle"] = Strength(self) >= Strength(target), ["TotalSteps"] = 0, ["Star"] = 3,
                    ["TotalRounds"] = 0, ["Statistics"] = new JObject { ["StatsHpList"] = new JArray() }
                },
                ["HardMode"] = 0
            };
        }

        /// <summary>A line-up's strength: its cards' health and attack, as a card's power (Fp) counts them.</summary>
        static long Strength(JArray cards)
        {
            return cards.Sum(card => (long)card["MaxHp"] + (long)card["Ap"]);
        }

        /// <summary>A crusade's fighting cards at the hp and energy kept for them (infos by card id); a fallen one is left out (null).</summary>
        static void ExpdKept(JArray cards, JObject infos)
        {
            for (int i = 0; i < cards.Count; i++)
            {
                JToken info = infos?[cards[i]["Id"].ToString()];
                if (info == null) continue;
                if ((int)info["Hp"] == 0) cards[i] = JValue.CreateNull();
                else
                {
                    cards[i]["Hp"] = info["Hp"];
                    cards[i]["Mp"] = info["Mp"];
                }
            }
        }

        /// <summary>Whether the fight the client reports (hp, a PVPBattleResultData) was won.</summary>
        static bool Won(Ctx c)
        {
            return (bool?)JObject.Parse(c.Str("hp") ?? "{}")["WinBattle"] ?? false;
        }

        /// <summary>An arena's fight start against its rival (an account or one the stand-in makes) with its defence line-up there
        /// (the online arena's on cross/start), kept for its records' replay.</summary>
        static JObject ArenaStart(Ctx c)
        {
            Account rival = ArenaRival(c, c.Long("pid"));
            JObject body = PvpBody(c, rival == null ? c.P : ArenaDefender(rival, c.Path.StartsWith("cross") ? "CrossArena" : "Arena").Player);
            c.A.ArenaFight = body["PvpStruct"];
            return body;
        }

        static JArray Results(JArray cards)
        {
            JArray list = new JArray();
            foreach (JObject card in cards) list.Add(new JObject { ["Id"] = card["Id"], ["Hp"] = card["Hp"], ["Mp"] = card["Mp"] });
            return list;
        }

        static void RegisterBattles(Dictionary<string, Action<Ctx>> r)
        {
            foreach (string kind in new[] { "instance", "activity", "trial", "animal", "break" })
            {
                r[kind + "/start"] = c => { if (TakeVigour(c, InstanceId(c), 1)) PveStart(c); };
                r[kind + "/finish"] = PveFinish;
            }
            r["labour/ifight"] = c => { if (HasTries(c)) PveStart(c, false); };
            r["worldboss/start"] = c => PveStart(c, false, (int)WorldBoss(c)["BossID"]);
            // The world boss: instance 40201, open for Store.WorldBossSeconds (an hour) from the account's start; buying adds a
            // fight, an appointment keeps the line-up to fight with, each answered with the boss's state.
            r["worldboss/open"] = c => SendWorldBoss(c);
            r["worldboss/buytimes"] = c =>
            {
                JObject b = WorldBoss(c);
                b["BuyTimes"] = (int)b["BuyTimes"] + 1;
                b["LeftTimes"] = (int)b["LeftTimes"] + 1;
                SendWorldBoss(c);
            };
            r["worldboss/appointment"] = c =>
            {
                WorldBoss(c)["Appointment"] = new JObject
                {
                    ["PID"] = c.A.Pid, ["Nick"] = c.P["User"]["Nick"], ["Embattle"] = ParseEmbattle(c), ["AutoBuy"] = c.Int("autoBuy") == 1
                };
                SendWorldBoss(c);
            };
            r["worldboss/cancelappointment"] = c =>
            {
                WorldBoss(c)["Appointment"] = null;
                SendWorldBoss(c);
            };
            // The boss fight's result carries the damage the client reports (as the first role's); the fight takes a
            // try and gives the boss instance's coin, its damage adds to the player's total, and the boss's fighters (the
            // accounts) are ranked by their totals.
            r["worldboss/finish"] = c =>
            {
                JObject boss = WorldBoss(c), self = (JObject)boss["SelfDamage"];
                boss["LeftTimes"] = (int)boss["LeftTimes"] - 1;
                c.Coin(c.T.Int("Instance", (int)boss["BossID"], "Coin", 0));
                self["Damage"] = (long)self["Damage"] + c.Long("damage");
                List<JObject> fighters = c.S.Accounts.Where(a => a.WorldBoss != null && (long)a.WorldBoss["SelfDamage"]["Damage"] > 0)
                    .Select(a => (JObject)a.WorldBoss["SelfDamage"]).OrderByDescending(d => (long)d["Damage"]).ToList();
                for (int i = 0; i < fighters.Count; i++) fighters[i]["Rank"] = i + 1;
                boss["Top"] = new JArray(fighters.Take(50).Select(d => d.DeepClone()));
                JObject hp = new JObject { ["RoleIndex"] = 0, ["RoleId"] = 0, ["DamageHp"] = c.Long("damage") };
                c.Send(Ack.ACK_WORLD_BOSS_INSTANCE_FINISH, new JObject
                {
                    ["InstanceId"] = 0, ["Result"] = new JObject { ["Statistics"] = new JObject { ["StatsHpList"] = new JArray(hp) }, ["Winlose"] = true }
                });
                SendWorldBoss(c);
                c.Send(Ack.ACK_WORLD_BOSS_RANK_CHANGE, new JObject
                {
                    ["Self"] = new JObject { ["Rank"] = self["Rank"], ["Head"] = c.P["User"]["HeadPort"], ["Nick"] = c.P["User"]["Nick"] }
                });
            };
            r["instance/sweepnth"] = c => Sweep(c, c.Int("id"), Math.Max(1, c.Int("n", 1)));
            r["instance/reset"] = c =>
            {
                JObject times = (JObject)c.P["Instance"]["HighInstanceResetTimes"];
                string k = c.Int("id").ToString();
                times[k] = (times[k] == null ? 0 : (int)times[k]) + 1;
                c.P["Instance"]["DailyInstanceTimes"][k] = 0;
                c.Send(Ack.ACK_REFTIME_CHANGE, new JObject { ["RefId"] = c.Int("id"), ["Value"] = 0 });
                c.Send(Ack.ACK_HIGH_INSTANCE_RESET_TIMES, new JObject { ["Value"] = times[k] });
            };
            // A chapter's star chest: star is the chest's threshold in the StarPrize row (StarCount); the
            // chest's place (1 to 3) is its bit, and its coin, diamonds and item are given.
            r["instance/prize"] = c =>
            {
                Dictionary<string, string> row = c.T.Row("StarPrize", c.Int("cid"));
                int tier = Array.IndexOf(Ints(Get(row, "StarCount")), c.Int("star")) + 1;
                if (tier == 0)
                {
                    c.Error("no such chest");
                    return;
                }
                JObject prize = (JObject)c.P["Instance"]["StarPrize"];
                string k = c.Int("cid").ToString();
                prize[k] = (prize[k] == null ? 0 : (int)prize[k]) | (1 << tier);
                Func<string, int> at = col => { int[] v = Ints(Get(row, col)); return tier <= v.Length ? v[tier - 1] : 0; };
                if (at("Coin") != 0) c.Coin(at("Coin"));
                if (at("Diamond") != 0) c.Diamond(at("Diamond"));
                c.Give(new Dictionary<int, int> { [at("ItemId")] = at("ItemCount") });
                c.Send(Ack.ACK_STAR_PRIZE, new JObject { ["Id"] = c.Int("cid"), ["Value"] = prize[k], ["Changed"] = 0 });
            };

            // the arena's start also sends the arena points its fight gives (the finish adds them) as the result screens read
            // them, from the start's messages (ACK_ARENA_FIGHT_SCORE, Id 1: arena points)
            r["arena/start"] = c =>
            {
                JObject body = ArenaStart(c);
                c.Send(Ack.ACK_ARENA_FIGHT_SCORE, new JObject { ["Id"] = 1, ["Value"] = (bool)body["Result"]["WinBattle"] ? ArenaWinPoints : ArenaLostPoints });
                c.Send(Ack.ACK_ARENA_START, body);
            };
            // the online arena's start also sends the tries used with this one (its finish counts it), the day's points and the
            // glory its result (the start's) gives, as the client reads them
            r["cross/start"] = c =>
            {
                JObject body = ArenaStart(c);
                CrossValue(c, (bool)body["Result"]["WinBattle"], (int)c.P["CrossArena"]["DailyTimes"] + 1);
                c.Send(Ack.ACK_CROSS_ARENA_START, body);
            };
            // a crusade stage (id, its index) is fought against the rival its expedition drew for it, each side's cards at the hp
            // and energy kept from the stages before (Expd.CardsInfo, the stage's EnemyCardsInfo), a fallen one left out; the rival
            // (a lone player's is itself) fights with its own line-up, the one sent is kept as the crusade's (Expd.Embattle)
            r["expd/start"] = c =>
            {
                JObject expd = (JObject)c.P["Expd"], rival = c.S.FindPid((long)(expd["EnemyCards"].ElementAtOrDefault(c.Int("id"))?["Pid"] ?? 0))?.Player ?? c.P;
                JObject body = PvpBody(c, rival);
                expd["Embattle"] = ParseEmbattle(c);
                ExpdKept((JArray)body["PvpStruct"]["Self"], (JObject)expd["CardsInfo"]);
                ExpdKept((JArray)body["PvpStruct"]["Target"], expd["EnemyCardsInfo"].ElementAtOrDefault(c.Int("id")) as JObject);
                c.Send(Ack.ACK_EXPD_START, body);
            };
            // The tower: the rival chosen (mode 0-2 of the floor's three, all open: HardMode 3 in each answer) is fought, the heroes
            // at the hp and energy the run left them (CardsInfo); a won floor gives mode + 1 stars, moves on a floor, keeps the best
            // floor and stars, offers the TowerBuff rows every third floor. The line-up sent is kept as the tower's (Tower.Embattle)
            // and sent back (ACK_TOWER_EMBATTLE): the next floor's line-up opens with it.
            r["tower/startfight"] = c =>
            {
                JObject body = PvpBody(c), tower = (JObject)c.P["Tower"];
                tower["Mode"] = c.Int("mode");
                tower["Embattle"] = ParseEmbattle(c);
                c.Send(Ack.ACK_TOWER_EMBATTLE, new JObject { ["Embattle"] = tower["Embattle"], ["Fp"] = 0 });
                body["HardMode"] = tower["HardMode"];
                foreach (JObject card in (JArray)body["PvpStruct"]["Self"])
                    if (tower["CardsInfo"][card["Id"].ToString()] is JObject info)
                    {
                        card["Hp"] = info["Hp"];
                        card["Mp"] = info["Mp"];
                    }
                JArray target = new JArray();
                foreach (JToken card in (JArray)tower["EnemyCards"][c.Int("mode")]["Cards"])
                    if (card.Type == JTokenType.Object) target.Add(BattleCard(c, (JObject)card));
                body["PvpStruct"]["Target"] = target;
                c.Send(Ack.ACK_TOWER_START, body);
            };
            // A mine that someone holds is fought against its holder's defence line-up (MineDefender), a free one against its
            // MineConfig instance; each fight counts one of the day's attacks.
            r["minecave/start"] = c =>
            {
                JObject mine;
                c.A.MineFight = c.Int("id");
                c.A.MineSide = null;
                Bump(c.P["playMine"], "AtkTimes");
                if (c.S.Mines.TryGetValue(c.A.MineFight, out mine))
                {
                    JObject body = PvpBody(c, MineDefender(c.S.FindPid((long)mine["MineOwner"]["Pid"])).Player);
                    c.A.MineSide = Defender(c.A, new JObject { ["Heros"] = new JArray(c.Ints("heros")) });
                    c.A.MineWon = (bool)body["Result"]["WinBattle"];
                    c.Send(Ack.ACK_ARENA_START, body);
                }
                else PveStart(c, true, c.T.Int("MineConfig", c.A.MineFight, "InstanceId", 0));
            };
            r["arena/finish"] = c => Challenge(c, "Arena", Ack.ACK_ARENA_FINISH);
            r["cross/finish"] = c => Challenge(c, "CrossArena", Ack.ACK_CROSS_ARENA_FINISH);
            // A crusade stage won gives its Expd row (mode * 100 + stage, as the crusade screen reads it): coin, score, drops;
            // won or lost, the hp and energy the result leaves are kept: the player's heroes (not the spirits, as the client
            // records them) in CardsInfo with their full hp, the rival's in the stage's EnemyCardsInfo.
            r["expd/finish"] = c =>
            {
                JObject expd = (JObject)c.P["Expd"], result = JObject.Parse(c.Str("hp") ?? "{}");
                foreach (JObject card in result["Self"] ?? new JArray())
                    if (c.P["Cards"][card["Id"].ToString()] is JObject own && (int)own["Type"] == 1)
                        expd["CardsInfo"][card["Id"].ToString()] = new JObject { ["Hp"] = card["Hp"], ["Mp"] = card["Mp"], ["MaxHp"] = BattleCard(c, own)["MaxHp"] };
                JObject infos = expd["EnemyCardsInfo"].ElementAtOrDefault((int)expd["Progress"]) as JObject;
                foreach (JObject card in result["Target"] ?? new JArray())
                    if (infos?[card["Id"].ToString()] is JObject info)
                    {
                        info["Hp"] = card["Hp"];
                        info["Mp"] = (int)card["Hp"] == 0 ? 0 : (int)card["Mp"];
                    }
                if (!Won(c))
                {
                    c.Send(Ack.ACK_EXPD_STOP, new JObject { ["Winbattle"] = false, ["Progress"] = expd["Progress"] });
                    return;
                }
                int stage = ((bool)expd["HardMode"] ? 200 : 100) + (int)expd["Progress"] + 1;
                if (c.T.Row("Expd", stage) != null)
                {
                    c.Coin(c.T.Int("Expd", stage, "Coin", 0));
                    c.Counter("ExpdScore", Ack.ACK_EXPD_SCORE, c.T.Int("Expd", stage, "Score", 0));
                    Dictionary<int, int> drops = new Dictionary<int, int>();
                    for (int i = 1; i <= 3; i++) drops[c.T.Int("Expd", stage, "Drop" + i, 0)] = 1;
                    c.Give(drops);
                }
                expd["Progress"] = (int)expd["Progress"] + 1;
                expd["WinCount"] = (int)expd["WinCount"] + 1;
                c.Send(Ack.ACK_EXPD_STOP, new JObject { ["Winbattle"] = true, ["Progress"] = expd["Progress"] });
            };
            r["tower/finishfight"] = c =>
            {
                JObject tower = (JObject)c.P["Tower"];
                foreach (JToken card in JObject.Parse(c.Str("hp") ?? "{}")["Self"] ?? new JArray())
                    tower["CardsInfo"][card["Id"].ToString()] = new JObject { ["Hp"] = card["Hp"], ["Mp"] = card["Mp"] };
                if (!Won(c))
                {
                    c.Send(Ack.ACK_TOWER_STOP, new JObject
                    {
                        ["Win"] = false, ["Progress"] = tower["OneceProgress"], ["Star"] = tower["OneceGetStar"] ?? 0, ["CardsInfo"] = tower["CardsInfo"], ["HardMode"] = tower["HardMode"],
                        ["ECardsInfo"] = new JObject(), ["FightStar"] = 0, ["Reset"] = false
                    });
                    return;
                }
                int cleared = (int)(tower["OneceProgress"] ?? 1), star = (int)(tower["Mode"] ?? 0) + 1;
                tower["OneceProgress"] = cleared + 1;
                tower["OneceGetStar"] = (int)(tower["OneceGetStar"] ?? 0) + star;
                tower["HistoryProgress"] = Math.Max((int)(tower["HistoryProgress"] ?? 0), cleared);
                tower["HardProgress"] = Math.Max((int)(tower["HardProgress"] ?? 0), cleared);
                tower["HistoryStar"] = Math.Max((int)(tower["HistoryStar"] ?? 0), (int)tower["OneceGetStar"]);
                tower["PreviousResult"] = true;
                tower["FreeBox"] = false;
                if (cleared % 3 == 0)
                {
                    JObject buffs = TowerBuffs(c);
                    tower["Buff"] = buffs;
                    tower["BuffCancel"] = false;
                    c.Send(Ack.ACK_TOWER_BUFFINFO, new JObject { ["Ids"] = buffs, ["Index"] = 0 });
                }
                c.Send(Ack.ACK_TOWER_STOP, new JObject
                {
                    ["Win"] = true, ["Progress"] = tower["OneceProgress"], ["Star"] = tower["OneceGetStar"], ["CardsInfo"] = tower["CardsInfo"], ["HardMode"] = tower["HardMode"],
                    ["ECardsInfo"] = new JObject(), ["FightStar"] = star, ["Reset"] = false
                });
                c.Send(Ack.ACK_TOWER_INFO, new JObject { ["Tower"] = tower });
            };
            // A fight for a held mine is kept in the attacker's and the holder's logs and the area's, won or lost as its start
            // decided (the attacker's power the heroes it fought with); a free mine's by the result the client sends.
            r["minecave/finish"] = c =>
            {
                JObject mine;
                bool won = c.A.MineSide == null ? c.Int("result") == 1 : c.A.MineWon;
                if (c.A.MineSide != null && c.S.Mines.TryGetValue(c.A.MineFight, out mine))
                {
                    Account holder = c.S.FindPid((long)mine["MineOwner"]["Pid"]), defender = MineDefender(holder);
                    JObject log = MineLog(c.A.MineFight, won, c.A.MineSide, defender);
                    c.A.MineLogs.Add(log);
                    c.S.MineLogs.Add(log);
                    holder.MineLogs.Add(MineLog(c.A.MineFight, !won, defender, c.A.MineSide));
                }
                if (won) Occupy(c, c.A.MineFight);
                SendMines(c);
            };
        }

        static JObject WorldBoss(Ctx c)
        {
            if (c.A.WorldBoss == null)
                c.A.WorldBoss = new JObject
                {
                    ["BossID"] = 40201, ["Top"] = new JArray(), ["OpenTime"] = c.P["Ext"]["WorldBossOpenTime"], ["CloseTime"] = c.P["Ext"]["WorldBossCloseTime"],
                    ["SelfDamage"] = new JObject { ["PID"] = c.A.Pid, ["Nick"] = c.P["User"]["Nick"], ["Rank"] = 0, ["Damage"] = 0 },
                    ["Appointment"] = null, ["LeftTimes"] = 1, ["RefTime"] = 0, ["BuyTimes"] = 0
                };
            return c.A.WorldBoss;
        }

        static void SendWorldBoss(Ctx c)
        {
            c.Send(Ack.ACK_WORLD_BOSS_INFO, new JObject { ["WorldBoss"] = WorldBoss(c) });
        }

        /// <summary>
        /// A boss whose hours have ended pays each ranked account, once, the WorldBossReward row of its rank by mail (the
        /// row's Item/ItemCount, its SoulCoin as a value of CurrencyType.SoulCoin, 9); its RefTime then passes its close,
        /// after which the client asks for it no more (UiWorldBossData.SendWorldBossOpen).
        /// </summary>
        public static void CloseWorldBosses(Store s)
        {
            foreach (Account a in s.Accounts)
            {
                JObject boss = a.WorldBoss;
                if (boss == null || Ctx.Now < (long)boss["CloseTime"] || (long)boss["RefTime"] > (long)boss["CloseTime"]) continue;
                boss["RefTime"] = Math.Max(Ctx.Now, (long)boss["CloseTime"] + 1);
                int rank = (int)boss["SelfDamage"]["Rank"];
                Dictionary<string, string> row = s.Tables.Rows("WorldBossReward").FirstOrDefault(r => int.Parse(r["LevelTop"]) <= rank && rank <= int.Parse(r["LevelBottom"]));
                if (row == null) continue;
                int[] ids = Ints(Get(row, "Item")), counts = Ints(Get(row, "ItemCount"));
                s.SendMail(a.Uid, "World boss", "The world boss has gone. Your rank: " + rank + ".", ids.Zip(counts, (id, n) => new { id, n }).ToDictionary(x => x.id, x => x.n),
                    new Dictionary<int, int> { [9] = int.Parse(row["SoulCoin"]) });
            }
        }

        /// <summary>Counts n fights of the day of a stage under its key and sends the new count.</summary>
        static void CountTimes(Ctx c, int id, int n)
        {
            JObject daily = (JObject)c.P["Instance"]["DailyInstanceTimes"];
            string k = TimesKey(c, id).ToString();
            daily[k] = (daily[k] == null ? 0 : (int)daily[k]) + n;
            c.Send(Ack.ACK_REFTIME_CHANGE, new JObject { ["RefId"] = TimesKey(c, id), ["Value"] = daily[k] });
        }

        /// <summary>Takes a stage's ConsumeVigour n times, or refuses (false) when vigour is short; spent from full, its
        /// recovery starts now.</summary>
        static bool TakeVigour(Ctx c, int id, int n)
        {
            JObject v = (JObject)c.P["Vigour"];
            int need = c.T.Int("Instance", id, "ConsumeVigour", 0) * n;
            if ((int)v["Value"] < need)
            {
                c.Error("Not enough vigour.");
                return false;
            }
            if ((int)v["Value"] >= (int)v["MaxValue"]) v["LastReTime"] = Ctx.Now;
            AddVigour(c, -need);
            return true;
        }

        /// <summary>Sweeping gives the instance's coin, exp and drop n times and reports each run; it opens the VIP shop. A stage
        /// with a day's count (DailyTimes) is not swept past it, nor one whose vigour is short.</summary>
        static void Sweep(Ctx c, int id, int n)
        {
            int limit = c.T.Int("Instance", id, "DailyTimes", 0);
            if (limit > 0 && (int)(c.P["Instance"]["DailyInstanceTimes"][TimesKey(c, id).ToString()] ?? 0) + n > limit)
            {
                c.Error("No attempts left today.");
                return;
            }
            if (!TakeVigour(c, id, n)) return;
            JObject result = new JObject();
            Dictionary<int, int> drops = StageDrops(c, id);
            for (int i = 0; i < n; i++)
            {
                result[i.ToString()] = new JObject
                {
                    ["coin"] = c.T.Int("Instance", id, "Coin", 0), ["exp"] = c.T.Int("Instance", id, "Exp", 0), ["item"] = JObject.FromObject(drops), ["equip"] = new JArray()
                };
                c.Give(drops);
            }
            int coin = c.T.Int("Instance", id, "Coin", 0), exp = c.T.Int("Instance", id, "Exp", 0);
            if (coin != 0) c.Coin((long)coin * n);
            if (exp != 0) TeamExp(c, exp * n);
            CountTimes(c, id, n);
            c.Send(Ack.ACK_SWEEP_RESULT, new JObject { ["Result"] = result });
            AdvanceQuests(c, 3, n);
            OpenVipShop(c);
        }
    }
}
