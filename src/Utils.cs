using System;
using System.Collections.Generic;
using Client.Data;
using Net.Data;
using UnityEngine;
using Card = Client.Data.Card;
using Item = Client.Data.Item;
using Equip = Client.Data.Equip;
using Quest = Client.Data.Quest;
using GemStone = Client.Data.GemStone;

/// <summary>
/// The game's shared helpers: server time, bit flags, reward items, time texts, message id
/// reading and the sort orders of its lists.
/// </summary>
public static partial class Utils
{
    #region time
    private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Server clock minus local clock, set from the server's time.
    /// </summary>
    private static TimeSpan sServerOffset = TimeSpan.Zero;

    /// <summary>
    /// A server time stamp (seconds since 1970, as text) as local time.
    /// </summary>
    public static DateTime GetTime(string seconds)
    {
        return UnixEpoch.AddSeconds(long.Parse(seconds)).ToLocalTime();
    }

    public static DateTime GetNowTime()
    {
        return DateTime.Now + sServerOffset;
    }

    public static void SetTimeSpan(DateTime serverNow)
    {
        sServerOffset = serverNow - DateTime.Now;
    }

    /// <summary>
    /// Seconds as "H:mm:ss" (hours not cut at a day), e.g. 3725 gives "1:02:05".
    /// </summary>
    public static string GetTimeDiffFormatString(long seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        return string.Format("{0}:{1:D2}:{2:D2}", seconds / 3600, seconds / 60 % 60, seconds % 60);
    }

    /// <summary>
    /// A remaining time as "H:mm:ss"; a time already past shows with a minus sign.
    /// </summary>
    public static string GetTimeFormatString(int seconds)
    {
        return seconds < 0 ? "-" + GetTimeDiffFormatString(-(long)seconds) : GetTimeDiffFormatString(seconds);
    }

    /// <summary>
    /// Seconds in days, hours, minutes and seconds, leading zero units left out, e.g. 90061
    /// gives "1天1小时1分1秒".
    /// </summary>
    public static string GetTimeDiffFormatStringChina(long seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        long days = seconds / 86400;
        long hours = seconds / 3600 % 24;
        long minutes = seconds / 60 % 60;
        string text = string.Empty;
        if (days > 0)
        {
            text += days + "天";
        }
        if (days > 0 || hours > 0)
        {
            text += hours + "小时";
        }
        if (days > 0 || hours > 0 || minutes > 0)
        {
            text += minutes + "分";
        }
        return text + seconds % 60 + "秒";
    }
    #endregion

    #region bits
    public static bool getBitValue(int index, int value)
    {
        return ((value >> index) & 1) != 0;
    }

    public static int setBitValue(int index, int value)
    {
        return value | (1 << index);
    }

    public static bool getGuideCommonValue(int index, long value)
    {
        return ((value >> index) & 1L) != 0;
    }

    public static bool getGuideCommonValue(int index, ulong value)
    {
        return ((value >> index) & 1UL) != 0;
    }

    public static ulong setGuideCommonValue(int index, ulong value)
    {
        return value | (1UL << index);
    }
    #endregion

    #region messages
    /// <summary>
    /// The number that follows startTag in text, up to endTag; -1 when either is missing.
    /// </summary>
    public static int GetString2Int(string text, string startTag, string endTag)
    {
        int start = text.IndexOf(startTag, StringComparison.Ordinal);
        if (start < 0)
        {
            return -1;
        }
        start += startTag.Length;
        int end = text.IndexOf(endTag, start, StringComparison.Ordinal);
        int value;
        if (end < 0 || !int.TryParse(text.Substring(start, end - start).Trim(), out value))
        {
            return -1;
        }
        return value;
    }
    #endregion

    #region items
    /// <summary>
    /// Adds an item to a shown list. The same item again only raises its count, unless
    /// isRepeat asks to show each one on its own.
    /// </summary>
    public static void AddToArrayList(Item item, List<Item> list, bool isRepeat = false)
    {
        if (!isRepeat)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].item.Id == item.item.Id && list[i].IsCard == item.IsCard)
                {
                    list[i].count += item.count;
                    return;
                }
            }
        }
        list.Add(item);
    }

    /// <summary>
    /// An item for something that has no item row (coins, diamonds, points): its id, name, icon
    /// and type, with the quality given or else the one of the currency.
    /// </summary>
    public static Item CreateClientItem(this int count, int id, string name, string icon, int itemType = 0, bool showName = true, int quality = 0)
    {
        ItemData data = new ItemData();
        data.Id = id;
        data.Name = name;
        data.Icon = icon;
        data.ItemType = itemType;
        data.Quality = quality > 0 ? quality : UpdateCoinOrDiamondQuality(itemType, count, id);
        Item item = new Item();
        item.item = data;
        item.count = count;
        item.ShowName = showName;
        return item;
    }

    /// <summary>
    /// The quality a currency amount shows with: the quality of the currency's item row, 1 when
    /// the table has none.
    /// </summary>
    public static int UpdateCoinOrDiamondQuality(int itemType, long count, int id)
    {
        ItemData data = id != 0 ? Singleton<Table<ItemData>>.me.GetById(id) : null;
        return data != null && data.Quality > 0 ? data.Quality : 1;
    }

    public static Item GetItem(int id, int count)
    {
        Item item = new Item();
        item.item = Singleton<Table<ItemData>>.me.GetById(id);
        item.count = count;
        return item;
    }

    /// <summary>
    /// A reward triple [kind, id, amount] as an item; null for an empty slot (amount 0 or kind
    /// -1) or an unknown kind. Kinds: 0 coin, 1 diamond, 2 arena points, 3 guild coin, 6 card,
    /// 7 item, 8 expedition points, 9 item shown without count, 10 sailing coin, 11 team exp.
    /// </summary>
    public static Item RewardItem(int[] reward)
    {
        if (reward == null || reward[2] == 0 || reward[0] == -1)
        {
            return null;
        }
        StringManager strings = Singleton<StringManager>.me;
        Item data = null;
        switch (reward[0])
        {
            case 0:
                data = CreateClientItem(reward[2], 100002, strings.GetById(StringIndex.Name577), "JinBi01", 10000, true);
                break;
            case 1:
                data = CreateClientItem(reward[2], 100001, strings.GetById(StringIndex.Name578), "ZuanShi01", 10001, true);
                break;
            case 2:
                data = CreateClientItem(reward[2], 100000, strings.GetById(StringIndex.Name586), "JingJiChangJiFen01", 10000, true);
                break;
            case 3:
                data = CreateClientItem(reward[2], 100004, strings.GetById(StringIndex.Name587), "GongHuiBi01", 10000, true);
                break;
            case 6:
                data = new Item();
                if (reward[1] > 100000)
                {
                    data.item = new ItemData();
                    data.item.Id = reward[1];
                    data.item.Quality = 4;
                }
                else
                {
                    data.item = Singleton<Table<ItemData>>.me.GetById(reward[1]);
                }
                data.count = 1;
                data.IsCard = true;
                data.ShowName = true;
                break;
            case 7:
                data = new Item();
                data.item = Singleton<Table<ItemData>>.me.GetById(reward[1]);
                data.count = reward[2];
                data.ShowName = true;
                break;
            case 8:
                data = CreateClientItem(reward[2], 100005, strings.GetById(StringIndex.Name588), "ZhanZhengJiFen01", 10000, false);
                break;
            case 9:
                data = new Item();
                data.item = Singleton<Table<ItemData>>.me.GetById(reward[1]);
                data.count = -1;
                data.ShowName = true;
                break;
            case 10:
                data = CreateClientItem(reward[2], 100007, strings.GetById(StringIndex.Name583), "HangHaiBi01", 10000, false);
                break;
            case 11:
                data = CreateClientItem(reward[2], 100005, strings.GetById(StringIndex.Name581), "100001", 10000, true);
                break;
        }
        return data;
    }

    public static object DeepCopy(object source)
    {
        return BattleHost.Utils.DeepCopy(source);
    }
    #endregion

    #region cards and heads
    /// <summary>
    /// A head is a card's picture: the sprite of the card with that id.
    /// </summary>
    public static string GetHeadName(int cardId)
    {
        CardTableData data = Singleton<Table<CardTableData>>.me.GetById(cardId);
        return data != null ? Singleton<UiCardData>.me.GetCardIconName(cardId, data.Card2DFigure) : string.Empty;
    }

    public static string GetHead2DName(int headId)
    {
        return GetHeadName(headId);
    }

    /// <summary>
    /// Shows a card's aptitude (its first talent) on a sprite.
    /// </summary>
    public static void TalentShow(Card card, UISprite sprite)
    {
        sprite.spriteName = CardUtils.getTalentIconName(card.data.Talent[0]);
    }
    #endregion

    #region texts, icons and objects
    /// <summary>
    /// A count-down of an activity: "H:mm:ss", with the days in front when there are any
    /// (e.g. 90061 gives "1天1:01:01").
    /// </summary>
    public static string GetTimeActivity(long seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        long days = seconds / 86400;
        string rest = GetTimeDiffFormatString(seconds % 86400);
        return days > 0 ? days + "天" + rest : rest;
    }

    /// <summary>
    /// A sailing time: as an activity count-down.
    /// </summary>
    public static string GetTimeSeawayTime(long seconds)
    {
        return GetTimeActivity(seconds);
    }

    /// <summary>
    /// "01" to "99" in Chinese numerals, e.g. "01" gives "一", "10" "十", "23" "二十三".
    /// </summary>
    public static string ConvertToChinese(string number)
    {
        const string digits = "零一二三四五六七八九";
        int n = int.Parse(number);
        int tens = n / 10;
        int ones = n % 10;
        string text = tens == 0 ? string.Empty : (tens == 1 ? string.Empty : digits[tens].ToString()) + "十";
        if (ones != 0 || n == 0)
        {
            text += digits[ones];
        }
        return text;
    }

    /// <summary>
    /// A guide the player went through (a bit of Guide.Separate).
    /// </summary>
    public static bool getGuideValue(int guide)
    {
        return getGuideCommonValue(guide, Singleton<UserData>.me.player.Guide.Separate);
    }

    /// <summary>
    /// Marks a guide as gone through; the caller saves it with GuideManager.SendToSeverSave.
    /// </summary>
    public static void setGuideValue(int guide)
    {
        Net.Data.GuideData data = Singleton<UserData>.me.player.Guide;
        data.Separate = setGuideCommonValue(guide, data.Separate);
    }

    /// <summary>
    /// The red of texts whose condition is not met.
    /// </summary>
    public static Color getRedColor()
    {
        return Color.red;
    }

    /// <summary>
    /// The first object named name anywhere below parent (depth first), or null.
    /// </summary>
    public static GameObject FindGameObjectInChildren(string name, Transform parent)
    {
        Transform direct = parent.Find(name);
        if (direct != null)
        {
            return direct.gameObject;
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

    /// <summary>
    /// The object's component of type T, added when it has none.
    /// </summary>
    public static T getComponentSingleton<T>(GameObject go) where T : Component
    {
        T component = go.GetComponent<T>();
        return component != null ? component : go.AddComponent<T>();
    }

    /// <summary>
    /// Puts an object at its parent's origin, unrotated, at scale 1.
    /// </summary>
    public static void ResetTransform(this GameObject go)
    {
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// The sprite of a currency (CurrencyType); empty for one without its own sprite.
    /// </summary>
    public static string getCurrencyIconName(int currency)
    {
        switch ((CurrencyType)currency)
        {
            case CurrencyType.Coin:
                return "JinBi01";
            case CurrencyType.Diamond:
                return "ZuanShi01";
            case CurrencyType.ArenaCoin:
                return "JingJiChangJiFen01";
            case CurrencyType.YiJiCoin:
                return "ZhanZhengJiFen01";
            case CurrencyType.LabourCoin:
                return "GongHuiBi01";
            case CurrencyType.SeawayCoin:
                return "HangHaiBi01";
            case CurrencyType.RongLianCoin:
                return "RongLianBi01";
            case CurrencyType.SoulCoin:
                return "LingHunShi01";
            case CurrencyType.GloryCoin:
                return "RongYaoBi01";
            case CurrencyType.GemCoin:
                return "ZhanBu20";
            default:
                return string.Empty;
        }
    }

    public static string GetProTypeDesc(ENUM_EQUIPATT property)
    {
        return Singleton<UserData>.me.GetpropertyById((int)property);
    }

    /// <summary>
    /// A card's picture: its fostered one once fostering has begun. isTableCard marks a card
    /// known only from the table; it has no foster.
    /// </summary>
    public static string GetCard2DFigurelName(int cardId, Net.Data.CardFoster foster = null, bool isTableCard = false)
    {
        CardTableData data = Singleton<Table<CardTableData>>.me.GetById(cardId);
        if (data == null)
        {
            return string.Empty;
        }
        string figure = data.Card2DFigure;
        if (!isTableCard && foster != null && foster.Level > 0 && !string.IsNullOrEmpty(data.Foster2DFigure) && data.Foster2DFigure != "0")
        {
            figure = data.Foster2DFigure;
        }
        return Singleton<UiCardData>.me.GetCardIconName(cardId, figure);
    }

    public static string GetFrameName(int frameId)
    {
        return Singleton<UserData>.me.GetFrameHead(frameId);
    }

    /// <summary>
    /// Aptitude sprites: an artifact's, a gem's (by quality) and a card's (its first talent).
    /// </summary>
    public static string ArtifactTalent(int quality)
    {
        return CardUtils.getTalentIconName(quality);
    }

    public static string GemStoneTalent(int quality)
    {
        return CardUtils.getTalentIconName(quality);
    }

    public static string GetTalentIconByCardId(int cardId)
    {
        return CardUtils.getTalentIconName(Singleton<Table<CardTableData>>.me.GetById(cardId).Talent[0]);
    }

    public static string GetgodTalentIcon(int cardId)
    {
        return GetTalentIconByCardId(cardId);
    }

    /// <summary>
    /// A gem item's aptitude level: its quality.
    /// </summary>
    public static int GetGemTalent(ItemData item)
    {
        return item.Quality;
    }

    /// <summary>
    /// The callbacks of a tween run: the given ones, the rest of the count empty.
    /// </summary>
    public static Action[] GetActionArray(int count, Action[] actions)
    {
        Action[] result = new Action[count];
        for (int i = 0; i < count && i < actions.Length; i++)
        {
            result[i] = actions[i];
        }
        return result;
    }

    /// <summary>
    /// Shows a changed power: the plain number, or its short form (see UserData.getPowerStr)
    /// unless asked for the number.
    /// </summary>
    public static void PlayEffect(UILabel label, long oldValue, long newValue, bool isNumber = false)
    {
        label.text = isNumber ? newValue.ToString() : UserData.getPowerStr(newValue);
    }

    public static string GetNick(string nick)
    {
        return nick ?? string.Empty;
    }

    public static bool isInterger(string text)
    {
        return text.Length > 0 && System.Text.RegularExpressions.Regex.IsMatch(text, "^[0-9]+$");
    }

    public static bool isIntergerOrLetter(string text)
    {
        return text.Length > 0 && System.Text.RegularExpressions.Regex.IsMatch(text, "^[0-9A-Za-z]+$");
    }

    public static bool HasChinese(string text)
    {
        return System.Text.RegularExpressions.Regex.IsMatch(text, "[\u4e00-\u9fa5]");
    }

    public static string ToBase64(string text)
    {
        return System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(text));
    }

    /// <summary>
    /// The SHA-1 of the text's UTF-8 bytes, as lower-case hex.
    /// </summary>
    public static string SHA1HashStringForUTF8String(string text)
    {
        using (System.Security.Cryptography.SHA1 sha = System.Security.Cryptography.SHA1.Create())
        {
            byte[] hash = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(text));
            System.Text.StringBuilder hex = new System.Text.StringBuilder(hash.Length * 2);
            foreach (byte b in hash)
            {
                hex.Append(b.ToString("x2"));
            }
            return hex.ToString();
        }
    }
    #endregion

    #region sort orders
    /// <summary>
    /// Heroes: higher quality, then star, then level, then power first.
    /// </summary>
    public static int CompareByHeroCards(Card a, Card b)
    {
        int c = b.card.Quality.CompareTo(a.card.Quality);
        if (c == 0) c = b.card.Star.CompareTo(a.card.Star);
        if (c == 0) c = b.card.Level.CompareTo(a.card.Level);
        if (c == 0) c = b.card.Fp.CompareTo(a.card.Fp);
        return c != 0 ? c : a.card.Id.CompareTo(b.card.Id);
    }

    /// <summary>
    /// Higher power first.
    /// </summary>
    public static int ComparaByFpsSort(Card a, Card b)
    {
        int c = b.card.Fp.CompareTo(a.card.Fp);
        return c != 0 ? c : a.card.Id.CompareTo(b.card.Id);
    }

    /// <summary>
    /// Fragments nearest to a whole card first.
    /// </summary>
    public static int CompareProgressForCard(Card a, Card b)
    {
        int c = b.m_progress.CompareTo(a.m_progress);
        return c != 0 ? c : a.data.Id.CompareTo(b.data.Id);
    }

    /// <summary>
    /// Gems by quality, then break level, then enhance level (ascending; callers reverse).
    /// </summary>
    public static int CompareByGemStone(GemStone a, GemStone b)
    {
        int c = a.gemStone.Quality.CompareTo(b.gemStone.Quality);
        if (c == 0) c = a.gemStone.BreakLevel.CompareTo(b.gemStone.BreakLevel);
        if (c == 0) c = a.gemStone.EnhanceLevel.CompareTo(b.gemStone.EnhanceLevel);
        return c != 0 ? c : a.gemStone.Id.CompareTo(b.gemStone.Id);
    }

    /// <summary>
    /// Items by quality (highest first), then id.
    /// </summary>
    public static int CompareByGemPiece(Item a, Item b)
    {
        int c = b.item.Quality.CompareTo(a.item.Quality);
        return c != 0 ? c : a.item.Id.CompareTo(b.item.Id);
    }

    /// <summary>
    /// Equipment in the bag: strongest first.
    /// </summary>
    public static int BagEquipChange(Item a, Item b)
    {
        Equip ea = a as Equip;
        Equip eb = b as Equip;
        if (ea == null || eb == null)
        {
            return CompareByGemPiece(a, b);
        }
        int c = eb.Fp.CompareTo(ea.Fp);
        return c != 0 ? c : ea.equip.Id.CompareTo(eb.equip.Id);
    }

    /// <summary>
    /// Artifacts in the bag: higher quality, then level first.
    /// </summary>
    public static int BagArtifactChange(Item a, Item b)
    {
        Artifact aa = a as Artifact;
        Artifact ab = b as Artifact;
        if (aa == null || ab == null)
        {
            return CompareByGemPiece(a, b);
        }
        int c = ab.artifect.Quality.CompareTo(aa.artifect.Quality);
        if (c == 0) c = ab.artifect.Level.CompareTo(aa.artifect.Level);
        return c != 0 ? c : aa.artifect.Id.CompareTo(ab.artifect.Id);
    }

    /// <summary>
    /// Equipment to change to: strongest first.
    /// </summary>
    public static int CompareTheEquipChange(Equip a, Equip b)
    {
        int c = b.Fp.CompareTo(a.Fp);
        return c != 0 ? c : a.equip.Id.CompareTo(b.equip.Id);
    }

    /// <summary>
    /// Equipment lists: higher quality, then star, then level first.
    /// </summary>
    public static int CompareByEquip(Equip a, Equip b)
    {
        int c = b.EquipDatas.Quality.CompareTo(a.EquipDatas.Quality);
        if (c == 0) c = b.equip.Star.CompareTo(a.equip.Star);
        if (c == 0) c = b.equip.Level.CompareTo(a.equip.Level);
        return c != 0 ? c : a.equip.Id.CompareTo(b.equip.Id);
    }

    /// <summary>
    /// Equipment pieces by id.
    /// </summary>
    public static int EquipPicec(Item a, Item b)
    {
        return a.item.Id.CompareTo(b.item.Id);
    }

    /// <summary>
    /// Quests with a reward waiting first, then the open ones, the claimed ones last.
    /// </summary>
    public static int CompareByFinish(Quest a, Quest b)
    {
        int c = QuestRank(a.state).CompareTo(QuestRank(b.state));
        return c != 0 ? c : a.data.Id.CompareTo(b.data.Id);
    }

    private static int QuestRank(int state)
    {
        return state == (int)TaskStatus.Finish ? 0 : state == 0 ? 1 : 2;
    }

    /// <summary>
    /// Ranking by position, first place first.
    /// </summary>
    public static int CompareByTopdata(TopData a, TopData b)
    {
        return a.Position.CompareTo(b.Position);
    }

    /// <summary>
    /// Battle records, newest first.
    /// </summary>
    public static int CompareByRecorddata(Net.Data.ArenaLogItem a, Net.Data.ArenaLogItem b)
    {
        return b.Time.CompareTo(a.Time);
    }

    /// <summary>
    /// Mails: unread first, then newest first.
    /// </summary>
    public static int CompareByMails(MailData a, MailData b)
    {
        int c = a.IsRead.CompareTo(b.IsRead);
        return c != 0 ? c : b.SendTime.CompareTo(a.SendTime);
    }

    /// <summary>
    /// Chat lines, oldest first.
    /// </summary>
    public static int CompareChatByTime(ChatData a, ChatData b)
    {
        return a.Timestamp.CompareTo(b.Timestamp);
    }

    /// <summary>
    /// Activities by their display order.
    /// </summary>
    public static int CompareByActivity(MEventData a, MEventData b)
    {
        int c = a.mData.DisplayOrder.CompareTo(b.mData.DisplayOrder);
        return c != 0 ? c : a.mData.Id.CompareTo(b.mData.Id);
    }

    /// <summary>
    /// Power reward steps from the lowest power up.
    /// </summary>
    public static int CompareByZhanLi(EventFpData a, EventFpData b)
    {
        return a.StartPoint.CompareTo(b.StartPoint);
    }

    public static int CompareByCombo(ComboData a, ComboData b)
    {
        return a.Id.CompareTo(b.Id);
    }

    /// <summary>
    /// Instance ids ascending.
    /// </summary>
    public static int fubenid(int a, int b)
    {
        return a.CompareTo(b);
    }

    /// <summary>
    /// Shuffled prize slots by their drawn key.
    /// </summary>
    public static int CompareBy(NewOnlineData.ArrayInt a, NewOnlineData.ArrayInt b)
    {
        return a.rangeInt.CompareTo(b.rangeInt);
    }
    #endregion
}
