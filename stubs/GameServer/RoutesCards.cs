// Stand-in for the game server's card handlers: stars, levels, skills, steps, talents, line-ups and
// recruiting, each applied to the card and sent back as the card.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static partial class Routes
    {
        /// <summary>The card named by the form's field, or an error reply when the player does not hold it.</summary>
        static JObject CardOf(Ctx c, string field = "id")
        {
            JObject card = c.Card(c.Int(field));
            if (card == null) c.Error("no such card");
            return card;
        }


        static void Inc(JToken array, int index, int n)
        {
            JArray a = (JArray)array;
            while (a.Count <= index) a.Add(0);
            a[index] = (int)a[index] + n;
        }

        static JObject ParseEmbattle(Ctx c)
        {
            JObject e = Seed.Embattle();
            Fill((JArray)e["Heros"], c.Ints("heros"));
            Fill((JArray)e["Animals"], c.Ints("animals"));
            Fill((JArray)e["Helps"], c.Ints("helps"));
            e["BattleAnimal"] = c.Int("ba");
            return e;
        }

        static void Fill(JArray a, int[] v)
        {
            for (int i = 0; i < v.Length; i++)
            {
                if (i < a.Count) a[i] = v[i];
                else a.Add(v[i]);
            }
        }

        /// <summary>A line-up kept under owner[field] and sent back under its message id.</summary>
        static Action<Ctx> Embattle(Func<Ctx, JToken> owner, string field, Ack id)
        {
            return c =>
            {
                JObject e = ParseEmbattle(c);
                owner(c)[field] = e;
                c.Send(id, new JObject { ["Embattle"] = e, ["Fp"] = 0 });
            };
        }

        static void RegisterCards(Dictionary<string, Action<Ctx>> r)
        {
            r["card/upstar"] = c =>
            {
                JObject card = CardOf(c);
                if (card == null) return;
                // 15: the client's top star (UiCardData.m_cardStarMax).
                if ((int)card["Star"] >= 15)
                {
                    c.Error("Top star reached.");
                    return;
                }
                card["Star"] = (int)card["Star"] + 1;
                card["UpStarTime"] = Ctx.Now;
                // The card first, then its star: the client's screens keep the card they showed, which
                // ACK_CARD replaces and ACK_CARD_STAR then raises, and show it before and after the star.
                c.CardChanged(card);
                c.Send(Ack.ACK_CARD_STAR, new JObject { ["Id"] = card["Id"], ["Value"] = card["Star"] });
            };
            // A divine beast's star: its star exp (ExpStar, from practice and training) counts on toward the next star's
            // TalentStar NeedExp; the star first (ACK_CARD_STAR raises the card the beast screen holds, which its success
            // screen and stars read), then the card with its power worked out again, which the star-up handler takes again and shows.
            r["card/upanimalstar"] = c =>
            {
                JObject card = CardOf(c);
                if (card == null) return;
                card["Star"] = (int)card["Star"] + 1;
                c.Send(Ack.ACK_CARD_STAR, new JObject { ["Id"] = card["Id"], ["Value"] = card["Star"] });
                c.CardChanged(card);
            };
            r["card/uplevel"] = c =>
            {
                JObject card = CardOf(c);
                if (card == null) return;
                if ((int)card["Level"] >= (int)c.P["TeamLevel"])
                {
                    c.Error("Hero level cannot pass the team level.");
                    return;
                }
                LevelUp(c, card, 1);
            };
            // A level spends a skill point (refused when too few are held); spent from full, their recovery starts now. A skill
            // (its id's level, id % 1000) does not pass the card's level.
            r["card/upskill"] = c =>
            {
                JObject card = CardOf(c), points = (JObject)c.P["SkillPoint"];
                int n = Math.Max(1, c.Int("times", 1));
                if (card == null) return;
                if ((int)card[c.Int("pass") == 1 ? "PassSkills" : "Skills"][c.Int("type")] % 1000 + n > (int)card["Level"])
                {
                    c.Error("Skill level cannot pass the hero level.");
                    return;
                }
                if ((int)points["Value"] < n)
                {
                    c.Error("No skill points left.");
                    return;
                }
                if ((int)points["Value"] >= ((int)c.P["Vip"] >= 4 ? 20 : 10)) points["LastReTime"] = Ctx.Now;
                points["Value"] = (int)points["Value"] - n;
                Inc(card[c.Int("pass") == 1 ? "PassSkills" : "Skills"], c.Int("type"), n);
                c.CardChanged(card);
                c.Send(Ack.ACK_SKILLPOINT, new JObject { ["SkillPoint"] = points });
            };
            r["card/onekeyupskill"] = c =>
            {
                JObject card = CardOf(c);
                if (card == null) return;
                JArray skills = (JArray)card["Skills"];
                for (int i = 0; i < skills.Count; i++)
                    if ((int)skills[i] != 0) skills[i] = (int)skills[i] + 1;
                c.CardChanged(card);
            };
            // A step (Step bit 1-4) of the card's quality; without a step (the card screen's button) the quality itself.
            r["card/upstep"] = c =>
            {
                JObject card = CardOf(c);
                if (card == null) return;
                if (!c.Has("step"))
                {
                    UpQuality(c, card);
                    return;
                }
                card["Step"] = (int)card["Step"] | (1 << c.Int("step"));
                c.CardChanged(card);
            };
            r["card/upquality"] = c =>
            {
                JObject card = CardOf(c);
                if (card != null) UpQuality(c, card);
            };
            // A step's strengthening stops at the top its team level reaches (the last CardEnhanceLevel row of a NeedLevel not past it).
            r["card/enhance"] = c =>
            {
                JObject card = CardOf(c);
                if (card == null) return;
                int top = 0, level = (int)card["StepEnhanceLevel"][Math.Max(0, c.Int("step") - 1)];
                foreach (Dictionary<string, string> row in c.T.Rows("CardEnhanceLevel"))
                    if (int.Parse(Get(row, "NeedLevel")) <= (int)c.P["TeamLevel"]) top = Math.Max(top, int.Parse(Get(row, "Level")));
                if (level + Math.Max(1, c.Int("times", 1)) > top)
                {
                    c.Error("Strengthening is at its top level.");
                    return;
                }
                Inc(card["StepEnhanceLevel"], Math.Max(0, c.Int("step") - 1), Math.Max(1, c.Int("times", 1)));
                c.CardChanged(card);
            };
            // A step's enchant stops at its last CardEnchant row (card*1000 + step*100 + level).
            r["card/enchant"] = c =>
            {
                JObject card = CardOf(c);
                if (card == null) return;
                int step = Math.Max(1, c.Int("step"));
                if (c.T.Row("CardEnchant", (int)card["Id"] * 1000 + step * 100 + (int)card["StepEnchantLevel"][step - 1] + 1) == null)
                {
                    c.Error("Enchanting is at its top level.");
                    return;
                }
                Inc(card["StepEnchantLevel"], step - 1, 1);
                c.CardChanged(card);
            };
            r["card/talentup"] = c =>
            {
                JObject card = CardOf(c);
                if (card == null) return;
                int index = c.Int("index");
                int[] first = c.T.Ints("TalentTree", (int)card["Id"], "TIdArr");
                if ((int)card["Type"] == 2 && index < first.Length)
                {
                    // A divine beast's talent holds its TalentUp row (0: the slot's first row, level 1); the next row
                    // costs this row's Num of its Item.
                    int row = (int)card["Talent"][index] == 0 ? first[index] : (int)card["Talent"][index];
                    c.Item(c.T.Int("TalentUp", row, "Item", 0), -c.T.Int("TalentUp", row, "Num", 0));
                    card["Talent"][index] = row;
                }
                Inc(card["Talent"], index, 1);
                c.Send(Ack.ACK_TALENT_UP, new JObject { ["Value"] = card["Talent"][c.Int("index")], ["Changed"] = 1 });
                c.CardChanged(card);
            };
            r["card/uppeakskill"] = c =>
            {
                JObject levels = (JObject)c.P["Peak"]["SkillLevels"];
                string k = c.Int("type").ToString();
                levels[k] = (levels[k] == null ? 0 : (int)levels[k]) + 1;
                c.Send(Ack.ACK_PEAK_SKILL_LEVEL, new JObject { ["Id"] = c.Int("type"), ["Value"] = levels[k], ["Changed"] = 1 });
            };
            // A talent roll gives each slot but the locked one (lock 1 or 2) a PursuitSkill row of the card other than
            // the locked talent, the rows in turn by the day's roll count, which it sends (ACK_DAILY_TIMES).
            r["card/rollpursuit"] = c =>
            {
                JObject card = CardOf(c);
                if (card == null) return;
                List<int> rows = new List<int>();
                foreach (Dictionary<string, string> row in c.T.Rows("PursuitSkill"))
                    if (Get(row, "CardId") == card["Id"].ToString()) rows.Add(int.Parse(Get(row, "Id")));
                JObject times = (JObject)c.P["DailyTimes"];
                int roll = (int)times["RollPursuitSkillsTimes"];
                times["RollPursuitSkillsTimes"] = roll + 1;
                JArray skills = (JArray)card["PursuitSkills"];
                int locked = c.Int("lock");
                rows.RemoveAll(id => locked > 0 && id == (int)skills[locked - 1]);
                for (int i = 0; i < skills.Count && rows.Count > 0; i++)
                    if (locked != i + 1) skills[i] = rows[(roll + i) % rows.Count];
                c.Send(Ack.ACK_PURSUIT_SKILLS, new JObject { ["Id"] = card["Id"], ["Values"] = skills });
                c.Send(Ack.ACK_DAILY_TIMES, new JObject { ["CD"] = c.P["DailyCDS"], ["Times"] = times });
            };
            // Training rolls a change of each attribute (TempValue, as the client shows it: +1 a time), which
            // fosterapply adds to the values.
            r["card/foster"] = c =>
            {
                JObject card = CardOf(c);
                if (card == null) return;
                JArray temp = new JArray();
                foreach (JToken v in (JArray)card["Foster"]["Value"]) temp.Add(Math.Max(1, c.Int("times", 1)));
                card["Foster"]["TempValue"] = temp;
                c.Send(Ack.ACK_CARD_FOSTER, new JObject { ["Id"] = card["Id"], ["Values"] = temp });
            };
            // The growth master's training level (FosterSuitLevel) is the count of its CardSuit row's (card*10 + 1) NeedValues that
            // the values' progress reaches, worked out as the client's UiChallengeData.getFp does.
            r["card/fosterapply"] = c =>
            {
                JObject card = CardOf(c);
                if (card == null) return;
                JArray values = (JArray)card["Foster"]["Value"], temp = (JArray)card["Foster"]["TempValue"];
                float[] weights = { 0.036f, 0.15f, 0.086f, 0.086f };
                float total = 0;
                for (int i = 0; i < values.Count && i < temp.Count; i++)
                {
                    values[i] = (int)values[i] + (int)temp[i];
                    temp[i] = 0;
                    if (i < weights.Length) total += (int)values[i] * weights[i];
                }
                card["Foster"]["FosterSuitLevel"] = c.T.Ints("CardSuit", (int)card["Id"] * 10 + 1, "NeedValue").Count(n => (int)total * 23 >= n);
                c.CardChanged(card);
            };
            // A divine beast's practice for its next star: each time takes the TalentStarCost row's grow (type 0 normal,
            // 1 better, 2 best: [1] the item, [2] its count, [5] the coin or diamond price) and gives its exp; past the
            // stones held it is refused as item/use is ("Not enough NAME.").
            r["card/break"] = c =>
            {
                JObject card = CardOf(c);
                if (card == null) return;
                int row = (int)card["Id"] * 100 + (int)card["Star"], type = c.Int("type"), times = Math.Max(1, c.Int("times", 1));
                string kind = type == 1 ? "Better" : type == 2 ? "Best" : "Normal";
                int[] grow = c.T.Ints("TalentStarCost", row, kind + "Grow");
                if (grow.Length > 2 && c.ItemCount(grow[1]) < grow[2] * times)
                {
                    c.Error("Not enough " + c.T.Row("Item", grow[1])["Name"] + ".");
                    return;
                }
                if (grow.Length > 2) c.Item(grow[1], -grow[2] * times);
                if (grow.Length > 5 && type == 1) c.Coin(-grow[5] * times);
                if (grow.Length > 5 && type == 2) c.Diamond(-grow[5] * times);
                card["ExpStar"] = (int)card["ExpStar"] + c.T.Int("TalentStarCost", row, kind + "Exp", 0) * times;
                c.Send(Ack.ACK_CARD_ANIMALSTAR, new JObject { ["Exp"] = card["ExpStar"], ["BTime"] = card["UpStarTime"] });
            };
            // Training: the beast startid trains from now (UpStarTime), the one that trained (stopid) keeps the exp
            // of its minutes, 10 a minute as the client counts them.
            r["card/training"] = c =>
            {
                JObject start = CardOf(c, "startid"), stop = c.Int("stopid") == c.Int("startid") ? null : c.Card(c.Int("stopid"));
                if (start == null) return;
                if (stop != null)
                {
                    stop["ExpStar"] = TrainedExp(stop);
                    stop["UpStarTime"] = 0;
                }
                start["UpStarTime"] = Ctx.Now;
                c.P["AnimalTraining"] = start["Id"];
                c.Send(Ack.ACK_CARD_ANIMALTRAINING, new JObject
                {
                    ["StartId"] = start["Id"], ["StartCardExp"] = start["ExpStar"], ["StartCardUpTime"] = start["UpStarTime"],
                    ["StopId"] = stop == null ? 0 : stop["Id"], ["StopCardExp"] = stop == null ? 0 : stop["ExpStar"], ["StopCardUpTime"] = 0
                });
            };
            // Recruiting: card/buy takes the card its fragments make; a roll gives, a call at a time, a hero of the card
            // table (type 1; the tutorial's alone for the guide's new account, else the others) that the
            // player does not hold while there is one, else the heroes in turn from call to call as their souls
            // (Ctx.Hero). A single coin call is a free one while one is left (RollCard: a new player's five, one
            // each 300 seconds: RollCardCD); any other call takes a ticket of its kind while the player holds one
            // (201 coin calls, type 1; 202 diamond calls, type 2).
            r["card/buy"] = c => c.NewCard(c.Int("id"));
            r["card/roll"] = c =>
            {
                int ticket = c.Int("type") == 1 ? 201 : c.Int("type") == 2 ? 202 : 0, times = Math.Max(1, c.Int("times", 1));
                // The summon screen's chests (type 3 enchant, 4 artifact) give, a call at a time, the items their previews
                // list (EnchantChestData, ArtifectChesetData.getJilvIds) in turn from call to call, and 10 points a draw
                // (enchant points, artifact points: GloryCoin); a single draw is the day's free one while none is counted
                // (DailyTimes.EnchantRoll, ArtifactRoll).
                int[] chest = c.Int("type") == 3 ? new[] { 1000001, 2102, 302, 324 } : c.Int("type") == 4 ? new[] { 4910, 2399, 2303, 2302 } : null;
                if (chest != null)
                {
                    string free = c.Int("type") == 3 ? "EnchantRoll" : "ArtifactRoll";
                    if (times == 1 && (int)c.P["DailyTimes"][free] == 0)
                    {
                        c.P["DailyTimes"][free] = 1;
                        c.Send(Ack.ACK_DAILY_TIMES, new JObject { ["CD"] = c.P["DailyCDS"], ["Times"] = c.P["DailyTimes"] });
                    }
                    for (int i = 0; i < times; i++) c.Item(chest[c.A.Rolls++ % chest.Length], 1);
                    if (c.Int("type") == 3) c.Counter("EnchantCoin", Ack.ACK_ENCHANT_COIN, 10 * times);
                    else c.Counter("GloryCoin", Ack.ACK_GLORY_COIN, 10 * times);
                    return;
                }
                JObject daily = (JObject)c.P["DailyTimes"], cds = (JObject)c.P["DailyCDS"];
                if (ticket == 201 && times == 1 && (int)daily["RollCard"] > 0 && Ctx.Now - (long)cds["RollCardCD"] >= 300)
                {
                    daily["RollCard"] = (int)daily["RollCard"] - 1;
                    cds["RollCardCD"] = Ctx.Now;
                    c.Send(Ack.ACK_ROLL_CARD_STATE, new JObject { ["CDTime"] = cds["RollCardCD"], ["Times"] = daily["RollCard"] });
                }
                else if (c.ItemCount(ticket) > 0) c.Item(ticket, -Math.Min(c.ItemCount(ticket), times));
                List<int> heroes = new List<int>(c.A.Guide ? Seed.GuideHeroes : new int[0]);
                foreach (Dictionary<string, string> row in c.A.Guide ? new List<Dictionary<string, string>>() : c.T.Rows("Card"))
                {
                    int id;
                    if (int.TryParse(Get(row, "Id"), out id) && Get(row, "Type") == "1" && !Seed.GuideHeroes.Contains(id)) heroes.Add(id);
                }
                for (int i = 0; i < times && heroes.Count > 0; i++)
                {
                    int fresh = heroes.FirstOrDefault(id => c.Card(id) == null);
                    c.Hero(fresh != 0 ? fresh : heroes[c.A.Rolls++ % heroes.Count]);
                }
            };
            // The guide's roll gives the hero its id names (the tutorial's, a card of type 1), once (OneTime.GuideSelectRollDone).
            r["card/guideroll"] = c =>
            {
                if (Get(c.T.Row("Card", c.Int("id")), "Type") != "1") return;
                c.Hero(c.Int("id"));
                c.P["OneTime"]["GuideSelectRollDone"] = true;
            };
            // The week's soul box: the first hero of the card table (type 1), the heroes as its souls.
            r["card/getsoulbox"] = c =>
            {
                JArray souls = new JArray();
                foreach (Dictionary<string, string> row in c.T.Rows("Card"))
                    if (Get(row, "Type") == "1") souls.Add(int.Parse(Get(row, "Id")));
                c.Send(Ack.ACK_SOULBOX, new JObject { ["SoulBox"] = new JObject { ["CardID"] = souls[0], ["NeedDiamond"] = 0, ["SoulsID"] = souls } });
            };
            r["arena/embattle"] = Embattle(c => c.P["Arena"], "DefenseEmbattle", Ack.ACK_EMBATTLE);
            r["cross/embattle"] = Embattle(c => c.P["CrossArena"], "DefenseEmbattle", Ack.ACK_CROSS_EMBATTLE);
            r["minecave/embattle"] = Embattle(c => c.P["playMine"], "DefenseEmbattle", Ack.ACK_MINE_EMBATTLE);
        }

        /// <summary>A divine beast's star exp with its training: 10 for each minute since UpStarTime (0: not training).</summary>
        static int TrainedExp(JObject card)
        {
            long since = (long)card["UpStarTime"];
            return (int)card["ExpStar"] + (since == 0 ? 0 : (int)((Ctx.Now - since) / 60) * 10);
        }

        /// <summary>The next quality, whose four steps (Step bits 1-4) start with none done; refused past the last quality
        /// of CardQualityLevel (card*1000 + quality*10 + step).</summary>
        static void UpQuality(Ctx c, JObject card)
        {
            if (c.T.Row("CardQualityLevel", (int)card["Id"] * 1000 + ((int)card["Quality"] + 1) * 10 + 1) == null)
            {
                c.Error("The hero is at its highest quality.");
                return;
            }
            card["Quality"] = (int)card["Quality"] + 1;
            card["Step"] = 0;
            c.Send(Ack.ACK_CARD_QUALITY, new JObject { ["Id"] = card["Id"], ["Value"] = card["Quality"], ["Value2"] = 0 });
            c.Bonds((int)card["Id"]);
            c.CardChanged(card);
        }

        static string Get(Dictionary<string, string> row, string k)
        {
            string v;
            return row != null && row.TryGetValue(k, out v) ? v : null;
        }

        /// <summary>Adds exp to a card, raising its level by the Exp column of the CardLevel table (a divine beast's: AnimalLevel);
        /// at the top level given the exp stops (at most that level's Exp).</summary>
        public static void CardExp(Ctx c, JObject card, int exp, int top = int.MaxValue)
        {
            int level = (int)card["Level"], old = level;
            int total = (int)card["Exp"] + exp, need;
            string table = (int)card["Type"] == 2 ? "AnimalLevel" : "CardLevel";
            while ((need = c.T.Int(table, level, "Exp", 0)) > 0 && total >= need && c.T.Row(table, level + 1) != null && level < top)
            {
                total -= need;
                level++;
            }
            if (level >= top) total = Math.Min(total, need);
            card["Level"] = level;
            card["Exp"] = total;
            c.Send(Ack.ACK_LEVEL_AND_EXP, new JObject
            {
                ["CardId"] = card["Id"], ["Exp"] = total, ["AddExp"] = exp, ["Level"] = level, ["LevelChange"] = level - old, ["Changed"] = exp
            });
            c.CardChanged(card);
        }

        /// <summary>Raises a card by levels and sends ACK_LEVEL_AND_EXP and the card.</summary>
        public static void LevelUp(Ctx c, JObject card, int levels)
        {
            card["Level"] = (int)card["Level"] + levels;
            card["Exp"] = 0;
            c.Send(Ack.ACK_LEVEL_AND_EXP, new JObject
            {
                ["CardId"] = card["Id"], ["Exp"] = 0, ["AddExp"] = 0, ["Level"] = card["Level"], ["LevelChange"] = levels, ["Changed"] = 0
            });
            c.CardChanged(card);
        }
    }
}
