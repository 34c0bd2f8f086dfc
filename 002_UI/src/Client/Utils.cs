global using Utils = Client.Utils;

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Client.Data;
using Net.Data;
using UnityEngine;
using Item = Client.Data.Item;
using Equip = Client.Data.Equip;
using Card = Client.Data.Card;

namespace Client
{
    /// <summary>
    /// The client's small shared helpers: the reward items the screens list, times and flags as
    /// the server sends them, names of sprites, and the orders in which the lists are shown.
    /// (Files outside namespace Client reach it through the global alias above.)
    /// </summary>
    public static class Utils
    {
        #region items

        /// <summary>
        /// Adds item to list; the same item already there gets the count added, unless
        /// isReceiveRepeat asks for each receipt on its own.
        /// </summary>
        public static void AddToArrayList(Item item, List<Item> list, bool isReceiveRepeat = false)
        {
            if (item == null || list == null)
            {
                return;
            }
            if (!isReceiveRepeat && item.item != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].item != null && list[i].item.Id == item.item.Id)
                    {
                        list[i].count += item.count;
                        return;
                    }
                }
            }
            list.Add(item);
        }

        /// <summary>
        /// A display item for a currency or other value that has no row in the item table: id,
        /// name and icon given; its quality is quality when given, else the one its amount earns.
        /// </summary>
        public static Item CreateClientItem(long changed, int id, string name, string icon, int itemType = 0, bool showName = false, int quality = 0)
        {
            ItemData data = new ItemData();
            data.Id = id;
            data.Name = name;
            data.Icon = icon;
            data.ItemType = itemType;
            data.Quality = quality > 0 ? quality : UpdateCoinOrDiamondQuality(itemType, changed, id);
            Item item = new Item();
            item.item = data;
            item.count = (int)changed;
            item.ShowName = showName;
            return item;
        }

        /// <summary>
        /// The quality (frame colour) an amount of coins (item type 10000) or diamonds (10001)
        /// shows: the more, the higher; any other value shows quality 1.
        /// </summary>
        public static int UpdateCoinOrDiamondQuality(int itemType, long count, int id)
        {
            long[] bands;
            if (itemType == 10000)
            {
                bands = new long[] { 10000, 50000, 100000, 500000 };
            }
            else if (itemType == 10001)
            {
                bands = new long[] { 50, 100, 500, 1000 };
            }
            else
            {
                return 1;
            }
            int[] qualities = { 1, 2, 4, 7, 11 };
            int band = 0;
            while (band < bands.Length && count >= bands[band])
            {
                band++;
            }
            return qualities[band];
        }

        /// <summary>The item of the table with count.</summary>
        public static Item GetItem(int itemId, int count)
        {
            Item item = new Item();
            item.item = Singleton<Table<ItemData>>.me.GetById(itemId);
            item.count = count;
            return item;
        }

        /// <summary>
        /// The item a table reward names, written {type, id, count} (type 1 card fragment, any
        /// other an item); null for an empty reward.
        /// </summary>
        public static Item RewardItem(int[] reward)
        {
            if (reward == null || reward.Length < 3 || reward[1] == 0)
            {
                return null;
            }
            Item item = GetItem(reward[1], reward[2]);
            item.IsCard = reward[0] == 1;
            item.ShowName = true;
            return item;
        }

        #endregion

        #region time

        private static TimeSpan s_serverOffset = TimeSpan.Zero;

        /// <summary>The server's time now (the local clock corrected by the last SetTimeSpan).</summary>
        public static DateTime GetNowTime()
        {
            return DateTime.Now + s_serverOffset;
        }

        /// <summary>Takes serverNow as the server's time now.</summary>
        public static void SetTimeSpan(DateTime serverNow)
        {
            s_serverOffset = serverNow - DateTime.Now;
        }

        /// <summary>The local time of a server time stamp (seconds since 1970, as text).</summary>
        public static DateTime GetTime(string timeStamp)
        {
            return DateTimeOffset.FromUnixTimeSeconds(long.Parse(timeStamp)).LocalDateTime;
        }

        /// <summary>Time left of an activity: days, then hh:mm:ss ("0天01:00:00").</summary>
        public static string GetTimeActivity(long seconds)
        {
            if (seconds < 0)
            {
                seconds = 0;
            }
            long days = seconds / 86400;
            long rest = seconds % 86400;
            return string.Format("{0}天{1:D2}:{2:D2}:{3:D2}", days, rest / 3600, rest % 3600 / 60, rest % 60);
        }

        /// <summary>A span of seconds as hh:mm:ss (hours past a day keep counting).</summary>
        public static string GetTimeDiffFormatString(long seconds)
        {
            if (seconds < 0)
            {
                seconds = 0;
            }
            return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
        }

        /// <summary>A span of seconds in Chinese units (时分秒).</summary>
        public static string GetTimeDiffFormatStringChina(long seconds)
        {
            if (seconds < 0)
            {
                seconds = 0;
            }
            return string.Format("{0:D2}时{1:D2}分{2:D2}秒", seconds / 3600, seconds % 3600 / 60, seconds % 60);
        }

        public static string GetTimeFormatString(long seconds)
        {
            return GetTimeDiffFormatString(seconds);
        }

        /// <summary>A sea-route time (seconds) as hh:mm:ss.</summary>
        public static string GetTimeSeawayTime(long seconds)
        {
            return GetTimeDiffFormatString(seconds);
        }

        /// <summary>A sea-route wait (seconds) in minutes and seconds (分秒).</summary>
        public static string GetTimeSeawayTime1(long seconds)
        {
            if (seconds < 0)
            {
                seconds = 0;
            }
            return string.Format("{0}分{1:D2}秒", seconds / 60, seconds % 60);
        }

        #endregion

        #region flags

        /// <summary>Whether bit index of curVal is set (a claimed reward, a reached step).</summary>
        public static bool getBitValue(int index, long curVal)
        {
            return (curVal & (1L << index)) != 0;
        }

        /// <summary>curVal with bit index set.</summary>
        public static int setBitValue(int index, int curVal)
        {
            return curVal | (1 << index);
        }

        public static bool getGuideCommonValue(int index, long curVal)
        {
            return getBitValue(index, curVal);
        }

        public static bool getGuideCommonValue(int index, ulong curVal)
        {
            return (curVal & (1UL << index)) != 0;
        }

        public static ulong setGuideCommonValue(int index, ulong curVal)
        {
            return curVal | (1UL << index);
        }

        /// <summary>Whether the one-off guide id has been seen (the player's Guide.Separate flags).</summary>
        public static bool getGuideValue(int id)
        {
            return getGuideCommonValue(id, Singleton<UserData>.me.player.Guide.Separate);
        }

        /// <summary>Marks the one-off guide id as seen (GuideManager saves the flags to the server).</summary>
        public static void setGuideValue(int id)
        {
            GuideData guide = Singleton<UserData>.me.player.Guide;
            guide.Separate = setGuideCommonValue(id, guide.Separate);
        }

        #endregion

        #region objects

        /// <summary>The component T of go, added when go has none.</summary>
        public static T getComponentSingleton<T>(GameObject go) where T : Component
        {
            T component = go.GetComponent<T>();
            if (component == null)
            {
                component = go.AddComponent<T>();
            }
            return component;
        }

        /// <summary>The first object named name under parent (at any depth), or null.</summary>
        public static GameObject FindGameObjectInChildren(string name, Transform parent)
        {
            if (parent == null)
            {
                return null;
            }
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.name == name)
                {
                    return child.gameObject;
                }
                GameObject found = FindGameObjectInChildren(name, child);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public static void ResetTransform(Transform trans)
        {
            trans.localPosition = Vector3.zero;
            trans.localRotation = Quaternion.identity;
            trans.localScale = Vector3.one;
        }

        public static void ResetTransform(GameObject go)
        {
            ResetTransform(go.transform);
        }

        /// <summary>
        /// Copies the public properties of s onto a new object of its type (the values themselves
        /// are shared, as in BattleHost's copy).
        /// </summary>
        public static object DeepCopy(object s)
        {
            Type type = s.GetType();
            object copy = Activator.CreateInstance(type);
            foreach (PropertyInfo property in type.GetProperties())
            {
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                {
                    property.SetValue(copy, property.GetValue(s, null), null);
                }
            }
            return copy;
        }

        /// <summary>count callbacks: the given ones first, the rest empty.</summary>
        public static Action[] GetActionArray(int count, Action[] actions)
        {
            Action[] result = new Action[count];
            for (int i = 0; i < count && actions != null && i < actions.Length; i++)
            {
                result[i] = actions[i];
            }
            return result;
        }

        /// <summary>
        /// Shows a value that changed on label: from oldValue it rolls to newValue (NumberRolling);
        /// isShort shows it as GetPowerStr does.
        /// </summary>
        public static void PlayEffect(UILabel label, long oldValue, long newValue, bool isShort = false)
        {
            NumberRolling rolling = getComponentSingleton<NumberRolling>(label.gameObject);
            if (isShort || oldValue == newValue)
            {
                rolling.Reset();
                label.text = isShort ? UserData.getPowerStr(newValue) : newValue.ToString();
                return;
            }
            rolling.ItweenValueTo(label.gameObject, newValue, oldValue, 1f);
        }

        #endregion

        #region text

        private static readonly string[] s_chineseDigits = { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九" };

        /// <summary>A number of up to two digits ("03", "12") in Chinese numerals (三, 十二).</summary>
        public static string ConvertToChinese(string number)
        {
            int value = int.Parse(number);
            if (value < 10)
            {
                return s_chineseDigits[value];
            }
            int tens = value / 10;
            int ones = value % 10;
            return (tens == 1 ? string.Empty : s_chineseDigits[tens]) + "十" + (ones == 0 ? string.Empty : s_chineseDigits[ones]);
        }

        public static bool isInterger(string str)
        {
            return Regex.IsMatch(str, "^[0-9]+$");
        }

        public static bool isIntergerOrLetter(string str)
        {
            return Regex.IsMatch(str, "^[0-9A-Za-z]+$");
        }

        public static bool HasChinese(string str)
        {
            return Regex.IsMatch(str, "[\u4e00-\u9fa5]");
        }

        /// <summary>A player's nick as shown (none for none).</summary>
        public static string GetNick(string nick)
        {
            return nick ?? string.Empty;
        }

        /// <summary>The SHA-1 of the UTF-8 text, in lower-case hex.</summary>
        public static string SHA1HashStringForUTF8String(string s)
        {
            byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(s));
            StringBuilder sb = new StringBuilder(hash.Length * 2);
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }

        public static string ToBase64(string s)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(s ?? string.Empty));
        }

        /// <summary>The number written in json between startTag and endTag (the MsgId of a reply); -1 when there is none.</summary>
        public static int GetString2Int(string json, string startTag, string endTag)
        {
            int start = json.IndexOf(startTag, StringComparison.Ordinal);
            if (start < 0)
            {
                return -1;
            }
            start += startTag.Length;
            int end = json.IndexOf(endTag, start, StringComparison.Ordinal);
            if (end < 0)
            {
                return -1;
            }
            int value;
            return int.TryParse(json.Substring(start, end - start).Trim(), out value) ? value : -1;
        }

        /// <summary>The display name of an equipment attribute (its Description).</summary>
        public static string GetProTypeDesc(ENUM_EQUIPATT att)
        {
            FieldInfo field = typeof(ENUM_EQUIPATT).GetField(att.ToString());
            if (field != null)
            {
                System.ComponentModel.DescriptionAttribute desc = (System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(System.ComponentModel.DescriptionAttribute));
                if (desc != null)
                {
                    return desc.Description;
                }
            }
            return att.ToString();
        }

        /// <summary>Colours an item's name by its quality (the card quality colours).</summary>
        public static void SetItemNameColor(UILabel label, int quality)
        {
            Color[] colors = Singleton<UiCardData>.me.GetColorsByQuality(quality);
            label.gradientTop = colors[0];
            label.gradientBottom = colors[1];
            label.effectColor = colors[2];
        }

        public static Color getRedColor()
        {
            return Color.red;
        }

        /// <summary>This client's version (the login screens compare a server's MinAPKVer with 1 too).</summary>
        private const int APK_VERSION = 1;

        /// <summary>
        /// The servers this client can play on: those that ask for no newer client (MinAPKVer). When
        /// none is left, the screens ask the player to update.
        /// </summary>
        public static Dictionary<string, ChannelInfo> FilterServerList(Dictionary<string, ChannelInfo> list)
        {
            Dictionary<string, ChannelInfo> result = new Dictionary<string, ChannelInfo>();
            if (list == null)
            {
                return result;
            }
            foreach (KeyValuePair<string, ChannelInfo> pair in list)
            {
                if (pair.Value != null && pair.Value.MinAPKVer <= APK_VERSION)
                {
                    result[pair.Key] = pair.Value;
                }
            }
            return result;
        }

        /// <summary>The warning a battle shows when the boss comes.</summary>
        public static string GetShowDangerString(int bossId)
        {
            CardTableData boss = Singleton<Table<CardTableData>>.me.GetById(bossId);
            return boss != null ? boss.CardName : string.Empty;
        }

        /// <summary>The tiredness a long battle has reached (the damage it takes off), as shown.</summary>
        public static string GetBattleTiredString(int tiredLevel)
        {
            return "-" + tiredLevel * 10 + "%";
        }

        public static string GetBattleTiredStringForKof(int tiredLevel)
        {
            return GetBattleTiredString(tiredLevel);
        }

        #endregion

        #region sprite names

        /// <summary>The head sprite of a card (its 2D figure, as the channel shows it).</summary>
        public static string GetCard2DFigurelName(int cardId, CardFoster foster = null, bool isBig = false)
        {
            CardTableData data = Singleton<Table<CardTableData>>.me.GetById(cardId);
            return Singleton<UiCardData>.me.GetCardIconName(cardId, data != null ? data.Card2DFigure : cardId.ToString());
        }

        /// <summary>The head sprite of a player's head port (the card it shows).</summary>
        public static string GetHeadName(int headPort)
        {
            return GetCard2DFigurelName(headPort);
        }

        public static string GetHead2DName(int headId)
        {
            return GetCard2DFigurelName(headId);
        }

        public static CardTableData GetCardTable(int cardId)
        {
            return Singleton<Table<CardTableData>>.me.GetById(cardId);
        }

        /// <summary>The sprite of a head frame (UserData.GetFrameHead's).</summary>
        public static string GetFrameName(int frame)
        {
            return Singleton<UserData>.me.GetFrameHead(frame);
        }

        public static string GetMineSprite(int mineQuality)
        {
            return "ResourcesMine" + mineQuality;
        }

        /// <summary>The talent mark of a quality (the card talent icons).</summary>
        public static string GemStoneTalent(int quality)
        {
            return CardUtils.getTalentIconName(quality);
        }

        public static string ArtifactTalent(int quality)
        {
            return CardUtils.getTalentIconName(quality);
        }

        /// <summary>The talent of a gem item (its quality).</summary>
        public static int GetGemTalent(ItemData item)
        {
            return item.Quality;
        }

        /// <summary>The talent mark of a card (its first talent).</summary>
        public static string GetTalentIconByCardId(int cardId)
        {
            CardTableData data = Singleton<Table<CardTableData>>.me.GetById(cardId);
            return CardUtils.getTalentIconName(data != null && data.Talent != null && data.Talent.Length > 0 ? data.Talent[0] : 0);
        }

        public static string GetgodTalentIcon(int cardId)
        {
            return GetTalentIconByCardId(cardId);
        }

        /// <summary>Shows a card's talent mark on sprite.</summary>
        public static void TalentShow(Card card, UISprite sprite)
        {
            int talent = card.data.Talent != null && card.data.Talent.Length > 0 ? card.data.Talent[0] : 0;
            sprite.spriteName = CardUtils.getTalentIconName(talent);
        }

        private static readonly Dictionary<int, string> s_currencyIcons = new Dictionary<int, string>
        {
            { (int)CurrencyType.Coin, "JinBi01" },
            { (int)CurrencyType.Diamond, "ZuanShi01" },
            { (int)CurrencyType.ArenaCoin, "JingJiChangJiFen01" },
            { (int)CurrencyType.YiJiCoin, "ZhanZhengJiFen01" },
            { (int)CurrencyType.LabourCoin, "GongHuiBi01" },
            { (int)CurrencyType.SeawayCoin, "HangHaiBi01" },
            { (int)CurrencyType.RongLianCoin, "RongLianBi01" },
            { (int)CurrencyType.VipCoin, "VIPCoin" },
            { (int)CurrencyType.SoulCoin, "LingHunShi01" },
            { (int)CurrencyType.GloryCoin, "RongYaoBi01" },
        };

        /// <summary>The icon of a currency (CurrencyType).</summary>
        public static string getCurrencyIconName(int currencyType)
        {
            string icon;
            return s_currencyIcons.TryGetValue(currencyType, out icon) ? icon : "JinBi01";
        }

        /// <summary>An artifact's attribute values (by ENUM_EQUIPATT - 1) at its star.</summary>
        public static int[] SetArtifactProper(Artifact data)
        {
            int[] values = new int[13];
            ArtifactStarTableData star = Singleton<Table<ArtifactStarTableData>>.me.GetById(data.artifect.ArtifactId * 10 + data.artifect.Star);
            if (star != null && star.StarAttr != null && star.StarAttrValue != null)
            {
                for (int i = 0; i < star.StarAttr.Length && i < star.StarAttrValue.Length; i++)
                {
                    int index = star.StarAttr[i] - 1;
                    if (index >= 0 && index < values.Length)
                    {
                        values[index] += star.StarAttrValue[i];
                    }
                }
            }
            return values;
        }

        #endregion

        #region list orders

        /// <summary>Reward tiers: claimable first, then those not reached, claimed last.</summary>
        private static int RewardRank(bool reached, bool claimed)
        {
            return claimed ? 2 : reached ? 0 : 1;
        }

        private static int CompareReward(int needA, int idA, int needB, int idB, RewardRecord record)
        {
            int count = record != null ? record.Count : 0;
            uint bit = record != null ? record.Bit : 0;
            int rankA = RewardRank(count >= needA, getBitValue(idA, bit));
            int rankB = RewardRank(count >= needB, getBitValue(idB, bit));
            return rankA != rankB ? rankA.CompareTo(rankB) : idA.CompareTo(idB);
        }

        private static Net.Data.Event PlayerEvent
        {
            get { return Singleton<UserData>.me.player.Event; }
        }

        public static int CompareByUseCoin(UseCoinRewardData a, UseCoinRewardData b)
        {
            return CompareReward(a.NeedCoin, a.RId, b.NeedCoin, b.RId, PlayerEvent.UseCoin);
        }

        public static int CompareByUseDiam(UseDiamondRewardData a, UseDiamondRewardData b)
        {
            return CompareReward(a.NeedDiamond, a.RId, b.NeedDiamond, b.RId, PlayerEvent.UseDiam);
        }

        public static int CompareByDiamRoll(DiamondRollRewardData a, DiamondRollRewardData b)
        {
            return CompareReward(a.Count, a.RId, b.Count, b.RId, PlayerEvent.DiamRoll);
        }

        public static int CompareByRechargeDiam(RechargeRewardData a, RechargeRewardData b)
        {
            return CompareReward(a.NeedDiamond, a.RId, b.NeedDiamond, b.RId, PlayerEvent.AllCharge);
        }

        public static int CompareByCFUseCoin(ConsumGift a, ConsumGift b)
        {
            return CompareReward(a.Count, a.Id, b.Count, b.Id, PlayerEvent.CnfUseCoin);
        }

        public static int CompareByCFUseDiam(ConsumGift a, ConsumGift b)
        {
            return CompareReward(a.Count, a.Id, b.Count, b.Id, PlayerEvent.CnfUseDiamond);
        }

        public static int CompareByCFRechargeDia(ConsumGift a, ConsumGift b)
        {
            return CompareReward(a.Count, a.Id, b.Count, b.Id, PlayerEvent.CnfRecharge);
        }

        public static int CompareByCFForcesTo(ConsumGift a, ConsumGift b)
        {
            return CompareReward(a.Count, a.Id, b.Count, b.Id, PlayerEvent.CnfFight);
        }

        public static int CompareByCFForcesUp(ConsumGift a, ConsumGift b)
        {
            return CompareReward(a.Count, a.Id, b.Count, b.Id, PlayerEvent.CnfFightUp);
        }

        public static int CompareByCFLoginTitalData(ConsumGift a, ConsumGift b)
        {
            return CompareReward(a.Count, a.Id, b.Count, b.Id, PlayerEvent.CnfTotalLogin);
        }

        public static int CompareByCFDiamond(ConsumGift a, ConsumGift b)
        {
            return CompareReward(a.Count, a.Id, b.Count, b.Id, PlayerEvent.CnfDiamondRoll);
        }

        /// <summary>Single recharges: the gifts with a recharge to claim first, then by id.</summary>
        public static int CompareByCFSinglePay(ConsumGift a, ConsumGift b)
        {
            Dictionary<int, SingleStatus> single = PlayerEvent.SingleReward;
            SingleStatus sa = null;
            SingleStatus sb = null;
            if (single != null)
            {
                single.TryGetValue(a.Id, out sa);
                single.TryGetValue(b.Id, out sb);
            }
            int rankA = sa != null && sa.Count > 0 ? 0 : 1;
            int rankB = sb != null && sb.Count > 0 ? 0 : 1;
            return rankA != rankB ? rankA.CompareTo(rankB) : a.Id.CompareTo(b.Id);
        }

        public static int CompareByRecReward(RecommendRewardData a, RecommendRewardData b)
        {
            return a.Diamond != b.Diamond ? a.Diamond.CompareTo(b.Diamond) : a.Id.CompareTo(b.Id);
        }

        public static int CompareByLogin7Data(Login7DayData a, Login7DayData b)
        {
            return a.Days.CompareTo(b.Days);
        }

        /// <summary>Power rewards from the lowest power up.</summary>
        public static int CompareByZhanLi(EventFpData a, EventFpData b)
        {
            return a.StartPoint != b.StartPoint ? a.StartPoint.CompareTo(b.StartPoint) : a.Id.CompareTo(b.Id);
        }

        public static int CompareByZhanLi1(EventFpData a, EventFpData b)
        {
            return a.Id.CompareTo(b.Id);
        }

        /// <summary>Cards by power, best first; then quality, star, level, id.</summary>
        public static int CompareByHeroCards(Card a, Card b)
        {
            if (a.card.Fp != b.card.Fp)
            {
                return b.card.Fp.CompareTo(a.card.Fp);
            }
            if (a.card.Quality != b.card.Quality)
            {
                return b.card.Quality.CompareTo(a.card.Quality);
            }
            if (a.card.Star != b.card.Star)
            {
                return b.card.Star.CompareTo(a.card.Star);
            }
            if (a.card.Level != b.card.Level)
            {
                return b.card.Level.CompareTo(a.card.Level);
            }
            return a.card.Id.CompareTo(b.card.Id);
        }

        public static int CompareByHeroCardsFp(Card a, Card b)
        {
            return b.card.Fp.CompareTo(a.card.Fp);
        }

        public static int ComparaByFpsSort(Card a, Card b)
        {
            return b.card.Fp.CompareTo(a.card.Fp);
        }

        /// <summary>Fragments nearest to a whole card first.</summary>
        public static int CompareProgressForCard(Card a, Card b)
        {
            return a.m_progress != b.m_progress ? b.m_progress.CompareTo(a.m_progress) : a.data.Id.CompareTo(b.data.Id);
        }

        public static int CompareGod(CardTableData a, CardTableData b)
        {
            return a.Id.CompareTo(b.Id);
        }

        public static int SeawayLabour(SeawayGuard a, SeawayGuard b)
        {
            return b.FP.CompareTo(a.FP);
        }

        /// <summary>Newest first.</summary>
        public static int SeawayLog(Net.Data.SeawayLog a, Net.Data.SeawayLog b)
        {
            return b.Time.CompareTo(a.Time);
        }

        public static int CompareBySystemUnlock(SystemUnlockData a, SystemUnlockData b)
        {
            return a.NeedLevel != b.NeedLevel ? a.NeedLevel.CompareTo(b.NeedLevel) : a.Id.CompareTo(b.Id);
        }

        /// <summary>The highest floor first, then the most stars.</summary>
        public static int CompareByTowerTopData(TowerTopData a, TowerTopData b)
        {
            return a.Progress != b.Progress ? b.Progress.CompareTo(a.Progress) : b.Star.CompareTo(a.Star);
        }

        /// <summary>Newest first.</summary>
        public static int CompareBySeverTime(LabourInstanceOrder a, LabourInstanceOrder b)
        {
            return b.OrderTime.CompareTo(a.OrderTime);
        }

        /// <summary>Largest damage first.</summary>
        public static int CompareByLabourInsDamage(UI.DamageData a, UI.DamageData b)
        {
            return b.damage.CompareTo(a.damage);
        }

        /// <summary>Equipment to resolve: lowest quality first, then the lowest level.</summary>
        public static int CompareByResolveEquip(Equip a, Equip b)
        {
            if (a.EquipDatas.Quality != b.EquipDatas.Quality)
            {
                return a.EquipDatas.Quality.CompareTo(b.EquipDatas.Quality);
            }
            return a.equip.Level.CompareTo(b.equip.Level);
        }

        /// <summary>Equipment by power, best first.</summary>
        public static int CompareTheEquipChange(Equip a, Equip b)
        {
            return b.Fp.CompareTo(a.Fp);
        }

        public static int CompareByEquip(Equip a, Equip b)
        {
            return b.Fp.CompareTo(a.Fp);
        }

        public static int EquipChaXun(EquipmentData a, EquipmentData b)
        {
            return a.Quality != b.Quality ? b.Quality.CompareTo(a.Quality) : a.Id.CompareTo(b.Id);
        }

        public static int EquipPicec(Item a, Item b)
        {
            return a.item.Id.CompareTo(b.item.Id);
        }

        /// <summary>The servers last played on first.</summary>
        public static int CompareByTimeStamp(StateInfo a, StateInfo b)
        {
            return b.LastLoginTime.CompareTo(a.LastLoginTime);
        }

        /// <summary>Unread mails first, then the newest.</summary>
        public static int CompareByMails(MailData a, MailData b)
        {
            if (a.IsRead != b.IsRead)
            {
                return a.IsRead.CompareTo(b.IsRead);
            }
            return b.SendTime.CompareTo(a.SendTime);
        }

        public static int CompareChatByTime(ChatData a, ChatData b)
        {
            return a.Timestamp.CompareTo(b.Timestamp);
        }

        /// <summary>Newest first.</summary>
        public static int CompareByRecorddata(Net.Data.ArenaLogItem a, Net.Data.ArenaLogItem b)
        {
            return b.Time.CompareTo(a.Time);
        }

        /// <summary>By rank.</summary>
        public static int CompareByTopdata(TopData a, TopData b)
        {
            return a.Position.CompareTo(b.Position);
        }

        /// <summary>By the display order of the activities.</summary>
        public static int CompareByActivity(MEventData a, MEventData b)
        {
            return a.mData.DisplayOrder != b.mData.DisplayOrder ? a.mData.DisplayOrder.CompareTo(b.mData.DisplayOrder) : a.mData.Id.CompareTo(b.mData.Id);
        }

        /// <summary>Gems from the lowest quality, break level and enhance level up.</summary>
        public static int CompareByGemStone(Client.Data.GemStone x, Client.Data.GemStone y)
        {
            Net.Data.GemStone a = x.gemStone;
            Net.Data.GemStone b = y.gemStone;
            if (a.Quality != b.Quality)
            {
                return a.Quality.CompareTo(b.Quality);
            }
            if (a.BreakLevel != b.BreakLevel)
            {
                return a.BreakLevel.CompareTo(b.BreakLevel);
            }
            return a.EnhanceLevel.CompareTo(b.EnhanceLevel);
        }

        public static int CompareByGemPiece(Item a, Item b)
        {
            return a.item.Quality != b.item.Quality ? b.item.Quality.CompareTo(a.item.Quality) : a.item.Id.CompareTo(b.item.Id);
        }

        /// <summary>Bag order: best quality first, then by id.</summary>
        public static int BagSort(Item a, Item b)
        {
            return a.item.Quality != b.item.Quality ? b.item.Quality.CompareTo(a.item.Quality) : a.item.Id.CompareTo(b.item.Id);
        }

        public static int BagEquipChange(Item a, Item b)
        {
            return BagSort(a, b);
        }

        public static int BagArtifactChange(Item a, Item b)
        {
            return BagSort(a, b);
        }

        /// <summary>Finished quests first.</summary>
        public static int CompareByFinish(Client.Data.Quest a, Client.Data.Quest b)
        {
            return a.state != b.state ? b.state.CompareTo(a.state) : a.data.Id.CompareTo(b.data.Id);
        }

        /// <summary>Open combos first.</summary>
        public static int CompareByCombo(ComboData a, ComboData b)
        {
            return a.IsOpen != b.IsOpen ? b.IsOpen.CompareTo(a.IsOpen) : a.Id.CompareTo(b.Id);
        }

        public static int CompareBy(NewOnlineData.ArrayInt a, NewOnlineData.ArrayInt b)
        {
            return a.index.CompareTo(b.index);
        }

        public static int CompareMineRewardItem(int a, int b)
        {
            return a.CompareTo(b);
        }

        public static int fubenid(int a, int b)
        {
            return a.CompareTo(b);
        }

        #endregion
    }
}

/// <summary>
/// Client.Utils helpers that callers in every namespace also call on the object itself
/// (go.getComponentSingleton&lt;T&gt;(), cardId.GetCard2DFigurelName(foster)).
/// </summary>
public static class UtilsExtensions
{
    public static T getComponentSingleton<T>(this GameObject go) where T : Component
    {
        return Client.Utils.getComponentSingleton<T>(go);
    }

    public static string GetCard2DFigurelName(this int cardId, CardFoster foster = null, bool isBig = false)
    {
        return Client.Utils.GetCard2DFigurelName(cardId, foster, isBig);
    }
}
