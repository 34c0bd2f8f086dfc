// Stand-in for the game server's quests, sign-ins and events: rewards taken from the client's own
// tables and given plainly, each claim recorded on the player.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static partial class Routes
    {
        /// <summary>
        /// Gives the reward a table row names: Coin, Diamond, Vigour, Exp (team), SoulCoin, Card, ItemId with
        /// Count or ItemCount, ItemIdN with ItemNumN or ItemCountN, Item[] with ItemCount[], RewardN =
        /// [id, count] or [kind, id, count] (kind 0 coin, 1 diamond, -1 none).
        /// </summary>
        public static void GiveRow(Ctx c, Dictionary<string, string> row, int times = 1)
        {
            if (row == null) return;
            int n;
            if (int.TryParse(Get(row, "Coin"), out n) && n != 0) c.Coin((long)n * times);
            if (int.TryParse(Get(row, "Diamond"), out n) && n != 0) c.Diamond(n * times);
            if (int.TryParse(Get(row, "Vigour"), out n) && n != 0) AddVigour(c, n * times);
            if (int.TryParse(Get(row, "SoulCoin"), out n) && n != 0) c.Counter("SoulCoin", Ack.ACK_SOUL_COIN, n * times);
            if (int.TryParse(Get(row, "Exp"), out n) && n != 0) TeamExp(c, n * times);
            Dictionary<int, int> items = new Dictionary<int, int>();
            for (int i = 1; i <= 6; i++)
            {
                int id, count;
                if (!int.TryParse(Get(row, "ItemId" + i), out id) || id == 0) continue;
                if (!int.TryParse(Get(row, "ItemNum" + i) ?? Get(row, "ItemCount" + i), out count)) count = 1;
                items[id] = (items.ContainsKey(id) ? items[id] : 0) + count * times;
            }
            int one;
            if (int.TryParse(Get(row, "ItemId"), out one) && one != 0)
            {
                int count;
                if (!int.TryParse(Get(row, "Count") ?? Get(row, "ItemCount"), out count)) count = 1;
                items[one] = (items.ContainsKey(one) ? items[one] : 0) + count * times;
            }
            if (int.TryParse(Get(row, "Card"), out one) && one != 0) c.NewCard(one);
            int[] ids = Ints(Get(row, "Item")), counts = Ints(Get(row, "ItemCount"));
            for (int i = 0; i < ids.Length; i++)
                if (ids[i] != 0) items[ids[i]] = (items.ContainsKey(ids[i]) ? items[ids[i]] : 0) + (i < counts.Length ? counts[i] : 1) * times;
            for (int i = 1; i <= 6; i++)
            {
                int[] reward = Ints(Get(row, "Reward" + i));
                // [kind, id, count] as Utils.RewardItem reads it: kind 0 coin, 1 diamond, -1 none, else the item or card id.
                if (reward.Length == 3 && reward[0] == 0) c.Coin((long)reward[2] * times);
                else if (reward.Length == 3 && reward[0] == 1) c.Diamond(reward[2] * times);
                if (reward.Length < 2 || reward[reward.Length - 2] == 0 || (reward.Length == 3 && reward[0] <= 1)) continue;
                int id = reward[reward.Length - 2];
                items[id] = (items.ContainsKey(id) ? items[id] : 0) + reward[reward.Length - 1] * times;
            }
            c.Give(items);
        }

        static int[] Ints(string cell)
        {
            List<int> list = new List<int>();
            if (cell != null)
                foreach (string s in cell.Split(new[] { ',', '|', ';', ' ', '[', ']' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int v;
                    if (int.TryParse(s, out v)) list.Add(v);
                }
            return list.ToArray();
        }

        /// <summary>Adds team exp, raising the team level by the Exp column of the level table.</summary>
        public static void TeamExp(Ctx c, int n)
        {
            int level = (int)c.P["TeamLevel"], old = level;
            int exp = (int)c.P["TeamExp"] + n;
            int need;
            while ((need = c.T.Int("Level", level, "Exp", 0)) > 0 && exp >= need && c.T.Row("Level", level + 1) != null)
            {
                exp -= need;
                level++;
            }
            c.P["TeamExp"] = exp;
            c.Send(Ack.ACK_TEAM_LEVEL, new JObject { ["Id"] = 0, ["Value"] = exp, ["Changed"] = n });
            if (level == old) return;
            c.P["TeamPreLevel"] = old;
            c.P["TeamLevel"] = level;
            JObject v = (JObject)c.P["Vigour"];
            v["MaxValue"] = c.T.Int("Level", level, "Vigour_Max", (int)v["MaxValue"]);
            // a level risen fills the vigour to the new level's top
            int fill = Math.Max(0, (int)v["MaxValue"] - (int)v["Value"]);
            AddVigour(c, fill);
            c.Send(Ack.ACK_TEAM_LEVEL_UP, new JObject
            {
                ["OldTeamLevel"] = old, ["NewTeamLevel"] = level, ["AddVigour"] = fill, ["CurVigour"] = v["Value"]
            });
        }

        /// <summary>The quests a new player starts with: the first quest of each chain (PreId 0).</summary>
        public static void FirstQuests(Tables t, JObject player)
        {
            JObject quests = (JObject)player["Quest"]["Quests"];
            foreach (Dictionary<string, string> row in t.Rows("Quest"))
                if (Get(row, "PreId") == "0" && Get(row, "Id") != null) quests[Get(row, "Id")] = 0;
        }

        /// <summary>Adds n to the count of each held quest of the QuestType (3: instances won), sent as ACK_QUEST_STATE.</summary>
        public static void AdvanceQuests(Ctx c, int questType, int n)
        {
            JObject quests = (JObject)c.P["Quest"]["Quests"];
            foreach (JProperty q in new List<JProperty>(quests.Properties()))
            {
                if (c.T.Int("Quest", int.Parse(q.Name), "QuestType", 0) != questType) continue;
                q.Value = (int)q.Value + n;
                c.Send(Ack.ACK_QUEST_STATE, new JObject { ["Id"] = int.Parse(q.Name), ["Value"] = q.Value });
            }
        }

        static void FinishQuest(Ctx c, int id)
        {
            JObject quests = (JObject)c.P["Quest"]["Quests"];
            if (quests[id.ToString()] == null) return;
            quests.Remove(id.ToString());
            Dictionary<string, string> row = c.T.Row("Quest", id);
            if (Get(row, "Type") == "1")
            {
                JArray done = (JArray)c.P["Quest"]["FinishedQuests"];
                done.Add(id);
            }
            else c.P["Quest"]["DailyQuests"][id.ToString()] = 1;
            c.Send(Ack.ACK_FINISH_QUEST, new JObject { ["Value"] = id });
            GiveRow(c, row);
            JArray next = new JArray();
            foreach (Dictionary<string, string> r in c.T.Rows("Quest"))
                if (Get(r, "PreId") == id.ToString())
                {
                    quests[Get(r, "Id")] = 0;
                    next.Add(int.Parse(Get(r, "Id")));
                }
            if (next.Count > 0) c.Send(Ack.ACK_QUEST_NEW, new JObject { ["Value"] = next });
        }

        /// <summary>Sets bit of a uint field of owner and returns the field.</summary>
        static uint SetBit(JToken owner, string field, int bit)
        {
            uint v = (uint)owner[field] | (1u << (bit & 31));
            owner[field] = v;
            return v;
        }

        /// <summary>The sign-in calendar: day d gives the d-th row of the item table (its currencies, type 0, left out).</summary>
        static int CheckinItem(Ctx c, int day)
        {
            List<Dictionary<string, string>> rows = c.T.Rows("Item").FindAll(row => Get(row, "ItemType") != "0");
            int id;
            return rows.Count > 0 && int.TryParse(Get(rows[Math.Abs(day) % rows.Count], "Id"), out id) ? id : 0;
        }

        static void RegisterEvents(Dictionary<string, Action<Ctx>> r)
        {
            r["quest/finish"] = c =>
            {
                if (c.P["Quest"]["Quests"][c.Int("id").ToString()] == null) c.Error("no such quest");
                else FinishQuest(c, c.Int("id"));
            };
            r["quest/onekeyget"] = c =>
            {
                foreach (int id in c.Ints("ids")) FinishQuest(c, id);
            };

            // No configured events run here: the configuration holds each event the client reads (keys
            // 1-15 but 6; it always reads key 10) already ended; a claim on any event is refused.
            r["event/cfgeventinfo"] = c =>
            {
                JObject events = new JObject();
                foreach (int key in new[] { 1, 2, 3, 4, 5, 7, 8, 9, 10, 11, 12, 13, 14, 15 })
                    events[key.ToString()] = new JObject
                    {
                        ["Id"] = key, ["StartTime"] = 0, ["EndTime"] = 0, ["Reward"] = new JObject(), ["Reward2"] = new JObject(), ["Desc"] = "",
                        ["CardId"] = 0, ["NeedDiamond"] = 0, ["Exchange"] = new JObject()
                    };
                c.Send(Ack.ACK_EVENT_CFGEVENTINFO, new JObject { ["CnfEvets"] = events, ["EDropRate"] = new JObject(), ["EExtDrop"] = new JObject() });
            };
            r["event/refreshevent"] = c => c.Send(Ack.ACK_EVENT_IDS, new JObject { ["EventIds"] = c.P["Event"]["EventIds"] });
            foreach (string path in new[]
            {
                "event/cfgusecoin", "event/cfgusediamond", "event/cfgrecharge", "event/cfgtotallogin", "event/cfgdiamondroll",
                "event/cfgfinesister", "event/cfgdailyrecharge", "event/fightreward", "event/fightupreward", "event/exchange",
                "event/limititem", "event/limititemvip", "event/usecoin", "event/charge", "event/diamondroll", "event/gainfp",
                "event/openCnfSingleReCharge", "event/roulette", "event/usediamond", "event/dailycharge"
            })
                r[path] = c => c.Error("no such event");

            // Seven-day, monthly and running sign-ins: the day is recorded and the row's reward given.
            r["event/seven"] = c =>
            {
                // A day is claimed once, from that day logged in.
                if ((int)c.P["Other"]["LoginDays"] < c.Int("day") || ((int)c.P["Event"]["SevenLogin"] & (1 << (c.Int("day") & 31))) != 0)
                {
                    c.Error("day not reached");
                    return;
                }
                foreach (Dictionary<string, string> row in c.T.Rows("EventSevenSign"))
                    if (Get(row, "Days") == c.Int("day").ToString()) GiveRow(c, row);
                c.P["Event"]["SevenLogin"] = (int)c.P["Event"]["SevenLogin"] | (1 << (c.Int("day") & 31));
                c.Send(Ack.ACK_EVENT_SEVEN, new JObject { ["SevenLogin"] = c.P["Event"]["SevenLogin"] });
            };
            r["event/opencheckin"] = c =>
            {
                JArray days = new JArray();
                for (int d = 1; d <= DateTime.DaysInMonth(DateTime.UtcNow.Year, DateTime.UtcNow.Month); d++)
                    days.Add(new JObject
                    {
                        ["Mon"] = DateTime.UtcNow.Month, ["Day"] = d, ["Type"] = 1, ["ItemId"] = CheckinItem(c, d), ["Count"] = 1, ["DoubleLevel"] = 0
                    });
                c.Send(Ack.ACK_EVENT_CHECKIN_INFO, new JObject { ["CheckInfo"] = days });
            };
            r["event/checkin"] = c =>
            {
                // Bit 0 marks today signed, bit day the day of the month's calendar.
                SetBit(c.P["Event"], "MonthCheckIn", 0);
                uint v = SetBit(c.P["Event"], "MonthCheckIn", c.Int("day"));
                c.Give(new Dictionary<int, int> { [CheckinItem(c, c.Int("day"))] = 1 });
                c.Send(Ack.ACK_EVENT_CHECKIN, new JObject { ["MonthCheckIn"] = v });
                JObject total = (JObject)c.P["Event"]["TotalCheckIn"];
                total["TotalCount"] = (int)total["TotalCount"] + 1;
                c.Send(Ack.ACK_EVENT_TOTAL_CHECKIN, new JObject { ["TotalCheckIn"] = total });
            };
            r["event/getTotalCheckin"] = c =>
            {
                // The reward of the current row is given; the next row (when the table has one) becomes
                // current, its NeedTime the sign-ins its draw needs (DrawCount, as UISign reads it).
                JObject total = (JObject)c.P["Event"]["TotalCheckIn"];
                GiveRow(c, c.T.Row("CheckinAdd", (int)total["TotalId"]));
                int next = (int)total["TotalId"] + 1;
                if (c.T.Row("CheckinAdd", next) != null) total["TotalId"] = next;
                total["DrawCount"] = c.T.Int("CheckinAdd", next, "NeedTime", int.MaxValue);
                c.Send(Ack.ACK_EVENT_TOTAL_CHECKIN, new JObject { ["TotalCheckIn"] = total });
            };
            // The luxury sign-in: three reward groups for today, group g giving g of the calendar's item,
            // 500g coin and 10g diamonds; a group is claimed (state 2) once bought, which is never here.
            r["event/getBestCheckinInfo"] = c =>
            {
                JArray groups = new JArray();
                for (int g = 1; g <= 3; g++)
                    groups.Add(new JObject
                    {
                        ["Mon"] = DateTime.UtcNow.Month, ["Day"] = DateTime.UtcNow.Day, ["RewardGroup"] = g, ["ProductId"] = 0,
                        ["Reward1"] = new JArray(7, CheckinItem(c, DateTime.UtcNow.Day), g), ["Reward2"] = new JArray(0, 0, 500 * g), ["Reward3"] = new JArray(1, 0, 10 * g)
                    });
                c.Send(Ack.ACK_EVENT_BEST_CHECKIN_INFO, new JObject { ["CheckInfo"] = groups });
                c.Send(Ack.ACK_EVENT_BEST_CHECKIN, new JObject { ["BestCheckIn"] = c.P["Event"]["BestCheckIn"] });
            };
            r["event/openBestCheckin"] = c =>
            {
                JObject best = (JObject)c.P["Event"]["BestCheckIn"];
                int g = c.Int("rewardGroup");
                best[g.ToString()] = 2;
                c.Give(new Dictionary<int, int> { [CheckinItem(c, DateTime.UtcNow.Day)] = g });
                c.Coin(500 * g);
                c.Diamond(10 * g);
                c.Send(Ack.ACK_EVENT_BEST_CHECKIN, new JObject { ["BestCheckIn"] = best });
            };
            r["event/dailylogin"] = c =>
            {
                uint v = SetBit(c.P["Event"], "DailyLoginRewardBit", c.Int("dayid"));
                c.Send(Ack.ACK_EVENT_DAILY_LOGIN_BIT, new JObject { ["Id"] = v });
            };

            // Online reward: a wheel of the OnlineReward rows (one prize a row, Online the minutes its step
            // waits); each claim takes the first prize not yet taken (Bit, by GiftSeq; Position the
            // prize's place), and the next step's wait starts. Step is the claims made, -1 once all are.
            r["event/onlinerewardItem"] = c =>
            {
                JArray info = new JArray(), times = new JArray();
                foreach (Dictionary<string, string> row in c.T.Rows("OnlineReward"))
                {
                    int coin, diamond;
                    int.TryParse(Get(row, "Coin"), out coin);
                    int.TryParse(Get(row, "Diamond"), out diamond);
                    info.Add(new JObject
                    {
                        ["Id"] = int.Parse(Get(row, "GiftSeq")), ["RewardType"] = coin > 0 ? 0 : diamond > 0 ? 1 : 7, ["RewardId"] = int.Parse(Get(row, "ItemId1") ?? "0"),
                        ["RewardNum"] = coin > 0 ? coin : diamond > 0 ? diamond : int.Parse(Get(row, "ItemNum1") ?? "0")
                    });
                    times.Add(int.Parse(Get(row, "Online")));
                }
                c.Send(Ack.ACK_ONLINE_ROLLITEM, new JObject { ["Info"] = info, ["Times"] = times });
                c.Send(Ack.ACK_ONLINE_REWARD, new JObject { ["OnlineReward"] = c.P["Event"]["OnlineReward"] });
            };
            r["event/onlinereward"] = c =>
            {
                JObject o = (JObject)c.P["Event"]["OnlineReward"];
                List<Dictionary<string, string>> rows = c.T.Rows("OnlineReward");
                int place = rows.FindIndex(row => ((uint)o["Bit"] & (1u << int.Parse(Get(row, "GiftSeq")))) == 0);
                if ((int)o["Step"] == -1 || place < 0)
                {
                    c.Error("no reward left");
                    return;
                }
                GiveRow(c, rows[place]);
                SetBit(o, "Bit", int.Parse(Get(rows[place], "GiftSeq")));
                o["Position"] = place + 1;
                o["Step"] = (int)o["Step"] + 1 < rows.Count ? (int)o["Step"] + 1 : -1;
                o["BeginTime"] = Ctx.Now;
                o["OnlineTime"] = 0;
                c.Send(Ack.ACK_ONLINE_REWARD, new JObject { ["OnlineReward"] = o });
            };
            // A carnival task is claimed once, when done: Type 1 the team level FinishValue, 2 the
            // stage FinishId won; other types are not checked.
            r["event/carnival"] = c =>
            {
                JObject carnivals = (JObject)c.P["Event"]["Carnivals"];
                Dictionary<string, string> task = c.T.Row("CarnivalReward", c.Int("id"));
                string type = Get(task, "Type");
                if (task == null || carnivals[c.Int("id").ToString()] != null
                    || (type == "1" && (int)c.P["TeamLevel"] < int.Parse(Get(task, "FinishValue")))
                    || (type == "2" && c.P["Instance"]["Instances"][Get(task, "FinishId")] == null))
                {
                    c.Error("task not done");
                    return;
                }
                carnivals[c.Int("id").ToString()] = 1;
                GiveRow(c, c.T.Row("CarnivalReward", c.Int("id")));
                c.Send(Ack.ACK_CARNIVAL, new JObject { ["Carnivals"] = carnivals });
            };
            // Growth fund: bit 0 is the purchase (made with diamonds in the game), bit level the claims.
            r["event/buyfund"] = c =>
            {
                uint v = SetBit(c.P["Event"], "GrowthFund", 0);
                c.Send(Ack.ACK_EVENT_GROWTHFUND, new JObject { ["Value"] = v });
            };
            // A claim names its row by NeedLevel; the row's ID is its bit.
            r["event/fund"] = c =>
            {
                foreach (Dictionary<string, string> row in c.T.Rows("GrowthFund"))
                {
                    int id;
                    if (Get(row, "NeedLevel") != c.Int("level").ToString() || !int.TryParse(Get(row, "ID"), out id)) continue;
                    SetBit(c.P["Event"], "GrowthFund", id);
                    GiveRow(c, row);
                }
                c.Send(Ack.ACK_EVENT_GROWTHFUND, new JObject { ["Value"] = c.P["Event"]["GrowthFund"] });
            };
            // A VIP gift is bought for its NeedDiamond and gives its VipLevel row's rewards.
            r["event/vippackage"] = c =>
            {
                c.Diamond(-c.T.Int("VipLevel", c.Int("vippkgid"), "NeedDiamond", 0));
                GiveRow(c, c.T.Row("VipLevel", c.Int("vippkgid")));
                uint v = SetBit(c.P["Event"], "VipGift", c.Int("vippkgid"));
                c.Send(Ack.ACK_EVENT_VIPPKG, new JObject { ["Value"] = v });
            };
            // Month cards, first-charge gifts and daily charge rewards follow a payment, which is never
            // made here: their state stays unbought and a claim is refused.
            r["event/monthcard"] = c => c.Error("not bought");
            r["event/getfcgifts"] = c => c.Error("not charged");
            r["event/claimfcreward"] = c => c.Error("not charged");
            // The first-charge gifts are those of the FirstCharge activity's rows (GiftTypeN: 1 item, 2 diamond, 3 card, 4 coin).
            r["event/fcgiftsinfo"] = c =>
            {
                JArray gifts = new JArray();
                foreach (Dictionary<string, string> row in c.T.Rows("Activity").FindAll(t => Get(t, "ActivityId") == "FirstCharge"))
                    for (int i = 1; i <= 4; i++)
                    {
                        int id, n;
                        if (!int.TryParse(Get(row, "GiftNum" + i), out n) || n <= 0) continue;
                        int.TryParse(Get(row, "GiftId" + i), out id);
                        gifts.Add(new JObject { ["Type"] = GiftType(Get(row, "GiftType" + i)), ["ItemId"] = id, ["Count"] = n, ["DoubleLevel"] = 0 });
                    }
                c.Send(Ack.ACK_EVENT_FIRSTCHARGE_GIFTS, new JObject { ["Gifts"] = gifts });
            };
            r["event/fcrewardsinfo"] = c => c.Send(Ack.ACK_EVENT_FIRSTCHARGES_GIFTS, new JObject { ["List"] = new JArray() });
            r["event/dailychargeupdate"] = c => c.Send(Ack.ACK_DAILYCHARGE, (JObject)c.P["Event"]["DailyReward"]);
            r["event/cfgdailyrechargerefresh"] = c => c.Send(Ack.ACK_EVENT_CFGDAILYRECHARGE, (JObject)c.P["Event"]["CnfDailyRecharge"]);
        }
    }
}
