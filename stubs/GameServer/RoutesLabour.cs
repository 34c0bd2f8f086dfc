// Stand-in for the game server's legions: legions shared by the accounts (members, applicants, notice,
// skills), and each member's own part (worship, digging, the legion instance) kept on its player.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static partial class Routes
    {
        /// <summary>The fields a legion shares; the rest of Net.Data.Labour is the member's own.</summary>
        static readonly string[] Shared = { "Id", "Name", "Icon", "Claim", "Log", "Members", "Applyers", "CreateDate", "LvlLimit", "Require", "Exp", "Level", "MaxLimit", "Skills", "SkillsExp" };

        static JObject LegionOf(Ctx c)
        {
            JObject l;
            return c.S.Labours.TryGetValue((int)c.P["Labour"]["Id"], out l) ? l : null;
        }

        /// <summary>Copies the legion's shared fields onto a member's Labour and sends it (ACK_LABOUR).</summary>
        static void SendLegion(Ctx c, JObject legion)
        {
            JObject mine = (JObject)c.P["Labour"];
            foreach (string f in Shared) mine[f] = legion[f].DeepClone();
            c.Send(Ack.ACK_LABOUR, new JObject { ["Labour"] = mine });
        }

        static JObject MemberOf(Account a, byte profession)
        {
            JObject p = a.Player;
            return new JObject
            {
                ["Pid"] = a.Pid, ["Nick"] = p["User"]["Nick"], ["Profession"] = profession, ["OnlineState"] = 1, ["JoinTime"] = Ctx.Now,
                ["HeadPort"] = p["User"]["HeadPort"], ["Frame"] = p["User"]["Frame"], ["Sex"] = p["User"]["Sex"], ["TeamLevel"] = p["TeamLevel"],
                ["LastOnlineTime"] = Ctx.Now, ["DailyExp"] = 0
            };
        }

        static void Join(Account a, JObject legion, byte profession)
        {
            legion["Members"][a.Pid.ToString()] = MemberOf(a, profession);
            ((JObject)legion["Applyers"]).Remove(a.Pid.ToString());
            a.Player["Labour"]["Id"] = legion["Id"];
            a.Player["Labour"]["Name"] = legion["Name"];
            LogLine(legion, a.Player["User"]["Nick"] + (profession == 2 ? " founded the guild" : " joined the guild"));
        }

        static void Leave(Account a, JObject legion)
        {
            ((JObject)legion["Members"]).Remove(a.Pid.ToString());
            LogLine(legion, a.Player["User"]["Nick"] + " left the guild");
            JObject mine = (JObject)a.Player["Labour"];
            mine["Id"] = 0;
            mine["Name"] = "";
            mine["LabourSkill"] = 0;
            mine["Skills"] = new JObject();
        }

        static void SendList(Ctx c, IEnumerable<JObject> legions, int page)
        {
            JArray list = new JArray();
            foreach (JObject l in legions)
                list.Add(new JObject
                {
                    ["ID"] = l["Id"], ["Members"] = ((JObject)l["Members"]).Count, ["MaxLimit"] = l["MaxLimit"], ["Name"] = l["Name"], ["Icon"] = l["Icon"],
                    ["Sign"] = l["Applyers"][c.A.Pid.ToString()] != null ? 1 : 0, ["Require"] = l["Require"], ["Lvllimit"] = l["LvlLimit"], ["Level"] = l["Level"]
                });
            c.Send(Ack.ACK_LABOUR_LIST, new JObject { ["PageCount"] = 0, ["CurPage"] = page, ["Labours"] = list });
        }

        static Action<Ctx> InLegion(Action<Ctx, JObject> f)
        {
            return c =>
            {
                JObject legion = LegionOf(c);
                if (legion == null) c.Error("not in a legion");
                else f(c, legion);
            };
        }

        /// <summary>The LabourSkill row of a skill type at a level, or null.</summary>
        static Dictionary<string, string> SkillRow(Ctx c, string type, string level)
        {
            foreach (Dictionary<string, string> row in c.T.Rows("LabourSkill"))
                if (row["Type"] == type && row["Level"] == level) return row;
            return null;
        }

        /// <summary>
        /// Adds exp to the legion and to the member's contribution of the day. The legion's level table is the
        /// server's own (the client has none): a legion climbs a level for each ExpPerLevel exp.
        /// </summary>
        static void AddExp(JObject legion, Account a, int exp)
        {
            legion["Exp"] = (int)legion["Exp"] + exp;
            legion["Level"] = 1 + (int)legion["Exp"] / ExpPerLevel;
            JToken m = legion["Members"][a.Pid.ToString()];
            if (m != null) m["DailyExp"] = (int)m["DailyExp"] + exp;
        }

        const int ExpPerLevel = 50;

        /// <summary>The member's counts of the day (ACK_LABOUR_CD_TIMES).</summary>
        static void SendTimes(Ctx c)
        {
            JObject mine = (JObject)c.P["Labour"];
            c.Send(Ack.ACK_LABOUR_CD_TIMES, new JObject
            {
                ["DailyWorship"] = mine["DailyWorship"], ["DailySkillDevTimes"] = mine["DailySkillDevTimes"], ["DailyDigTimes"] = mine["DailyDigTimes"],
                ["DailyDigBuyTimes"] = mine["DailyDigBuyTimes"], ["IsGetTreasure"] = mine["IsGetTreasure"], ["ShopRefNum"] = mine["Shop"]["RefNum"],
                ["TreasureDigLog"] = mine["TreasureDigLog"], ["InstanceDailyTimes"] = mine["InstanceData"]["DailyTimes"]
            });
        }

        /// <summary>A line of the legion's log, the newest first.</summary>
        static void LogLine(JObject legion, string text)
        {
            ((JArray)legion["Log"]).Insert(0, new JObject { ["Text"] = text, ["Date"] = Ctx.Now });
        }

        /// <summary>The legion's dungeon (Net.Data.LabourInstance), made on first use.</summary>
        static JObject Dungeon(JObject legion)
        {
            if (legion["Instance"] == null)
            {
                legion["Instance"] = new JObject { ["DailyLootsDist"] = false, ["ChapterClear"] = new JObject(), ["BossesHp"] = new JObject() };
                legion["Chapters"] = new JObject();
                legion["LootsLog"] = new JArray();
            }
            return (JObject)legion["Instance"];
        }

        /// <summary>The chapter's tries left today as the chapter screen counts them (two and the bought ones less the fights);
        /// at none a boss fight is refused.</summary>
        static bool HasTries(Ctx c)
        {
            string cid = c.Int("cid").ToString();
            if (2 + ((int?)c.P["Ext"]["ExtTimes"]["3"] ?? 0) - ((int?)c.P["Labour"]["InstanceData"]["DailyTimes"][cid] ?? 0) > 0) return true;
            c.Error("No attempts left today.");
            return false;
        }

        /// <summary>A chapter's fight data (Net.Data.LabourInstanceFight), with its loot applications and handouts.</summary>
        static JObject Chapter(JObject legion, int cid)
        {
            Dungeon(legion);
            string k = cid.ToString();
            if (legion["Chapters"][k] == null)
                legion["Chapters"][k] = new JObject
                {
                    ["Assist"] = 0, ["AssistList"] = new JObject(), ["DamageTopData"] = new JObject(), ["OnceDamageTopData"] = new JObject(),
                    ["Bosses"] = new JObject(), ["Orders"] = new JObject(), ["Given"] = new JObject()
                };
            return (JObject)legion["Chapters"][k];
        }

        /// <summary>The bosses (instance ids) of a guild chapter, cid the Chapter row's id less 300.</summary>
        static List<int> Bosses(Ctx c, int cid)
        {
            List<int> list = new List<int>();
            for (int b = c.T.Int("Chapter", 300 + cid, "Start", 0); b != 0 && b <= c.T.Int("Chapter", 300 + cid, "End", 0); b++) list.Add(b);
            return list;
        }

        static int[] Drops(Ctx c, int cid)
        {
            return c.T.Ints("Chapter", 300 + cid, "DropGroup");
        }

        static long BossHp(Ctx c, JObject legion, int boss)
        {
            JToken hp = legion == null ? null : Dungeon(legion)["BossesHp"][boss.ToString()];
            if (hp != null) return (long)hp;
            long whole = 0;
            for (int m = 1; m <= 6; m++) whole += c.T.Int("Card", c.T.Int("MonsterGroup", boss, "M" + m, 0), "FinalHp", 0);
            return whole;
        }

        /// <summary>The hp the monster at k (0-5: M1-M6) of a boss starts its fight at: its FinalHp's share of the boss's hp
        /// (the shares up to it less those before it, so that they add up to the boss's hp).</summary>
        static long MonsterHp(Ctx c, JObject legion, int boss, int k)
        {
            long whole = 0, before = 0, upTo = 0;
            for (int m = 1; m <= 6; m++)
            {
                int hp = c.T.Int("Card", c.T.Int("MonsterGroup", boss, "M" + m, 0), "FinalHp", 0);
                whole += hp;
                if (m <= k) before += hp;
                if (m <= k + 1) upTo += hp;
            }
            return whole == 0 ? 0 : upTo * BossHp(c, legion, boss) / whole - before * BossHp(c, legion, boss) / whole;
        }

        /// <summary>A chapter as the client reads it (ACK_LABOUR_INSTANCE_CHAPTER): the loot left of each drop, who asked for it.</summary>
        static void SendChapter(Ctx c, JObject legion)
        {
            int cid = c.Int("cid");
            JObject fight = Chapter(legion, cid), loots = new JObject();
            int down = 0;
            foreach (int b in Bosses(c, cid)) if (BossHp(c, legion, b) == 0) down++;
            foreach (int item in Drops(c, cid)) loots[item.ToString()] = down - (fight["Given"][item.ToString()] == null ? 0 : (int)fight["Given"][item.ToString()]);
            JObject data = new JObject();
            foreach (string f in new[] { "Assist", "AssistList", "DamageTopData", "OnceDamageTopData", "Bosses" }) data[f] = fight[f];
            c.Send(Ack.ACK_LABOUR_INSTANCE_CHAPTER, new JObject
            {
                ["ChapterInfo"] = new JObject
                {
                    ["LastResetTime"] = Ctx.Now, ["IsPass"] = Dungeon(legion)["ChapterClear"][cid.ToString()] != null,
                    ["LootsTable"] = loots, ["LootsOrderList"] = fight["Orders"], ["InstanceData"] = data
                }
            });
        }

        static void RegisterLabour(Dictionary<string, Action<Ctx>> r)
        {
            r["labour/open"] = c =>
            {
                JObject legion = LegionOf(c);
                if (legion != null) SendLegion(c, legion);
                else SendList(c, c.S.Labours.Values, c.Int("page"));
                if (legion != null) r["labour/openworship"](c);
            };
            r["labour/search"] = c =>
            {
                List<JObject> found = new List<JObject>();
                JObject l;
                if (c.S.Labours.TryGetValue(c.Int("id"), out l)) found.Add(l);
                SendList(c, found, 0);
            };
            r["labour/create"] = c =>
            {
                int id = c.S.Labours.Count + 1;
                JObject legion = new JObject
                {
                    ["Id"] = id, ["Name"] = c.Str("name"), ["Icon"] = c.Int("icon"), ["Claim"] = "", ["Log"] = new JArray(), ["Members"] = new JObject(),
                    ["Applyers"] = new JObject(), ["CreateDate"] = Ctx.Now, ["LvlLimit"] = 0, ["Require"] = 0, ["Exp"] = 0, ["Level"] = 1,
                    ["MaxLimit"] = 30, ["Skills"] = new JObject(), ["SkillsExp"] = new JObject()
                };
                // The legion starts with each skill type at its level-0 row.
                foreach (Dictionary<string, string> row in c.T.Rows("LabourSkill"))
                    if (row["Level"] == "0")
                    {
                        legion["Skills"][row["Type"]] = int.Parse(row["Id"]);
                        legion["SkillsExp"][row["Type"]] = 0;
                    }
                c.S.Labours[id] = legion;
                Join(c.A, legion, 2);
                SendLegion(c, legion);
            };
            // Applying to a legion that asks nothing (Require 0) joins it; otherwise the player waits
            // among its applicants.
            r["labour/apply"] = c =>
            {
                JObject legion;
                if (!c.S.Labours.TryGetValue(c.Int("id"), out legion))
                {
                    c.Error("no such legion");
                    return;
                }
                if ((int)legion["Require"] == 0)
                {
                    Join(c.A, legion, 0);
                    SendLegion(c, legion);
                    return;
                }
                JObject p = c.P;
                legion["Applyers"][c.A.Pid.ToString()] = new JObject
                {
                    ["Nick"] = p["User"]["Nick"], ["TeamLevel"] = p["TeamLevel"], ["HeadPort"] = p["User"]["HeadPort"], ["Sex"] = p["User"]["Sex"],
                    ["Vip"] = p["Vip"], ["Pid"] = c.A.Pid
                };
                c.Send(Ack.ACK_LABOUR_APPLY, new JObject { ["Mem"] = MemberOf(c.A, 0) });
            };
            r["labour/applylist"] = InLegion((c, legion) =>
            {
                JArray list = new JArray();
                foreach (JProperty a in ((JObject)legion["Applyers"]).Properties()) list.Add(a.Value);
                c.Send(Ack.ACK_LABOUR_APPLY_LIST, new JObject { ["PageCount"] = 0, ["CurPage"] = c.Int("page"), ["Applyers"] = list });
            });
            r["labour/add"] = InLegion((c, legion) =>
            {
                Account a = c.S.FindPid(c.Long("pid"));
                if (a == null || legion["Applyers"][a.Pid.ToString()] == null)
                {
                    c.Error("no such applicant");
                    return;
                }
                Join(a, legion, 0);
                c.Send(Ack.ACK_LABOUR_ADDMEM, new JObject { ["Mem"] = legion["Members"][a.Pid.ToString()] });
            });
            r["labour/refuse"] = InLegion((c, legion) =>
            {
                ((JObject)legion["Applyers"]).Remove(c.Long("pid").ToString());
                c.Send(Ack.ACK_LABOUR_REFUSE, new JObject { ["Id"] = c.Long("pid") });
            });
            // Ranks: 0 member, 1 vice leader, 2 leader. Action 3 puts the member out; action 2 makes the member
            // the leader, and the old leader takes the member's rank; any other action becomes the member's rank.
            r["labour/changemem"] = InLegion((c, legion) =>
            {
                Account a = c.S.FindPid(c.Long("pid"));
                JObject m = a == null ? null : legion["Members"][a.Pid.ToString()] as JObject;
                if (m == null)
                {
                    c.Error("no such member");
                    return;
                }
                int action = c.Int("action");
                if (action == 3) Leave(a, legion);
                else
                {
                    if (action == 2)
                        foreach (JProperty o in ((JObject)legion["Members"]).Properties())
                            if ((int)o.Value["Profession"] == 2) o.Value["Profession"] = m["Profession"];
                    m["Profession"] = action;
                    LogLine(legion, m["Nick"] + (action == 2 ? " became the guild leader" : action == 1 ? " became a vice leader" : " became a member"));
                }
                c.Send(Ack.ACK_LABOUR_MANAGE, new JObject { ["State"] = action });
            });
            r["labour/baseset"] = InLegion((c, legion) =>
            {
                legion["Icon"] = c.Int("icon");
                legion["Require"] = c.Int("require");
                legion["LvlLimit"] = c.Int("lvllimit");
                c.Send(Ack.ACK_LABOUR_SET, new JObject { ["Id"] = legion["Icon"], ["Changed"] = legion["Require"], ["Value"] = legion["LvlLimit"] });
            });
            r["labour/changeclaim"] = InLegion((c, legion) =>
            {
                legion["Claim"] = c.Str("claim") ?? "";
                c.Send(Ack.ACK_LABOUR_CLAIM, new JObject { ["Claim"] = legion["Claim"] });
            });
            r["labour/quit"] = InLegion((c, legion) =>
            {
                Leave(c.A, legion);
                c.Send(Ack.ACK_LABOUR_QUIT, new JObject { ["State"] = 0 });
            });
            r["labour/del"] = InLegion((c, legion) =>
            {
                foreach (JProperty m in new List<JProperty>(((JObject)legion["Members"]).Properties()))
                {
                    Account a = c.S.FindPid(long.Parse(m.Name));
                    if (a != null) Leave(a, legion);
                }
                c.S.Labours.Remove((int)legion["Id"]);
                c.Send(Ack.ACK_LABOUR_DEL, new JObject { ["State"] = 0 });
            });

            // Worship: each worship of a member raises the day's count; the income is taken as coin. The
            // worshipped member learns the income from the legion's opening (labour/open) too.
            r["labour/openworship"] = c => c.Send(Ack.ACK_LABOUR_WORSHIP, new JObject
            {
                ["DailyWorship"] = c.P["Labour"]["DailyWorship"], ["WorshipIncome"] = c.P["Labour"]["WorshipIncome"]
            });
            r["labour/worship"] = c =>
            {
                JObject mine = (JObject)c.P["Labour"];
                mine["DailyWorship"] = (int)mine["DailyWorship"] + 1;
                Account a = c.S.FindPid(c.Long("pid"));
                if (a != null) a.Player["Labour"]["WorshipIncome"] = (int)a.Player["Labour"]["WorshipIncome"] + 1;
                c.Send(Ack.ACK_LABOUR_WORSHIP_TIMES, new JObject { ["Value"] = mine["DailyWorship"] });
            };
            r["labour/takeworship"] = c =>
            {
                JObject mine = (JObject)c.P["Labour"];
                int income = (int)mine["WorshipIncome"];
                mine["WorshipIncome"] = 0;
                if (income != 0) c.Coin(income);
                c.Send(Ack.ACK_LABOUR_WORSHIP, new JObject { ["DailyWorship"] = mine["DailyWorship"], ["WorshipIncome"] = 0 });
            };

            // Research: the legion's skill of a type (its LabourSkill row id) takes the SkillStep of the
            // chosen LabourSkillOptions row and moves to the next level's row at the row's Exp; the member
            // takes the option's LabourCoin and the legion its LabourExp. A skill with no next level's row is refused.
            r["labour/upskill"] = InLegion((c, legion) =>
            {
                JObject skills = (JObject)legion["Skills"], exps = (JObject)legion["SkillsExp"], mine = (JObject)c.P["Labour"];
                string k = c.Int("skill").ToString();
                int option = c.Int("type");
                Dictionary<string, string> row = c.T.Row("LabourSkill", (int)skills[k]);
                int exp = (int)exps[k] + c.T.Int("LabourSkillOptions", option, "SkillStep", 0);
                Dictionary<string, string> next = SkillRow(c, k, (int.Parse(row["Level"]) + 1).ToString());
                if (next == null)
                {
                    c.Error("This skill is at its top level.");
                    return;
                }
                if (exp >= int.Parse(row["Exp"]))
                {
                    exp -= int.Parse(row["Exp"]);
                    row = next;
                }
                skills[k] = int.Parse(row["Id"]);
                exps[k] = exp;
                mine["DailySkillDevTimes"] = (int)mine["DailySkillDevTimes"] + 1;
                mine["Coin"] = (int)mine["Coin"] + c.T.Int("LabourSkillOptions", option, "LabourCoin", 0);
                AddExp(legion, c.A, c.T.Int("LabourSkillOptions", option, "LabourExp", 0));
                c.Send(Ack.ACK_LABOUR_COIN, new JObject { ["Value"] = mine["Coin"] });
                c.Send(Ack.ACK_LABOUR_EXP, new JObject { ["Value"] = legion["Exp"] });
                SendTimes(c);
                c.Send(Ack.ACK_LABOUR_SKILL_UP, new JObject { ["Value"] = skills[k], ["Value2"] = exp });
            });
            r["labour/getskills"] = InLegion((c, legion) => c.Send(Ack.ACK_LABOUR_SKILLS, new JObject { ["IDs"] = legion["Skills"], ["Exps"] = legion["SkillsExp"] }));
            r["labour/changeskill"] = c =>
            {
                c.P["Labour"]["LabourSkill"] = c.Int("skill");
                c.Send(Ack.ACK_LABOUR_SKILL, new JObject { ["Id"] = c.Int("skill") });
            };

            // Treasure digging: a dig finds 100 guild coin and digs the treasure half out (it lies where it was first dug);
            // dug out (100), it is claimed once for its prize (five Small EXP Potions, 303).
            r["labour/treasuredig"] = c =>
            {
                JObject mine = (JObject)c.P["Labour"], treasure = (JObject)mine["Treasure"];
                mine["DailyDigTimes"] = (int)mine["DailyDigTimes"] + 1;
                ((JArray)mine["TreasureDigLog"]).Add(c.Int("x") * 100 + c.Int("y"));
                c.Send(Ack.ACK_LABOUR_DIG_TIMES, new JObject { ["Value"] = mine["DailyDigTimes"], ["Changed"] = 1 });
                mine["Coin"] = (int)mine["Coin"] + 100;
                c.Send(Ack.ACK_LABOUR_COIN, new JObject { ["Value"] = mine["Coin"], ["Changed"] = 100 });
                if ((int)treasure["Progress"] == 0)
                {
                    treasure["PosX"] = c.Int("x");
                    treasure["PosY"] = c.Int("y");
                }
                treasure["Progress"] = Math.Min(100, (int)treasure["Progress"] + 50);
                c.Send(Ack.ACK_LABOUR_TREASURE, new JObject { ["Treasure"] = treasure });
            };
            r["labour/treasurebuy"] = c =>
            {
                JObject mine = (JObject)c.P["Labour"];
                mine["DailyDigBuyTimes"] = (int)mine["DailyDigBuyTimes"] + 1;
                c.Send(Ack.ACK_LABOUR_BUY_DIG_TIMES, new JObject { ["Value"] = mine["DailyDigBuyTimes"], ["Changed"] = 1 });
            };
            r["labour/treasureget"] = c =>
            {
                c.P["Labour"]["IsGetTreasure"] = true;
                c.Send(Ack.ACK_LABOUR_GET_TREASURE, new JObject { ["State"] = true });
                c.Give(new Dictionary<int, int> { [303] = 5 });
            };

            // The legion's dungeon, shared by its members: the bosses' health (at first the summed FinalHp of
            // the monster group of the boss's own id, as the client sums it), the cleared chapters, and each
            // chapter's damage by member, assists, loot (one of each of the chapter's DropGroup items per boss
            // down) and the applications for it; each member keeps its own tries and damage (InstanceData).
            Action<Ctx> lite = c => c.Send(Ack.ACK_LABOUR_LITE_INSTANCE, new JObject { ["InstanceData"] = c.P["Labour"]["InstanceData"] });
            r["labour/iopen"] = InLegion((c, legion) =>
            {
                c.Send(Ack.ACK_LABOUR_INSTANCE, new JObject { ["LabourInstance"] = Dungeon(legion) });
                lite(c);
            });
            r["labour/ichapteropen"] = InLegion((c, legion) => SendChapter(c, legion));
            r["labour/ireset"] = InLegion((c, legion) =>
            {
                JObject hp = (JObject)Dungeon(legion)["BossesHp"];
                foreach (int boss in Bosses(c, c.Int("cid"))) hp.Remove(boss.ToString());
                ((JObject)Dungeon(legion)["ChapterClear"]).Remove(c.Int("cid").ToString());
                ((JObject)legion["Chapters"]).Remove(c.Int("cid").ToString());
                SendChapter(c, legion);
            });
            // Each assist adds a point to the chapter's attack bonus (a percent).
            r["labour/iassist"] = InLegion((c, legion) =>
            {
                JObject fight = Chapter(legion, c.Int("cid"));
                fight["Assist"] = (int)fight["Assist"] + c.Int("times");
                Bump(fight["AssistList"], c.A.Pid.ToString(), c.Int("times"));
                SendChapter(c, legion);
            });
            r["labour/idamagereset"] = c =>
            {
                ((JObject)c.P["Labour"]["InstanceData"]["Damage"]).Remove(c.Int("cid").ToString());
                lite(c);
            };
            r["labour/ifinish"] = InLegion((c, legion) =>
            {
                int cid = c.Int("cid"), boss = 30000 + cid * 100 + c.Int("index");
                int damage = c.Int("damage");
                JObject dungeon = Dungeon(legion), hp = (JObject)dungeon["BossesHp"], fight = Chapter(legion, cid), data = (JObject)c.P["Labour"]["InstanceData"];
                hp[boss.ToString()] = Math.Max(0, BossHp(c, legion, boss) - damage);
                bool clear = true;
                foreach (int b in Bosses(c, cid)) clear &= BossHp(c, legion, b) == 0;
                if (clear) dungeon["ChapterClear"][cid.ToString()] = true;
                Bump(fight["DamageTopData"], c.A.Pid.ToString(), damage);
                fight["OnceDamageTopData"][c.A.Pid.ToString()] = Math.Max(damage, (int?)fight["OnceDamageTopData"][c.A.Pid.ToString()] ?? 0);
                Bump(data["Damage"], cid.ToString(), damage);
                Bump(data["DailyTimes"], cid.ToString(), 1);
                c.Send(Ack.ACK_LABOUR_INSTANCE, new JObject { ["LabourInstance"] = dungeon });
                SendChapter(c, legion);
                lite(c);
                c.Send(Ack.ACK_LABOUR_INSTANCE_FINISH, new JObject
                {
                    ["InstanceId"] = boss,
                    ["Result"] = new JObject
                    {
                        ["Roles"] = new JArray(new JObject { ["Id"] = c.P["Embattle"]["Heros"][0] }), ["Winlose"] = hp[boss.ToString()].Value<long>() == 0,
                        ["Statistics"] = new JObject { ["StatsHpList"] = new JArray(new JObject { ["RoleIndex"] = 0, ["RoleId"] = 0, ["DamageHp"] = damage }) }
                    }
                });
            });
            r["labour/ilootsorder"] = InLegion((c, legion) =>
            {
                JObject order = new JObject
                {
                    ["PID"] = c.A.Pid, ["Chapter"] = c.Int("cid"), ["Item"] = Drops(c, c.Int("cid"))[c.Int("index")], ["Index"] = c.Int("index"),
                    ["PresidentOrder"] = false, ["OrderTime"] = Ctx.Now, ["ReceiveTime"] = 0
                };
                c.P["Labour"]["InstanceData"]["LootsOrder"] = order;
                JObject orders = (JObject)Chapter(legion, c.Int("cid"))["Orders"];
                string k = c.Int("index").ToString();
                if (orders[k] == null) orders[k] = new JArray();
                ((JArray)orders[k]).Add(c.A.Pid);
                c.Send(Ack.ACK_LABOUR_INSTANCE_LOOTS_ORDER, new JObject { ["LootsOrder"] = order });
            });
            // The leader gives one of a loot item to an applicant; it comes by mail.
            r["labour/ilootsdist"] = InLegion((c, legion) =>
            {
                Account a = c.S.FindPid(c.Long("pid"));
                int cid = c.Int("cid"), item = Drops(c, cid)[c.Int("index")];
                JObject fight = Chapter(legion, cid);
                Bump(fight["Given"], item.ToString(), 1);
                JArray applied = fight["Orders"][c.Int("index").ToString()] as JArray;
                if (applied != null) applied.Remove(applied.FirstOrDefault(p => (long)p == c.Long("pid")));
                JObject order = new JObject
                {
                    ["PID"] = c.Long("pid"), ["Chapter"] = cid, ["Item"] = item, ["Index"] = c.Int("index"), ["PresidentOrder"] = true,
                    ["OrderTime"] = Ctx.Now, ["ReceiveTime"] = Ctx.Now
                };
                ((JArray)legion["LootsLog"]).Add(order);
                if (a != null)
                {
                    a.Player["Labour"]["InstanceData"]["LootsOrder"] = order.DeepClone();
                    c.S.SendMail(a.Uid, "Guild dungeon loot", "Your share of the guild dungeon's loot.", new Dictionary<int, int> { [item] = 1 });
                }
                c.Send(Ack.ACK_LABOUR_INSTANCE_LOOTS_LOG, new JObject { ["LootsLog"] = legion["LootsLog"] });
            });
            r["labour/ilootslog"] = InLegion((c, legion) => c.Send(Ack.ACK_LABOUR_INSTANCE_LOOTS_LOG, new JObject { ["LootsLog"] = legion["LootsLog"] }));
            r["labour/iembattle"] = c =>
            {
                if (HasTries(c)) c.Send(Ack.ACK_LABOUR_INSTANCE_EMBATTLE, new JObject { ["Embattle"] = c.P["Embattle"], ["Fp"] = 0 });
            };
            r["labour/iabort"] = InLegion((c, legion) => c.Send(Ack.ACK_LABOUR_INSTANCE, new JObject { ["LabourInstance"] = Dungeon(legion) }));
        }
    }
}
