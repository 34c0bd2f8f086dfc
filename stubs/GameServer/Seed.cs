// Stand-in for the game server's new-player data: a player in the shape the client reads at login
// (Net.Data.Player, every section present), and new cards built from the client's own tables.
using System;
using System.IO;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class Seed
    {
        static JArray Zeros(int n)
        {
            JArray a = new JArray();
            for (int i = 0; i < n; i++) a.Add(0);
            return a;
        }

        /// <summary>A bit set as the client decodes it: Int64 bit count, then the 64-bit words, base64.</summary>
        public static string BitSet(int bits)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write((long)bits);
            for (int i = 0; i < (bits + 63) / 64; i++) w.Write(0L);
            return System.Convert.ToBase64String(ms.ToArray());
        }

        public static JObject Embattle()
        {
            return new JObject { ["Heros"] = Zeros(6), ["Animals"] = Zeros(5), ["BattleAnimal"] = 0, ["Helps"] = Zeros(10) };
        }

        public static JObject Shop()
        {
            return new JObject { ["Items"] = new JArray(), ["LastRefTime"] = Ctx.Now, ["RefNum"] = 0, ["PagerRefNum"] = 0 };
        }

        static JObject TopData(long pid, string nick, int level, int pos)
        {
            return new JObject { ["Pid"] = pid, ["Nick"] = nick, ["Level"] = level, ["Position"] = pos, ["HistoryTop"] = pos, ["LastTop"] = pos };
        }

        static JObject Reward() { return new JObject { ["Count"] = 0, ["Bit"] = 0 }; }

        /// <summary>What a new player holds to reach each job of the bag: summon tickets, EXP draughts, the choice
        /// chest and the random box, equipment pieces, stones, refining powder, gem essence (enough for a few five-level enhances), pieces of the two artifacts, a divine beast's draughts, training stones and souls, the vigour goods.</summary>
        static readonly int[][] StartItems =
        {
            new[] { 201, 20 }, new[] { 202, 10 }, new[] { 305, 2 }, new[] { 307, 2 }, new[] { 2001, 50 }, new[] { 2002, 20 },
            new[] { 2003, 10 }, new[] { 210101, 40 }, new[] { 300101, 20 }, new[] { 308, 20 }, new[] { 309, 200 },
            new[] { 4001010, 20 }, new[] { 4001020, 10 }, new[] { 2101, 5 }, new[] { 5001, 5 }, new[] { 5099, 3 },
            new[] { 6001, 3 }, new[] { 6002, 2 }, new[] { 6003, 1 }
        };
        /// <summary>The tutorial's heroes, as the guide names them: the guide's new account holds the first, its calls give the others.</summary>
        public static readonly int[] GuideHeroes = { 1001, 1031, 1010, 1040 };
        static readonly int[] StartEquips = { 200101, 200201, 200301, 200401 };
        static readonly int[] StartGems = { 31001, 32001 };
        static readonly int[] StartArtifacts = { 400101, 400102 };

        /// <summary>An equip as the client holds it (Net.Data.Equip), at level 1 and worn by no card.</summary>
        public static JObject NewEquip(int id, int equipId)
        {
            return new JObject
            {
                ["Id"] = id, ["EquipId"] = equipId, ["Level"] = 1, ["Star"] = 0, ["Coin"] = 0, ["Items"] = new JObject(),
                ["Lucky"] = 0, ["CardId"] = 0, ["RefineLevel"] = 0
            };
        }

        /// <summary>An artifact as the client holds it (Net.Data.Artifect), at level 1 and star 0, worn by no card, with the
        /// skills of its star-0 ArtifactStar row (row id artifact id * 10 + star).</summary>
        public static JObject NewArtifact(Tables t, long id, int artifactId)
        {
            return new JObject
            {
                ["Id"] = id, ["ArtifactId"] = artifactId, ["ArtifactType"] = 0, ["Quality"] = t.Int("Artifact", artifactId, "Quality", 1), ["Level"] = 1,
                ["Star"] = 0, ["CardId"] = 0, ["Exp"] = 0, ["Items"] = new JObject(), ["Skills"] = new JArray(),
                ["Skill1"] = t.Int("ArtifactStar", artifactId * 10, "Skill1Id", 0), ["Skill2"] = t.Int("ArtifactStar", artifactId * 10, "Skill2Id", 0)
            };
        }

        /// <summary>A gem as the client holds it (Net.Data.GemStone), of quality the id's thousands, set on no card, with
        /// its GemstoneStrengthenData row's property and the suit whose GemstoneGroup holds it.</summary>
        public static JObject NewGem(Tables t, long id, int gemId)
        {
            Dictionary<string, string> suit = t.Rows("GemstoneSuit").Find(row => ("|" + row["GemstoneGroup"] + "|").Contains("|" + gemId + "|"));
            JObject prop = new JObject { [t.Int("GemstoneStrengthenData", gemId, "PropertyType", 0).ToString()] = t.Int("GemstoneStrengthenData", gemId, "PropertyValue", 0) };
            return new JObject
            {
                ["Id"] = id, ["GemId"] = gemId, ["CardId"] = 0, ["Type"] = 0, ["Suit"] = suit == null ? 0 : int.Parse(suit["SuitId"]), ["Quality"] = gemId / 1000 % 10,
                ["BreakLevel"] = 0, ["EnhanceLevel"] = 0, ["Fp"] = 0, ["Prop"] = prop, ["PersentProp"] = new JObject()
            };
        }

        public static JObject NewPlayer(Tables t, string uid, string nick, long pid, int sex, int arenaPos, bool guide = false, long worldBossSeconds = 3600)
        {
            long now = Ctx.Now;
            // A new player starts at the top team level of the level table, with enough of each currency
            // that the client checks before it sends a request; VIP stays 0 (only payment raises it).
            // The guide's new account starts at level 1 with the tutorial's first hero, as the guide tells its story.
            int level = guide ? 1 : Math.Max(1, t.Rows("Level").Count);
            const int plenty = 10000000;
            int vigour = t.Int("Level", level, "Vigour_Max", 100);
            JObject p = new JObject
            {
                ["Uid"] = uid,
                ["Sid"] = "",
                ["Version"] = "1",
                ["PushId"] = "",
                ["User"] = new JObject
                {
                    ["Uid"] = uid, ["Pid"] = pid, ["Sex"] = sex, ["Nick"] = nick, ["HeadPort"] = 1000, ["Frame"] = 0,
                    ["CreateTime"] = now, ["NickLastChangeTime"] = 0
                },
                ["Vigour"] = new JObject { ["Value"] = vigour, ["MaxValue"] = vigour, ["LastReTime"] = now, ["BuyTimes"] = 0 },
                ["SkillPoint"] = new JObject { ["Value"] = 10, ["LastReTime"] = now, ["BuyTimes"] = 0 },
                ["Coin"] = (long)plenty, ["GemCoin"] = plenty, ["GemToken"] = plenty, ["GloryCoin"] = plenty, ["Diamond"] = plenty,
                ["SoulCoin"] = plenty, ["EnchantCoin"] = plenty, ["HistoryFp"] = 0, ["Vip"] = 0, ["VipExp"] = 0, ["VipGMExp"] = 0,
                ["TeamExp"] = 0, ["TeamLevel"] = level, ["TeamPreLevel"] = level,
                ["Friends"] = new JObject(),
                ["Instance"] = new JObject
                {
                    ["Instances"] = new JObject(), ["Chapter"] = new JArray(1, 0), ["HighChapter"] = new JArray(1, 0),
                    ["DailyInstanceTimes"] = new JObject(), ["HighInstanceResetTimes"] = new JObject(), ["StarPrize"] = new JObject()
                },
                ["Quest"] = new JObject { ["Quests"] = new JObject(), ["DailyQuests"] = new JObject(), ["FinishedQuests"] = new JArray() },
                ["Bag"] = new JObject { ["Item"] = new JObject(), ["Equip"] = new JObject(), ["Artifact"] = new JObject(), ["Gem"] = new JObject() },
                ["LastLoginTime"] = now,
                ["Cards"] = new JObject(),
                ["DailyTimes"] = new JObject
                {
                    ["Diamond2Coin"] = 0, ["RollCard"] = 5, ["DiamondRollCard"] = 0, ["WorldChat"] = 0, ["EnchantRoll"] = 0,
                    ["ArtifactRoll"] = 0, ["LabourJoinTimes"] = 0, ["LuckDraw"] = 0, ["RollPursuitSkillsTimes"] = 0, ["UpStarTime"] = 0
                },
                ["DailyCDS"] = new JObject { ["RollCardCD"] = 0, ["RollCardByDiamondCD"] = 0, ["WorldChatCD"] = 0, ["VIPShopTriggerCD"] = 0 },
                ["Embattle"] = Embattle(),
                ["Shop"] = Shop(), ["SoulShop"] = Shop(), ["VIPShop"] = Shop(),
                ["ServerTime"] = now,
                ["Love"] = new JObject
                {
                    ["Glamour"] = 0, ["Power"] = 0, ["Notes"] = new JObject(), ["LastRefTime"] = now, ["DayRefTimes"] = 0,
                    ["CoffeeHouse"] = new JObject { ["LastSettleTime"] = 0, ["Cards"] = new JArray() },
                    ["GoldHouse"] = new JObject { ["LastSettleTime"] = 0, ["Cards"] = new JArray() },
                    ["GemHouse"] = new JObject { ["LastSettleTime"] = 0, ["Cards"] = new JArray() },
                    ["RollTimes"] = 0, ["Tasks"] = new JObject()
                },
                ["Labour"] = new JObject
                {
                    ["Id"] = 0, ["Name"] = "", ["DailyWorship"] = 0, ["WorshipIncome"] = 0, ["MaxLimit"] = 0, ["Log"] = new JArray(), ["Claim"] = "",
                    ["Members"] = new JObject(), ["Applyers"] = new JObject(), ["CreateDate"] = 0, ["Icon"] = 0, ["LvlLimit"] = 0, ["Require"] = 0,
                    ["LabourSkill"] = 0, ["DailySkillDevTimes"] = 0, ["DailyDigTimes"] = 0, ["DailyDigBuyTimes"] = 0, ["IsGetTreasure"] = false,
                    ["Coin"] = plenty, ["Exp"] = 0, ["Level"] = 0, ["Shop"] = Shop(), ["Skills"] = new JObject(), ["SkillsExp"] = new JObject(),
                    ["Treasure"] = new JObject { ["PosX"] = 0, ["PosY"] = 0, ["Progress"] = 0, ["Quality"] = 0 },
                    ["Instance"] = new JObject { ["DailyLootsDist"] = false, ["ChapterClear"] = new JObject(), ["BossesHp"] = new JObject() },
                    ["InstanceData"] = new JObject
                    {
                        ["DailyTimes"] = new JObject(), ["LootsOrder"] = null, ["Damage"] = new JObject(),
                        ["Reward"] = new JObject(), ["LastRefTime"] = new JObject()
                    },
                    ["TreasureDigLog"] = new JArray(), ["CurrentChapter"] = 0, ["MyExp"] = plenty
                },
                ["Mail"] = new JObject { ["Mails"] = new JObject() },
                ["Expd"] = new JObject
                {
                    ["Progress"] = 0, ["CardsInfo"] = new JObject(), ["EnemyCards"] = new JArray(), ["EnemyCardsInfo"] = new JArray(),
                    ["Embattle"] = Embattle(), ["HardMode"] = false, ["Sign"] = 0, ["WinCount"] = 0
                },
                // the arena's points (Value): 20, the arena shop's first good and short of its second (nothing pays arena points)
                ["Arena"] = new JObject
                {
                    ["AddValue"] = 0, ["DefenseEmbattle"] = Embattle(), ["DailyTimes"] = 0, ["BuyTimes"] = 0, ["FailCD"] = 0, ["Value"] = 20,
                    ["TopData"] = TopData(pid, nick, level, arenaPos), ["Shop"] = Shop(), ["Reward"] = new JObject { ["CoinCount"] = 0, ["DiamondCount"] = 0, ["Bit"] = 0 }
                },
                ["CrossArena"] = new JObject
                {
                    ["AddValue"] = 0, ["DefenseEmbattle"] = Embattle(), ["DailyTimes"] = 0, ["BuyTimes"] = 0, ["FailCD"] = 0, ["Value"] = 0,
                    ["TopData"] = TopData(pid, nick, level, arenaPos), ["Shop"] = Shop(), ["Reward"] = new JObject { ["CoinCount"] = 0, ["DiamondCount"] = 0, ["Bit"] = 0 },
                    ["RefreshTimes"] = 0, ["HistoryTop"] = 0, ["DailyReward"] = BitSet(512)
                },
                ["GloryShop"] = Shop(), ["ExpdShop"] = Shop(), ["ExpdScore"] = plenty,
                ["Privilege"] = new JObject { ["MonthCard"] = new JObject() },
                ["Guide"] = new JObject { ["Sequeue"] = 0, ["Separate"] = 0, ["OpenFunc"] = 0, ["ClickFunc"] = 0 },
                ["Event"] = new JObject
                {
                    ["EventIds"] = new JObject(), ["SevenLogin"] = 0, ["MonthCheckIn"] = 0,
                    ["OnlineReward"] = new JObject { ["BeginTime"] = now, ["OnlineTime"] = 0, ["Step"] = 0, ["Bit"] = 0, ["Position"] = 0 },
                    ["Roulette"] = new JObject { ["Index"] = 0 }, ["GrowthFund"] = 0, ["VipGift"] = 0, ["Carnivals"] = new JObject(),
                    ["UseCoin"] = Reward(), ["AllCharge"] = Reward(), ["UseDiam"] = Reward(), ["DiamRoll"] = Reward(), ["CnfUseCoin"] = Reward(),
                    ["CnfUseDiamond"] = Reward(), ["CnfRecharge"] = Reward(), ["CnfFight"] = Reward(), ["CnfFightUp"] = Reward(),
                    ["CnfTotalLogin"] = Reward(), ["DailyLogin"] = 1, ["DailyLoginRewardBit"] = 0, ["CnfDiamondRoll"] = Reward(), ["CnfFineSister"] = 0,
                    ["DailyReward"] = new JObject { ["Count"] = 0, ["Num"] = 0, ["Bit"] = 0, ["RetTime"] = 0 },
                    ["CnfDailyRecharge"] = new JObject { ["Count"] = 0, ["Num"] = 0, ["Bit"] = 0, ["RetTime"] = 0 },
                    ["LimitItemCount"] = new JObject(), ["LimitItemDay"] = 0, ["FPRewards"] = new JObject(), ["LimitItemVIPCount"] = new JObject(),
                    ["CnfExchange"] = new JObject(), ["BestCheckIn"] = new JObject { ["1"] = 0, ["2"] = 0, ["3"] = 0 },
                    ["TotalCheckIn"] = new JObject { ["TotalCount"] = 0, ["DrawCount"] = 0, ["TotalId"] = 1 }, ["SingleReward"] = new JObject()
                },
                ["Other"] = new JObject { ["LoginDays"] = 1, ["LastLogoutTime"] = 0 },
                ["OneTime"] = new JObject(),
                ["Product"] = new JObject(),
                ["Battle"] = new JObject { ["ComboLog"] = BitSet(512) },
                ["Kof"] = new JObject { ["BuyTimes"] = 0, ["TodayTimes"] = Routes.KofTries, ["VipTimes"] = 0, ["Ready"] = false, ["ReadyCards"] = Zeros(3) },
                ["Achievements"] = new JObject { ["Frames"] = new JObject { ["0"] = 0, ["1"] = 0 }, ["UsedFrames"] = Routes.SetBitSet(Routes.SetBitSet(BitSet(512), 0), 1) },
                ["Seaway"] = new JObject
                {
                    // the sea shop is stocked at login, as the others (its "where to get it" check reads the goods list)
                    ["Coin"] = plenty, ["Shop"] = Shop(), ["GuardInfo"] = new JObject { ["PID"] = pid, ["Nick"] = nick, ["TeamLevel"] = level }
                },
                ["playMine"] = new JObject
                {
                    ["Pid"] = pid, ["MineId"] = 0, ["MineLevel"] = 1, ["MineExp"] = 0, ["AttackEmbattle"] = Embattle(), ["DefenseEmbattle"] = Embattle(),
                    ["MineStartTime"] = DateTime.UtcNow, ["GPStartTime"] = DateTime.UtcNow, ["GPEndTime"] = DateTime.UtcNow
                },
                ["Ext"] = new JObject
                {
                    ["ExtTimes"] = new JObject(), ["LabourTreasure"] = false, ["LabourChapter"] = 0, ["WorldBossOpenTime"] = now,
                    ["WorldBossCloseTime"] = now + worldBossSeconds, ["SeawayArrived"] = false,
                    ["Consts"] = new JObject { ["MaxPeakLevel"] = t.Rows("PeakLevel").Count, ["MaxTeamLevel"] = Math.Max(1, t.Rows("Level").Count) }
                },
                ["OpenTime"] = (int)now,
                ["Tower"] = new JObject
                {
                    ["CardsInfo"] = new JObject(), ["Embattle"] = Embattle(),
                    ["Buff"] = new JObject(), ["CommonProp"] = new JArray(), ["SpecifyProp"] = new JObject(),
                    ["CardsBuffMp"] = new JObject(), ["SweepDiamondBox"] = new JObject(), ["StepReward"] = BitSet(512), ["MaxBoxNum"] = 10, ["HardMode"] = 3,
                    ["OneceProgress"] = 1, ["OnlyProf"] = new JArray(1, 2, 3, 4), ["EnemyCards"] = TowerRivals(t), ["EnemyCardsInfo"] = new JArray(new JObject(), new JObject(), new JObject())
                },
                ["SmeltCoin"] = (long)plenty, ["SmeltShop"] = Shop(),
                ["Peak"] = new JObject { ["TeamExp"] = 0, ["TeamLevel"] = 0, ["SkillLevels"] = new JObject() },
                ["AnimalTraining"] = 0, ["VipCoin"] = 0, ["VIPMallCount"] = new JObject(), ["KofCoin"] = plenty, ["TowerCoin"] = plenty,
                ["KofShop"] = Shop(), ["TowerShop"] = Shop(), ["GemShop"] = Shop()
            };
            Routes.FirstQuests(t, p);
            // The starting bag: items by id and count, and equipment, gems and artifacts (ids from 1; the account's next id follows them);
            // the guide's new account starts without it.
            foreach (int[] item in guide ? new int[0][] : StartItems) p["Bag"]["Item"][item[0].ToString()] = item[1];
            foreach (int equipId in guide ? new int[0] : StartEquips)
            {
                int id = ((JObject)p["Bag"]["Equip"]).Count + 1;
                p["Bag"]["Equip"][id.ToString()] = NewEquip(id, equipId);
            }
            foreach (int gemId in guide ? new int[0] : StartGems)
            {
                int id = ((JObject)p["Bag"]["Equip"]).Count + ((JObject)p["Bag"]["Gem"]).Count + 1;
                p["Bag"]["Gem"][id.ToString()] = NewGem(t, id, gemId);
            }
            foreach (int artifactId in guide ? new int[0] : StartArtifacts)
            {
                int id = ((JObject)p["Bag"]["Equip"]).Count + ((JObject)p["Bag"]["Gem"]).Count + ((JObject)p["Bag"]["Artifact"]).Count + 1;
                p["Bag"]["Artifact"][id.ToString()] = NewArtifact(t, id, artifactId);
            }
            // The check-in total's first draw needs the NeedTime of CheckinAdd row 1 (DrawCount, as UISign reads it).
            p["Event"]["TotalCheckIn"]["DrawCount"] = t.Int("CheckinAdd", 1, "NeedTime", 0);
            // The events of the Event table, each under its type; their times decide which of them run.
            foreach (System.Collections.Generic.Dictionary<string, string> row in t.Rows("Event"))
                p["Event"]["EventIds"][row["Type"]] = int.Parse(row["Id"]);
            // Each peak skill at its first level: of each type, the PeakSkill row of level 0 (SkillLevels: type -> row id).
            foreach (System.Collections.Generic.Dictionary<string, string> row in t.Rows("PeakSkill"))
                if (row["Level"] == "0") p["Peak"]["SkillLevels"][row["Type"]] = int.Parse(row["Id"]);
            // The first three heroes of the card table (type 1), in the line-up; the guide's new account the tutorial's first hero.
            int heroes = 0;
            foreach (System.Collections.Generic.Dictionary<string, string> row in t.Rows("Card"))
            {
                int id;
                if (!row.ContainsKey("Type") || row["Type"] != "1" || !int.TryParse(row["Id"], out id)) continue;
                if (guide) id = GuideHeroes[0];
                p["Cards"][id.ToString()] = NewCard(t, id);
                p["Embattle"]["Heros"][heroes] = id;
                if (++heroes == (guide ? 1 : 3)) break;
            }
            foreach (JProperty card in ((JObject)p["Cards"]).Properties()) card.Value["Relations"] = Relations(t, int.Parse(card.Name), (JObject)p["Cards"]);
            // The divine beasts of the card table (type 2), outside the line-up; the guide's new account has none.
            foreach (System.Collections.Generic.Dictionary<string, string> row in guide ? new List<Dictionary<string, string>>() : t.Rows("Card"))
                if (row.ContainsKey("Type") && row["Type"] == "2") p["Cards"][row["Id"]] = NewCard(t, int.Parse(row["Id"]));
            return p;
        }

        /// <summary>A tower floor's three rivals to choose from (Net.Data.PvpData), each the monsters of the card table (type 3) in its six slots.</summary>
        static JArray TowerRivals(Tables t)
        {
            JArray rivals = new JArray();
            for (int i = 0; i < 3; i++)
            {
                JArray cards = new JArray();
                string nick = "";
                foreach (System.Collections.Generic.Dictionary<string, string> row in t.Rows("Card"))
                    if (row.ContainsKey("Type") && row["Type"] == "3")
                    {
                        cards.Add(NewCard(t, int.Parse(row["Id"])));
                        nick = row["CardName"];
                    }
                while (cards.Count < 6) cards.Add(JValue.CreateNull());
                rivals.Add(new JObject { ["Pid"] = 0, ["Nick"] = nick, ["TeamLevel"] = 1, ["Cards"] = cards });
            }
            return rivals;
        }

        /// <summary>An arena rival the stand-in makes where the other accounts are fewer than three: a player as the arena's routes
        /// read it, its line-up a tower rival's monsters.</summary>
        public static JObject ArenaRival(Tables t)
        {
            JObject rival = (JObject)TowerRivals(t)[0], cards = new JObject();
            JArray heros = Zeros(6);
            foreach (JToken card in (JArray)rival["Cards"])
                if (card.Type == JTokenType.Object)
                {
                    heros[cards.Count] = card["Id"];
                    cards[card["Id"].ToString()] = card;
                }
            return new JObject
            {
                ["User"] = new JObject { ["Nick"] = rival["Nick"], ["HeadPort"] = 1000, ["Frame"] = 0, ["Sex"] = 0 }, ["TeamLevel"] = rival["TeamLevel"], ["Vip"] = 0,
                ["Labour"] = new JObject { ["Name"] = "" }, ["Embattle"] = new JObject { ["Heros"] = heros, ["BattleAnimal"] = 0 }, ["Cards"] = cards
            };
        }

        // The client's PropertyFormula (BattleHostHelperImpl): a level's growth counts 0.4 plus these parts of the star and quality (the first at 1).
        static readonly float[] StarPara = { 0.0f, 0.25f, 0.5f, 0.75f, 1.0f, 1.3f, 1.6f, 1.9f, 2.2f, 2.5f, 2.9f, 3.3f, 3.7f, 4.1f, 4.5f };
        static readonly float[] QualityPara = { 0.0f, 0.1f, 0.14f, 0.24f, 0.29f, 0.34f, 0.44f, 0.5f, 0.56f, 0.62f, 0.72f, 0.79f, 0.86f, 0.93f };

        /// <summary>A card's property (its Card column and growth) at its level, star and quality, as the client's PropertyFormula works it out.</summary>
        public static int Prop(Tables t, JToken card, string column, string growth)
        {
            int id = (int)card["Id"], level = (int)card["Level"];
            float part = 0.4f + StarPara[Math.Clamp((int)card["Star"] - 1, 0, StarPara.Length - 1)] + QualityPara[Math.Clamp((int)card["Quality"] - 1, 0, QualityPara.Length - 1)];
            return (int)(t.Int("Card", id, column, 0) + t.Float("Card", id, growth) * (level - 1) * part);
        }

        /// <summary>A card's power (Fp): its hp (CardHp, HealthGrowth) plus its attack (Ap, ApGrowth), each as Prop works it out.</summary>
        public static int Fp(Tables t, JToken card)
        {
            return Prop(t, card, "CardHp", "HealthGrowth") + Prop(t, card, "Ap", "ApGrowth");
        }

        /// <summary>A card's Fight.Props, whose sums the client shows as its Final* values: row 0 the base, a column per
        /// BattleClient.Formula.PropertyType (Ap, Dpp, Dmp, Hp, Tp, Dtp as Prop works them out, so hp and attack sum to the Fp;
        /// the others the Card row's, crit in percent), row 1 what the rest adds (nothing here).</summary>
        public static JArray Props(Tables t, JToken card)
        {
            int id = (int)card["Id"];
            return new JArray(new JArray(0, Prop(t, card, "Ap", "ApGrowth"), Prop(t, card, "Dpp", "DppGrowth"), Prop(t, card, "Dmp", "DmpGrowth"),
                Prop(t, card, "CardHp", "HealthGrowth"), t.Int("Card", id, "Sp", 0), t.Int("Card", id, "Cp", 0) / 100, t.Int("Card", id, "Dcp", 0) / 100,
                Prop(t, card, "Tp", "TpGrowth"), Prop(t, card, "Dtp", "DtpGrowth"), t.Int("Card", id, "MP", 0), t.Int("Card", id, "FinalBloodRecover", 0), t.Int("Card", id, "FinalEnergyRecover", 0), 0), Zeros(14));
        }

        /// <summary>A card's bonds (Net.Data.Card.Relations) with the cards held: for each group of its Friendship row, its open partners
        /// held, each with the goal's Type and the value of the partner's quality (TargetValues, quality 1 first).</summary>
        public static JArray Relations(Tables t, int id, JObject cards)
        {
            JArray groups = new JArray();
            for (int g = 1; g <= 2 && t.Row("Friendship", id) != null; g++)
            {
                JObject group = new JObject();
                for (int k = 1; k <= 3; k++)
                {
                    string goal = "Target" + g + "_" + k;
                    JToken partner = cards[t.Int("Friendship", id, goal + "Id", 0).ToString()];
                    int[] values = t.Ints("Friendship", id, goal + "Values");
                    if (partner == null || t.Int("Friendship", id, goal + "Open", 0) == 0) continue;
                    group[(string)partner["Id"]] = new JObject
                    {
                        ["Type"] = t.Int("Friendship", id, goal + "Type", 0), ["Value"] = values[Math.Min((int)partner["Quality"], values.Length) - 1]
                    };
                }
                groups.Add(group);
            }
            return groups;
        }

        /// <summary>A card as the client holds it (Net.Data.Card), its skills, star and quality from CardTableData; its power (Fp) and Fight.Props as Fp and Props work them out.</summary>
        public static JObject NewCard(Tables t, int id)
        {
            string table = "Card";
            JArray talent = new JArray();
            // A divine beast (type 2) starts with no talent learned: a 0 for each slot of its TalentTree row.
            foreach (int v in t.Int(table, id, "Type", 1) == 2 ? new int[t.Ints("TalentTree", id, "TIdArr").Length] : t.Ints(table, id, "Talent")) talent.Add(v);
            JObject card = new JObject
            {
                ["Id"] = id, ["Value"] = 0, ["Changed"] = 0,
                ["Type"] = t.Int(table, id, "Type", 1),
                ["Equips"] = Zeros(4), ["Artifacts"] = new JObject(), ["ArtifactMasters"] = new JObject(), ["EquipBind"] = Zeros(6),
                ["Skills"] = new JArray(t.Int(table, id, "NormalSkill", 0), t.Int(table, id, "SmallSkill", 0), t.Int(table, id, "BigSkill", 0)),
                ["PassSkills"] = new JArray(t.Int(table, id, "PassSkill1", 0), t.Int(table, id, "PassSkill2", 0)),
                ["PursuitSkills"] = Zeros(2),
                ["Quality"] = t.Int(table, id, "Quality", 1),
                ["Relations"] = new JArray(),
                ["Star"] = t.Int(table, id, "Star", 1),
                ["Level"] = Math.Max(1, t.Int(table, id, "Level", 1)),
                ["Talent"] = talent, ["Exp"] = 0, ["Lp"] = 0, ["LpLevel"] = 0, ["Mettle"] = 0, ["Cultivation"] = 0, ["Knowledge"] = 0, ["Fp"] = 0,
                ["CreateTime"] = Ctx.Now, ["Step"] = 0, ["ExpStar"] = 0, ["UpStarTime"] = 0,
                ["Foster"] = new JObject { ["BreakStep"] = 0, ["Level"] = 1, ["Value"] = Zeros(4), ["TempValue"] = Zeros(4), ["Times"] = Zeros(5) },
                ["StepEnhanceLevel"] = Zeros(6), ["StepEnchantLevel"] = Zeros(6), ["AptitudesId"] = 0, ["AptitudesStep"] = 0,
                ["Gem"] = Zeros(4), ["GemSuit"] = new JArray(), ["Fight"] = new JObject()
            };
            card["Fp"] = Fp(t, card);
            card["Fight"]["Props"] = Props(t, card);
            return card;
        }
    }
}
