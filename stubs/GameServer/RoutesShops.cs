// Stand-in for the game server's shops: each shop is a Net.Data.Shop of the player, stocked from the
// item table; opening sends it, refreshing restocks it, buying gives the item in the slot.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static partial class Routes
    {
        const int ShopSize = 8;

        class ShopDef
        {
            public string Open, Ref, Buy;
            public Func<JObject, JToken> Owner;
            public string Field;
            public Ack Id;
            /// <summary>The shop's own goods table (ItemId, Currency), else the item table.</summary>
            public string Table;
        }

        static readonly ShopDef[] Shops =
        {
            new ShopDef { Open = "shop/open", Ref = "shop/ref", Buy = "shop/buy", Owner = p => p, Field = "Shop", Id = Ack.ACK_SHOP_STATE },
            new ShopDef { Open = "soulshop/open", Ref = "soulshop/ref", Buy = "soulshop/buy", Owner = p => p, Field = "SoulShop", Id = Ack.ACK_SHOP_SOUL },
            new ShopDef { Open = "vshop/open", Ref = "vshop/ref", Buy = "vshop/buy", Owner = p => p, Field = "VIPShop", Id = Ack.ACK_VIP_SHOP },
            new ShopDef { Ref = "smeltshop/ref", Owner = p => p, Field = "SmeltShop", Id = Ack.ACK_SMELT_SHOP, Table = "ShopSmelt" },
            new ShopDef { Open = "expd/openshop", Ref = "expd/refshop", Buy = "expd/buyitem", Owner = p => p, Field = "ExpdShop", Id = Ack.ACK_EXPD_SHOP },
            new ShopDef { Open = "arena/openshop", Ref = "arena/refshop", Buy = "arena/buyitem", Owner = p => p["Arena"], Field = "Shop", Id = Ack.ACK_ARENA_SHOP },
            new ShopDef { Open = "labour/openshop", Ref = "labour/refshop", Buy = "labour/buyitem", Owner = p => p["Labour"], Field = "Shop", Id = Ack.ACK_LABOUR_SHOP, Table = "ShopLabour" },
            new ShopDef { Open = "seaway/openshop", Ref = "seaway/refshop", Buy = "seaway/buyitem", Owner = p => p["Seaway"], Field = "Shop", Id = Ack.ACK_SEAWAY_SHOP },
            new ShopDef { Open = "kof/shopopen", Ref = "kof/shoprefresh", Buy = "kof/shopbuy", Owner = p => p, Field = "KofShop", Id = Ack.ACK_KOF_SHOP },
            new ShopDef { Open = "tower/shopopen", Ref = "tower/shoprefresh", Buy = "tower/shopbuy", Owner = p => p, Field = "TowerShop", Id = Ack.ACK_TOWER_SHOP },
            new ShopDef { Open = "gem/shopopen", Buy = "gem/shopbuy", Owner = p => p, Field = "GemShop", Id = Ack.ACK_GEM_SHOE },
            new ShopDef { Open = "glory/open", Ref = "glory/refresh", Buy = "glory/buy", Owner = p => p, Field = "GloryShop", Id = Ack.ACK_CROSS_GLORYSHOP },
        };

        /// <summary>
        /// Stocks a shop with ShopSize goods of its table (the item table when it has none), starting
        /// further on at each refresh; the price is the item's SellCoin.
        /// </summary>
        static void Stock(Ctx c, JObject shop, string table)
        {
            List<Dictionary<string, string>> rows = c.T.Rows(table ?? "Item");
            JArray items = new JArray();
            for (int i = 0; i < ShopSize && i < rows.Count; i++)
            {
                Dictionary<string, string> row = rows[((int)shop["RefNum"] * ShopSize + i) % rows.Count];
                int id, currency;
                int.TryParse(Get(row, table == null ? "Id" : "ItemId"), out id);
                if (!int.TryParse(Get(row, "Currency"), out currency)) currency = 1;
                items.Add(new JObject { ["Id"] = id, ["Num"] = 1, ["Currency"] = currency, ["Money"] = c.T.Int("Item", id, "SellCoin", 0), ["Specials"] = 0 });
            }
            shop["Items"] = items;
        }

        static void RegisterShops(Dictionary<string, Action<Ctx>> r)
        {
            foreach (ShopDef d in Shops)
            {
                ShopDef s = d;
                Func<Ctx, JObject> shopOf = c =>
                {
                    JObject shop = (JObject)s.Owner(c.P)[s.Field];
                    if (((JArray)shop["Items"]).Count == 0) Stock(c, shop, s.Table);
                    return shop;
                };
                if (s.Open != null) r[s.Open] = c => c.Send(s.Id, new JObject { ["Shop"] = shopOf(c) });
                if (s.Ref != null) r[s.Ref] = c =>
                {
                    JObject shop = shopOf(c);
                    shop["RefNum"] = (int)shop["RefNum"] + 1;
                    shop["LastRefTime"] = Ctx.Now;
                    Stock(c, shop, s.Table);
                    c.Send(s.Id, new JObject { ["Shop"] = shop });
                };
                if (s.Buy != null) r[s.Buy] = c =>
                {
                    JObject shop = shopOf(c);
                    JArray items = (JArray)shop["Items"];
                    int addr = c.Int("addr");
                    if (addr < 0 || addr >= items.Count)
                    {
                        c.Error("no such slot");
                        return;
                    }
                    JObject slot = (JObject)items[addr];
                    c.Give(new Dictionary<int, int> { [(int)slot["Id"]] = (int)slot["Num"] * Math.Max(1, c.Int("count", 1)) });
                    c.Send(s.Id, new JObject { ["Shop"] = shop });
                };
            }
            // Shops kept in a table of their own: the row names the item.
            r["smeltshop/buy"] = c => BuyRow(c, "ShopSmelt", "ItemId", c.Int("addr"), Math.Max(1, c.Int("count", 1)));
            r["enchantshop/buy"] = c => BuyRow(c, "ShopEnchant", "ItemId", c.Int("addr"), Math.Max(1, c.Int("count", 1)));
            r["vmall/buy"] = c => BuyRow(c, "ShopPoint", "CommodityId", c.Int("addr"), Math.Max(1, c.Int("count", 1)));
            // Reward counters beside the currency shops: the reward row (its table) is given and its bit
            // sent under the counter's message.
            foreach (var d in new[]
            {
                Tuple.Create("expd/expdreward", "ExpdReward", Ack.ACK_REWARD_EXPD), Tuple.Create("glory/reward", "GloryReward", Ack.ACK_CROSS_SHOP_REWARD),
                Tuple.Create("labour/labreward", "LabourReward", Ack.ACK_REWARD_LABOUR), Tuple.Create("seaway/seareward", "SeaReward", Ack.ACK_REWARD_SEAWAY),
                Tuple.Create("gem/gemreward", "GemStepReward", Ack.ACK_GEMREWARD)
            })
            {
                var def = d;
                r[def.Item1] = c =>
                {
                    int id = c.Has("itemid") ? c.Int("itemid") : c.Int("itemId");
                    GiveRow(c, c.T.Row(def.Item2, id));
                    c.Send(def.Item3, new JObject { ["Bit"] = id });
                };
            }
        }

        static void BuyRow(Ctx c, string table, string column, int id, int count)
        {
            Dictionary<string, string> row = c.T.Row(table, id);
            int item;
            if (row == null || !int.TryParse(Get(row, column), out item))
            {
                c.Error("no such goods");
                return;
            }
            c.Give(new Dictionary<int, int> { [item] = count });
        }
    }
}
