// Stand-in for the game server's accounts: one player per account in memory, found by the sid that
// login hands out; each request is answered by its route (Routes*.cs) on that player.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Account
    {
        public string Uid;
        public string Sid;
        public long Pid;
        /// <summary>The player in the client's own shape (Net.Data.Player).</summary>
        public JObject Player;
        /// <summary>The next id for a new equip, artifact, gem or mail.</summary>
        public int NextId = 1;
        /// <summary>The rival drawn for the three-round arena.</summary>
        public Account KofRival;
        /// <summary>The account's boat on the sea routes (Net.Data.Boat), made on first use.</summary>
        public JObject Boat;
        /// <summary>Ads watched (WatchVideoTime by ad id), and the summon's cast items and plays.</summary>
        public JObject Videos = new JObject();
        /// <summary>The account's world boss (Net.Data.TWorldBossInfo), made on first use.</summary>
        public JObject WorldBoss;
        public int CastItems, CastPlays;
        /// <summary>The summon's calls so far: the heroes (and the chests' items) come in turn from one call to the next.</summary>
        public int Rolls;
        /// <summary>Made as the guide's new account (Store.GuideAccounts): its calls give the tutorial's heroes (Seed.GuideHeroes).</summary>
        public bool Guide;
        /// <summary>The mine the account is fighting for (minecave/start's id), taken at its finish.</summary>
        public int MineFight;
        /// <summary>A held mine's fight as its start decided it: the attacker with the heroes it sent (null for a free mine's), its win.</summary>
        public Account MineSide;
        public bool MineWon;
        /// <summary>The cards of the account's last fight started (PveStart's line-up), given the stage's exp at its finish.</summary>
        public int[] Fought;
        /// <summary>The line-ups and seed of the account's last arena fight started (PvpStruct), kept in its records for their replay (PvpCache).</summary>
        public JToken ArenaFight;
        /// <summary>How many messages of the world chat and of the legion's chat the account has been sent.</summary>
        public int WorldChatSent, LabourChatSent;
        /// <summary>The arena rank and the online arena's, 1 the top: accounts join at the bottom, a won challenge swaps upward.</summary>
        public int ArenaPos, CrossPos;
        /// <summary>The account's fights in the arena and in the cross-server arena (Net.Data.ArenaLogItem).</summary>
        public JArray ArenaLogs = new JArray(), CrossLogs = new JArray();
        /// <summary>The account's fights on the sea (Net.Data.SeawayLog): its boat's and island's robberies, its island's captures.</summary>
        public JArray SeaLogs = new JArray();
        /// <summary>The account's mine fights, as attacker or holder (Net.Data.PublicLogItem, its own side as Self).</summary>
        public JArray MineLogs = new JArray();
        /// <summary>The activity tasks claimed ("activity/task"), and the orders asked for before paying (never paid).</summary>
        public JObject ActvClaimed = new JObject();
        public JArray Orders = new JArray();
        /// <summary>The day (UTC) of the account's last request; a later one starts the tower's day again (Routes.NewDay).</summary>
        public DateTime Day = DateTime.UtcNow.Date;
    }

    public class Store
    {
        public readonly Tables Tables;
        private readonly Dictionary<string, Account> byUid = new Dictionary<string, Account>();
        private readonly Dictionary<string, Account> bySid = new Dictionary<string, Account>();
        private readonly Dictionary<string, Action<Ctx>> routes = new Dictionary<string, Action<Ctx>>();
        private readonly object gate = new object();
        /// <summary>The world chat, the legion chats, the legions and the sea's islands, shared by the accounts.</summary>
        public readonly List<JObject> Chat = new List<JObject>();
        public readonly Dictionary<int, List<JObject>> LabourChat = new Dictionary<int, List<JObject>>();
        public readonly Dictionary<int, JObject> Labours = new Dictionary<int, JObject>();
        public readonly Dictionary<int, JObject> Islands = new Dictionary<int, JObject>();
        /// <summary>The mines held (Net.Data.Mine by MineConfig id), shared by the accounts.</summary>
        public readonly Dictionary<int, JObject> Mines = new Dictionary<int, JObject>();
        /// <summary>The mine fights for held mines (the attacker's side), the mines' area log.</summary>
        public readonly List<JObject> MineLogs = new List<JObject>();

        /// <summary>New players start as the guide's new account (level 1, the tutorial's first hero): the Player's --guide, the stand-alone server's.</summary>
        public bool GuideAccounts;
        /// <summary>How long a new account's world boss stays open, in seconds (the stand-alone server's --boss-seconds).</summary>
        public long WorldBossSeconds = 3600;

        public Store(Tables tables)
        {
            Tables = tables;
            Routes.Register(routes);
        }

        public Account Find(string uid)
        {
            Account a;
            return byUid.TryGetValue(uid, out a) ? a : null;
        }

        public Account FindPid(long pid)
        {
            foreach (Account a in byUid.Values)
                if (a.Pid == pid) return a;
            return null;
        }

        public IEnumerable<Account> Accounts { get { return byUid.Values; } }

        /// <summary>
        /// Puts a mail in the box of the account of uid (as the game's staff would), items by item id;
        /// the client sees it at its next mail/get. False when the account has not logged in yet.
        /// </summary>
        public bool SendMail(string uid, string title, string content, Dictionary<int, int> items, Dictionary<int, int> values = null)
        {
            lock (gate) return Mail(uid, title, content, items, values);
        }

        bool Mail(string uid, string title, string content, Dictionary<int, int> items, Dictionary<int, int> values = null)
        {
            Account a = Find(uid);
            if (a == null) return false;
            int id = a.NextId++;
            JObject attached = new JObject();
            if (items != null)
                foreach (KeyValuePair<int, int> kv in items) attached[kv.Key.ToString()] = kv.Value;
            a.Player["Mail"]["Mails"][id.ToString()] = new JObject
            {
                ["Id"] = id, ["Title"] = title, ["Content"] = content, ["IsRead"] = 0, ["FromPid"] = 0, ["FromName"] = "",
                ["SendTime"] = Ctx.Now, ["IsHaveAdd"] = attached.Count > 0 || values != null, ["Items"] = attached, ["Values"] = JObject.FromObject(values ?? new Dictionary<int, int>())
            };
            return true;
        }

        /// <summary>Answers one request; requests (and SendMail) take their turn one at a time.</summary>
        public string Handle(string path, Dictionary<string, string> form)
        {
            lock (gate) return Answer(path, form);
        }

        string Answer(string path, Dictionary<string, string> form)
        {
            Routes.CloseWorldBosses(this);
            Ctx c = new Ctx(this, path, form);
            if (path == "login")
            {
                Login(c);
                return c.Text();
            }
            Account a;
            string sid = Form.Get(form, "sid");
            if (sid == null || !bySid.TryGetValue(sid, out a))
            {
                c.Error("no session");
                return c.Text();
            }
            c.A = a;
            if (Routes.NewDay(a)) c.Send(Ack.ACK_TOWER_INFO, new JObject { ["Tower"] = a.Player["Tower"] });
            Action<Ctx> route;
            if (routes.TryGetValue(path, out route)) route(c);
            else Console.Error.WriteLine("GameServer: no route for " + path);
            return c.Text();
        }

        /// <summary>
        /// login: the account of the uid (made from the tables on first login, with a welcome mail) gets a new sid; the reply
        /// is the whole player, which the client reads as Net.Data.Player, and its glory (the online arena's screen shows it).
        /// </summary>
        void Login(Ctx c)
        {
            string uid = c.Str("uid");
            if (string.IsNullOrEmpty(uid))
            {
                c.Error("no uid");
                return;
            }
            Account a = Find(uid);
            if (a == null)
            {
                a = new Account { Uid = uid, Pid = 10000 + byUid.Count + 1, ArenaPos = byUid.Count + 1, CrossPos = byUid.Count + 1, Guide = GuideAccounts };
                a.Player = Seed.NewPlayer(Tables, uid, c.Str("nick") ?? uid, a.Pid, c.Int("sex"), a.ArenaPos - 1, GuideAccounts, WorldBossSeconds);
                a.NextId += ((JObject)a.Player["Bag"]["Equip"]).Count + ((JObject)a.Player["Bag"]["Gem"]).Count + ((JObject)a.Player["Bag"]["Artifact"]).Count;
                byUid[uid] = a;
                Mail(uid, "Welcome", "Welcome to the game! A gift to start with.", new Dictionary<int, int> { [303] = 5, [6001] = 2 });
            }
            if (a.Sid != null) bySid.Remove(a.Sid);
            a.Sid = Guid.NewGuid().ToString("N");
            bySid[a.Sid] = a;
            c.A = a;
            JObject p = a.Player;
            p["Sid"] = a.Sid;
            p["ServerTime"] = Ctx.Now;
            p["LastLoginTime"] = Ctx.Now;
            Routes.Arrived(c);
            Routes.NewDay(a);
            Routes.StockShops(c);
            if (c.Str("version") != null) p["Version"] = c.Str("version");
            c.Send(Ack.ACK_LOGIN, p);
            c.Counter("GloryCoin", Ack.ACK_COIN_GLORYCOIN, 0);
        }
    }

    /// <summary>One request: its form, its account and the messages of its reply.</summary>
    public class Ctx
    {
        public readonly Store S;
        public readonly string Path;
        public readonly Dictionary<string, string> Form;
        public Account A;
        private readonly List<string> msgs = new List<string>();

        public Ctx(Store s, string path, Dictionary<string, string> form)
        {
            S = s;
            Path = path;
            Form = form;
        }

        public JObject P { get { return A.Player; } }
        public Tables T { get { return S.Tables; } }
        public static long Now { get { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

        public string Text() { return string.Join("\r", msgs); }

        /// <summary>Adds one message: Netcode (MsgId first) and then the fields of body.</summary>
        public void Send(Ack id, JObject body)
        {
            JObject m = new JObject();
            m["Netcode"] = new JObject { ["MsgId"] = (int)id, ["ReqURL"] = "/" + Path };
            if (body != null)
                foreach (JProperty prop in body.Properties())
                    if (prop.Name != "Netcode") m[prop.Name] = prop.Value.DeepClone();
            msgs.Add(m.ToString(Formatting.None));
        }

        /// <summary>A refusal (ACK_ERROR); its Id -1 is no listed error code, so the client shows Desc as a tip.</summary>
        public void Error(string desc)
        {
            Send(Ack.ACK_ERROR, new JObject { ["Id"] = -1, ["SubId"] = 0, ["Type"] = 0, ["Desc"] = desc });
        }

        // The request's form fields.
        public string Str(string name) { return GameServer.Form.Get(Form, name); }
        public int Int(string name, int fallback = 0)
        {
            int n;
            return int.TryParse(Str(name), out n) ? n : fallback;
        }
        public long Long(string name, long fallback = 0)
        {
            long n;
            return long.TryParse(Str(name), out n) ? n : fallback;
        }
        public bool Has(string name) { return Form.ContainsKey(name); }
        /// <summary>A field holding a list such as "1,2,3", "[1,2,3]" or "1|2".</summary>
        public long[] Longs(string name)
        {
            List<long> list = new List<long>();
            string v = Str(name);
            if (v != null)
                foreach (string s in v.Split(new[] { ',', '|', ';', ' ', '[', ']', '_', '-' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    long n;
                    if (long.TryParse(s, out n)) list.Add(n);
                }
            return list.ToArray();
        }
        public int[] Ints(string name)
        {
            long[] l = Longs(name);
            int[] r = new int[l.Length];
            for (int i = 0; i < l.Length; i++) r[i] = (int)l[i];
            return r;
        }

        // Plain changes to the player, each sent back as the message the client keeps it by.

        public void Coin(long delta)
        {
            long v = (long)P["Coin"] + delta;
            P["Coin"] = v;
            Send(Ack.ACK_COIN, new JObject { ["Value"] = v, ["Changed"] = delta });
        }

        public void Diamond(int delta)
        {
            int v = (int)P["Diamond"] + delta;
            P["Diamond"] = v;
            Send(Ack.ACK_DIAMOND, new JObject { ["Id"] = 0, ["Value"] = v, ["Changed"] = delta });
        }

        /// <summary>A counter of the player sent as {Value, Changed} under its own message id.</summary>
        public void Counter(string field, Ack id, int delta)
        {
            int v = (int)P[field] + delta;
            P[field] = v;
            Send(id, new JObject { ["Value"] = v, ["Changed"] = delta });
        }

        public int ItemCount(int id)
        {
            JToken t = P["Bag"]["Item"][id.ToString()];
            return t == null ? 0 : (int)t;
        }

        public void Item(int id, int delta)
        {
            int v = Math.Max(0, ItemCount(id) + delta);
            JObject items = (JObject)P["Bag"]["Item"];
            if (v == 0) items.Remove(id.ToString());
            else items[id.ToString()] = v;
            Send(Ack.ACK_ITEM, new JObject { ["Id"] = id, ["Value"] = v, ["Changed"] = delta });
        }

        /// <summary>Gives a reward map (item id to count); a card id that has a card row gives the card when not held,
        /// else that many of its souls (the item of the card's id, ItemType 1).</summary>
        public void Give(Dictionary<int, int> items)
        {
            foreach (KeyValuePair<int, int> kv in items)
            {
                if (kv.Value == 0 || kv.Key == 0) continue;
                if (T.Row("Card", kv.Key) != null && Card(kv.Key) == null) NewCard(kv.Key);
                else Item(kv.Key, kv.Value);
            }
        }

        /// <summary>A hero won or bought: a new card, or one held as its souls (CardStarLevel's NeedItemId, the first GainSoul count).</summary>
        public void Hero(int id)
        {
            int[] souls = T.Ints("CardStarLevel", id, "GainSoul");
            if (Card(id) == null) NewCard(id);
            else Item(T.Int("CardStarLevel", id, "NeedItemId", 0), souls.Length > 0 ? souls[0] : 1);
        }

        public JObject Card(int id)
        {
            return P["Cards"][id.ToString()] as JObject;
        }

        /// <summary>Sends the card again after a change (ACK_CARD replaces the client's copy) with its power (Fp) and Fight.Props worked out
        /// again from its level, star and quality; a hero's also as ACK_CARD_FP (the client's card list holds the heroes).</summary>
        public void CardChanged(JObject card)
        {
            bool hero = (int)card["Type"] == 1;
            card["Fp"] = Seed.Fp(T, card);
            card["Fight"]["Props"] = Seed.Props(T, card);
            Send(Ack.ACK_CARD, new JObject { ["Card"] = card });
            if (hero) Send(Ack.ACK_CARD_FP, new JObject { ["Id"] = card["Id"], ["Value"] = card["Fp"] });
        }

        /// <summary>Adds a card the player does not hold (ACK_NEW_CARD); a held card is sent as changed.</summary>
        public JObject NewCard(int id)
        {
            JObject card = Card(id);
            if (card != null)
            {
                CardChanged(card);
                return card;
            }
            card = Seed.NewCard(T, id);
            P["Cards"][id.ToString()] = card;
            Bonds(id);
            Send(Ack.ACK_NEW_CARD, new JObject { ["Card"] = card });
            return card;
        }

        /// <summary>Works each held card's bonds out again (Seed.Relations) after the card id joined or changed its quality, and sends
        /// the other cards' bonds with it (ACK_RELATION).</summary>
        public void Bonds(int id)
        {
            JObject cards = (JObject)P["Cards"];
            foreach (JProperty held in cards.Properties())
            {
                JArray groups = Seed.Relations(T, int.Parse(held.Name), cards);
                held.Value["Relations"] = groups;
                for (int g = 0; g < groups.Count; g++)
                    if (groups[g][id.ToString()] != null)
                        Send(Ack.ACK_RELATION, new JObject { ["CardId"] = int.Parse(held.Name), ["GroupIndex"] = g, ["TargetId"] = id, ["Relation"] = groups[g][id.ToString()] });
            }
        }

        public JObject Equip(long id)
        {
            return P["Bag"]["Equip"][id.ToString()] as JObject;
        }

        public JObject NewEquip(int equipId)
        {
            int id = A.NextId++;
            JObject e = Seed.NewEquip(id, equipId);
            P["Bag"]["Equip"][id.ToString()] = e;
            Send(Ack.ACK_NEW_EQUIP, new JObject { ["Equip"] = e });
            return e;
        }

        public void EquipChanged(JObject e)
        {
            Send(Ack.ACK_NEW_EQUIP, new JObject { ["Equip"] = e });
        }

        public void DelEquips(long[] ids)
        {
            JObject bag = (JObject)P["Bag"]["Equip"];
            foreach (long id in ids) bag.Remove(id.ToString());
            Send(Ack.ACK_DEL_EQUIP, new JObject { ["Ids"] = new JArray(ids) });
        }
    }
}
