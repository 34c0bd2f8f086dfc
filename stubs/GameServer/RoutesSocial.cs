// Stand-in for the game server's shared parts: chat, the arena and cross-server arena ranks (the
// accounts of this server), the three-round arena, rankings and legions, kept across the accounts.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static partial class Routes
    {
        static JObject TopOf(Account a)
        {
            return TopOf(a, "Arena");
        }

        static JObject TopOf(Account a, string arena)
        {
            JObject p = a.Player;
            return new JObject
            {
                ["Pid"] = a.Pid, ["Nick"] = p["User"]["Nick"], ["Level"] = p["TeamLevel"], ["Head"] = p["User"]["HeadPort"], ["Frame"] = p["User"]["Frame"],
                ["Sex"] = p["User"]["Sex"], ["WinTimes"] = 0, ["HistoryTop"] = Rank(a, arena), ["LastTop"] = Rank(a, arena), ["Position"] = Rank(a, arena), ["Fp"] = Power(a),
                ["ServerId"] = 1, ["Vip"] = p["Vip"]
            };
        }

        /// <summary>The account's place (1 the top) in the arena ("Arena") or, its own, in the online arena ("CrossArena").</summary>
        static ref int Place(Account a, string arena)
        {
            if (arena == "Arena") return ref a.ArenaPos;
            return ref a.CrossPos;
        }

        /// <summary>The arena place as the client reads it (Position, HistoryTop): 0 the top.</summary>
        static int Rank(Account a, string arena = "Arena")
        {
            return Place(a, arena) - 1;
        }

        /// <summary>The power of the account's line-up: its heroes' Fp, as the client adds it up (CardUtils.GetSelfEmbattleFp).</summary>
        public static int Power(Account a)
        {
            int fp = 0;
            foreach (JToken id in (JArray)a.Player["Embattle"]["Heros"])
                if (a.Player["Cards"][id.ToString()] != null) fp += (int)a.Player["Cards"][id.ToString()]["Fp"];
            return fp;
        }

        /// <summary>The accounts from the arena's top place down.</summary>
        static JArray Ranked(Ctx c, Func<Account, JToken> f, string arena = "Arena")
        {
            JArray list = new JArray();
            foreach (Account a in c.S.Accounts.OrderBy(a => Place(a, arena))) list.Add(f(a));
            return list;
        }

        /// <summary>A won challenge (the result the client sends back, hp) of a higher-ranked rival (pid) swaps the two ranks;
        /// the rival gets a mail of it; a lost one keeps them; an arena challenge gives arena points. The finish closes the fight its start opened: a record's replay,
        /// which sends one too, opened none and changes nothing.</summary>
        static void Challenge(Ctx c, string arena, Ack id)
        {
            if (c.A.ArenaFight == null) return;
            Account target = ArenaRival(c, c.Long("pid"));
            JObject a = (JObject)c.P[arena];
            bool won = Won(c);
            int before = Place(c.A, arena);
            if (won && target != null && Place(target, arena) < before)
            {
                int pos = Place(target, arena), diff = (int)a["TopData"]["HistoryTop"] - Rank(target, arena);
                Place(target, arena) = before;
                Place(c.A, arena) = pos;
                target.Player[arena]["TopData"]["Position"] = Rank(target, arena);
                c.S.SendMail(target.Uid, "Arena", c.P["User"]["Nick"] + " beat you in the arena; your rank is now " + before + ".", null);
                // a place above the best reached so far, shown as it is (1 the top)
                if (diff > 0)
                    c.Send(arena == "Arena" ? Ack.ACK_ARENA_HISTORY_TOP : Ack.ACK_CROSS_ARENA_HISTORY_TOP, new JObject { ["CurPos"] = pos, ["Diff"] = diff, ["Diamond"] = 0 });
            }
            // the attacker won (IsWin is the attacker's side); DiffPos the places the log's owner rose (less than 0) or fell; PvpCache the fight's start, its replay
            Func<JObject, JObject, bool, int, JObject> log = (me, them, attacker, diff) => new JObject
            {
                ["Time"] = Ctx.Now, ["IsWin"] = won, ["SelfNick"] = me["User"]["Nick"], ["SelfHead"] = me["User"]["HeadPort"], ["SelfSex"] = me["User"]["Sex"],
                ["SelfLevel"] = me["TeamLevel"], ["TargetNick"] = them["User"]["Nick"], ["TargetHead"] = them["User"]["HeadPort"], ["TargetSex"] = them["User"]["Sex"],
                ["TargetLevel"] = them["TeamLevel"], ["DiffPos"] = diff, ["IsAttacker"] = attacker, ["IsRead"] = false, ["PvpCache"] = c.A.ArenaFight
            };
            JObject other = (target ?? c.A).Player;
            (arena == "Arena" ? c.A.ArenaLogs : c.A.CrossLogs).Add(log(c.P, other, true, Place(c.A, arena) - before));
            if (target != null && target != c.A) (arena == "Arena" ? target.ArenaLogs : target.CrossLogs).Add(log(other, c.P, false, before - Place(c.A, arena)));
            c.A.ArenaFight = null;
            a["TopData"]["Position"] = Rank(c.A, arena);
            a["TopData"]["HistoryTop"] = Math.Min((int)a["TopData"]["HistoryTop"], Rank(c.A, arena));
            // the online arena's best place (1 the top) where the glory shop's reward rows read it
            if (arena == "CrossArena") a["HistoryTop"] = (int)a["TopData"]["HistoryTop"] + 1;
            a["DailyTimes"] = (int)a["DailyTimes"] + 1;
            // the challenge's arena points (a won one's more; arena/start sends them as the result screen's row)
            if (arena == "Arena")
            {
                int points = won ? ArenaWinPoints : ArenaLostPoints;
                a["Value"] = (long)a["Value"] + points;
                c.Send(Ack.ACK_ARENA_SCORE, new JObject { ["Id"] = 0, ["Value"] = a["Value"], ["Changed"] = points, ["AddValue"] = a["AddValue"] });
                SendArenaUpdate(c);
            }
            // the places after the fight as the client reads them: TargetPos the player's, SelfPos the rival's
            c.Send(id, new JObject { ["BattleWin"] = won, ["SelfPos"] = Rank(target ?? c.A, arena), ["TargetPos"] = Rank(c.A, arena) });
        }

        /// <summary>The arena points of an arena challenge won and of one lost.</summary>
        public const int ArenaWinPoints = 20, ArenaLostPoints = 10;

        /// <summary>The arena's tries and places as the client refreshes them (ArenaUpdate).</summary>
        static void SendArenaUpdate(Ctx c)
        {
            JObject a = (JObject)c.P["Arena"];
            c.Send(Ack.ACK_ARENA_UPDATE, new JObject
            {
                ["DailyTimes"] = a["DailyTimes"], ["Value"] = a["Value"], ["DefenseEmbattle"] = a["DefenseEmbattle"], ["FailCD"] = a["FailCD"], ["BuyTimes"] = a["BuyTimes"],
                ["HistoryTop"] = a["TopData"]["HistoryTop"], ["LastTop"] = a["TopData"]["LastTop"], ["Position"] = a["TopData"]["Position"], ["WinTimes"] = 0
            });
        }

        /// <summary>The soul stone of the three-round arena's weekly reward: the first hero's (item 10001).</summary>
        const int KofRewardCard = 10001;

        /// <summary>The three-round arena's fights a day (kept as tries left, TodayTimes, as the client reads them), and a
        /// won fight's points and KOF coin.</summary>
        public const int KofTries = 5, KofWinPoints = 10, KofWinCoin = 10;

        /// <summary>
        /// The account's three-round arena standing (Net.Data.KofTop, kept as Kof.Top): made on first use
        /// at grade 1 (DPos, a KofReward row) with that grade's lowest score.
        /// </summary>
        static JObject KofStanding(Ctx c, Account a)
        {
            JObject kof = (JObject)a.Player["Kof"];
            if (kof["Top"] == null)
                kof["Top"] = new JObject
                {
                    ["Score"] = c.T.Int("KofReward", 1, "PointBottom", 0), ["CurScore"] = 0, ["DPos"] = 1, ["HistoryTopDPos"] = 1,
                    ["WinTimes"] = 0, ["PlayTimes"] = 0, ["ComboWinTimes"] = 0, ["ComboLoseTimes"] = 0,
                    ["Bon"] = new JObject { ["Result"] = new JArray(0, 0, 0), ["Type"] = 0, ["Index"] = 0 }
                };
            return (JObject)kof["Top"];
        }

        /// <summary>The standing with its player, its three ready cards and its place (Pos, 1 the top) among the accounts by score.</summary>
        static JObject KofTop(Ctx c, Account a)
        {
            JObject top = KofStanding(c, a);
            top["Pid"] = a.Pid;
            top["Uid"] = a.Uid;
            top["Nick"] = a.Player["User"]["Nick"];
            top["Level"] = a.Player["TeamLevel"];
            top["Head"] = a.Player["User"]["HeadPort"];
            top["Frame"] = a.Player["User"]["Frame"];
            top["LabourId"] = a.Player["Labour"]["Id"];
            top["Labour"] = a.Player["Labour"]["Name"];
            JObject pvp = PvpOf(c, a);
            pvp["Cards"] = new JArray(((JArray)a.Player["Kof"]["ReadyCards"]).Select(id => a.Player["Cards"][id.ToString()] ?? JValue.CreateNull()));
            top["Pvp"] = pvp;
            top["Pos"] = 1 + c.S.Accounts.Count(o => o.Pid < a.Pid ? (int)KofStanding(c, o)["Score"] >= (int)top["Score"] : (int)KofStanding(c, o)["Score"] > (int)top["Score"]);
            return top;
        }

        /// <summary>A KOF rival as it is met: with its three picks in their order (Kof.ReadyCards), its line-up while it has not picked.</summary>
        static Account KofDefender(Account a)
        {
            return Defender(a, new JObject { ["Heros"] = a.Player["Kof"]["ReadyCards"], ["BattleAnimal"] = a.Player["Embattle"]["BattleAnimal"] });
        }

        static JObject PvpOf(Ctx c, Account a)
        {
            JObject p = a.Player;
            JArray cards = new JArray();
            foreach (JToken id in (JArray)p["Embattle"]["Heros"])
                if (p["Cards"][id.ToString()] != null) cards.Add(p["Cards"][id.ToString()]);
            return new JObject
            {
                ["Pid"] = a.Pid, ["Head"] = p["User"]["HeadPort"], ["Frame"] = p["User"]["Frame"], ["Sex"] = p["User"]["Sex"], ["Nick"] = p["User"]["Nick"],
                ["TeamLevel"] = p["TeamLevel"], ["Labour"] = p["Labour"]["Name"], ["Cards"] = cards, ["Animals"] = new JArray(), ["Helpers"] = new JArray(),
                ["FP"] = Power(a), ["TotalFP"] = Power(a), ["VipLevel"] = p["Vip"]
            };
        }

        /// <summary>The arena's rival of pid: an account, else (pid 1-3) the rival the stand-in makes, placed that many after the accounts (in both arenas).</summary>
        static Account ArenaRival(Ctx c, long pid)
        {
            Account a = c.S.FindPid(pid);
            if (a != null || pid < 1 || pid > 3) return a;
            return new Account { Pid = pid, ArenaPos = c.S.Accounts.Count() + (int)pid, CrossPos = c.S.Accounts.Count() + (int)pid, Player = Seed.ArenaRival(c.T) };
        }

        /// <summary>The arenas' rival list: the other accounts, made up to three with the rivals the stand-in makes.</summary>
        static List<Account> ArenaRivals(Ctx c)
        {
            List<Account> rivals = c.S.Accounts.Where(a => a != c.A).ToList();
            for (int pid = 1; rivals.Count < 3; pid++) rivals.Add(ArenaRival(c, pid));
            return rivals;
        }

        /// <summary>An arena's rival as it is listed and met: with its defence line-up there (arena's DefenseEmbattle) where it has set one.</summary>
        static Account ArenaDefender(Account a, string arena)
        {
            return Defender(a, a.Player[arena]?["DefenseEmbattle"]);
        }

        /// <summary>The online arena's points for a fight, won (a sweep counts as won) or lost.</summary>
        const int CrossWinPoints = 10, CrossLosePoints = 5;

        /// <summary>An online arena fight adds its points to the day's (Value); a won one also gives the WinGloryCoin of the
        /// GloryInt row holding the player's place as glory (GloryCoin); sent with the day's tries as the client reads them.</summary>
        static void CrossValue(Ctx c, bool won, int tries)
        {
            JObject arena = (JObject)c.P["CrossArena"];
            arena["Value"] = (int)arena["Value"] + (won ? CrossWinPoints : CrossLosePoints);
            Dictionary<string, string> row = c.T.Rows("GloryInt").FirstOrDefault(g => int.Parse(Get(g, "LevelTop")) <= c.A.CrossPos && c.A.CrossPos <= int.Parse(Get(g, "LevelBottom")));
            if (won && row != null) c.P["GloryCoin"] = (int)c.P["GloryCoin"] + int.Parse(Get(row, "WinGloryCoin"));
            c.Send(Ack.ACK_CROSS_ARENA_VALUE, new JObject { ["DailyTimes"] = tries, ["Value"] = arena["Value"], ["Glory"] = c.P["GloryCoin"], ["AddType"] = 0 });
        }

        static JArray All(Ctx c, Func<Account, JToken> f)
        {
            JArray list = new JArray();
            foreach (Account a in c.S.Accounts) list.Add(f(a));
            return list;
        }

        static Account Target(Ctx c)
        {
            return c.S.FindPid(c.Long("pid")) ?? c.A;
        }

        static JObject ChatOf(Ctx c, string text)
        {
            JObject p = c.P;
            return new JObject
            {
                ["ID"] = c.S.Chat.Count + 1, ["PID"] = c.A.Pid, ["Sex"] = p["User"]["Sex"], ["Nick"] = p["User"]["Nick"], ["HeadPort"] = p["User"]["HeadPort"],
                ["TeamLevel"] = p["TeamLevel"], ["Vip"] = p["Vip"], ["Professtion"] = 0, ["Timestamp"] = Ctx.Now, ["Content"] = text,
                ["Frame"] = p["User"]["Frame"], ["type"] = 0
            };
        }

        /// <summary>The messages of a channel from index from on.</summary>
        static JArray ChatList(List<JObject> list, int from)
        {
            JArray a = new JArray();
            for (int i = Math.Min(from, list.Count); i < list.Count; i++) a.Add(list[i]);
            return a;
        }

        static List<JObject> LabourChat(Ctx c)
        {
            int id = (int)c.P["Labour"]["Id"];
            List<JObject> list;
            if (!c.S.LabourChat.TryGetValue(id, out list)) c.S.LabourChat[id] = list = new List<JObject>();
            return list;
        }

        static void RegisterSocial(Dictionary<string, Action<Ctx>> r)
        {
            // Chat: one world channel and one per legion; a message is kept. Opening a channel sends it
            // whole, a refresh or a message the ones the account has not been sent yet.
            Action<Ctx, bool> world = (c, whole) =>
            {
                c.Send(Ack.ACK_WORLD_CHAT_LIST, new JObject { ["ChatList"] = ChatList(c.S.Chat, whole ? 0 : c.A.WorldChatSent) });
                c.A.WorldChatSent = c.S.Chat.Count;
            };
            Action<Ctx, bool> labour = (c, whole) =>
            {
                c.Send(Ack.ACK_LABOUR_CHAT_LIST, new JObject { ["ChatList"] = ChatList(LabourChat(c), whole ? 0 : c.A.LabourChatSent) });
                c.A.LabourChatSent = LabourChat(c).Count;
            };
            r["chat/worldopen"] = c => world(c, true);
            r["chat/worldref"] = c => world(c, false);
            r["chat/world"] = c =>
            {
                c.S.Chat.Add(ChatOf(c, c.Str("text")));
                world(c, false);
            };
            r["chat/labouropen"] = c => labour(c, true);
            r["chat/labourref"] = c => labour(c, false);
            r["chat/labour"] = c =>
            {
                LabourChat(c).Add(ChatOf(c, c.Str("text")));
                labour(c, false);
            };

            // Arena: the other accounts are the rivals, ranked by when they were made, and where they are fewer than the three
            // the arena reads, rivals the stand-in makes (ArenaRival), placed after the accounts. The arena asks for them as it opens
            // from the activity hall, which marks its feature as visited (bit 4, its SystemUnlock id, of the guide's
            // ClickFunc, which UiMain reads before it prompts for the arena), and sends the player's own place first (ArenaUpdate),
            // which another's won challenge may have changed; its rivals are listed with their defence line-ups.
            r["arena/rand"] = c =>
            {
                JObject g = (JObject)c.P["Guide"];
                g["ClickFunc"] = (long)g["ClickFunc"] | 1L << 4;
                c.Send(Ack.ACK_GUIDE, new JObject { ["Guide"] = g });
                List<Account> rivals = ArenaRivals(c);
                SendArenaUpdate(c);
                c.Send(Ack.ACK_ARENA_RAND, new JObject
                {
                    ["HasNewLog"] = c.A.ArenaLogs.Any(l => !(bool)l["IsRead"]), ["Players"] = new JArray(rivals.Select(TopOf)),
                    ["PvpData"] = new JArray(rivals.Select(a => PvpOf(c, ArenaDefender(a, "Arena"))))
                });
            };
            r["arena/top"] = c => c.Send(Ack.ACK_ARENA_TOP50, new JObject { ["Top"] = Ranked(c, TopOf), ["FPs"] = Ranked(c, a => Power(a)) });
            r["arena/info"] = c =>
            {
                Account a = Target(c);
                c.Send(Ack.ACK_ARENA_PVP, new JObject { ["Pvp"] = PvpOf(c, a), ["Position"] = Rank(a), ["WinTimes"] = 0, ["Fb"] = 0 });
            };
            r["arena/log"] = c => c.Send(Ack.ACK_ARENA_LOG, new JObject { ["Logs"] = c.A.ArenaLogs });
            r["arena/readlog"] = c =>
            {
                foreach (JObject l in c.A.ArenaLogs) l["IsRead"] = true;
                c.Send(Ack.ACK_ARENA_LOG_STATE, new JObject { ["Value"] = 0 });
            };
            r["arena/buytimes"] = c =>
            {
                JObject arena = (JObject)c.P["Arena"];
                arena["BuyTimes"] = (int)arena["BuyTimes"] + 1;
                arena["DailyTimes"] = 0;
                c.Send(Ack.ACK_ARENA_BUYTIME, new JObject { ["DailyTimes"] = 0, ["BuyTimes"] = arena["BuyTimes"] });
            };
            r["arena/resetcd"] = c =>
            {
                JObject arena = (JObject)c.P["Arena"];
                arena["FailCD"] = 0;
                c.Send(Ack.ACK_ARENA_BUYTIME, new JObject { ["DailyTimes"] = arena["DailyTimes"], ["BuyTimes"] = arena["BuyTimes"] });
            };
            r["arena/arenaposreward"] = c =>
            {
                JObject reward = (JObject)c.P["Arena"]["Reward"];
                reward["Bit"] = (uint)reward["Bit"] | (1u << (c.Int("seqid") & 31));
                GiveRow(c, c.T.Row("ArenaReward", c.Int("seqid")));
                c.Send(Ack.ACK_ARENA_POS, reward);
            };

            // the online arena's rivals: the other accounts, made up to three as the arena's (ArenaRival); with the glory held, which its screen shows
            r["cross/rand"] = c =>
            {
                List<Account> rivals = ArenaRivals(c);
                c.Counter("GloryCoin", Ack.ACK_COIN_GLORYCOIN, 0);
                c.Send(Ack.ACK_CROSS_ARENA_RAND, new JObject
                {
                    ["HasNewLog"] = false, ["Players"] = new JArray(rivals.Select(a => TopOf(a, "CrossArena"))), ["PvpData"] = new JArray(rivals.Select(a => PvpOf(c, ArenaDefender(a, "CrossArena"))))
                });
            };
            r["cross/rank"] = c => c.Send(Ack.ACK_CROSS_ARENA_RANK, new JObject { ["Players"] = Ranked(c, a => TopOf(a, "CrossArena"), "CrossArena"), ["MyRank"] = c.A.CrossPos });
            r["cross/info"] = c =>
            {
                Account a = Target(c);
                c.Send(Ack.ACK_CROSS_ARENA_PVP, new JObject { ["Pvp"] = PvpOf(c, a), ["Position"] = Rank(a, "CrossArena"), ["WinTimes"] = 0, ["Fb"] = 0 });
            };
            r["cross/logs"] = c => c.Send(Ack.ACK_CROSS_ARENA_LOGS, new JObject { ["Logs"] = c.A.CrossLogs });
            r["cross/buytimes"] = c =>
            {
                JObject arena = (JObject)c.P["CrossArena"];
                arena["BuyTimes"] = (int)arena["BuyTimes"] + 1;
                arena["DailyTimes"] = 0;
                c.Send(Ack.ACK_CROSS_BATTLETIMES, new JObject { ["Value"] = 0, ["Changed"] = 0 });
            };
            r["cross/sweep"] = c =>
            {
                JObject arena = (JObject)c.P["CrossArena"];
                arena["DailyTimes"] = (int)arena["DailyTimes"] + 1;
                CrossValue(c, true, (int)arena["DailyTimes"]);
            };
            // The day's points rewards (GloryPoint): a row is claimed once (its bit in DailyReward), refused while the day's
            // points are short of its NeedPoint; the claim-all takes each row reached and not yet claimed.
            Func<Ctx, int, string> crossRefusal = (c, id) =>
            {
                string bits = (string)c.P["CrossArena"]["DailyReward"];
                if ((int)c.P["CrossArena"]["Value"] < c.T.Int("GloryPoint", id, "NeedPoint", 0)) return "Not enough points.";
                return SetBitSet(bits, id) == bits ? "Already claimed." : null;
            };
            Action<Ctx, int> crossReward = (c, id) =>
            {
                c.P["CrossArena"]["DailyReward"] = SetBitSet((string)c.P["CrossArena"]["DailyReward"], id);
                c.Send(Ack.ACK_CROSS_BITSETUPDATE, new JObject { ["Bit"] = id });
                GiveRow(c, c.T.Row("GloryPoint", id));
                c.Counter("GloryCoin", Ack.ACK_COIN_GLORYCOIN, c.T.Int("GloryPoint", id, "GloryCoin", 0));
            };
            r["cross/reward"] = c =>
            {
                string refusal = crossRefusal(c, c.Int("id"));
                if (refusal != null) c.Error(refusal);
                else crossReward(c, c.Int("id"));
            };
            r["cross/rewardall"] = c =>
            {
                foreach (Dictionary<string, string> row in c.T.Rows("GloryPoint"))
                {
                    int id;
                    if (int.TryParse(Get(row, "Id"), out id) && crossRefusal(c, id) == null) crossReward(c, id);
                }
            };

            // Three-round arena: each account's standing, a rival drawn from the accounts, a try of the day's taken (refused at 0), a fight of the picks as
            // sent (kept as the rival's line-up) won by the stronger line-up (the client plays the server's result) counted in the standing: a win gives
            // points and KOF coin, the grade (DPos) is the KofReward row whose points hold the score; the grade held gives its frame (TitleFrame id DPos):
            // grade 1's from the start (Seed), a grade risen to once. A buy adds five tries, refused past the vip row's KOF buys.
            r["kof/self"] = c =>
            {
                c.Send(Ack.ACK_KOF_SELF_TOP, new JObject { ["Top"] = KofTop(c, c.A), ["RewardCardId"] = KofRewardCard });
            };
            r["kof/top"] = c => c.Send(Ack.ACK_KOF_TOP, new JObject { ["Top"] = new JArray(c.S.Accounts.Select(a => KofTop(c, a)).OrderBy(t => (int)t["Pos"])) });
            r["kof/rand"] = c =>
            {
                Account a = c.A;
                foreach (Account o in c.S.Accounts)
                    if (o != c.A) a = o;
                c.A.KofRival = a;
                c.P["Kof"]["ReadyCards"] = new JArray(c.Int("id1"), c.Int("id2"), c.Int("id3"));
                c.Send(Ack.ACK_KOF_RAND, new JObject
                {
                    ["Level"] = a.Player["TeamLevel"], ["Nick"] = a.Player["User"]["Nick"], ["Head"] = a.Player["User"]["HeadPort"], ["Frame"] = a.Player["User"]["Frame"]
                });
            };
            r["kof/ready"] = c =>
            {
                Account a = c.A.KofRival ?? c.A;
                JObject kof = (JObject)c.P["Kof"];
                if ((int)kof["TodayTimes"] <= 0)
                {
                    c.Error("No attempts left today.");
                    return;
                }
                kof["Ready"] = true;
                kof["TodayTimes"] = (int)kof["TodayTimes"] - 1;
                c.Send(Ack.ACK_KOF_READY, new JObject
                {
                    ["PvpCache"] = new JObject { ["Self"] = LineUp(c, c.P), ["Target"] = LineUp(c, KofDefender(a).Player), ["Seed"] = BattleSeed(c), ["BattleType"] = 0 },
                    ["Target"] = new JObject
                    {
                        ["Pid"] = a.Pid, ["Uid"] = a.Uid, ["Nick"] = a.Player["User"]["Nick"], ["Level"] = a.Player["TeamLevel"],
                        ["Head"] = a.Player["User"]["HeadPort"], ["Frame"] = a.Player["User"]["Frame"]
                    },
                    ["TodayTimes"] = kof["TodayTimes"]
                });
            };
            r["kof/fight"] = c =>
            {
                c.P["Kof"]["ReadyCards"] = new JArray(c.Int("id1"), c.Int("id2"), c.Int("id3"));
                JObject body = PvpBody(c, KofDefender(c.A.KofRival ?? c.A).Player);
                bool won = (bool)body["Result"]["WinBattle"];
                c.Send(Ack.ACK_KOF_FIGHT, new JObject { ["PvpStruct"] = body["PvpStruct"], ["Result"] = body["Result"] });
                JObject top = KofStanding(c, c.A);
                top["PlayTimes"] = (int)top["PlayTimes"] + 1;
                top["WinTimes"] = (int)top["WinTimes"] + (won ? 1 : 0);
                top["ComboWinTimes"] = won ? (int)top["ComboWinTimes"] + 1 : 0;
                top["ComboLoseTimes"] = won ? 0 : (int)top["ComboLoseTimes"] + 1;
                top["CurScore"] = won ? KofWinPoints : 0;
                top["Score"] = (int)top["Score"] + (int)top["CurScore"];
                Dictionary<string, string> grade = c.T.Rows("KofReward").LastOrDefault(g => int.Parse(g["PointBottom"]) <= (int)top["Score"]);
                int dpos = (int)top["DPos"];
                if (grade != null) top["DPos"] = int.Parse(grade["Grade"]);
                JObject frames = (JObject)c.P["Achievements"]["Frames"];
                if ((int)top["DPos"] > dpos && frames[top["DPos"].ToString()] == null)
                {
                    frames[top["DPos"].ToString()] = 0;
                    c.Send(Ack.ACK_FRAME_NEW, new JObject { ["Id"] = top["DPos"], ["Value"] = 0 });
                }
                top["HistoryTopDPos"] = Math.Max((int)top["HistoryTopDPos"], (int)top["DPos"]);
                if (won) c.Counter("KofCoin", Ack.ACK_KOF_COIN, KofWinCoin);
                top = KofTop(c, c.A);
                c.Send(Ack.ACK_KOF_RESULT, new JObject
                {
                    ["Changed"] = top["CurScore"], ["Score"] = top["Score"], ["DPos"] = top["DPos"], ["HistoryTopDPos"] = top["HistoryTopDPos"], ["Pos"] = top["Pos"],
                    ["WinTimes"] = top["WinTimes"], ["PlayTimes"] = top["PlayTimes"], ["ComboWinTimes"] = top["ComboWinTimes"], ["ComboLoseTimes"] = top["ComboLoseTimes"], ["Bon"] = top["Bon"]
                });
            };
            r["kof/buy"] = c =>
            {
                JObject kof = (JObject)c.P["Kof"];
                if ((int)kof["BuyTimes"] >= int.Parse(c.T.Rows("vip").First(v => v["Level"] == c.P["Vip"].ToString())["KOF"]))
                {
                    c.Error("No purchases left today.");
                    return;
                }
                kof["BuyTimes"] = (int)kof["BuyTimes"] + 1;
                kof["TodayTimes"] = (int)kof["TodayTimes"] + KofTries;
                c.Send(Ack.ACK_KOF_BUY_TIMES, new JObject { ["BuyTimes"] = kof["BuyTimes"], ["TodayTimes"] = kof["TodayTimes"] });
            };

            // Rankings: the accounts by the tab's value, highest first (the arena's by place, the top first); a line-up by its player.
            // type 1 team level, 2 heroes (the line-up's power), 3 arena, 4 best card (its power), 5 mine level, each under its own message.
            r["rank/data"] = c =>
            {
                int type = c.Int("type", 1);
                if (type == 3)
                {
                    c.Send(Ack.ACK_RANK_AREAN, new JObject { ["Top"] = Ranked(c, TopOf), ["FPs"] = Ranked(c, a => Power(a)) });
                    return;
                }
                Ack id = type == 2 ? Ack.ACK_RANK_CARDGRID : type == 4 ? Ack.ACK_RANK_BESTCARD : type == 5 ? Ack.ACK_RANK_MINE : Ack.ACK_RANK_LEVEL;
                string value = type == 2 ? "Fp" : type == 4 ? "Card.Fp" : type == 5 ? "MineLv" : "Level";
                c.Send(id, new JObject
                {
                    ["RankData"] = new JArray(All(c, a => new JObject
                    {
                        ["Pid"] = a.Pid, ["Level"] = a.Player["TeamLevel"], ["Nick"] = a.Player["User"]["Nick"], ["Head"] = a.Player["User"]["HeadPort"],
                        ["Frame"] = a.Player["User"]["Frame"], ["Fp"] = Power(a), ["MineLv"] = a.Player["playMine"]["MineLevel"],
                        ["Card"] = ((JObject)a.Player["Cards"]).Properties().Select(p => p.Value).Where(card => (int)card["Type"] == 1).OrderByDescending(card => (int)card["Fp"]).FirstOrDefault()
                    }).OrderByDescending(row => (int?)row.SelectToken(value) ?? 0))
                });
            };
            r["rank/embattle"] = c =>
            {
                Account a = Target(c);
                JArray cards = new JArray();
                foreach (JProperty card in ((JObject)a.Player["Cards"]).Properties()) cards.Add(card.Value);
                c.Send(Ack.ACK_RANK_EMBATTLE, new JObject { ["Fp"] = Power(a), ["PvpData"] = PvpOf(c, a), ["EmBattle"] = a.Player["Embattle"], ["Cards"] = cards });
            };

            RegisterLabour(r);
        }
    }
}
