/*
 * Holds shared client state in one lazily created GameData object reached through Ins, alongside
 * static defaults for login, channel, server, attempt counts, scene names and UI background sprite
 * paths. Most members are public fields that other code reads and writes directly. The methods are
 * small helpers that read other singletons (UserData, CardList, BattleClient, DataManager tables)
 * and either compute a UI value or change card state and flags. CheckShowOpenAnimalSys keeps its
 * result in m_UnlockAnimalIndex between calls, and ShowTips throttles itself through StartTime.
 * SetGridTuiJian calls ResetCardState first, so only the recommended cards end up with state 1.
 */
using UnityEngine;
using Net.Data;
using UI;
using System;
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using BattleClient;
using EnumType;
using LitJson;
using Client;
using Item = Client.Data.Item;

public class GameData
{
    public bool IsCanClick = true;
    public string gamecenterId = string.Empty;
    public string m_pushTag = string.Empty;
    public Dictionary<string, string> mGooglePayOrders = new Dictionary<string, string>();

    /// <summary>
    /// Backing field for Ins; it stays null until the first read of Ins creates the object.
    /// </summary>
    static GameData ins;

    public Dictionary<string, string> mAppleLoadingMapData;

    public int numThreads;
    public bool mIsCsvLoadingComplete;
    public Vector3 mMousePressPos;
    public int mBuffDefeat;
    public int mCurrentGridSelectGodId;

    public string mPushId = string.Empty;
    public bool IsFirstLogin = true;

    public JsonData m_jsonData;

    public int m_thaiLoginType;
    public bool rechargeFinish;
    public int m_cnAccountType = 0;
    public string orderId;
    public string remark;
    public string notifyURL;
    public bool isServerInit;

    /// <summary>
    /// Static members belong to the class rather than to the Ins object, so every caller sees one
    /// shared copy, starting from these initial values.
    /// </summary>
    public static string m_loginUid = "wisdom";
    public static string m_Keysum = "111";
    public static string m_frameId = "oppo";
    public static string m_channelId = "000007";
    public static string m_HostServerURL;
    public static int m_productId;
    public static float m_productPrice;
    public static string m_Ext = string.Empty;
    public static string m_serverId = "11";
    public static string m_serverName = "11";
    public static int m_EliteChallegeTimes = 3;
    public static int m_ArenaTimes = 5;
    public static int m_TrialTimes = 3;
    public static int m_ArenaOnlineTimes = 8;
    public static int m_GodTimes = 3;
    public static GameObject xiuxingBtnGo = null;
    /// <summary>
    /// Seven shop background sprite names; indices 5 and 6 hold the same name, so both give the
    /// same background.
    /// </summary>
    public static string[] m_ShopBg = new string[] { "ShangDian", "JingJiChangShangDian", "GongHuiShangDian", "YiJiShangDian", "HaiShangHeiShi", "GaoJiShangDian", "GaoJiShangDian" };
    /// <summary>
    /// Fifteen item-quality background paths, where zero-based index n gives ItemBG numbered n + 1
    /// (index 0 is ItemBG01, index 14 is ItemBG15).
    /// </summary>
    public static string[] m_BgQuality = new string[] { "itemquality/ItemBG01", "itemquality/ItemBG02", "itemquality/ItemBG03", "itemquality/ItemBG04", "itemquality/ItemBG05", "itemquality/ItemBG06", "itemquality/ItemBG07", "itemquality/ItemBG08", "itemquality/ItemBG09", "itemquality/ItemBG10", "itemquality/ItemBG11", "itemquality/ItemBG12", "itemquality/ItemBG13", "itemquality/ItemBG14", "itemquality/ItemBG15" };
    public static int m_MineAtkTimes = 3;
    public static int m_MineRobTimes = 3;
    public static string MainSceneName = "HY";
    public static string DefSceneName = "Empty";
    public static string CallSceneName = "BattleScene031";
    public static string SeaWaySceneName = "weidahanglu1";

    public const int m_BagEquipBaseCount = 200;

    public int fromId;
    public string hostURL = "http://192.168.1.21:80/api/";
    public int CardGroupId = 10003;
    public List<Item> RewardItemId = new List<Item>();

    public int[] EquipExp = new int[] { 200, 500, 1500,6000,30000 };
    public int[] EquipQuality = new int[] { 20, 40, 60, 80, 0 };

    public JsonData _jsonData;

    public bool IsStartGame;

    public bool mBattleReplay = false;

    public bool m_bIsSendWatchVideo = false;

    public bool canMusicPlay = true;
    public bool canSoundPlay = true;
    public CardTableData[] currentFightCamp;

    public CardTableData currentGodAnimalA;
    public CardTableData currentGodAnimalB;
    
    public int monsterGroup0;
    public int monsterGroup1;
    public int monsterGroup2;

    public string monsterSceneName0;
    public string monsterSceneName1;
    public string monsterSceneName2;

    public int StepCount = 0;

    public int[] monsterGroups;
    public String[] sceneNames;
    public string sceneExitBattle;
    public int monstergroup;
    public bool battleIsSuccess;
    public int mGetItemId;
    public int mGetItemNeedCount;

    public bool sweepIsFromArena = false;

    public int mCurrentInstanceType;
    public int currentInsanceId;
    public int currentInsanceChapter = 1;

    public int currentInstanceStep;

    public int currentInstanceSweepCount = 0;

    public int curConfigExp;

    public bool isAcceptMouse = false;

    public int BagUpperLimit;

    public bool isNewInstance = true;

    public int m_iVipLevel = 0;

    public Camera m_mainCamera;

    public bool isMuteSound = false;

    public float currentVolume = 1.0f;

    public GameObject GridPressItem;

    public int LoveGroupId;
    public int LoveGroupType;
    public int LoveCardId;
    public int LoveGotoSceneId;
    public int LoveDialogIndex;

    [HideInInspector]
    public SceneTypeEnum SceneTypeEnum;
    public float PreTime;
    public float PreVigourTime;
    public int CardId;

    public int LoveLikeNum;
    public string LoveCoinNum;

    public int TeamLevelPre;
    public int MaxVigourPre;

    /// <summary>
    /// Game-clock time of the last tip ShowTips showed with a nonzero interval. Because it starts
    /// at 0, a default two-second tip asked for before Time.time reaches 2 is suppressed.
    /// </summary>
    public float StartTime = 0;
    public float CoolTime = 0;

    public bool m_IsJumpToBattle;

    public bool m_isRefreshArenaTimes;
    public bool m_RefreshArenaOnlineTimes;

    public int[] skipguideIndexs = new int[2];

    public Vector3 MousePressPos;
    public bool IsMainScene;

    public CallCardAnimationEvent callCardAni;

    public static PanelID m_panelId;
    public static PanelID m_curPanelId;

    public UiCardData.Tab PanelFromCardTab;

    public TeamUpdtaFromType m_TeamUpdteFrom;

    public ChannelInfo channelInfo;

    public int MaxTeamLevel = 80;

    public bool isOpenMol;

    /// <summary>
    /// Twenty-one slots, but GetGridArrCardCount reads only the first six and counts a slot as
    /// filled when its value is above zero.
    /// </summary>
    public int[] m_gridTempArr = new int[21];

    public List<NetMsg> TaskReward = new List<NetMsg>();

    /// <summary>
    /// -1 means nothing to show, and -2 makes the next CheckShowOpenAnimalSys skip all of its
    /// checks once. Values of 0 or more are indices that CheckShowOpenAnimalSys worked out from the
    /// current instance id.
    /// </summary>
    public int m_UnlockAnimalIndex = -1;

    public Dictionary<string, ChannelInfo> m_msgChannelList; //常规聊天

    /// <summary>
    /// Creates the object on the first get and returns that same object on every later get.
    /// </summary>
    public static GameData Ins
    {
        get
        {
            if (ins == null)
            {
                ins = new GameData();
            }
            return ins;
        }
    }

    public void Reset()
    {
    }

    public int CheckShowOpenAnimalSys()
    {
        // The -2 marker is used up here: it is set back to -1 and returned without any checks, so
        // it suppresses exactly one call.
        if( m_UnlockAnimalIndex == -2)
        {
            m_UnlockAnimalIndex = -1;
            return m_UnlockAnimalIndex;
        }
        // The player's instance records, keyed by instance id; a key is present only when the
        // player has a record for that instance.
        var insds = Singleton<UserData>.me.player.Instance.Instances;
        // The id that follows the current instance, used below to tell whether the current
        // instance is the furthest one the player has a record for.
        int nextInsId = DataManager.getInstaceDescData().GetNextInsId(currentInsanceId);
        // Goes on only outside any battle, and only when the player already has a record for the
        // current instance.
        if (Singleton<BattleClient.BattleClient>.me.battleType == BattleInterface.BattleType.BattleType_None &&
            insds.ContainsKey(currentInsanceId))
        {
            // Passes when the next instance has no record yet, or when GetNextInsId returns the
            // current id itself because nothing follows it.
            if ((!insds.ContainsKey(nextInsId)) || currentInsanceId == nextInsId)
            {
                // Tests the first decimal digit of the id; ids that start with any other digit
                // drop through to -1 at the end.
                if (currentInsanceId.ToString().Substring(0, 1).Equals("1"))
                {
                    if(currentInsanceId == 10110)
                    {
                        m_UnlockAnimalIndex = 0;
                    }
                    else if(currentInsanceId.ToString().Substring(0, 3).Equals("102"))
                    {
                        // For ids that start with 102, the fourth and fifth digits become the
                        // index; for example, 10203 gives "03", which becomes 3. Such ids need at
                        // least five digits, or Substring throws.
                        m_UnlockAnimalIndex = int.Parse(currentInsanceId.ToString().Substring(3, 2));
                    }
                    else
                    {
                        m_UnlockAnimalIndex = -1;
                    }
                    return m_UnlockAnimalIndex;
                }
            }
        }
        // Every path that fails a check above ends here, clearing any earlier index.
        m_UnlockAnimalIndex = -1;
        return m_UnlockAnimalIndex;
    }

    public int UpdateInstanceReset()
    {
        int Times = 0;
        // The switch value is the number of resets already used plus one, so 0 used gives case 1
        // (20) and 2 used gives case 3 (50). Cases 1–2 return 20, 3–4 return 50, and 5 or more
        // return 100; the default also catches zero or negative sums. The lookup goes through Ins
        // rather than this.
        switch (Singleton<UserData>.me.GetRelationResetTimes(GameData.Ins.currentInsanceId) + 1)
        {
            case 1:
                Times = 20;
                break;
            case 2:
                Times = 20;
                break;
            case 3:
                Times = 50;
                break;
            case 4:
                Times = 50;
                break;
            case 5:
                Times = 100;
                break;
            default:
                Times = 100;
                break;
        }

        return Times;
    }

    public static int GetQulaityInt(int qua)
    {
        // Folds a quality value into bands: 1 stays 1, 2–3 become 2, 4–6 become 4, 7–10 become 7
        // and 11 or more become 11. For example, 5 returns 4.
        if (qua == 1)
            return qua;
        else if (qua > 1 && qua < 4)
            return 2;
        else if (qua >= 4 && qua < 7)
            return 4;
        else if (qua >= 7 && qua < 11)
            return 7;
        else if (qua >= 11)
            return 11;
        // Reached only for values of 0 or less, which come back unchanged.
        return qua;
    }

    public void ShowTips(string str, int time = 2)
    {
        // The sound plays on every call, even when the throttle below hides the tip.
        SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0003", AudioManager.ChannelName.TiShi, false, false);
        // Shows the tip only after at least time seconds since the last shown tip; for example,
        // with time 2 and a tip at 10.0, a call at 11.5 is dropped and one at 12.0 is shown.
        if (Time.time - StartTime >= time)
        {    
            // An interval of 0 always passes the check and does not update StartTime, so
            // zero-interval tips never delay other tips.
            if (time != 0)
                StartTime = Time.time;
            PanelManage.me.ShowCommonTips(str);            
        }
    }

    public Color GetColor(int quality)
    {
        // 0.5019608 is 128/255. Quality 1 and any value outside 2–5 fall through to Color.blue.
        switch (quality)
        {
            case 2:
                return new Color(0f, 1f, 0f);
            case 3:
                return new Color(0f, 0.5019608f, 1f);
            case 4:
                return new Color(0.5019608f, 0f, 1f);
            case 5:
                return new Color(1f, 0.5019608f, 0f);
            default:
                return Color.blue;
        }
    }

    public string GetDesc(ENUM_ITEMTYPE eNUM_ITEMTYPE)
    {
        string str = string.Empty;
        // Item types that are not listed below leave the result as the empty string.
        switch (eNUM_ITEMTYPE)
        {
            case ENUM_ITEMTYPE.NONE:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name93);
                break;
            case ENUM_ITEMTYPE.ItemFrag:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name94);
                break;
            case ENUM_ITEMTYPE.Exp:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name95);
                break;
            case ENUM_ITEMTYPE.Groceries:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name96);
                break;
            case ENUM_ITEMTYPE.ShouHun:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name97);
                break;
            case ENUM_ITEMTYPE.QiangHuaCaiLiao:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name98);
                break;
            case ENUM_ITEMTYPE.LoveItem:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name99);
                break;
            case ENUM_ITEMTYPE.JinJieItem:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name100);
                break;
            case ENUM_ITEMTYPE.FuWen:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name101);
                break;
            case ENUM_ITEMTYPE.Equip:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name102);
                break;
            case ENUM_ITEMTYPE.ShowItem:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name103);
                break;
            case ENUM_ITEMTYPE.HuoBi:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name104);
                break;
            case ENUM_ITEMTYPE.TiLiItem:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name572);
                break;
            case ENUM_ITEMTYPE.LiBaoItem:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name573);
                break;
            case ENUM_ITEMTYPE.EquipPicec:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name574);
                break;
            case ENUM_ITEMTYPE.GodFrag:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name575);
                break;
            case ENUM_ITEMTYPE.TeamFrag:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name576);
                break;
            case ENUM_ITEMTYPE.PeiYang:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name1064);
                break;
            case ENUM_ITEMTYPE.TuPo:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name1065);
                break;
            case ENUM_ITEMTYPE.Refine:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name1147);
                break;
            case ENUM_ITEMTYPE.Enchant:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name1329);
                break;
            case ENUM_ITEMTYPE.NomalZhaoHuanLing:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name1330);
                break;
            // Both summoning item types share the same text, Name1330.
            case ENUM_ITEMTYPE.HighZhaoHuanLing:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name1330);
                break;
            case ENUM_ITEMTYPE.SelectGift:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name1395);
                break;
            case ENUM_ITEMTYPE.GodSkillSoul:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name1344);
                break;
            case ENUM_ITEMTYPE.RandomGift:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name1352);
                break;
            case ENUM_ITEMTYPE.RefreshProp:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name1392);
                break;
            case ENUM_ITEMTYPE.GiftProp:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name1394);
                break;
            case ENUM_ITEMTYPE.Artifact:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name1424);
                break;
            case ENUM_ITEMTYPE.ArtifactPiece:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name1425);
                break;
            case ENUM_ITEMTYPE.ArtifactExp:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name1426);
                break;
        }

        return str;
    }

    public string getEquipRefine(int lv)
    {
        // Returns the Chinese numeral for levels 1–5 and an empty string for 0; any other value,
        // including negatives and levels above 5, gives "零".
        switch(lv)
        {
            case 0:
                return string.Empty;
            case 1:
                return "一";
            case 2:
                return "二";
            case 3:
                return "三";
            case 4:
                return "四";
            case 5:
                return "五";
            default:
                return "零";
        }
    }

    public string SetHuoBiIcon(SystemRefreshCostData data)
    {
        string icon = string.Empty;
        // MoneyType values 1–6 map to common sprite names; any other value returns an empty
        // string.
        switch (data.MoneyType)
        {
            case 1:
                icon = "common22";
                break;
            case 2:
                icon = "common20";
                break;
            case 3:
                icon = "common18";
                break;
            case 4:
                icon = "common19";
                break;
            case 5:
                icon = "common17";
                break;
            case 6:
                icon = "common25";
                break;
        }
        return icon;
    }

    public void SetGridTuiJian(int instanceid)
    {
        Debuger.Log("SetTuiJian" + instanceid);
        // Clears every card's state first, so cards marked by an earlier call do not stay marked.
        this.ResetCardState();
        BattleClient.InstanceData data = Singleton<Table<BattleClient.InstanceData>>.me.GetById(instanceid);
        // For each recommended hero id, marks the first owned card with that id as state 1; the
        // break stops at that first match, and ids with no owned card mark nothing.
        for (int i = 0; i < data.BestHeros.Length; i++)
        {
            for (int j = 0; j < Singleton<CardList>.me.cards.Count; j++)
            {
                if ((data.BestHeros[i] == Singleton<CardList>.me.cards[j].card.Id))
                {
                    Singleton<CardList>.me.cards[j].state = 1;
                    break;
                }

            }
        }
    }

    public void ShowVigourPanel()
    {
        // Compares how many times the player has already bought vigour with the Vigour cap for the
        // player's VIP level; at or above the cap, an error is shown instead of switching panels.
        if(Singleton<UserData>.me.player.Vigour.BuyTimes >= DataMgr.DataManager.getVipData().GetByLevel(Singleton<UserData>.me.player.Vip).Vigour)
        {
            PanelManage.me.ShowCommonError(Singleton<StringManager>.me.GetById(StringIndex.Name920), false);
        }else
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChangeToVigour);
        }
    }

    /// <summary>
    /// Sets state to 0 on every card in CardList; SetGridTuiJian relies on this before marking its
    /// recommendations.
    /// </summary>
    public void ResetCardState()
    {
        CardList list = Singleton<CardList>.me;
        for (int i = 0; i < list.cards.Count; i++)
        {
            list.cards[i].state = 0;
        }
    }

    public int GetGridArrCardCount()
    {
        // Reads the array through Ins rather than this.
        int[] tempGridArr = Ins.m_gridTempArr;
        int result = 0;
        // Only slots 0–5 are counted, so the result is between 0 and 6 whatever the other slots
        // hold.
        for (int i = 0; i < 6; i++)
        {
            if (tempGridArr[i] > 0)
                result++;
        }
        return result;
    }

    public void InitLoginReset()
    {
        // Puts the start-game, first-login and watch-video flags back to their starting values on
        // the Ins object, then clears the watch-video table data, ready for a new login.
        GameData.Ins.IsStartGame = false;
        GameData.Ins.IsFirstLogin = true;
        GameData.Ins.m_bIsSendWatchVideo = false;
        DataManager.getWatchVideoData().ResetData();
    }

}
