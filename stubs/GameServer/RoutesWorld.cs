// Stand-in for the game server's sea routes (one boat per account and sail, islands shared by the accounts),
// the tower, the mines and the remaining small paths.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static partial class Routes
    {
        const int IslandCount = 15;

        /// <summary>The account's boat, made anew once the last one's reward is taken; it carries the account's line-up and its power.</summary>
        static JObject BoatOf(Ctx c, Account a)
        {
            if (a.Boat != null) return a.Boat;
            JObject p = a.Player;
            a.Boat = new JObject
            {
                ["PID"] = a.Pid, ["Nick"] = p["User"]["Nick"], ["HeadPort"] = p["User"]["HeadPort"], ["Frame"] = p["User"]["Frame"],
                ["TeamLevel"] = p["TeamLevel"], ["LabourID"] = p["Labour"]["Id"], ["Labour"] = p["Labour"]["Name"], ["RollTimes"] = 0, ["SailTime"] = 0,
                ["Quality"] = 1, ["Buff"] = new JObject(), ["Seaway"] = 0, ["GuardPID"] = 0, ["State"] = 0, ["Content"] = Cargo(1), ["Left"] = Cargo(1),
                ["Position"] = 0, ["Log"] = new JArray(), ["RobTimes"] = 0, ["PVP"] = PvpOf(c, a), ["FP"] = Power(a), ["RobbedBy"] = new JArray(), ["IsAppointment"] = false
            };
            return a.Boat;
        }

        /// <summary>A boat's cargo (exp, coin, sea coin, diamonds, as the client lists Content): 1000 sea coin a quality step.</summary>
        static JArray Cargo(int quality)
        {
            return new JArray(0, 0, 1000 * quality, 0);
        }

        /// <summary>
        /// A voyage takes 900 seconds, as the client counts it down: a boat past it has arrived (State 2, the
        /// player's Ext.SeawayArrived; its guildmate guard is free again), which is true once and then told with ACK_SEAWAY_BOAT_ARRIVED.
        /// </summary>
        public static bool Arrived(Ctx c)
        {
            Account a = c.A;
            if (a.Boat == null || (int)a.Boat["State"] != 1 || Ctx.Now - (long)a.Boat["SailTime"] < 900) return false;
            a.Boat["State"] = 2;
            BoatLog(a.Boat, 2);
            a.Player["Ext"]["SeawayArrived"] = true;
            Account guard = c.S.FindPid((long)a.Boat["GuardPID"]);
            if (guard != null && guard != a) guard.Player["Seaway"]["GuardInfo"]["State"] = 0;
            return true;
        }

        /// <summary>The account's boat sets sail on its route, counted in the day's sails.</summary>
        static JObject Sail(Ctx c)
        {
            JObject boat = BoatOf(c, c.A);
            boat["State"] = 1;
            boat["SailTime"] = Ctx.Now;
            BoatLog(boat, 1);
            Bump(c.P["Seaway"], "SailTimes");
            return boat;
        }

        /// <summary>A line of the boat's log (Net.Data.BoatLog) as the arrival screen reads it: LogType 1 sailed, 2 arrived, 3-4 robbed
        /// by the robber (target), which the boat won or lost, 6 escorted by the guildmate (target).</summary>
        static void BoatLog(JObject boat, int type, JObject target = null)
        {
            ((JArray)boat["Log"]).Add(new JObject
            {
                ["BattlePlace"] = 0, ["LogType"] = type, ["TargetLevel"] = target?["TeamLevel"] ?? 0, ["TargetNick"] = target?["User"]["Nick"] ?? "",
                ["TargetLabour"] = target?["Labour"]["Name"] ?? ""
            });
        }

        /// <summary>A sea fight kept in both sides' logs (Net.Data.SeawayLog) as the record screen reads them: BattlePlace 2 an island's
        /// robbery, 3 its capture, 4 a boat's robbery; the attacker's won as the fight's start decides, the other side's (none for a free
        /// island) turned; Content what the robbery took.</summary>
        static void SeaLog(Ctx c, int place, Account target, bool won, JArray content)
        {
            c.A.SeaLogs.Add(SeaLogOf(place, c.P, target?.Player, true, won, content));
            if (target != null) target.SeaLogs.Add(SeaLogOf(place, target.Player, c.P, false, !won, content));
        }

        static JObject SeaLogOf(int place, JObject self, JObject target, bool attacker, bool won, JArray content)
        {
            return new JObject
            {
                ["BattlePlace"] = place, ["Content"] = content, ["Time"] = Ctx.Now, ["SelfNick"] = self["User"]["Nick"], ["SelfHead"] = self["User"]["HeadPort"],
                ["SelfLevel"] = self["TeamLevel"], ["TargetNick"] = target?["User"]["Nick"] ?? "", ["TargetHead"] = target?["User"]["HeadPort"] ?? 0,
                ["TargetLevel"] = target?["TeamLevel"] ?? 0, ["TargetLabour"] = target?["Labour"]["Name"] ?? "", ["IsAttacker"] = attacker, ["IsWin"] = won
            };
        }

        static void SendBoat(Ctx c, Account a)
        {
            c.Send(Ack.ACK_SEAWAY_BOAT, new JObject { ["Boat"] = BoatOf(c, a) });
        }

        static JArray Boats(Ctx c, Func<Account, bool> which)
        {
            JArray list = new JArray();
            foreach (Account a in c.S.Accounts)
                if (which(a)) list.Add(BoatOf(c, a));
            return list;
        }

        /// <summary>The islands of the sea, made on first use; an island is held by the account that took it. A held island
        /// produces, in ten-minute steps (the client's ISLAND_PRODUCT_TIME), the hourly output the client shows for it
        /// (SeawayData.ProductDiomand): a diamond island (ID - 1 in its islandType; Type 3, LayerDioIsland, a coin island's 2, as the rob screen names them) 15 diamonds (20 the fifth), a coin island
        /// its holder's TeamLevel * 100 + 5000 coin; what robberies took (Robbed) is gone from it.</summary>
        static JObject Island(Ctx c, int id)
        {
            JObject island = NewIsland(c, id);
            if ((long)island["PID"] != 0)
            {
                long steps = (Math.Min(Ctx.Now, (long)island["LeaveTime"]) - (long)island["TakeTime"]) / 600;
                bool diamond = (int)island["Type"] == 3;
                long rate = diamond ? (id == 5 ? 20 : 15) : (int)island["TeamLevel"] * 100 + 5000;
                island[diamond ? "ProduceDiamond" : "ProduceCoin"] = rate * steps / 6 - (long)(island["Robbed"] ?? 0);
            }
            return island;
        }

        static JObject NewIsland(Ctx c, int id)
        {
            JObject island;
            if (!c.S.Islands.TryGetValue(id, out island))
                c.S.Islands[id] = island = new JObject
                {
                    ["ID"] = id, ["Type"] = new[] { 2, 4, 5, 6, 8 }.Contains(id) ? 3 : 2, ["PID"] = 0, ["HeadPort"] = 0, ["Frame"] = 0, ["TeamLevel"] = 0, ["Nick"] = "", ["Labour"] = "",
                    ["RobReward"] = new JArray(), ["LabourID"] = 0, ["Filter"] = 1, ["TakeTime"] = 0, ["LeaveTime"] = 0, ["RobBoatTimes"] = 0,
                    ["TimePassed"] = 0, ["RobLog"] = new JArray(), ["DefendLog"] = new JArray(), ["RobContent"] = new JArray(), ["ProduceCoin"] = 0,
                    ["ProduceDiamond"] = 0, ["FP"] = 0, ["NextBoatID"] = 0, ["GuardCoin"] = 0, ["GuardDiamond"] = 0, ["Embattle"] = Seed.Embattle()
                };
            return island;
        }

        static JObject MyIsland(Ctx c)
        {
            for (int i = 1; i <= IslandCount; i++)
                if ((long)Island(c, i)["PID"] == c.A.Pid) return Island(c, i);
            return null;
        }

        /// <summary>The holder as an attack meets it: with the defence line-up given (an island's Embattle, an arena's or a mine's
        /// DefenseEmbattle), its own line-up while that is empty (or none, as for a rival the stand-in makes).</summary>
        static Account Defender(Account holder, JToken embattle)
        {
            if (embattle == null || !embattle["Heros"].Any(id => (int)id != 0)) return holder;
            JObject player = (JObject)holder.Player.DeepClone();
            player["Embattle"] = embattle.DeepClone();
            return new Account { Pid = holder.Pid, Player = player };
        }

        static void SendCdTimes(Ctx c)
        {
            JObject s = (JObject)c.P["Seaway"];
            c.Send(Ack.ACK_SEAWAY_CD_TIMES, new JObject
            {
                ["CaptureIslandTime"] = s["CaptureIslandTime"] ?? 0, ["SailTimes"] = s["SailTimes"] ?? 0, ["RollBoatTimes"] = s["RollBoatTimes"] ?? 0,
                ["ResetRobCDTimes"] = s["ResetRobCDTimes"] ?? 0, ["ResetAttackIslandCDTimes"] = s["ResetAttackIslandCDTimes"] ?? 0,
                ["RobIslandCD"] = s["RobIslandCD"] ?? 0, ["RobBoatCD"] = s["RobBoatCD"] ?? 0, ["RobBoatTimes"] = s["RobBoatTimes"] ?? 0,
                ["RobBoatBuyTimes"] = s["RobBoatBuyTimes"] ?? 0, ["RobIslandTimes"] = s["RobIslandTimes"] ?? 0
            });
        }

        /// <summary>Adds to the player's sea coin and tells the client the new amount and the change.</summary>
        static void SeaCoin(Ctx c, long change)
        {
            JObject s = (JObject)c.P["Seaway"];
            s["Coin"] = (long)s["Coin"] + change;
            c.Send(Ack.ACK_SEAWAY_COIN, new JObject { ["Value"] = s["Coin"], ["Changed"] = change });
        }

        static void Bump(JToken owner, string field, int n = 1)
        {
            owner[field] = (owner[field] == null ? 0 : (int)owner[field]) + n;
        }

        static void RegisterWorld(Dictionary<string, Action<Ctx>> r)
        {
            r["seaway/openboat"] = c => SendBoat(c, c.S.FindPid(c.Long("pid")) ?? c.A);
            // A prayer gives the boat the next of the four buffs (attack, defence, health, speed), 10% each.
            r["seaway/boatpray"] = c =>
            {
                JObject buff = (JObject)BoatOf(c, c.A)["Buff"];
                Bump(buff, "Times");
                buff["Type"] = ((int)buff["Times"] - 1) % 4 + 1;
                buff["Value"] = 1000;
                SendBoat(c, c.A);
            };
            r["seaway/rollquality"] = c =>
            {
                JObject boat = BoatOf(c, c.A);
                boat["Quality"] = Math.Min(5, (int)boat["Quality"] + 1);
                boat["Content"] = boat["Left"] = Cargo((int)boat["Quality"]);
                Bump(boat, "RollTimes");
                Bump(c.P["Seaway"], "RollBoatTimes");
                SendBoat(c, c.A);
                SendCdTimes(c);
            };
            // The route is chosen; the boat sails when its escort is set (selfguard, inviteguard), whose replies the client reads on the route screen.
            r["seaway/selectseaway"] = c =>
            {
                BoatOf(c, c.A)["Seaway"] = c.Int("id");
                SendBoat(c, c.A);
            };
            r["seaway/getboatreward"] = c =>
            {
                JObject boat = BoatOf(c, c.A);
                boat["State"] = 0;
                c.P["Ext"]["SeawayArrived"] = false;
                SeaCoin(c, (int)boat["Left"][2]);
                c.A.Boat = null;
                SendBoat(c, c.A);
            };
            // The boats of the listed slots, in their order (the client matches them by position), none for an empty slot (0)
            // or a boat in port (its reward taken, a new one not yet sailing).
            r["seaway/updateboats"] = c =>
            {
                JArray boats = new JArray();
                foreach (Account a in c.Longs("pids").Select(c.S.FindPid))
                    boats.Add(a == null || a.Boat == null || (int)a.Boat["State"] == 0 ? JValue.CreateNull() : a.Boat);
                c.Send(Ack.ACK_SEAWAY_BOATS, new JObject { ["Boats"] = boats });
            };
            r["seaway/rollboats"] = c => c.Send(Ack.ACK_SEAWAY_BOATS, new JObject { ["Boats"] = Boats(c, a => a != c.A && a.Boat != null && (int)a.Boat["State"] == 1) });
            r["seaway/getboatpvp"] = c =>
            {
                Account a = c.S.FindPid(c.Long("pid")) ?? c.A;
                c.Send(Ack.ACK_SEAWAY_BOAT_PVP, new JObject { ["Boat"] = BoatOf(c, a), ["PVP"] = PvpOf(c, a) });
            };
            // A robbery: the robber, won, takes 15% (the client's ROB_BOAT_PER) of the sea coin left on the boat, which counts the
            // robbery and its robber; the robber's robberies (of the day and in all) count and its cool-down starts. The boat's
            // log and both players' tell it, won or lost as its start decides. The robber meets the line-up the boat sailed with (its
            // escort's: the owner's chosen at selfguard, an invited guard's).
            r["seaway/robboatstart"] = c =>
            {
                Account owner = c.S.FindPid(c.Long("pid"));
                JObject boat = BoatOf(c, owner), guard = (c.S.FindPid((long)boat["GuardPID"]) ?? owner).Player;
                JObject body = PvpBody(c, new JObject { ["Cards"] = guard["Cards"], ["Embattle"] = boat["Embattle"] ?? guard["Embattle"] });
                c.Send(Ack.ACK_SEAWAY_ROB_BOAT_START, body);
                bool won = (bool)body["Result"]["WinBattle"];
                int taken = won ? (int)((int)boat["Left"][2] * 0.15) : 0;
                boat["Left"][2] = (int)boat["Left"][2] - taken;
                BoatLog(boat, won ? 4 : 3, c.P);
                SeaLog(c, 4, owner, won, new JArray(0, 0, taken, 0));
                Bump(boat, "RobTimes");
                ((JArray)boat["RobbedBy"]).Add(c.A.Pid);
                SeaCoin(c, taken);
                Bump(c.P["Seaway"], "RobBoatTimes");
                Bump(c.P["Seaway"], "TotalRobBoatTimes");
                c.P["Seaway"]["RobBoatCD"] = Ctx.Now;
                SendCdTimes(c);
            };
            // The boat's defence line-up: the escort line-up it sailed with (the main line-up before it sails).
            r["seaway/getboatembattle"] = c => c.Send(Ack.ACK_EMBATTLE, new JObject { ["Embattle"] = BoatOf(c, c.A)["Embattle"] ?? c.P["Embattle"], ["Fp"] = 0 });
            r["seaway/selfguard"] = c =>
            {
                JObject boat = Sail(c);
                boat["GuardPID"] = c.A.Pid;
                boat["Embattle"] = ParseEmbattle(c);
                SendBoat(c, c.A);
                SendCdTimes(c);
            };
            // An invited guildmate guards the boat (its log's escort line): its guard record shows it busy with the inviter's boat
            // until that arrives and counts the day's guard.
            r["seaway/inviteguard"] = c =>
            {
                JObject boat = Sail(c), mate = c.S.FindPid(c.Long("pid")).Player;
                boat["GuardPID"] = c.Long("pid");
                boat["Embattle"] = mate["Embattle"];
                BoatLog(boat, 6, mate);
                JToken guard = mate["Seaway"]["GuardInfo"];
                guard["State"] = 1;
                guard["Target"] = c.P["User"]["Nick"];
                Bump(guard, "DailyGuard");
                SendBoat(c, c.A);
                SendCdTimes(c);
            };
            r["seaway/labourguards"] = c =>
            {
                JArray guards = new JArray();
                foreach (Account a in c.S.Accounts)
                    if (a != c.A && (int)a.Player["Labour"]["Id"] != 0 && (int)a.Player["Labour"]["Id"] == (int)c.P["Labour"]["Id"])
                    {
                        a.Player["Seaway"]["GuardInfo"]["HeadPort"] = a.Player["User"]["HeadPort"];
                        a.Player["Seaway"]["GuardInfo"]["FP"] = Power(a);
                        guards.Add(a.Player["Seaway"]["GuardInfo"]);
                    }
                c.Send(Ack.ACK_SEAWAY_LABOUR_GUARDS, new JObject { ["Guards"] = guards });
            };
            r["seaway/openislandmap"] = c =>
            {
                JObject map = new JObject();
                for (int i = 1; i <= IslandCount; i++) map[i.ToString()] = Island(c, i);
                c.Send(Ack.ACK_SEAWAY_ISLANDMAP, new JObject { ["Island"] = map });
            };
            // An island's info: the island, and the line-up of its holder that an attack meets.
            r["seaway/getislandinfo"] = c =>
            {
                JObject island = Island(c, c.Int("id"));
                c.Send(Ack.ACK_SEAWAY_ISLAND, new JObject { ["Island"] = island });
                c.Send(Ack.ACK_SEAWAY_ISLAND_PVP_INFO, new JObject { ["Island"] = island, ["PVP"] = island["PVP"] });
            };
            r["seaway/myisland"] = c => c.Send(Ack.ACK_SEAWAY_ISLAND, new JObject { ["Island"] = MyIsland(c) });
            r["seaway/setislandfilter"] = c =>
            {
                JObject island = MyIsland(c);
                if (island != null) island["Filter"] = c.Int("quality");
                c.Send(Ack.ACK_SEAWAY_ISLAND, new JObject { ["Island"] = island });
            };
            // The island's defence line-up: its power and cards (FP, PVP) follow it, and an attack meets it.
            r["seaway/setislandembattle"] = c =>
            {
                JObject island = MyIsland(c);
                JObject e = ParseEmbattle(c);
                if (island != null)
                {
                    island["Embattle"] = e;
                    Account defender = Defender(c.A, island["Embattle"]);
                    island["PVP"] = PvpOf(c, defender);
                    island["FP"] = Power(defender);
                }
                c.Send(Ack.ACK_EMBATTLE, new JObject { ["Embattle"] = e, ["Fp"] = island?["FP"] ?? 0 });
                c.Send(Ack.ACK_SEAWAY_ISLAND, new JObject { ["Island"] = island });
            };
            // An attack on an island meets its holder's defence line-up (won as its start decides): a won capture (force 0) makes the
            // attacker its holder for 21600 seconds (the client's ISLAND_HAVE_TIME), its power the attacker's line-up's, a robbery (force 2) counts among the
            // day's robberies and, won, takes the robbery's share (the client's ROB_BOAT_PER, 15%) of what the island holds
            // (Content: exp, coin, sea coin, diamonds) and leaves it to its holder; both players' logs tell it. An occupy (the route's
            // request without a line-up, for an island its map shows free) of an island held is refused.
            r["seaway/attackislandstart"] = c =>
            {
                JObject island = Island(c, c.Int("id")), p = c.P;
                if (!c.Has("heros") && (long)island["PID"] != 0)
                {
                    c.Error("This island is already occupied.");
                    return;
                }
                Account holder = c.S.FindPid((long)island["PID"]);
                JObject body = holder == null ? PvpBody(c) : PvpBody(c, Defender(holder, island["Embattle"]).Player);
                bool won = (bool)body["Result"]["WinBattle"];
                JArray content = new JArray(0, 0, 0, 0);
                c.Send(Ack.ACK_SEAWAY_ATTACK_ISLAND_START, body);
                if (c.Int("force") == 0 && won)
                {
                    island["Robbed"] = 0;
                    island["PID"] = c.A.Pid;
                    island["Nick"] = p["User"]["Nick"];
                    island["HeadPort"] = p["User"]["HeadPort"];
                    island["TeamLevel"] = p["TeamLevel"];
                    island["Labour"] = p["Labour"]["Name"];
                    island["LabourID"] = p["Labour"]["Id"];
                    island["TakeTime"] = Ctx.Now;
                    island["LeaveTime"] = Ctx.Now + 21600;
                    island["Embattle"] = Seed.Embattle();
                    island["PVP"] = PvpOf(c, c.A);
                    island["FP"] = Power(c.A);
                }
                else if (c.Int("force") != 0)
                {
                    Bump(p["Seaway"], "RobIslandTimes");
                    bool diamond = (long)island["ProduceDiamond"] > 0;
                    long take = won ? (long)island[diamond ? "ProduceDiamond" : "ProduceCoin"] * 15 / 100 : 0;
                    island["Robbed"] = (long)(island["Robbed"] ?? 0) + take;
                    content[diamond ? 3 : 1] = take;
                    if (diamond) c.Diamond((int)take);
                    else c.Coin(take);
                    island = Island(c, c.Int("id"));
                }
                SeaLog(c, c.Int("force") == 0 ? 3 : 2, holder, won, content);
                c.Send(Ack.ACK_SEAWAY_CAPTURE_ISLAND, new JObject { ["Content"] = content, ["Island"] = island });
                SendCdTimes(c);
            };
            // What the client asks on a notice that the islands changed (176): the news of its own island (lost, ACK 159/160),
            // none here. Answering 176 again would have the client ask once more after each sea reply, dropping its callbacks.
            r["seaway/getislandreward"] = c => { };
            // The sea's record: all the account's fights; an island's robberies; the attacks on the account's island.
            r["seaway/battlelog"] = c => c.Send(Ack.ACK_SEAWAY_LOG, new JObject { ["Log"] = c.A.SeaLogs });
            r["seaway/islandroblog"] = c => c.Send(Ack.ACK_SEAWAY_LOG, new JObject { ["Log"] = new JArray(c.A.SeaLogs.Where(l => (int)l["BattlePlace"] == 2)) });
            r["seaway/islanddefendlog"] = c => c.Send(Ack.ACK_SEAWAY_LOG, new JObject { ["Log"] = new JArray(c.A.SeaLogs.Where(l => (int)l["BattlePlace"] != 4 && !(bool)l["IsAttacker"])) });
            r["seaway/resetrobcd"] = c =>
            {
                c.P["Seaway"]["RobBoatCD"] = 0;
                Bump(c.P["Seaway"], "ResetRobCDTimes");
                SendCdTimes(c);
            };
            r["seaway/resetattackislandcd"] = c =>
            {
                c.P["Seaway"]["RobIslandCD"] = 0;
                Bump(c.P["Seaway"], "ResetAttackIslandCDTimes");
                SendCdTimes(c);
            };
            r["seaway/buyrobboattimes"] = c =>
            {
                Bump(c.P["Seaway"], "RobBoatBuyTimes");
                SendCdTimes(c);
            };
        }
    }
}
