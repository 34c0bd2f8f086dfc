// Stand-in for the game server's bag handlers: using, selling, exchanging and making items, and the
// equipment and artifacts in the bag.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static partial class Routes
    {
        static void RegisterItems(Dictionary<string, Action<Ctx>> r)
        {
            // Using an item takes it from the bag and gives its Value: as exp to the card named by cardid,
            // else as vigour (the vigour goods, item type 31: EnergyItem), else (a box, item type 20) the items of the DropItem row it names;
            // more than is held is refused ("Not enough NAME.", the client's Name1192); a hero's exp stops at the team level, and a draught
            // used on a hero at the team level is refused as card/uplevel is.
            r["item/use"] = c =>
            {
                int id = c.Int("id"), count = Math.Max(1, c.Int("count", 1));
                JObject card = c.Card(c.Int("cardid"));
                int top = card != null && (int)card["Type"] == 1 ? (int)c.P["TeamLevel"] : int.MaxValue;
                if (c.ItemCount(id) < count)
                {
                    c.Error("Not enough " + c.T.Row("Item", id)["Name"] + ".");
                    return;
                }
                if (card != null && (int)card["Level"] >= top)
                {
                    c.Error("Hero level cannot pass the team level.");
                    return;
                }
                int value = c.T.Int("Item", id, "Value", 0) * count;
                c.Item(id, -count);
                if (card != null) CardExp(c, card, value, top);
                else if (c.T.Int("Item", id, "ItemType", 0) == 31) AddVigour(c, value);
                else if (c.T.Int("Item", id, "ItemType", 0) == 20)
                {
                    int box = c.T.Int("Item", id, "Value", 0);
                    int[] items = c.T.Ints("DropItem", box, "Items"), counts = c.T.Ints("DropItem", box, "Count");
                    Dictionary<int, int> got = new Dictionary<int, int>();
                    for (int i = 0; i < items.Length; i++) got[items[i]] = (i < counts.Length ? counts[i] : 1) * count;
                    c.Give(got);
                }
            };
            r["item/sell"] = c =>
            {
                int id = c.Int("id"), count = Math.Min(Math.Max(1, c.Int("count", 1)), c.ItemCount(id));
                c.Item(id, -count);
                c.Coin((long)c.T.Int("Item", id, "SellCoin", 0) * count);
            };
            // Sells every sundry (item type 3) in the bag.
            r["item/groceries"] = c =>
            {
                long coin = 0;
                foreach (KeyValuePair<int, int> kv in Map(c.P["Bag"]["Item"]))
                    if (c.T.Int("Item", kv.Key, "ItemType", 0) == 3)
                    {
                        coin += (long)c.T.Int("Item", kv.Key, "SellCoin", 0) * kv.Value;
                        c.Item(kv.Key, -kv.Value);
                    }
                c.Coin(coin);
            };
            // Exchanges by type: 1 coin (the Diamond2Coin row of the day's count, as many a day as the VIP level's
            // GoldHand), 2 vigour (a full bar), 3 skill points (a full ten).
            r["item/exchange"] = c =>
            {
                JObject times = (JObject)c.P["DailyTimes"];
                switch (c.Int("type"))
                {
                    case 1:
                        if ((int)times["Diamond2Coin"] >= int.Parse(c.T.Rows("vip").First(v => v["Level"] == c.P["Vip"].ToString())["GoldHand"]))
                        {
                            c.Error("No coin exchanges left today.");
                            break;
                        }
                        times["Diamond2Coin"] = (int)times["Diamond2Coin"] + 1;
                        c.Coin(c.T.Int("Diamond2Coin", (int)times["Diamond2Coin"], "Coin", 0));
                        c.Send(Ack.ACK_DIAMOND_COIN, new JObject { ["Id"] = times["Diamond2Coin"], ["Value"] = 0, ["Changed"] = 0 });
                        break;
                    case 2:
                        JObject v = (JObject)c.P["Vigour"];
                        v["BuyTimes"] = (int)v["BuyTimes"] + 1;
                        AddVigour(c, (int)v["MaxValue"]);
                        break;
                    case 3:
                        JObject s = (JObject)c.P["SkillPoint"];
                        s["BuyTimes"] = (int)s["BuyTimes"] + 1;
                        s["Value"] = (int)s["Value"] + 10;
                        c.Send(Ack.ACK_SKILLPOINT, new JObject { ["SkillPoint"] = s });
                        break;
                }
            };
            // A gift code gives nothing: no codes are issued here.
            r["item/cdkey"] = c => c.Error("unknown code");
            // Making by the ItemSynthesis row of the source item: Count of it make one ResultItemId (equipment made as equipment).
            r["item/synthesis"] = c =>
            {
                int id = c.Int("id"), n = Math.Max(1, c.Int("count", 1));
                int result = c.T.Int("ItemSynthesis", id, "ResultItemId", 0);
                if (result == 0)
                {
                    c.Error("nothing to make");
                    return;
                }
                c.Item(id, -c.T.Int("ItemSynthesis", id, "Count", 1) * n);
                if (c.T.Row("Equipment", result) != null) for (int i = 0; i < n; i++) c.NewEquip(result);
                else c.Give(new Dictionary<int, int> { [result] = n });
            };
            // A gift to choose from: the ItemChoose row the gift's Value names lists the choices (ItemGroup)
            // and their counts (NumGroup).
            r["item/itemchoose"] = c =>
            {
                int gift = c.Int("itemid"), choice = c.Int("chooseid"), count = Math.Max(1, c.Int("usecount", 1));
                int row = c.T.Int("Item", gift, "Value", 0);
                int[] ids = c.T.Ints("ItemChoose", row, "ItemGroup"), nums = c.T.Ints("ItemChoose", row, "NumGroup");
                int at = Array.IndexOf(ids, choice);
                if (at < 0)
                {
                    c.Error("no such choice");
                    return;
                }
                c.Item(gift, -count);
                c.Give(new Dictionary<int, int> { [choice] = (at < nums.Length ? nums[at] : 1) * count });
            };

            // equip/on: equipid on card cardid at slot addr (1-based, the card's Equips index + 1); equipid 0
            // takes the slot's equip off. Lists ("1-2-3-4") put on or take off several at once.
            r["equip/on"] = c =>
            {
                JObject card = CardOf(c, "cardid");
                if (card == null) return;
                JArray slots = (JArray)card["Equips"];
                int[] addrs = c.Ints("addr");
                long[] ids = c.Longs("equipid");
                for (int i = 0; i < addrs.Length; i++)
                {
                    int addr = addrs[i], slot = addr - 1;
                    long id = i < ids.Length ? ids[i] : 0;
                    while (slots.Count <= slot) slots.Add(0);
                    long old = (long)slots[slot];
                    JObject oldEquip = old == 0 ? null : c.Equip(old);
                    if (oldEquip != null)
                    {
                        oldEquip["CardId"] = 0;
                        c.Send(Ack.ACK_UNLOAD_EQUIP, new JObject { ["CardId"] = card["Id"], ["Addr"] = slot, ["EquipId"] = old });
                    }
                    JObject e = id == 0 ? null : c.Equip(id);
                    slots[slot] = e == null ? 0 : id;
                    if (e != null)
                    {
                        e["CardId"] = card["Id"];
                        c.Send(Ack.ACK_ON_EQUIP, new JObject { ["CardId"] = card["Id"], ["Addr"] = slot, ["EquipId"] = id });
                    }
                }
                c.CardChanged(card);
            };
            // Strengthening: type 1 one level, type 2 level by level up to the team level; each step's
            // gain (1, no critical) is listed in ACK_EQUIP_AGG_LEVELS; at the team level it is refused (the client checks
            // only gear not worn).
            r["equip/agg"] = c =>
            {
                JObject e = c.Equip(c.Long("id"));
                if (e == null)
                {
                    c.Error("no such equip");
                    return;
                }
                if ((int)e["Level"] >= (int)c.P["TeamLevel"])
                {
                    c.Error("Equipment level cannot pass the team level.");
                    return;
                }
                int steps = c.Int("type") == 2 ? Math.Max(1, (int)c.P["TeamLevel"] - (int)e["Level"]) : 1;
                JArray gains = new JArray();
                for (int i = 0; i < steps; i++) gains.Add(1);
                e["Level"] = (int)e["Level"] + steps;
                c.EquipChanged(e);
                c.Send(Ack.ACK_EQUIP_AGG_LEVELS, new JObject { ["Value"] = gains });
            };
            // Refining takes the materials (items "A-0-B-0", 0 an empty slot) and raises the refine level.
            r["equip/refine"] = c =>
            {
                foreach (int item in c.Ints("items"))
                    if (item != 0) c.Item(item, -1);
                EquipStep(c, "RefineLevel", 1);
            };
            r["equip/upstar"] = c =>
            {
                JObject e = c.Equip(c.Long("id"));
                if (e == null)
                {
                    c.Error("no such equip");
                    return;
                }
                // The step (EquipStarLevel quality*100 + star) takes its counts of the Equipment row's BaseItem and SpecialItem;
                // an item short is named (ACK_EQUIP_UPSTAR_NEED_DIAMOND) unless buy=1 buys the shortfall at its ItemValue diamonds.
                int equip = (int)e["EquipId"], step = c.T.Int("Equipment", equip, "Quality", 0) * 100 + (int)e["Star"], diamonds = 0;
                int[] items = { c.T.Int("Equipment", equip, "BaseItem", 0), c.T.Int("Equipment", equip, "SpecialItem", 0) };
                int[] counts = { c.T.Int("EquipStarLevel", step, "BaseItemCount", 0), c.T.Int("EquipStarLevel", step, "SpecialItemCount", 0) };
                for (int i = 0; i < 2; i++)
                {
                    int lack = Math.Max(0, counts[i] - c.ItemCount(items[i]));
                    if (lack > 0 && c.Int("buy") == 0)
                    {
                        c.Send(Ack.ACK_EQUIP_UPSTAR_NEED_DIAMOND, new JObject { ["Id"] = items[i] });
                        return;
                    }
                    diamonds += lack * c.T.Int("ItemValue", items[i], "Diamond", 0);
                }
                if (diamonds > 0 && !Pay(c, 2, diamonds)) return;
                for (int i = 0; i < 2; i++)
                    if (counts[i] > 0) c.Item(items[i], -Math.Min(counts[i], c.ItemCount(items[i])));
                e["Star"] = (int)e["Star"] + 1;
                c.Send(Ack.ACK_EQUIP_UPSTAR, new JObject { ["Success"] = true, ["Equip"] = e });
            };
            // Strengthens every equip the card wears up to the team level (as the client's prompt prices it).
            r["equip/onekeyagg"] = c =>
            {
                JObject card = CardOf(c);
                if (card == null) return;
                foreach (JToken slot in (JArray)card["Equips"])
                {
                    JObject e = (long)slot == 0 ? null : c.Equip((long)slot);
                    if (e == null) continue;
                    e["Level"] = Math.Max((int)e["Level"], (int)c.P["TeamLevel"]);
                    c.EquipChanged(e);
                }
            };
            // Merging takes the pieces (the Count of the piece's ItemSynthesis row) and makes the row's
            // ResultItemId, as the bag's compose does.
            r["equip/merge"] = c =>
            {
                int piece = c.Int("id"), made = c.T.Int("ItemSynthesis", piece, "ResultItemId", 0);
                if (c.T.Row("Equipment", made) == null)
                {
                    c.Error("nothing to make");
                    return;
                }
                c.Item(piece, -c.T.Int("ItemSynthesis", piece, "Count", 1));
                c.NewEquip(made);
            };
            r["equip/disenchant"] = c =>
            {
                JObject e = c.Equip(c.Long("id"));
                if (e == null)
                {
                    c.Error("no such equip");
                    return;
                }
                c.DelEquips(new[] { c.Long("id") });
                c.Coin(c.T.Int("Item", (int)e["EquipId"], "SellCoin", 0));
            };

            // Gems: stones make the gem of the same id (the stone item's Value of them, quality from the
            // id's thousands); a gem is set in a card's slot pos and taken out again, broken through and
            // enhanced a level at a time, each change sent as the gem's status.
            r["gem/merge"] = c =>
            {
                int stone = c.Int("id");
                if (c.ItemCount(stone) == 0)
                {
                    c.Error("no such stone");
                    return;
                }
                c.Item(stone, -Math.Max(1, c.T.Int("Item", stone, "Value", 1)));
                JObject gem = Seed.NewGem(c.T, c.A.NextId++, stone);
                c.P["Bag"]["Gem"][gem["Id"].ToString()] = gem;
                c.Send(Ack.ACK_GET_GEM_STATUS, new JObject { ["Status"] = 1, ["Gem"] = gem });
            };
            r["gem/install"] = c => SetGem(c, true);
            r["gem/uninstall"] = c => SetGem(c, false);
            // A break is refused past the gem's top GemstoneBreak row (gem*100 + level).
            r["gem/break"] = c =>
            {
                JObject gem = HeldGem(c);
                if (gem == null) return;
                if (c.T.Row("GemstoneBreak", (int)gem["GemId"] * 100 + (int)gem["BreakLevel"] + 1) == null)
                {
                    c.Error("The gem is at its top break.");
                    return;
                }
                GemStep(c, "BreakLevel", 1);
            };
            // An enhance is refused at the screen's top (GemStoneData.GetMaxEnhanceLevel: team level x 2), and stops at it.
            r["gem/enhance"] = c =>
            {
                JObject gem = HeldGem(c);
                if (gem == null) return;
                int left = (int)c.P["TeamLevel"] * 2 - (int)gem["EnhanceLevel"];
                if (left <= 0)
                {
                    c.Error("The gem is at its top enhance level.");
                    return;
                }
                GemStep(c, "EnhanceLevel", Math.Min(left, Math.Max(1, c.Int("times", 1))));
            };

            // Composing takes the pieces and makes the artifact of the same id in the artifact table, or
            // (an equipment's pieces, as the bag sends them) the equipment of the piece's ItemSynthesis row.
            r["artifact/compose"] = c =>
            {
                int piece = c.Int("id"), equip = c.T.Int("ItemSynthesis", piece, "ResultItemId", 0);
                if (c.T.Row("Artifact", piece) == null && c.T.Row("Equipment", equip) == null)
                {
                    c.Error("nothing to make");
                    return;
                }
                if (c.T.Row("Artifact", piece) == null)
                {
                    c.Item(piece, -c.T.Int("ItemSynthesis", piece, "Count", 1));
                    c.NewEquip(equip);
                    return;
                }
                c.Item(piece, -Math.Max(1, c.T.Int("Item", piece, "Value", 1)));
                NewArtifact(c, piece);
            };
            // The artifact shop: the row of ShopArtifact names the artifact (or an item, such as its pieces), count of them,
            // for the item's ItemValue GloryCoin each in the row's Currency (refused past what is held).
            r["artifact/exchange"] = c =>
            {
                int artifact = c.T.Int("ShopArtifact", c.Int("itemIndex"), "ItemId", 0);
                if (artifact == 0)
                {
                    c.Error("no such goods");
                    return;
                }
                if (!Pay(c, c.T.Int("ShopArtifact", c.Int("itemIndex"), "Currency", 0), c.T.Int("ItemValue", artifact, "GloryCoin", 0) * Math.Max(1, c.Int("count", 1)))) return;
                if (c.T.Row("Artifact", artifact) == null) c.Item(artifact, Math.Max(1, c.Int("count", 1)));
                else for (int i = Math.Max(1, c.Int("count", 1)); i > 0; i--) NewArtifact(c, artifact);
            };
            // A star takes the pieces its StarNeed names for the star held, and brings the skills of the new star's ArtifactStar row.
            r["artifact/upstar"] = c =>
            {
                JObject a = ArtifactOf(c);
                if (a == null) return;
                int artifact = (int)a["ArtifactId"], star = (int)a["Star"];
                int[] need = c.T.Ints("Artifact", artifact, "StarNeed");
                if (star < need.Length) c.Item(artifact * 10, -Math.Min(need[star], c.ItemCount(artifact * 10)));
                a["Star"] = star + 1;
                a["Skill1"] = c.T.Int("ArtifactStar", artifact * 10 + star + 1, "Skill1Id", 0);
                a["Skill2"] = c.T.Int("ArtifactStar", artifact * 10 + star + 1, "Skill2Id", 0);
                c.Send(Ack.ACK_ARTIFACT_UPSTAR, new JObject
                {
                    ["ArtifactId"] = a["Id"], ["CardId"] = a["CardId"], ["UpStar"] = a["Star"], ["Skill1"] = a["Skill1"], ["Skill2"] = a["Skill2"]
                });
            };
            // actionType 1 puts the artifact on the card, anything else takes it off.
            r["artifact/fitoutin"] = c =>
            {
                JObject a = ArtifactOf(c);
                if (a == null) return;
                a["CardId"] = c.Int("actionType") == 1 ? c.Int("cardId") : 0;
                c.Send(Ack.ACK_ARTIFACT, new JObject { ["Artifact"] = a });
                // The card wears it in the slot of its type (Artifacts: slot -> artifact id, as the client reads them).
                JObject card = c.Card(c.Int("cardId"));
                if (card != null)
                {
                    string slot = c.T.Int("Artifact", (int)a["ArtifactId"], "Type", 1).ToString();
                    if (c.Int("actionType") == 1) card["Artifacts"][slot] = a["Id"];
                    else ((JObject)card["Artifacts"]).Remove(slot);
                    c.CardChanged(card);
                }
            };
        }

        static void EquipStep(Ctx c, string field, int n)
        {
            JObject e = c.Equip(c.Long("id"));
            if (e == null)
            {
                c.Error("no such equip");
                return;
            }
            e[field] = (int)e[field] + n;
            c.EquipChanged(e);
        }

        static JObject HeldGem(Ctx c)
        {
            JObject gem = c.P["Bag"]["Gem"][c.Long("gemId").ToString()] as JObject;
            if (gem == null) c.Error("no such gem");
            return gem;
        }

        static void GemStep(Ctx c, string field, int n)
        {
            JObject gem = HeldGem(c);
            if (gem == null) return;
            gem[field] = (int)gem[field] + n;
            c.Send(Ack.ACK_GET_GEM_STATUS, new JObject { ["Status"] = 0, ["Gem"] = gem });
        }

        static void SetGem(Ctx c, bool on)
        {
            JObject gem = HeldGem(c), card = gem == null ? null : CardOf(c, "cardId");
            if (card == null) return;
            JArray slots = (JArray)card["Gem"];
            int pos = c.Int("pos");
            while (slots.Count <= pos) slots.Add(0);
            // A gem taken out by an exchange (another set in its slot) is freed.
            JObject was = on && (long)slots[pos] != (long)gem["Id"] ? c.P["Bag"]["Gem"][slots[pos].ToString()] as JObject : null;
            if (was != null)
            {
                was["CardId"] = 0;
                c.Send(Ack.ACK_GET_GEM_STATUS, new JObject { ["Status"] = 0, ["Gem"] = was });
            }
            slots[pos] = on ? gem["Id"] : 0;
            gem["CardId"] = on ? card["Id"] : 0;
            card["GemSuit"] = GemSuits(c, slots);
            c.Send(Ack.ACK_GET_GEM_STATUS, new JObject { ["Status"] = 0, ["Gem"] = gem });
            c.CardChanged(card);
        }

        /// <summary>The card's gem sets: of each set (GemstoneSuit's SuitId), the row of the most gems (NeedNumber) that
        /// the card's gems of its GemstoneGroup reach.</summary>
        static JArray GemSuits(Ctx c, JArray slots)
        {
            List<int> held = new List<int>();
            foreach (JToken slot in slots)
            {
                JObject gem = (long)slot == 0 ? null : c.P["Bag"]["Gem"][slot.ToString()] as JObject;
                if (gem != null) held.Add((int)gem["GemId"]);
            }
            Dictionary<string, Dictionary<string, string>> best = new Dictionary<string, Dictionary<string, string>>();
            foreach (Dictionary<string, string> row in c.T.Rows("GemstoneSuit"))
            {
                int need = int.Parse(Get(row, "NeedNumber")), count = 0;
                foreach (int gemId in Ints(Get(row, "GemstoneGroup"))) if (held.Contains(gemId)) count++;
                Dictionary<string, string> other;
                if (count >= need && (!best.TryGetValue(Get(row, "SuitId"), out other) || int.Parse(Get(other, "NeedNumber")) < need)) best[Get(row, "SuitId")] = row;
            }
            JArray suits = new JArray();
            foreach (Dictionary<string, string> row in best.Values) suits.Add(int.Parse(Get(row, "Id")));
            return suits;
        }

        static void NewArtifact(Ctx c, int artifactId)
        {
            JObject a = Seed.NewArtifact(c.T, c.A.NextId++, artifactId);
            c.P["Bag"]["Artifact"][a["Id"].ToString()] = a;
            c.Send(Ack.ACK_ARTIFACT, new JObject { ["Artifact"] = a });
        }
    }
}
