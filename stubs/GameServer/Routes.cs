// Stand-in for the game server's request handlers: each path the client sends, applied plainly to the
// player (no costs, odds or limits) and answered with the messages the client's handler reads.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static partial class Routes
    {
        public static void Register(Dictionary<string, Action<Ctx>> r)
        {
            RegisterPlayer(r);
            RegisterCards(r);
            RegisterItems(r);
            RegisterShops(r);
            RegisterEvents(r);
            RegisterBattles(r);
            RegisterSocial(r);
            RegisterWorld(r);
            RegisterRest(r);
            RegisterMore(r);
        }

        static void RegisterPlayer(Dictionary<string, Action<Ctx>> r)
        {
            // The broadcast ticker: the loop notifications in force (none are scheduled).
            r["setting/loop"] = c => c.Send(Ack.ACK_LOOP_NOTIFY, new JObject { ["Notify"] = new JArray() });
            // The clock: the server time in seconds.
            r["idle"] = c =>
            {
                c.Send(Ack.ACK_IDLE_TIME, new JObject { ["Id"] = Ctx.Now });
                if (Arrived(c)) c.Send(Ack.ACK_SEAWAY_BOAT_ARRIVED, new JObject { ["Boat"] = c.A.Boat });
            };
            // Vigour and skill points come back one step each while below their maximum.
            r["card/rv"] = c =>
            {
                JObject v = (JObject)c.P["Vigour"];
                int add = (int)v["Value"] < (int)v["MaxValue"] ? 1 : 0;
                v["Value"] = (int)v["Value"] + add;
                v["LastReTime"] = Ctx.Now;
                c.Send(Ack.ACK_VIGOUR, new JObject { ["Vigour"] = v, ["Changed"] = add });
            };
            r["card/rs"] = c =>
            {
                JObject s = (JObject)c.P["SkillPoint"];
                s["Value"] = (int)s["Value"] + 1;
                s["LastReTime"] = Ctx.Now;
                c.Send(Ack.ACK_SKILLPOINT, new JObject { ["SkillPoint"] = s });
            };
            r["quest/guide"] = c =>
            {
                JObject g = (JObject)c.P["Guide"];
                g["Sequeue"] = c.Long("sequeue");
                g["Separate"] = c.Long("separate");
                g["OpenFunc"] = c.Long("openfunc");
                g["ClickFunc"] = c.Long("clickfunc");
                c.Send(Ack.ACK_GUIDE, new JObject { ["Guide"] = g });
            };
            // An empty name is refused with the client's own string for it (Name14).
            r["changenick"] = c =>
            {
                if (string.IsNullOrEmpty(c.Str("nick")))
                {
                    c.Error("Please enter a name.");
                    return;
                }
                c.P["User"]["Nick"] = c.Str("nick");
                c.P["User"]["NickLastChangeTime"] = Ctx.Now;
                c.Send(Ack.ACK_RAND_NICK, new JObject { ["Nick"] = c.Str("nick") });
            };
            r["changehead"] = c =>
            {
                c.P["User"]["HeadPort"] = c.Int("id");
                c.Send(Ack.ACK_CHANGE_HEADPORT, new JObject { ["State"] = c.Int("id") });
            };
            // A frame worn is marked seen (its UsedFrames bit), which clears its red point.
            r["changeframe"] = c =>
            {
                c.P["User"]["Frame"] = c.Int("id");
                c.P["Achievements"]["UsedFrames"] = SetBitSet((string)c.P["Achievements"]["UsedFrames"], c.Int("id"));
                c.Send(Ack.ACK_FRAME_USED, new JObject { ["Id"] = c.Int("id") });
                c.Send(Ack.ACK_CHANGE_FRAME, new JObject { ["Id"] = c.Int("id"), ["Value"] = c.Int("id"), ["Changed"] = 0 });
            };
            r["minecave/info"] = SendMines;

            // Mail: the box, reading one (marked read, its attachments given), reading all, deleting those with nothing
            // left to claim (read, or sent with nothing: such a mail is never read).
            r["mail/get"] = c => c.Send(Ack.ACK_MAILS, new JObject { ["Mails"] = c.P["Mail"]["Mails"] });
            r["mail/read"] = c =>
            {
                JObject m = c.P["Mail"]["Mails"][c.Int("id").ToString()] as JObject;
                if (m == null)
                {
                    c.Error("no such mail");
                    return;
                }
                ReadMail(c, m);
                c.Send(Ack.ACK_READ_MAIL, new JObject { ["Id"] = c.Int("id"), ["Value"] = 1, ["Changed"] = 0 });
            };
            r["mail/go"] = c =>
            {
                JArray ids = new JArray();
                foreach (JProperty p in ((JObject)c.P["Mail"]["Mails"]).Properties())
                    if ((int)p.Value["IsRead"] == 0)
                    {
                        ReadMail(c, (JObject)p.Value);
                        ids.Add(int.Parse(p.Name));
                    }
                c.Send(Ack.ACK_READ_MAILS, new JObject { ["Ids"] = ids });
            };
            r["mail/del"] = c =>
            {
                JObject mails = (JObject)c.P["Mail"]["Mails"];
                JArray ids = new JArray();
                foreach (JProperty p in new List<JProperty>(mails.Properties()))
                    if ((int)p.Value["IsRead"] == 1 || !(bool)p.Value["IsHaveAdd"])
                    {
                        mails.Remove(p.Name);
                        ids.Add(int.Parse(p.Name));
                    }
                c.Send(Ack.ACK_DEL_MAILS, new JObject { ["Ids"] = ids });
            };
        }

        static void ReadMail(Ctx c, JObject m)
        {
            m["IsRead"] = 1;
            m["IsHaveAdd"] = false;
            c.Give(Map(m["Items"]));
            Dictionary<int, int> values = Map(m["Values"]);
            foreach (KeyValuePair<int, int> kv in values) GiveValue(c, kv.Key, kv.Value);
        }

        /// <summary>Value rewards by kind: 1 coin, 2 diamond, 3 vigour, 9 soul coin (CurrencyType.SoulCoin).</summary>
        static void GiveValue(Ctx c, int kind, int n)
        {
            if (kind == 1) c.Coin(n);
            else if (kind == 2) c.Diamond(n);
            else if (kind == 3) AddVigour(c, n);
            else if (kind == 9) c.Counter("SoulCoin", Ack.ACK_SOUL_COIN, n);
        }

        public static void AddVigour(Ctx c, int n)
        {
            JObject v = (JObject)c.P["Vigour"];
            v["Value"] = (int)v["Value"] + n;
            c.Send(Ack.ACK_VIGOUR, new JObject { ["Vigour"] = v, ["Changed"] = n });
        }

        public static Dictionary<int, int> Map(JToken t)
        {
            Dictionary<int, int> d = new Dictionary<int, int>();
            if (t is JObject o)
                foreach (JProperty p in o.Properties()) d[int.Parse(p.Name)] = (int)p.Value;
            return d;
        }
    }
}
