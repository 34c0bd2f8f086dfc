// Stand-in for the game server's remaining paths: the expedition, the tower's boxes and buffs, the
// mines, battle combos, video rewards, the summon and the small event screens.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static partial class Routes
    {
        const int ExpdStages = 10;

        /// <summary>An expedition's ten rivals: the other accounts in turn, the player itself when alone; each in six slots,
        /// each card at its full hp (EnemyCardsInfo by card id).</summary>
        static void NewExpedition(Ctx c, bool hard)
        {
            List<Account> rivals = new List<Account>();
            foreach (Account a in c.S.Accounts)
                if (a != c.A) rivals.Add(a);
            if (rivals.Count == 0) rivals.Add(c.A);
            JArray enemies = new JArray(), infos = new JArray();
            for (int i = 0; i < ExpdStages; i++)
            {
                JObject rival = PvpOf(c, rivals[i % rivals.Count]), info = new JObject();
                JArray cards = (JArray)rival["Cards"];
                foreach (JObject card in LineUp(c, rivals[i % rivals.Count].Player))
                    info[card["Id"].ToString()] = new JObject { ["Hp"] = card["MaxHp"], ["Mp"] = 0, ["MaxHp"] = card["MaxHp"] };
                while (cards.Count < 6) cards.Add(JValue.CreateNull());
                enemies.Add(rival);
                infos.Add(info);
            }
            JObject expd = (JObject)c.P["Expd"];
            expd["Progress"] = 0;
            expd["HardMode"] = hard;
            expd["CardsInfo"] = new JObject();
            expd["EnemyCards"] = enemies;
            expd["EnemyCardsInfo"] = infos;
            expd["WinCount"] = 0;
        }

        static void SendExpedition(Ctx c)
        {
            c.Send(Ack.ACK_EXPD_INFO, new JObject { ["Expd"] = c.P["Expd"] });
        }

        static JObject Tower(Ctx c) { return (JObject)c.P["Tower"]; }

        /// <summary>The buffs offered (TowerBuff rows by id), none bought.</summary>
        static JObject TowerBuffs(Ctx c)
        {
            JObject buffs = new JObject();
            foreach (Dictionary<string, string> row in c.T.Rows("TowerBuff")) buffs[Get(row, "Id")] = false;
            return buffs;
        }

        /// <summary>A day turned since the account's last request (or login): its tower starts again from floor 1 with no stars
        /// or buffs, its best floors kept, and the sweep to the best floor is offered again. True when it turned.</summary>
        public static bool NewDay(Account a)
        {
            if (a.Day >= DateTime.UtcNow.Date) return false;
            a.Day = DateTime.UtcNow.Date;
            JObject t = (JObject)a.Player["Tower"];
            foreach (JProperty p in new JObject
            {
                ["OneceProgress"] = 1, ["OneceGetStar"] = 0, ["ConsumStar"] = 0, ["CommonProp"] = new JArray(), ["SpecifyProp"] = new JObject(),
                ["CardsInfo"] = new JObject(), ["FreeBox"] = false, ["SweepDone"] = false, ["SweepBuffDone"] = false, ["SweepBoxDone"] = false,
                ["SweepDiamondBox"] = new JObject()
            }.Properties()) t[p.Name] = p.Value;
            return true;
        }

        /// <summary>The player's mine and the caves (MineCaveConfig) with the mines held in each, shared by the accounts.</summary>
        static void SendMines(Ctx c)
        {
            JObject caves = new JObject();
            foreach (Dictionary<string, string> row in c.T.Rows("MineCaveConfig"))
            {
                JObject held = new JObject();
                foreach (int id in Ints(Get(row, "MineId")))
                {
                    JObject mine;
                    if (c.S.Mines.TryGetValue(id, out mine))
                    {
                        // its holder's power as an attack meets it
                        mine["MineOwner"]["Fp"] = Power(MineDefender(c.S.FindPid((long)mine["MineOwner"]["Pid"])));
                        held[id.ToString()] = mine;
                    }
                }
                caves[row["Id"]] = new JObject
                {
                    ["Id"] = int.Parse(row["Id"]), ["CaveQuality"] = int.Parse(row["CaveQuality"]), ["CaveCount"] = int.Parse(row["CaveCount"]),
                    ["CaveRegion"] = int.Parse(row["CaveRegion"]), ["PlayerNum"] = held.Count, ["LabourName"] = "", ["LabourId"] = 0, ["MemberNum"] = 0,
                    ["MineList"] = held
                };
            }
            c.Send(Ack.ACK_MINECAVE_INFO, new JObject { ["MineInfo"] = c.P["playMine"], ["MineCaveInfo"] = caves });
        }

        /// <summary>A mine's holder as an attack meets it: with its defence line-up (its line-up while that is empty).</summary>
        static Account MineDefender(Account holder)
        {
            return Defender(holder, holder.Player["playMine"]["DefenseEmbattle"]);
        }

        /// <summary>A mine fight as one side's log keeps it (Net.Data.PublicLogItem): its win, the other side as Target.</summary>
        static JObject MineLog(int mine, bool won, Account self, Account target)
        {
            return new JObject
            {
                ["IsRead"] = false, ["IsWin"] = won, ["Time"] = DateTime.UtcNow, ["MineId"] = mine, ["DiffPos"] = 0, ["SelfNick"] = self.Player["User"]["Nick"],
                ["SelfFp"] = Power(self), ["TargetNick"] = target.Player["User"]["Nick"], ["TargetLevel"] = target.Player["TeamLevel"],
                ["TargetHead"] = target.Player["User"]["HeadPort"], ["TargetFrame"] = target.Player["User"]["Frame"], ["TargetFp"] = Power(target)
            };
        }

        /// <summary>How long a mine is held: 48 outputs of ten minutes (the eight hours the mine screen shows).</summary>
        const int HoldSeconds = 8 * 3600;

        /// <summary>A won mine fight: the mine becomes the player's (its former holder's is left without one).</summary>
        static void Occupy(Ctx c, int id)
        {
            JObject old;
            if (c.S.Mines.TryGetValue(id, out old))
            {
                Account holder = c.S.FindPid((long)old["MineOwner"]["Pid"]);
                if (holder != null) holder.Player["playMine"]["MineId"] = 0;
            }
            int mine = (int)c.P["playMine"]["MineId"];
            if (mine != 0) c.S.Mines.Remove(mine);
            JObject labour = (JObject)c.P["Labour"];
            c.S.Mines[id] = new JObject
            {
                ["Id"] = id, ["InstanceId"] = c.T.Int("MineConfig", id, "InstanceId", 0), ["StartTime"] = DateTime.UtcNow, ["OwnTime"] = HoldSeconds, ["CurReward"] = new JObject(),
                ["MineOwner"] = new JObject
                {
                    ["Pid"] = c.A.Pid, ["Nick"] = c.P["User"]["Nick"], ["LabourId"] = labour["Id"], ["LabourName"] = labour["Name"], ["Fp"] = 0,
                    ["MineLevel"] = c.P["playMine"]["MineLevel"]
                }
            };
            c.P["playMine"]["MineId"] = id;
            c.P["playMine"]["MineStartTime"] = DateTime.UtcNow;
        }

        static void RegisterRest(Dictionary<string, Action<Ctx>> r)
        {
            r["expd/open"] = c =>
            {
                if (((JArray)c.P["Expd"]["EnemyCards"]).Count == 0) NewExpedition(c, false);
                SendExpedition(c);
            };
            // A reset counts under 50000, refused when the day's tries (ExtTimes 5 and the VIP level's Expd, as the crusade
            // screen counts them) are used.
            r["expd/reset"] = c =>
            {
                int tries = ((int?)c.P["Ext"]["ExtTimes"]["5"] ?? 0) + int.Parse(c.T.Rows("vip").First(v => v["Level"] == c.P["Vip"].ToString())["Expd"]);
                if ((int)(c.P["Instance"]["DailyInstanceTimes"]["50000"] ?? 0) >= tries)
                {
                    c.Error("No attempts left today.");
                    return;
                }
                CountTimes(c, 50000, 1);
                NewExpedition(c, c.Int("hard") == 1);
                SendExpedition(c);
            };

            // Tower: boxes and sweeps give the TowerReward row whose band (LevelTop to LevelBottom, as the client
            // reads it) holds the best floor reached; buffs are kept by id.
            Action<Ctx> towerReward = c =>
            {
                int floor = Math.Max(1, (int)(Tower(c)["HistoryProgress"] ?? 0)), bottom, top;
                foreach (Dictionary<string, string> row in c.T.Rows("TowerReward"))
                    if (int.TryParse(Get(row, "LevelBottom"), out bottom) && int.TryParse(Get(row, "LevelTop"), out top) && top <= floor && floor <= bottom)
                        GiveRow(c, row, 1);
            };
            // A box reached is free (FreeBox false); each opened after it is a diamond box, counted (DiamondBox), refused
            // past MaxBoxNum. Each gives the reward once (the client's "times" counts the boxes before).
            r["tower/box"] = c =>
            {
                JObject t = Tower(c);
                if ((bool)(t["FreeBox"] ?? false) && (int)(t["DiamondBox"] ?? 0) >= (int)t["MaxBoxNum"])
                {
                    c.Error("No attempts left today.");
                    return;
                }
                towerReward(c);
                t["DiamondBox"] = (bool)(t["FreeBox"] ?? false) ? (int)(t["DiamondBox"] ?? 0) + 1 : 0;
                t["FreeBox"] = true;
                c.Send(Ack.ACK_TOWER_BOX, new JObject { ["DiamondBox"] = t["DiamondBox"], ["FreeBox"] = true });
            };
            // The sweep clears the floors up to the best (HardProgress), each at its hardest rival's three stars; it offers
            // a round of buffs for each third floor (the first now) and a box for each fifth, opened up to ten times.
            r["tower/sweep"] = c =>
            {
                JObject t = Tower(c);
                int best = (int)(t["HardProgress"] ?? 0);
                t["OneceProgress"] = best + 1;
                t["OneceGetStar"] = 3 * best;
                t["SweepDone"] = true;
                t["SweepBuffMax"] = best / 3;
                t["SweepBuffIndex"] = Math.Min(1, best / 3);
                t["Buff"] = TowerBuffs(c);
                towerReward(c);
                c.Send(Ack.ACK_TOWER_INFO, new JObject { ["Tower"] = t });
                c.Send(Ack.ACK_TOWER_SWEEPDONE, new JObject { ["Status"] = true, ["MaxBox"] = best / 5, ["MaxBuff"] = t["SweepBuffMax"] });
            };
            // Each box is opened num times more (mode 1), or box num once (mode 0), up to MaxBoxNum, for the diamonds of
            // SystemRefreshCost 22 by its opens, each open giving the box's reward; refused when each box (mode 0: that box) is
            // opened MaxBoxNum times; mode 2 leaves the boxes.
            r["tower/sweepbox"] = c =>
            {
                JObject t = Tower(c), opened = (JObject)t["SweepDiamondBox"];
                int[] price = Ints(Get(c.T.Row("SystemRefreshCost", 22), "NeedMoney"));
                int mode = c.Int("mode"), max = (int)t["MaxBoxNum"], first = mode == 0 ? c.Int("num") : 1;
                int last = mode == 0 ? first : mode == 1 ? (int)(t["HardProgress"] ?? 0) / 5 : 0, each = mode == 0 ? 1 : c.Int("num");
                if (mode != 2 && Enumerable.Range(first, last - first + 1).All(box => (int)(opened[box.ToString()] ?? 0) >= max))
                {
                    c.Error("No attempts left today.");
                    return;
                }
                for (int box = first; box <= last; box++)
                    for (int n = 0; n < each && (int)(opened[box.ToString()] ?? 0) < max; n++)
                    {
                        int times = (int)(opened[box.ToString()] ?? 0);
                        c.Diamond(-price[Math.Min(times, price.Length - 1)]);
                        opened[box.ToString()] = times + 1;
                        towerReward(c);
                    }
                t["SweepBoxDone"] = mode == 2;
                c.Send(Ack.ACK_TOWER_SWEEPBOXDONE, new JObject { ["Status"] = t["SweepBoxDone"], ["Num"] = opened });
            };
            // Mode 0 offers the next round of buffs, mode 1 ends the buffs.
            r["tower/sweepbuff"] = c =>
            {
                JObject t = Tower(c);
                if (c.Int("mode") == 0)
                {
                    t["SweepBuffIndex"] = (int)(t["SweepBuffIndex"] ?? 0) + 1;
                    t["Buff"] = TowerBuffs(c);
                    c.Send(Ack.ACK_TOWER_BUFFINFO, new JObject { ["Ids"] = t["Buff"], ["Index"] = t["SweepBuffIndex"] });
                    return;
                }
                t["SweepBuffDone"] = true;
                c.Send(Ack.ACK_TOWER_SWEEPBUFFDONE, new JObject { ["Status"] = true });
            };
            // A buff bought adds its property (TowerBuff Property and Value, ValueType 1 a percent) to the team's (cardid 0)
            // or to the hero's, whose hp and energy in the run (CardInfo, BuffMp) come back with it.
            r["tower/bugbuff"] = c =>
            {
                JObject t = Tower(c), prop = new JObject
                {
                    ["IsPercent"] = c.T.Int("TowerBuff", c.Int("id"), "ValueType", 0) == 1, ["Type"] = c.T.Int("TowerBuff", c.Int("id"), "Property", 0),
                    ["Value"] = c.T.Int("TowerBuff", c.Int("id"), "Value", 0)
                };
                string card = c.Int("cardid").ToString();
                if (card == "0") ((JArray)t["CommonProp"]).Add(prop);
                else
                {
                    if (t["SpecifyProp"][card] == null) t["SpecifyProp"][card] = new JArray();
                    ((JArray)t["SpecifyProp"][card]).Add(prop);
                }
                t["Buff"][c.Int("id").ToString()] = true;
                t["ConsumStar"] = (int)(t["ConsumStar"] ?? 0) + c.T.Int("TowerBuff", c.Int("id"), "NeedStar", 0);
                c.Send(Ack.ACK_TOWER_BUFF, new JObject
                {
                    ["CommonProp"] = t["CommonProp"], ["IdStatus"] = t["Buff"], ["Consume"] = t["ConsumStar"] ?? 0, ["CardInfo"] = t["CardsInfo"][card],
                    ["BuffMp"] = t["CardsBuffMp"][card] ?? 0
                });
            };
            r["tower/buffcancel"] = c =>
            {
                Tower(c)["BuffCancel"] = true;
                c.Send(Ack.ACK_TOWER_BUFFCANCEL, new JObject { ["Status"] = true });
            };
            // The tower's ranking: each account's best floor and stars (the client sorts them). Its row draws the head as a
            // card: the default head (1000, no card) is sent as the line-up's first hero.
            r["tower/topdata"] = c => c.Send(Ack.ACK_TOWER_TOPDATA, new JObject
            {
                ["Data"] = All(c, a => new JObject
                {
                    ["Pid"] = a.Pid, ["Nick"] = a.Player["User"]["Nick"], ["Level"] = a.Player["TeamLevel"],
                    ["Head"] = c.T.Row("Card", (int)a.Player["User"]["HeadPort"]) != null ? a.Player["User"]["HeadPort"] : a.Player["Embattle"]["Heros"][0],
                    ["Frame"] = a.Player["User"]["Frame"], ["FP"] = Power(a), ["LabourName"] = a.Player["Labour"]["Name"],
                    ["Progress"] = a.Player["Tower"]["HistoryProgress"] ?? 0, ["Star"] = a.Player["Tower"]["HistoryStar"] ?? 0
                })
            });
            // The player's place in the tower's ranking (1 the top; -1 before a floor is cleared).
            r["tower/selfrank"] = c =>
            {
                Func<Account, int> best = a => (int)(a.Player["Tower"]["HistoryProgress"] ?? 0);
                c.Send(Ack.ACK_TOWER_RANKREWARD, new JObject { ["Index"] = best(c.A) == 0 ? -1 : 1 + c.S.Accounts.Count(a => best(a) > best(c.A)) });
            };
            // Jumping skips to the best floor reached.
            r["tower/jump"] = c =>
            {
                JObject t = Tower(c);
                t["OneceProgress"] = t["HistoryProgress"] ?? 0;
                c.Send(Ack.ACK_TOWER_INFO, new JObject { ["Tower"] = t });
            };
            // A step's reward is claimed once: its bit (the id) set in StepReward, a second claim refused.
            r["tower/stepreward"] = c =>
            {
                JObject t = Tower(c);
                string claimed = SetBitSet((string)t["StepReward"], c.Int("id"));
                if (claimed == (string)t["StepReward"])
                {
                    c.Error("Already claimed.");
                    return;
                }
                t["StepReward"] = claimed;
                GiveRow(c, c.T.Row("TowerStepReward", c.Int("id")));
                c.Send(Ack.ACK_TOWER_STEPREWARD, new JObject { ["Bit"] = c.Int("id") });
            };

            // Mines.
            Action<Ctx> mineInfo = SendMines;
            r["minecave/owner"] = c =>
            {
                Account a = MineDefender(Target(c));
                c.Send(Ack.ACK_MINECAVE_OWNER, new JObject { ["Pvp"] = PvpOf(c, a), ["Fp"] = Power(a) });
            };
            // The mine fights: the player's own (attacker or holder, seen from its side), the area's (all, the attacker's side).
            r["minecave/log"] = c => c.Send(Ack.ACK_BATTLE_LOGS, new JObject { ["Logs"] = c.A.MineLogs });
            r["minecave/arealog"] = c => c.Send(Ack.ACK_BATTLE_LOGS, new JObject { ["BattleType"] = 901, ["Logs"] = new JArray(c.S.MineLogs) });
            r["minecave/buytimes"] = c =>
            {
                JObject m = (JObject)c.P["playMine"];
                Bump(m, "AtkBuyTimes");
                m["AtkTimes"] = 0;
                c.Send(Ack.ACK_MINECAVE_BUYTIMES, new JObject { ["BuyTimes"] = m["AtkBuyTimes"], ["CurTimes"] = 0 });
            };
            // Another hour for the held mine (its OwnTime, which the client counts down), one extension bought.
            r["minecave/addtime"] = c =>
            {
                JObject mine;
                if (c.S.Mines.TryGetValue((int)c.P["playMine"]["MineId"], out mine)) Bump(mine, "OwnTime", 3600);
                Bump(c.P["playMine"], "OwnBuyTimes");
                mineInfo(c);
            };
            // Collecting: the mine's CoinOutput is its coin per ten minutes held (the mine screen's TenMin), raised by the
            // player's mine level (MineCaveLevel CoinNum, hundredths of a percent), given for the whole ten minutes it was
            // held; its CaveMoney, the cave coin (GemCoin) of ten minutes, for the whole ten minutes held, the sum raised likewise
            // (MineCaveLevel CaveMoneyNum, as the mine screen's eight hours show it); the mine is left. It gives 10 mine exp for
            // each ten minutes held too (MineExp, all gathered), and the mine level rises to the last MineCaveLevel row whose
            // CaveExp that reaches.
            r["minecave/settle"] = c =>
            {
                JObject m = (JObject)c.P["playMine"];
                int id = (int)m["MineId"];
                if (id != 0)
                {
                    long held = (long)(DateTime.UtcNow - (DateTime)m["MineStartTime"]).TotalSeconds;
                    int output = c.T.Int("MineConfig", id, "CoinOutput", 0);
                    c.Coin(held / 600 * (output + output * c.T.Int("MineCaveLevel", (int)m["MineLevel"], "CoinNum", 0) / 10000));
                    int cave = (int)(held / 600) * c.T.Int("MineConfig", id, "CaveMoney", 0);
                    c.Counter("GemCoin", Ack.ACK_GEMCOIN, cave + cave * c.T.Int("MineCaveLevel", (int)m["MineLevel"], "CaveMoneyNum", 0) / 10000);
                    c.S.Mines.Remove(id);
                    m["MineExp"] = (int)m["MineExp"] + (int)(held / 600) * 10;
                    while (c.T.Row("MineCaveLevel", (int)m["MineLevel"] + 1) != null && (int)m["MineExp"] >= c.T.Int("MineCaveLevel", (int)m["MineLevel"] + 1, "CaveExp", 0))
                        m["MineLevel"] = (int)m["MineLevel"] + 1;
                }
                m["MineId"] = 0;
                mineInfo(c);
            };
            r["minecave/reward"] = c => c.Send(Ack.ACK_MINECAVE_READ_REWARD, new JObject { ["ReadList"] = new JArray(c.Int("id")) });
            r["minecave/event"] = c => c.Send(Ack.ACK_MINECAVE_EVENTS, new JObject { ["MineEvent"] = new JArray() });
            r["mine/info"] = c => c.Send(Ack.ACK_CROSS_MINE_INFO, new JObject());
            r["mine/search"] = c => c.Send(Ack.ACK_MINE_SEARCH, new JObject());

            // Battle combos: the combo's bit is set in the player's combo log.
            r["battle/combo"] = c =>
            {
                c.P["Battle"]["ComboLog"] = SetBitSet((string)c.P["Battle"]["ComboLog"], c.Int("id"));
                c.Send(Ack.ACK_COMBO, new JObject { ["Id"] = c.Int("id") });
            };
            // The client's own cheat report needs no answer.
            r["battle/cheat"] = c => { };
            // Buying the sacred beasts' fights again: the day's count of their fights (under the key the client
            // reads) is cleared and the purchase counted.
            r["animal/buytimes"] = c =>
            {
                string k = c.Int("id").ToString();
                JObject times = (JObject)c.P["Instance"]["HighInstanceResetTimes"];
                times[k] = (times[k] == null ? 0 : (int)times[k]) + 1;
                c.P["Instance"]["DailyInstanceTimes"][TimesKey(c, c.Int("id")).ToString()] = 0;
                c.Send(Ack.ACK_REFTIME_CHANGE, new JObject { ["RefId"] = TimesKey(c, c.Int("id")), ["Value"] = 0 });
                c.Send(Ack.ACK_HIGH_INSTANCE_RESET_TIMES, new JObject { ["Value"] = times[k] });
            };

            // Video rewards: each ad watched counts one.
            r["watchvideo/info"] = c => c.Send(Ack.ACK_WATCH_VIDEO_INFO, new JObject
            {
                ["IsOpen"] = true, ["WatchTimes"] = c.A.Videos, ["Reward"] = new JObject(), ["CD"] = 0
            });
            r["watchvideo/finish"] = c =>
            {
                string id = c.Int("id").ToString();
                JObject t = c.A.Videos[id] as JObject;
                if (t == null) c.A.Videos[id] = t = new JObject { ["AdId"] = c.Int("id"), ["Times"] = 0, ["LastTime"] = 0 };
                t["Times"] = (int)t["Times"] + 1;
                t["LastTime"] = Ctx.Now;
                c.Send(Ack.ACK_WATCH_VIDEO_END, new JObject { ["IsOpen"] = true, ["WatchTimes"] = c.A.Videos });
            };

            // The summon: plays counted, cast items added.
            Action<Ctx> cast = c => c.Send(Ack.ACK_SUPERCAST_ITEMCOUNT, new JObject { ["Count"] = c.A.CastItems, ["Luck"] = 0, ["PlayTimes"] = c.A.CastPlays });
            r["actv/supercast/castitem"] = cast;
            r["actv/supercast/castitem/add"] = c =>
            {
                c.A.CastItems += Math.Max(1, c.Int("count", 1));
                cast(c);
            };
            r["actv/supercast"] = c =>
            {
                c.A.CastPlays += Math.Max(1, c.Int("count", 1));
                cast(c);
            };
            // A cash product is bought with money, which is never taken here: its whole Limit remains.
            r["cashproduct/remain"] = c =>
            {
                string limit = c.T.Rows("CashProduct").Find(t => Get(t, "ProductId") == c.Str("ProductId")) is Dictionary<string, string> row ? Get(row, "Limit") : "0";
                c.Send(Ack.ACK_CASHPRODUCT_GETREMAIN, new JObject { ["Remain"] = limit, ["Limit"] = limit });
            };

            // The event screens of configured events: no event is configured, so their lists are empty.
            r["event/cfgfinesisterinfo"] = c => c.Send(Ack.ACK_EVENT_FINESISTERINFO, new JObject { ["Info"] = new JArray(), ["First"] = 0 });
            r["event/rouletteinfo"] = c => c.Send(Ack.ACK_EVENT_LUCKDRAWINFO, new JObject { ["Info"] = new JArray(), ["First"] = 0 });
            r["event/rouletteitem"] = c => c.Send(Ack.ACK_EVENT_LUCKDRAWITEM, new JObject { ["Info"] = new JArray() });
            r["event/fptop"] = c => c.Send(Ack.ACK_FP_EVENT_TOP_LIST, new JObject { ["FPPos"] = 0, ["FPList"] = new JArray() });
            r["event/limititemvipcounts"] = c => c.Send(Ack.ACK_EVENT_LIMITVIPCOUNTS, new JObject { ["FPs"] = c.P["Event"]["LimitItemVIPCount"] });
        }

        /// <summary>Sets bit n in a bit set encoded as the client reads it (Int64 count, 64-bit words, base64).</summary>
        internal static string SetBitSet(string encoded, int n)
        {
            byte[] data = System.Convert.FromBase64String(encoded);
            long bits = BitConverter.ToInt64(data, 0);
            if (n < 0 || n >= bits) return encoded;
            int word = 8 + (n / 64) * 8;
            long w = BitConverter.ToInt64(data, word) | (1L << (n % 64));
            Array.Copy(BitConverter.GetBytes(w), 0, data, word, 8);
            return System.Convert.ToBase64String(data);
        }
    }
}
