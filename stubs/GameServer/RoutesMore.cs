// Stand-in for the game server's server-run activities, smelting, rebirth and breaking down, orders
// and crash reports: each applied plainly to the player (no costs, odds or limits); an order is only
// recorded, never paid.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static partial class Routes
    {
        static void RegisterMore(Dictionary<string, Action<Ctx>> r)
        {
            // The activities in force are the Valid rows of the Activity table, one activity per
            // ActivityId with its rows as tasks; a task not yet claimed can be claimed once its
            // condition is met (Met).
            r["actv/all"] = c => c.Send(Ack.ACK_GET_ALL_ACTIVITY, new JObject { ["List"] = Activities(c, null) });
            r["actv/single"] = c => c.Send(Ack.ACK_ACTV_SINGLE_ACTIVITY, new JObject { ["List"] = Activities(c, c.Str("id")) });
            r["actv/claim"] = c =>
            {
                Dictionary<string, string> row = c.T.Rows("Activity").Find(t => Get(t, "ActivityId") == c.Str("id") && Get(t, "TaskId") == c.Str("taskId"));
                string key = c.Str("id") + "/" + c.Str("taskId");
                if (row == null || c.A.ActvClaimed[key] != null)
                {
                    c.Error(row == null ? "no such task" : "claimed");
                    return;
                }
                c.A.ActvClaimed[key] = true;
                for (int i = 1; i <= 4; i++)
                {
                    int id, n;
                    if (!int.TryParse(Get(row, "GiftId" + i), out id) || !int.TryParse(Get(row, "GiftNum" + i), out n) || n <= 0) continue;
                    switch (GiftType(Get(row, "GiftType" + i)))
                    {
                        case 2: c.Diamond(n); break;
                        case 3: c.NewCard(id); break;
                        case 4: c.Coin(n); break;
                        default: c.Item(id, n); break;
                    }
                }
            };

            // Hero fragments broken down give the soul coins of their ItemValue row (RecycleSoul).
            r["item/decompose"] = c =>
            {
                long[] ids = c.Longs("ids"), counts = c.Longs("counts");
                int soul = 0;
                for (int i = 0; i < ids.Length; i++)
                {
                    int n = Math.Min(i < counts.Length ? (int)counts[i] : 1, c.ItemCount((int)ids[i]));
                    if (n <= 0) continue;
                    c.Item((int)ids[i], -n);
                    soul += c.T.Int("ItemValue", (int)ids[i], "RecycleSoul", 0) * n;
                }
                if (soul != 0) c.Counter("SoulCoin", Ack.ACK_SOUL_COIN, soul);
            };
            // Smelting equipment, as the client reckons its return: the smelt points of the equipment,
            // its star and its refining, 60% of the coin spent on it and its sell price, and the items
            // of its EquipmentSplit row.
            r["equip/smelt"] = c =>
            {
                List<long> gone = new List<long>();
                int points = 0;
                long coin = 0;
                Dictionary<int, int> items = new Dictionary<int, int>();
                foreach (long id in c.Longs("ids"))
                {
                    JObject e = c.Equip(id);
                    if (e == null) continue;
                    gone.Add(id);
                    int equipId = (int)e["EquipId"], quality = c.T.Int("Equipment", equipId, "Quality", 0), refine = (int)e["RefineLevel"];
                    points += c.T.Int("Equipment", equipId, "SmeltPoint", 0) + c.T.Int("EquipStarLevel", quality * 100 + (int)e["Star"], "SmeltPoint", 0);
                    Dictionary<string, string> refineRow = c.T.Rows("EquipmentRefinement").Find(t => Get(t, "Quality") == quality.ToString());
                    int[] refinePoints = Ints(Get(refineRow, "SmeltPoint"));
                    if (refine > 0 && refine <= refinePoints.Length) points += refinePoints[refine - 1];
                    coin += (long)Math.Ceiling((int)e["Coin"] * 0.6) + c.T.Int("Item", equipId, "SellCoin", 0);
                    for (int i = 1; i <= 2; i++)
                    {
                        int item = c.T.Int("EquipmentSplit", equipId * 10, "Item" + i, 0);
                        if (item == 0 || c.T.Int("EquipmentSplit", equipId * 10, "Item" + i + "Prob", 0) <= 0) continue;
                        int n = c.T.Int("EquipmentSplit", equipId * 10, "Item" + i + "Count", 0) * c.T.Int("Item", equipId * 10, "Value", 0);
                        items[item] = (items.ContainsKey(item) ? items[item] : 0) + n;
                    }
                }
                if (gone.Count == 0)
                {
                    c.Error("no such equip");
                    return;
                }
                c.DelEquips(gone.ToArray());
                c.Coin(coin);
                if (c.P["SmeltCoin"] == null) c.P["SmeltCoin"] = 0;
                c.Counter("SmeltCoin", Ack.ACK_SMELT_COIN, points);
                c.Give(items);
            };
            r["artifact/decompose"] = c =>
            {
                JObject bag = (JObject)c.P["Bag"]["Artifact"];
                JArray gone = new JArray();
                foreach (long id in c.Longs("ids"))
                    if (bag.Remove(id.ToString())) gone.Add(id);
                if (gone.Count == 0) c.Error("no such artifact");
                else c.Send(Ack.ACK_ARTIFACT_DECOMPOSE, new JObject { ["Ids"] = gone });
            };
            // Strengthening an artifact raises it one level.
            r["equip/enchant"] = c =>
            {
                JObject a = ArtifactOf(c);
                if (a == null) return;
                a["Level"] = (int)a["Level"] + 1;
                a["Exp"] = 0;
                c.Send(Ack.ACK_ARTIFACT_LEVEL_AND_EXP, new JObject { ["ArtifactId"] = a["Id"], ["Exp"] = a["Exp"], ["Level"] = a["Level"] });
            };
            // A reborn hero goes back to level 1.
            r["card/reborn"] = c =>
            {
                JObject card = CardOf(c);
                if (card == null) return;
                card["Exp"] = 0;
                LevelUp(c, card, 1 - (int)card["Level"]);
            };

            // Gems: broken down, a gem leaves the bag and gives the gem coins and tokens of its
            // ItemValue row; reborn, it goes back to enhance and break level 0. A preview sends what
            // the request would give, leaving the counts as they are.
            r["gem/breakdown"] = c => GemBreakdown(c, false);
            r["gem/breakdownpv"] = c => GemBreakdown(c, true);
            r["gem/reborn"] = c =>
            {
                JObject gem = GemOf(c);
                if (gem == null) return;
                gem["EnhanceLevel"] = 0;
                gem["BreakLevel"] = 0;
                c.Send(Ack.ACK_GET_GEM_STATUS, new JObject { ["Status"] = 0, ["Gem"] = gem });
            };
            // Nothing was spent on a gem here, so its rebirth gives nothing back.
            r["gem/rebornpv"] = c => GemOf(c);

            // An order before paying is recorded unpaid; the goods and diamonds follow a payment,
            // which is never made here.
            r["order/request"] = c =>
            {
                JObject order = new JObject { ["Id"] = (c.A.Orders.Count + 1).ToString(), ["Type"] = c.Str("type") ?? "", ["State"] = "unpaid" };
                c.A.Orders.Add(order);
                c.Send(Ack.ACK_ORDER_REQUEST, new JObject { ["Order"] = order });
            };
            // A crash report is accepted; the reply carries no message.
            r["setting/crash"] = c => { };
        }

        static JArray Activities(Ctx c, string only)
        {
            Dictionary<string, JObject> byId = new Dictionary<string, JObject>();
            JArray list = new JArray();
            string today = DateTime.UtcNow.ToString("yyyy-MM-dd");
            foreach (Dictionary<string, string> row in c.T.Rows("Activity"))
            {
                string id = Get(row, "ActivityId");
                if (Get(row, "Valid") == "0" || string.IsNullOrEmpty(id) || (only != null && id != only)) continue;
                JObject a;
                if (!byId.TryGetValue(id, out a))
                {
                    a = new JObject { ["Id"] = id, ["OpenTime"] = today + " 00:00:00~" + today + " 23:59:59", ["Tasks"] = new JArray() };
                    byId[id] = a;
                    list.Add(a);
                }
                bool claimed = c.A.ActvClaimed[id + "/" + Get(row, "TaskId")] != null;
                // the progress as the client reads it: "current|target|fraction" of a numeric condition (days logged in; a recharge's 0)
                int target, done = Get(row, "CondType1") == "recharge" ? 0 : (int)c.P["Other"]["LoginDays"];
                ((JArray)a["Tasks"]).Add(new JObject
                {
                    ["Id"] = Get(row, "TaskId"), ["Kind"] = Get(row, "TaskKind"), ["Claimable"] = !claimed && Met(c, row), ["Claimed"] = claimed,
                    ["Progress"] = int.TryParse(Get(row, "CondValue1"), out target) && target > 0 ? done + "|" + target + "|" + Math.Min(1f, (float)done / target) : done.ToString()
                });
            }
            return list;
        }

        /// <summary>
        /// A task's first condition: "login" N met from the N-th day logged in, "time" HH:mm-HH:mm within
        /// those hours, "recharge" never (no payment is made here); other kinds are not checked.
        /// </summary>
        static bool Met(Ctx c, Dictionary<string, string> row)
        {
            string value = Get(row, "CondValue1") ?? "";
            switch (Get(row, "CondType1"))
            {
                case "login":
                    int day;
                    return !int.TryParse(value, out day) || (int)c.P["Other"]["LoginDays"] >= day;
                case "time":
                    string[] hours = value.Split('-');
                    TimeSpan now = DateTime.Now.TimeOfDay, from, to;
                    return hours.Length == 2 && TimeSpan.TryParse(hours[0], out from) && TimeSpan.TryParse(hours[1], out to) && now >= from && now < to;
                case "recharge":
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>A gift type as the Activity table writes it, by code or name: 1 item, 2 diamond, 3 card, 4 coin.</summary>
        static int GiftType(string type)
        {
            int code;
            if (int.TryParse(type, out code)) return code;
            switch (type)
            {
                case "钻石": case "diamond": return 2;
                case "卡牌": case "英雄": case "card": return 3;
                case "金币": case "coin": return 4;
                default: return 1;
            }
        }

        /// <summary>The artifact the request's artifactId names, or null after refusing.</summary>
        static JObject ArtifactOf(Ctx c)
        {
            JObject a = c.P["Bag"]["Artifact"][c.Long("artifactId").ToString()] as JObject;
            if (a == null) c.Error("no such artifact");
            return a;
        }

        static JObject GemOf(Ctx c)
        {
            JObject gem = c.P["Bag"]["Gem"][c.Long("id").ToString()] as JObject;
            if (gem == null) c.Error("no such gem");
            return gem;
        }

        static void GemBreakdown(Ctx c, bool preview)
        {
            JObject gem = GemOf(c);
            if (gem == null) return;
            int gemId = (int)gem["GemId"];
            int coin = c.T.Int("ItemValue", gemId, "GemCoin", 0), token = c.T.Int("ItemValue", gemId, "GemToken", 0);
            if (!preview)
            {
                ((JObject)c.P["Bag"]["Gem"]).Remove(c.Long("id").ToString());
                c.Send(Ack.ACK_GET_GEM_STATUS, new JObject { ["Status"] = 2, ["Gem"] = gem });
            }
            foreach (Tuple<string, Ack, int> t in new[] { Tuple.Create("GemCoin", Ack.ACK_GEMCOIN, coin), Tuple.Create("GemToken", Ack.ACK_GEMTOKEN, token) })
            {
                if (t.Item3 == 0) continue;
                if (preview) c.Send(t.Item2, new JObject { ["Id"] = 0, ["Value"] = c.P[t.Item1], ["Changed"] = t.Item3 });
                else c.Counter(t.Item1, t.Item2, t.Item3);
            }
        }
    }
}
