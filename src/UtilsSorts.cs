/*
 * Holds the rest of the static Utils helpers: small formatters that turn seconds, tiredness levels
 * and ids into display text or sprite names, a filter that keeps servers by minimum client
 * version, and an artifact attribute tally read from the star table. It also holds many Comparison
 * methods for List.Sort. Most comparers order by one key and break ties by id. The reward
 * comparers share CompareReward, which ranks each tier against the player's event record, read
 * fresh from UserData on every call, so a sort reflects the record as it stands when the sort
 * runs. The extension methods at the end only forward to Utils.
 */
using System;
using System.Collections.Generic;
using Client.Data;
using Net.Data;
using UnityEngine;
using Item = Client.Data.Item;
using Equip = Client.Data.Equip;
using Card = Client.Data.Card;

/// <summary>
/// The rest of Utils (Utils.cs): the texts, sprite names and list orders the other parts call.
/// </summary>
public static partial class Utils
{
    /// <summary>A sea-route wait (seconds) in minutes and seconds (分秒).</summary>
    public static string GetTimeSeawayTime1(long seconds)
    {
        // A negative wait shows as 0分00秒 rather than as negative minutes.
        if (seconds < 0)
        {
            seconds = 0;
        }
        // 125 seconds gives 2分05秒: D2 pads the seconds to two digits, and the minutes are not
        // padded.
        return string.Format("{0}分{1:D2}秒", seconds / 60, seconds % 60);
    }

    /// <summary>Colours an item's name by its quality (the card quality colours).</summary>
    public static void SetItemNameColor(UILabel label, int quality)
    {
        // Indices 0, 1 and 2 are read, so the quality's colour array must hold at least three
        // entries, used as gradient top, gradient bottom and effect colour.
        Color[] colors = Singleton<UiCardData>.me.GetColorsByQuality(quality);
        label.gradientTop = colors[0];
        label.gradientBottom = colors[1];
        label.effectColor = colors[2];
    }

    /// <summary>This client's version (the login screens compare a server's MinAPKVer with 1 too).</summary>
    private const int APK_VERSION = 1;

    /// <summary>
    /// The servers this client can play on: those that ask for no newer client (MinAPKVer). When
    /// none is left, the screens ask the player to update.
    /// </summary>
    public static Dictionary<string, ChannelInfo> FilterServerList(Dictionary<string, ChannelInfo> list)
    {
        // A new dictionary is built, so the caller's list is left unchanged; a null list gives an
        // empty result.
        Dictionary<string, ChannelInfo> result = new Dictionary<string, ChannelInfo>();
        if (list == null)
        {
            return result;
        }
        foreach (KeyValuePair<string, ChannelInfo> pair in list)
        {
            // Null entries are dropped. A server with MinAPKVer 2 is left out, and one with 0 or 1
            // is kept.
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
        // An unknown boss id gives an empty string, not null.
        return boss != null ? boss.CardName : string.Empty;
    }

    /// <summary>The tiredness a long battle has reached (the damage it takes off), as shown.</summary>
    public static string GetBattleTiredString(int tiredLevel)
    {
        // Each level counts ten percent: level 3 shows -30%, and level 0 shows -0%.
        return "-" + tiredLevel * 10 + "%";
    }

    public static string GetBattleTiredStringForKof(int tiredLevel)
    {
        return GetBattleTiredString(tiredLevel);
    }

    public static CardTableData GetCardTable(int cardId)
    {
        return Singleton<Table<CardTableData>>.me.GetById(cardId);
    }

    public static string GetMineSprite(int mineQuality)
    {
        // Quality 2 gives the sprite name ResourcesMine2.
        return "ResourcesMine" + mineQuality;
    }

    /// <summary>An artifact's attribute values (by ENUM_EQUIPATT - 1) at its star.</summary>
    public static int[] SetArtifactProper(Artifact data)
    {
        // Slot i holds attribute i + 1; attribute numbers outside 1 to 13 are skipped.
        int[] values = new int[13];
        // The star row's id is ArtifactId * 10 + Star, so artifact 12 at star 3 reads row 123; a
        // missing row leaves every value at 0.
        ArtifactStarTableData star = Singleton<Table<ArtifactStarTableData>>.me.GetById(data.artifect.ArtifactId * 10 + data.artifect.Star);
        if (star != null && star.StarAttr != null && star.StarAttrValue != null)
        {
            // StarAttr and StarAttrValue are paired by position, and the walk stops at the shorter
            // array. An attribute listed twice has its values summed.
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

    /// <summary>Reward tiers: claimable first, then those not reached, claimed last.</summary>
    private static int RewardRank(bool reached, bool claimed)
    {
        // Rank 0 means reached but not claimed, 1 means not reached, and 2 means claimed, whether
        // reached or not.
        return claimed ? 2 : reached ? 0 : 1;
    }

    private static int CompareReward(int needA, int idA, int needB, int idB, RewardRecord record)
    {
        // With no record the count and bits are 0, so every tier ranks 1 (not reached) and the
        // order falls back to id.
        int count = record != null ? record.Count : 0;
        uint bit = record != null ? record.Bit : 0;
        // getBitValue is asked, with the reward's id and the record's Bit, whether that tier was
        // claimed.
        int rankA = RewardRank(count >= needA, getBitValue(idA, (int)bit));
        int rankB = RewardRank(count >= needB, getBitValue(idB, (int)bit));
        // Example: Count 500, with tiers needing 300 (id 1) and 1000 (id 2), neither claimed. Id 1
        // ranks 0 and id 2 ranks 1, so id 1 sorts first; equal ranks sort by ascending id.
        return rankA != rankB ? rankA.CompareTo(rankB) : idA.CompareTo(idB);
    }

    /// <summary>
    /// Read anew on each comparison rather than cached.
    /// </summary>
    private static Net.Data.Event PlayerEvent
    {
        get { return Singleton<UserData>.me.player.Event; }
    }

    public static int CompareByUseCoin(UseCoinRewardData a, UseCoinRewardData b)
    {
        // Each comparer below passes each tier's threshold and id together with the event record
        // it is measured against. In DiamondRollRewardData and ConsumGift the threshold is Count.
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
        // With no SingleReward map, both gifts rank 1 and order by id.
        if (single != null)
        {
            single.TryGetValue(a.Id, out sa);
            single.TryGetValue(b.Id, out sb);
        }
        // A gift ranks 0 only when its status exists and has a Count above 0.
        int rankA = sa != null && sa.Count > 0 ? 0 : 1;
        int rankB = sb != null && sb.Count > 0 ? 0 : 1;
        return rankA != rankB ? rankA.CompareTo(rankB) : a.Id.CompareTo(b.Id);
    }

    public static int CompareByRecReward(RecommendRewardData a, RecommendRewardData b)
    {
        // Lowest Diamond first, ties by id.
        return a.Diamond != b.Diamond ? a.Diamond.CompareTo(b.Diamond) : a.Id.CompareTo(b.Id);
    }

    public static int CompareByLogin7Data(Login7DayData a, Login7DayData b)
    {
        // Equal Days compare as 0, so their order after List.Sort is not fixed.
        return a.Days.CompareTo(b.Days);
    }

    public static int CompareByZhanLi1(EventFpData a, EventFpData b)
    {
        return a.Id.CompareTo(b.Id);
    }

    public static int CompareByHeroCardsFp(Card a, Card b)
    {
        // The arguments are swapped for descending order: highest Fp first.
        return b.card.Fp.CompareTo(a.card.Fp);
    }

    public static int CompareGod(CardTableData a, CardTableData b)
    {
        return a.Id.CompareTo(b.Id);
    }

    public static int SeawayLabour(SeawayGuard a, SeawayGuard b)
    {
        // Highest FP first.
        return b.FP.CompareTo(a.FP);
    }

    /// <summary>Newest first.</summary>
    public static int SeawayLog(Net.Data.SeawayLog a, Net.Data.SeawayLog b)
    {
        return b.Time.CompareTo(a.Time);
    }

    public static int CompareBySystemUnlock(SystemUnlockData a, SystemUnlockData b)
    {
        // Lowest unlock level first, ties by id.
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
        // EquipDatas is read without a null check, so every Equip being sorted must have it set.
        if (a.EquipDatas.Quality != b.EquipDatas.Quality)
        {
            return a.EquipDatas.Quality.CompareTo(b.EquipDatas.Quality);
        }
        return a.equip.Level.CompareTo(b.equip.Level);
    }

    public static int EquipChaXun(EquipmentData a, EquipmentData b)
    {
        // Highest quality first, ties by ascending id.
        return a.Quality != b.Quality ? b.Quality.CompareTo(a.Quality) : a.Id.CompareTo(b.Id);
    }

    /// <summary>The servers last played on first.</summary>
    public static int CompareByTimeStamp(StateInfo a, StateInfo b)
    {
        return b.LastLoginTime.CompareTo(a.LastLoginTime);
    }

    /// <summary>Bag order: best quality first, then by id.</summary>
    public static int BagSort(Item a, Item b)
    {
        return a.item.Quality != b.item.Quality ? b.item.Quality.CompareTo(a.item.Quality) : a.item.Id.CompareTo(b.item.Id);
    }

    public static int CompareMineRewardItem(int a, int b)
    {
        // Plain ascending order of the values.
        return a.CompareTo(b);
    }
}

/// <summary>
/// Utils helpers that callers also call on the object itself
/// (go.getComponentSingleton&lt;T&gt;(), cardId.GetCard2DFigurelName(foster), label.PlayEffect(old, new)).
/// </summary>
public static class UtilsExtensions
{
    /// <summary>
    /// Each extension passes its receiver as the first argument of the Utils method of the same
    /// name. The defaults here (isNumber false, foster null, isBig false) apply when the caller
    /// omits those arguments.
    /// </summary>
    public static T getComponentSingleton<T>(this GameObject go) where T : Component
    {
        return Utils.getComponentSingleton<T>(go);
    }

    public static void PlayEffect(this UILabel label, long oldValue, long newValue, bool isNumber = false)
    {
        Utils.PlayEffect(label, oldValue, newValue, isNumber);
    }

    public static string GetCard2DFigurelName(this int cardId, Net.Data.CardFoster foster = null, bool isBig = false)
    {
        return Utils.GetCard2DFigurelName(cardId, foster, isBig);
    }
}
