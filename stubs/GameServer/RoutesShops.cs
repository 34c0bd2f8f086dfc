// Stand-in for the game server's shops: each shop is a Net.Data.Shop of the player, stocked with the
// items priced in its currency (ItemValue); opening sends it, refreshing restocks it, buying gives the
// item in the slot for its price and empties the slot.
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
            /// <summary>The shop's own goods table (ItemId), else the ItemValue rows priced in Column.</summary>
            public string Table;
            /// <summary>The ItemValue column of the shop's price (ItemValue has none of the three-round arena's or the tower's coin:
            /// their goods take the arena points' price) and the client's CurrencyType of it.</summary>
            public string Column;
            public int Currency;
            /// <summary>The SystemRefreshCost row of the refresh's price (the client's getCurrencyType, UiEquipRongLianShop's 23).</summary>
            public int RefCost;
        }

        static readonly ShopDef[] Shops =
        {
            new ShopDef { Open = "shop/open", Ref = "shop/ref", Buy = "shop/buy", Owner = p => p, Field = "Shop", Id = Ack.ACK_SHOP_STATE, Column = "Diamond", Currency = 2, RefCost = 15 },
            new ShopDef { Open = "soulshop/open", Ref = "soulshop/ref", Buy = "soulshop/buy", Owner = p => p, Field = "SoulShop", Id = Ack.ACK_SHOP_SOUL, Column = "SoulCoin", Currency = 9, RefCost = 32 },
            new ShopDef { Open = "vshop/open", Ref = "vshop/ref", Buy = "vshop/buy", Owner = p => p, Field = "VIPShop", Id = Ack.ACK_VIP_SHOP, Column = "Diamond", Currency = 2, RefCost = 18 },
            new ShopDef { Ref = "smeltshop/ref", Owner = p => p, Field = "SmeltShop", Id = Ack.ACK_SMELT_SHOP, Table = "ShopSmelt", Column = "SmeltCoin", Currency = 7, RefCost = 23 },
            new ShopDef { Open = "expd/openshop", Ref = "expd/refshop", Buy = "expd/buyitem", Owner = p => p, Field = "ExpdShop", Id = Ack.ACK_EXPD_SHOP, Column = "ExpdScore", Currency = 4, RefCost = 16 },
            new ShopDef { Open = "arena/openshop", Ref = "arena/refshop", Buy = "arena/buyitem", Owner = p => p["Arena"], Field = "Shop", Id = Ack.ACK_ARENA_SHOP, Column = "ArenaCoin", Currency = 3, RefCost = 11 },
            new ShopDef { Open = "labour/openshop", Ref = "labour/refshop", Buy = "labour/buyitem", Owner = p => p["Labour"], Field = "Shop", Id = Ack.ACK_LABOUR_SHOP, Table = "ShopLabour", Column = "LabourCoin", Currency = 5, RefCost = 17 },
            new ShopDef { Open = "seaway/openshop", Ref = "seaway/refshop", Buy = "seaway/buyitem", Owner = p => p["Seaway"], Field = "Shop", Id = Ack.ACK_SEAWAY_SHOP, Column = "SeaCoin", Currency = 6, RefCost = 13 },
            new ShopDef { Open = "kof/shopopen", Ref = "kof/shoprefresh", Buy = "kof/shopbuy", Owner = p => p, Field = "KofShop", Id = Ack.ACK_KOF_SHOP, Column = "ArenaCoin", Currency = 12, RefCost = 33 },
            new ShopDef { Open = "tower/shopopen", Ref = "tower/shoprefresh", Buy = "tower/shopbuy", Owner = p => p, Field = "TowerShop", Id = Ack.ACK_TOWER_SHOP, Column = "ArenaCoin", Currency = 13, RefCost = 34 },
            new ShopDef { Open = "gem/shopopen", Buy = "gem/shopbuy", Owner = p => p, Field = "GemShop", Id = Ack.ACK_GEM_SHOE, Column = "GemCoin", Currency = 20 },
            new ShopDef { Open = "glory/open", Ref = "glory/refresh", Buy = "glory/buy", Owner = p => p, Field = "GloryShop", Id = Ack.ACK_CROSS_GLORYSHOP, Column = "GloryCoin", Currency = 14, RefCost = 35 },
        };

        /// <summary>
        /// Stocks a shop with up to ShopSize goods, one of each: the rows of its table, else the ItemValue
        /// rows with a price in its column, starting further on at each refresh.
        /// </summary>
        static void Stock(Ctx c, JObject shop, ShopDef s)
        {
            List<int> goods = new List<int>();
            foreach (Dictionary<string, string> row in c.T.Rows(s.Table ?? "ItemValue"))
            {
                int id;
                if (int.TryParse(Get(row, s.Table == null ? "Id" : "ItemId"), out id) && (s.Table != null || c.T.Int("ItemValue", id, s.Column, 0) > 0)) goods.Add(id);
            }
            JArray items = new JArray();
            for (int i = 0; i < ShopSize && i < goods.Count; i++)
            {
                int id = goods[((int)shop["RefNum"] * ShopSize + i) % goods.Count];
                items.Add(new JObject { ["Id"] = id, ["Num"] = 1, ["Currency"] = s.Currency, ["Money"] = c.T.Int("ItemValue", id, s.Column, 0), ["Specials"] = 0 });
            }
            shop["Items"] = items;
        }

        /// <summary>Stocks each shop that holds no goods, at login: the client opens a shop from the goods it holds until the
        /// day's first refresh hour (SystemRefreshTime).</summary>
        public static void StockShops(Ctx c)
        {
            foreach (ShopDef s in Shops)
            {
                JObject shop = (JObject)s.Owner(c.P)[s.Field];
                if (!(shop["Items"] is JArray) || ((JArray)shop["Items"]).Count == 0) Stock(c, shop, s);
            }
        }

        /// <summary>Opens the VIP shop for an hour (DailyCDS.VIPShopTriggerCD, the time it closes).</summary>
        static void OpenVipShop(Ctx c)
        {
            c.P["DailyCDS"]["VIPShopTriggerCD"] = Ctx.Now + 3600;
            c.Send(Ack.ACK_VIP_SHOP_TRIGGER, new JObject { ["Id"] = c.P["DailyCDS"]["VIPShopTriggerCD"] });
        }

        /// <summary>The purse of each CurrencyType a shop prices in: its section of the player (null: the player), its field,
        /// the message the client keeps it by, and its name in the refusal.</summary>
        static readonly Dictionary<int, Tuple<string, string, Ack, string>> Purses = new Dictionary<int, Tuple<string, string, Ack, string>>
        {
            [1] = Tuple.Create((string)null, "Coin", Ack.ACK_COIN, "coins"), [2] = Tuple.Create((string)null, "Diamond", Ack.ACK_DIAMOND, "diamonds"),
            [3] = Tuple.Create("Arena", "Value", Ack.ACK_ARENA_SCORE, "arena points"), [4] = Tuple.Create((string)null, "ExpdScore", Ack.ACK_EXPD_SCORE, "expedition points"),
            [5] = Tuple.Create("Labour", "Coin", Ack.ACK_LABOUR_COIN, "guild coins"), [6] = Tuple.Create("Seaway", "Coin", Ack.ACK_SEAWAY_COIN, "sailing coins"),
            [7] = Tuple.Create((string)null, "SmeltCoin", Ack.ACK_SMELT_COIN, "smelt coins"), [8] = Tuple.Create((string)null, "VipCoin", Ack.ACK_VIP_COIN, "VIP points"),
            [9] = Tuple.Create((string)null, "SoulCoin", Ack.ACK_SOUL_COIN, "soul coins"), [10] = Tuple.Create((string)null, "EnchantCoin", Ack.ACK_ENCHANT_COIN, "enchant points"),
            [12] = Tuple.Create((string)null, "KofCoin", Ack.ACK_KOF_COIN, "division coins"), [13] = Tuple.Create((string)null, "TowerCoin", Ack.ACK_TOWER_COIN, "tower coins"),
            [14] = Tuple.Create((string)null, "GloryCoin", Ack.ACK_COIN_GLORYCOIN, "glory coins"), [20] = Tuple.Create((string)null, "GemCoin", Ack.ACK_GEMCOIN, "gem coins")
        };

        /// <summary>Takes a price from the player's purse of the client's CurrencyType; a price past what is held is refused (false).</summary>
        static bool Pay(Ctx c, int currency, int price)
        {
            Tuple<string, string, Ack, string> p;
            if (!Purses.TryGetValue(currency, out p)) return true;
            JObject owner = p.Item1 == null ? c.P : (JObject)c.P[p.Item1];
            long held = (long)owner[p.Item2];
            if (held < price)
            {
                c.Error("Not enough " + p.Item4 + ".");
                return false;
            }
            owner[p.Item2] = held - price;
            c.Send(p.Item3, new JObject { ["Id"] = 0, ["Value"] = held - price, ["Changed"] = -price, ["AddValue"] = owner["AddValue"] ?? 0 });
            return true;
        }

        static void RegisterShops(Dictionary<string, Action<Ctx>> r)
        {
            foreach (ShopDef d in Shops)
            {
                ShopDef s = d;
                Func<Ctx, JObject> shopOf = c =>
                {
                    JObject shop = (JObject)s.Owner(c.P)[s.Field];
                    if (!(shop["Items"] is JArray) || ((JArray)shop["Items"]).Count == 0) Stock(c, shop, s);
                    return shop;
                };
                if (s.Open != null) r[s.Open] = c => c.Send(s.Id, new JObject { ["Shop"] = shopOf(c) });
                if (s.Ref != null) r[s.Ref] = c =>
                {
                    JObject shop = shopOf(c);
                    // The price the client shows: NeedMoney[RefNum - PagerRefNum], the last repeating.
                    int[] price = c.T.Ints("SystemRefreshCost", s.RefCost, "NeedMoney");
                    if (price.Length > 0 && !Pay(c, c.T.Int("SystemRefreshCost", s.RefCost, "MoneyType", 0), price[Math.Min((int)shop["RefNum"] - (int)shop["PagerRefNum"], price.Length - 1)])) return;
                    shop["RefNum"] = (int)shop["RefNum"] + 1;
                    shop["LastRefTime"] = Ctx.Now;
                    Stock(c, shop, s);
                    c.Send(s.Id, new JObject { ["Shop"] = shop });
                };
                if (s.Buy != null) r[s.Buy] = c =>
                {
                    JObject shop = shopOf(c);
                    JArray items = (JArray)shop["Items"];
                    int addr = c.Int("addr");
                    if (addr < 0 || addr >= items.Count || (int)items[addr]["Num"] <= 0)
                    {
                        c.Error("no such slot");
                        return;
                    }
                    JObject slot = (JObject)items[addr];
                    int count = Math.Max(1, c.Int("count", 1));
                    if (!Pay(c, (int)slot["Currency"], (int)slot["Money"] * count)) return;
                    c.Give(new Dictionary<int, int> { [(int)slot["Id"]] = (int)slot["Num"] * count });
                    slot["Num"] = 0;
                    c.Send(s.Id, new JObject { ["Shop"] = shop });
                };
            }
            // Shops kept in a table of their own: the row names the item, priced as its buy screen shows it (the row's VipCoin, else
            // the item's ItemValue) in the shop's currency (the enchant shop's: the client's 10, UIEnchantShop's UiShopBuyData.type).
            r["smeltshop/buy"] = c => BuyRow(c, "ShopSmelt", "ItemId", c.Int("addr"), Math.Max(1, c.Int("count", 1)), "SmeltCoin", 7);
            r["enchantshop/buy"] = c => BuyRow(c, "ShopEnchant", "ItemId", c.Int("addr"), Math.Max(1, c.Int("count", 1)), "EnchantCoin", 10);
            r["vmall/buy"] = c => BuyRow(c, "ShopPoint", "CommodityId", c.Int("addr"), Math.Max(1, c.Int("count", 1)), "VipCoin", 8);
            // Reward counters beside the currency shops: the reward row (its table) is given for its price (its column, in the
            // client's CurrencyType) and its bit sent under the counter's message.
            foreach (var d in new[]
            {
                Tuple.Create("expd/expdreward", "ExpdReward", Ack.ACK_REWARD_EXPD, "ExpdScore", 4), Tuple.Create("glory/reward", "GloryReward", Ack.ACK_CROSS_SHOP_REWARD, "GloryCoin", 14),
                Tuple.Create("labour/labreward", "LabourReward", Ack.ACK_REWARD_LABOUR, "LabourCoin", 5), Tuple.Create("seaway/seareward", "SeaReward", Ack.ACK_REWARD_SEAWAY, "SeaCoin", 6),
                Tuple.Create("gem/gemreward", "GemStepReward", Ack.ACK_GEMREWARD, "GemCoin", 20)
            })
            {
                var def = d;
                r[def.Item1] = c =>
                {
                    int id = c.Has("itemid") ? c.Int("itemid") : c.Int("itemId");
                    if (!Pay(c, def.Item5, c.T.Int(def.Item2, id, def.Item4, 0))) return;
                    GiveRow(c, c.T.Row(def.Item2, id));
                    c.Send(def.Item3, new JObject { ["Bit"] = id });
                };
            }
        }

        static void BuyRow(Ctx c, string table, string column, int id, int count, string price, int currency)
        {
            Dictionary<string, string> row = c.T.Row(table, id);
            int item;
            if (row == null || !int.TryParse(Get(row, column), out item))
            {
                c.Error("no such goods");
                return;
            }
            if (!Pay(c, currency, c.T.Int(table, id, price, c.T.Int("ItemValue", item, price, 0)) * count)) return;
            c.Give(new Dictionary<int, int> { [item] = count });
        }
    }
}
