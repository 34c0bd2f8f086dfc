/*
 * Holds the client-side state of the mine cave feature and drives its panels and HTTP requests.
 * Each request goes out through HttpMgr with a handler. The handler scans the returned messages
 * for its ack id, deserializes the JSON into fields such as selfData, mineCaveData and the log
 * lists, and then refreshes whichever mine panels are visible. mineAfterShowId and
 * mineAfterShowPage name the cave and page on screen, and SetMineDic keeps mineCaveDic pointed at
 * that cave's mine list. StartBattle begins a chain of checks toward the attack grid, where each
 * step calls the next one directly or from a confirm dialog callback. Init must run before
 * GetMineModel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Net.Data;
using Net;
using DataMgr;
using SLG;
using UI;
using BattleClient;
using EnumType;

namespace Client.Data
{
    /// <summary>
    /// One instance keeps both the player's own mine record and the per-cave server data. Most
    /// methods read these shared fields instead of taking them as arguments, so the order of
    /// requests and navigation decides what each method sees.
    /// </summary>
    public class UiMineData
    {
        #region 父children数据集合与层次数据
        /// <summary>
        /// Player's own mine record from the last info response, null until then; the level, exp
        /// and remaining-time getters return defaults while it is null.
        /// </summary>
        private PlayerMine selfData;
        /// <summary>
        /// Server cave data keyed by cave id, each value holding a MineList keyed by mine id;
        /// SetMineData replaces the whole dictionary.
        /// </summary>
        private Dictionary<int, MineCave> mineCaveData;
        #endregion

        /// <summary>
        /// Set by CheckMineInfo. CheckSelfLabour, GoToGrid and OnAddTimeHandle look this mine up in
        /// mineCaveDic, so it must belong to the cave currently shown; GoToGrid also overwrites
        /// m_iInstanceId for player fights.
        /// </summary>
        public int m_iBattleMineId = 0;                                     //发起战斗的MineID
        public int m_iInstanceId = 0;                                       //发起战斗的InstanceId
        /// <summary>
        /// Set by GoToGrid: true only when the target mine has an owner whose Pid differs from the
        /// player's.
        /// </summary>
        public bool m_bIsPvp = false;
        public bool m_bIsBattleWin = false;                                 //战斗是否胜利
        /// <summary>
        /// Copied from the target's InstanceData SceneId1 in GoToGrid when the fight is against
        /// another player.
        /// </summary>
        public string m_sSceneName;                                         //pvp临时场景名

        private bool isLoginGetData = false;
        /// <summary>
        /// Filled from the owner response in GoToGridOnPlayerInfoHandle just before the attack grid
        /// opens.
        /// </summary>
        public PvpData m_PvpEnemyData;
        /// <summary>
        /// Cave id shown on the after-main panel, 0 until a cave is opened.
        /// </summary>
        public int mineAfterShowId = 0;
        /// <summary>
        /// One-based page within the shown cave; each page holds five mines, so mine suffixes 1..5
        /// are page 1 and 6..10 are page 2.
        /// </summary>
        public int mineAfterShowPage = 0;
        /// <summary>
        /// MineList of the shown cave, or null when mineCaveData lacks that cave; every lookup by
        /// m_iBattleMineId goes through this dictionary rather than mineCaveData.
        /// </summary>
        public Dictionary<int, Mine> mineCaveDic;
        /// <summary>
        /// Position 1..5 of the chosen mine on its page, set by OneKeyFind; Init resets it to 0.
        /// </summary>
        public int m_iShowHandIndex;
        /// <summary>
        /// Set by GotoMineCave: true when opened from the main panel or when the cave or page
        /// changed.
        /// </summary>
        public bool m_bShowNameEffect;
        /// <summary>
        /// Set by GotoCaveArrow: true only when the arrow actually moved to another cave or page.
        /// </summary>
        public bool m_bIsShowPageEffect;
        /// <summary>
        /// Events from the last event response; null until SendGetEvents is answered.
        /// </summary>
        private MineEvent[] mineEvents;
        private MineModelMgr mineModel = null;
        
        /// <summary>
        /// Reward entries keyed by reward id; IsRead drives the reward tab red mark and is set
        /// locally by OnReceiveRewardHandle.
        /// </summary>
        public Dictionary<int, MineReward> m_dicRewards;
        /// <summary>
        /// Previous self log list, kept so SetLogCheckNew can compare the next response against it
        /// before it is replaced.
        /// </summary>
        public List<PublicLogItem> m_listSelfLogs;
        public List<PublicLogItem> m_listMineLogs;
        /// <summary>
        /// Jump flags saved when a log request is sent and read in its handler, so a background
        /// refresh updates data without opening the reward panel.
        /// </summary>
        private bool m_bGotoSelfLogTab = false;
        private bool m_bGotoAllLogTab = false;

        /// <summary>
        /// Set only by SetLogCheckNew and cleared only by ReadLog, so the red mark persists until
        /// the tab is read.
        /// </summary>
        private bool m_bSelfHasNewLog = false;
        private bool m_bAllHasNewLog = false;

        /// <summary>
        /// Saved by Overplus and read in OnBuyTimesHandle: true continues the attack chain after
        /// buying, false refreshes the panels and reopens the buy prompt.
        /// </summary>
        private bool isToChallenge = false;

        #region 其他常量数据
        /// <summary>
        /// Cave ids form two contiguous ranges, high 1001..1020 and normal 2001..2036; OneKeyFind
        /// scans both, and the arrow navigation treats each range's ends as its first and last
        /// cave.
        /// </summary>
        private const int HIGH_START_ID = 1001;                             //高等矿洞起始Id
        private const int HIGH_END_ID = 1020;                               //高等矿洞结束Id
        private const int NORMAL_START_ID = 2001;                           //普通矿洞起始Id
        private const int NORMAL_END_ID = 2036;                             //普通矿洞结束Id
        /// <summary>
        /// Mines per page; GetPageNumByMineId, OneKeyFind, IsPageLast and GetMineCaveName use the
        /// literal 5 for the same size.
        /// </summary>
        private const int ONE_PAGE_COUNT = 5;                               //一页的矿坑数
        private const int OCCUPY_ONCE_TIME = 8;                             //占领一次时间
        #endregion

        //--------------------------------------------------------------------------
        #region 初始化
        public UiMineData()
        {

        }

        /// <summary>
        /// Must run before GetMineModel, which dereferences mineModel.
        /// </summary>
        public void Init()
        {
            mineModel = new MineModelMgr();
            m_iShowHandIndex = 0;
        }
        #endregion

        #region 网络模型相关
        /// <summary>
        /// Creates the scene model only while Root is null and passes the screen aspect ratio for
        /// background scaling, for example 1920/1080 ≈ 1.78. Later calls just show the existing
        /// model.
        /// </summary>
        public MineModelMgr GetMineModel()
        {
            if (mineModel.Root == null)
            {
                GameObject go = Singleton<ObjectsPoolMgr>.me.CreateSceneModelObject("MineModel");
                mineModel.Init(go);

                float curProportion = (float)Screen.width / (float)Screen.height;
                mineModel.SetBgProportion(curProportion);
            }
            mineModel.Show();
            return mineModel;
        }

        /// <summary>
        /// Hides and clears the model but keeps the MineModelMgr, so the next GetMineModel reuses
        /// it; before Init the null check makes this do nothing.
        /// </summary>
        public void HideMineModel()
        {
            if (mineModel != null)
            {
                mineModel.Hide();
                mineModel.ClearModel();
            }
        }

        #endregion

        #region 数据协议
        //获取主界面数据
        public void SendGetMineData(bool isLoginGetData = false)
        {
            // Sends the request only when the unlock check for JewelHole passes; otherwise nothing
            // is requested and the cached data stays as it is.
            if (Singleton<UI.SystemUnlockShowData>.me.CanOpen(UI.SystemUnlockType.JewelHole, false))
            {
                SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("minecave/info", OnGetDataHandle, false);
            }
        }
        /// <summary>
        /// Applies every info ack in the list, then refreshes visible panels and requests both log
        /// lists with isJump false. This updates the log red marks without switching to the reward
        /// panel.
        /// </summary>
        private void OnGetDataHandle(List<Net.MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_MINECAVE_INFO))
                {
                    MineInfoResp netData = Net.MsgJson.JsonDeserializeObject<MineInfoResp>(listData[i].Data);
                    SetMineData(netData);
                }
            }
            UpdatePanel();
            ChangeRewardTab(MineRewardTabType.SelfLog, false);
            ChangeRewardTab(MineRewardTabType.MineLog, false);
        }
        //设置数据集合
        public void SetMineData(MineInfoResp data)
        {
            // Also mirrors the record into the player's data, so code reading playMine sees the
            // same object.
            selfData = data.MineInfo;
            Singleton<UserData>.me.player.playMine = data.MineInfo;
            // Replacing mineCaveData would leave mineCaveDic pointing at the old list, so
            // SetMineDic below re-points it to the shown cave's new MineList.
            mineCaveData = data.MineCaveInfo;
            //获取选择的Mine的信息
            SetMineDic(mineAfterShowId);
        }

        public void SetRewardList(MineRewardListResp data)
        {
            // Replaces the whole reward map; IsShowRewardTabRed reads IsRead from these entries.
            m_dicRewards = data.RewardMap;
        }

        #endregion

        #region 设置标记
        //矿洞活动是否可领奖
        public bool IsActivityRed()
        {
            // No red mark before the first info response, whatever the state of rewards, logs or
            // shop.
            if (selfData == null)
            {
                return false;
            }
            return IsShowRewardRed() || IsShowGridRed() || IsShowShopRed();
        }
        //未领取奖励标记
        public bool IsShowRewardRed()
        {
            // True when any reward is unread or either log tab has new entries.
            return IsShowRewardTabRed() || IsShowSelfLogRed() || IsShowAllLogRed();
        }//IsShowRewardTabRed
        public bool IsShowRewardTabRed()
        {
            // A null map counts as nothing unread; the loop stops at the first unread entry.
            if (m_dicRewards != null)
            {
                foreach (KeyValuePair<int, MineReward> item in m_dicRewards)
                {
                    if (!item.Value.IsRead)
                    {
                        return true;
                    }
                }
            }
            return false;
        }//IsShowSelfLogRed
        public bool IsShowSelfLogRed()
        {
            return m_bSelfHasNewLog;
        }//IsShowAllLogRed
        public bool IsShowAllLogRed()
        {
            return m_bAllHasNewLog;
        }//ReadLog
        /// <summary>
        /// Clears the matching new-log flag; Reward or any other tab type changes nothing.
        /// </summary>
        public void ReadLog(MineRewardTabType tabType)
        {
            if (tabType == MineRewardTabType.SelfLog)
            {
                m_bSelfHasNewLog = false;
            }
            else if (tabType == MineRewardTabType.MineLog)
            {
                m_bAllHasNewLog = false;
            }
        }//IsShowGridRed
        public bool IsShowGridRed()
        {
            return false;
        }//IsShowShopRed
        public bool IsShowShopRed()
        {
            // The shop red mark comes from the NGem shop entry; a missing entry counts as no mark.
            ShopDataBase type1 = DataMgr.DataManager.getShopDataManager().getSingleData(NewShopType.NGem);
            if (type1 != null)
            {
                return type1.RedPoint();
            }
            return false;
        }
        #endregion
        //--------------------------------------------------------------------------
        #region 操作们
        //榜单
        public void CheckMinePeople(long pid)
        {
            // Requests owner details for the given pid; the handler shows them in the arena player
            // info panel.
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("minecave/owner", OnPlayerInfoHandle, false,
                UrlParam.GenParams("pid", pid));
        }

        /// <summary>
        /// Uses only the first owner ack: its Pvp and Fp are copied into a fresh ArenaPvp (Fp into
        /// Fb), and isFromJewHoe is set before the arena player info panel opens.
        /// </summary>
        private void OnPlayerInfoHandle(List<Net.MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_MINECAVE_OWNER))
                {

                    MineOwnerResp netData = Net.MsgJson.JsonDeserializeObject<MineOwnerResp>(listData[i].Data);
                    UiArenaData data = DataManager.getArenaData();
                    data.mArenaTipsData = new ArenaPvp();
                    data.mArenaTipsData.Pvp = netData.Pvp;
                    data.mArenaTipsData.Fb = netData.Fp;
                    DataManager.getArenaData().isFromJewHoe = true;
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaPlayerInfoPanel);
                    break;
                }
            }
        }

        //矿洞信息
        public void CheckMineInfo(MineConfigData mineData, Mine netData)
        {
            Debuger.LogWarning("CheckMineInfo:InstanceId(" + mineData.InstanceId + "),Id(" + mineData.Id + ")");
            // These two ids select the mine that the attack chain, GetBattleCost and
            // OnAddTimeHandle act on later.
            m_iBattleMineId = mineData.Id;
            m_iInstanceId = mineData.InstanceId;
            AfterMainPanel.HideHand();
            MineInfoPanel.SetMineData(mineData, netData);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MineInfoPanel);
        }

        /// <summary>
        /// Level row for the player's mine level, or for the next level when isNext is set; with no
        /// record the level is 0, so isNext looks up row 1.
        /// </summary>
        public MineCaveLevelData GetLevelData(bool isNext = false)
        {
            int minelevel = GetLevel();
            if (isNext)
            {
                minelevel++;
            }
            return Singleton<Table<MineCaveLevelData>>.me.GetById(minelevel);
        }//GetLevel
        public int GetLevel()
        {
            int lv = 0;
            if (selfData != null)
            {
                lv = selfData.MineLevel;
            }
            return lv;
        }//GetExp
        public int GetExp()
        {
            if (selfData != null)
            {
                return selfData.MineExp;
            }
            return 0;
        }//GetLevelSliderValue
        /// <summary>
        /// Progress is exp divided by the next row's CaveExp, for example 150 / 600 = 0.25. Returns
        /// -1 when no next row exists, and 0 when CaveExp is zero or negative, which avoids
        /// dividing by zero.
        /// </summary>
        public float GetLevelSliderValue()
        {
            MineCaveLevelData nextLevelData = GetLevelData(true);
            if (nextLevelData == null)
            {
                return -1;
            }
            if (nextLevelData.CaveExp <= 0)
            {
                return 0;
            }
            return (float)GetExp() / (float)nextLevelData.CaveExp;
        }
        /// <summary>
        /// Config row of the mine the player holds; null with no record or with MineId 0, which
        /// OccupyGoTo treats as nothing to go to.
        /// </summary>
        public MineConfigData GetMineConfigData()
        {
            MineConfigData data = null;
            if (selfData != null)
            {
                int mineId = selfData.MineId;
                if (mineId > 0)
                {
                    data = Singleton<Table<MineConfigData>>.me.GetById(mineId);
                }
            }
            return data;
        }//GetMineSecondStr
        /// <summary>
        /// Remaining hold time is the mine's OwnTime minus the seconds since MineStartTime, for
        /// example 28800 - 3600 = 25200. When the mine is not found in its cave, the formatted
        /// value is 0.
        /// </summary>
        public string GetMineSecondStr()
        {
            int timeSecond = 0;
            if (selfData != null)
            {
                // The cave id is the first four digits of the mine id.
                int caveId = GetCaveIdByMineId(selfData.MineId);
                Mine mine = null;
                if (mineCaveData != null && mineCaveData.ContainsKey(caveId))
                {
                    Dictionary<int, Mine> list = mineCaveData[caveId].MineList;
                    list.TryGetValue(selfData.MineId, out mine);
                }
                int passUaTime = (int)(Singleton<ServerTime>.me.ServerTime1 - selfData.MineStartTime).TotalSeconds;
                if (mine != null)
                {    
                    timeSecond = mine.OwnTime - passUaTime;
                }
            }
            return Utils.GetTimeFormatString(timeSecond);
        }
        public Dictionary<int, MineCave> GetMineDic()
        {
            return mineCaveData;
        }

        //获得剩余次数
        public int GetOverplusTimes(MineTimesType type)
        {
            // Remaining count is the configured total minus the used count, for example 5 - 2 = 3.
            // With no record the used count is 0, and an unknown type yields 0.
            int times = 0;
            int curTimes = 0;
            switch (type)
            {
                case MineTimesType.Attack:
                    curTimes = (selfData != null) ? selfData.AtkTimes : 0;
                    times = GameData.m_MineAtkTimes - curTimes;
                    break;
                case MineTimesType.Rob:
                    curTimes = (selfData != null) ? selfData.RobTimes : 0;
                    times = GameData.m_MineRobTimes - curTimes;
                    break;
            }
            return times;
        }//GetBuyTimes
        public int GetBuyTimes(MineTimesType type)
        {
            int buyTimes = 0;
            switch (type)
            {
                case MineTimesType.Attack:
                    buyTimes = selfData.AtkBuyTimes;
                    break;
                case MineTimesType.Rob:
                    buyTimes = selfData.RobBuyTimes;
                    break;
            }
            return buyTimes;
        }//GetBattleCost
        /// <summary>
        /// Total diamond cost is the off-hours cost when the server hour is 0..5, plus the self
        /// labour cost when the player's labour holds m_iBattleMineId in the shown cave.
        /// </summary>
        public int GetBattleCost(int mineId)
        {
            int cost = 0;
            if (IsOtherTime())
            {
                cost = GetOtherTimeCost();
            }
            if (CheckSelfLabour())
            {
                cost += GetOccSelfLabourCost();
            }
            return cost;
        }//GetBuyCostTimes
        /// <summary>
        /// Price of the next purchase, indexed by how many purchases have been made so far.
        /// </summary>
        public int GetBuyCostTimes(MineTimesType type)
        {
            int cost = 0;
            switch (type)
            {
                case MineTimesType.Attack:
                    cost = GetCost(RefreshCostType.MineAtkTimes, GetBuyTimes(MineTimesType.Attack));
                    break;
                case MineTimesType.Rob:
                    cost = GetCost(RefreshCostType.MineRobTimes, GetBuyTimes(MineTimesType.Rob));
                    break;
            }
            return cost;
        }//GetAddTimeCost
        public int GetAddTimeCost()
        {
            int buyTimes = selfData.OwnBuyTimes;
            return GetCost(RefreshCostType.MineExtendTime, buyTimes);
        }//GetAddTimeOverplusTimes
        /// <summary>
        /// Remaining extensions are SystemCount from the extend-time row minus the purchases made
        /// so far.
        /// </summary>
        public int GetAddTimeOverplusTimes()
        {
            SystemRefreshCostData data = Singleton<Table<SystemRefreshCostData>>.me.GetById((int)RefreshCostType.MineExtendTime);
            int buyTimes = selfData.OwnBuyTimes;
            return data.SystemCount - buyTimes;
        }
        /// <summary>
        /// Picks the price of the next purchase from NeedMoney, clamping to the last entry: with
        /// [10, 20, 50], buyTimes 1 gives 20 and buyTimes 5 gives 50.
        /// </summary>
        private int GetCost(RefreshCostType type, int buyTimes)
        {
            SystemRefreshCostData data = Singleton<Table<SystemRefreshCostData>>.me.GetById((int)type);
            int[] NeedMoney = data.NeedMoney;
            int moneyLength = NeedMoney.Length;
            int index = 0;
            if (buyTimes < moneyLength)
            {
                index = buyTimes;
            }
            else
            {
                index = moneyLength - 1;
            }
            return NeedMoney[index];
        }//OneKeyFind
        /// <summary>
        /// Picks the cave where the player's labour holds the most mines, scanning high caves and
        /// then normal caves. Ties keep the earlier cave. A cave with no free mine scores -1 and
        /// never beats the starting 0, so when nothing scores the result stays 1001.
        /// </summary>
        public void OneKeyFind()
        {
            int minecaveId = HIGH_START_ID;
            int maxnum = 0;
            //高等矿坑
            for (int i = HIGH_START_ID; i <= HIGH_END_ID; i++)
            {
                int num = GetLabourCount(i);
                if (maxnum < num)
                {
                    maxnum = num;
                    minecaveId = i;
                }
            }
            //普通矿坑
            for (int i = NORMAL_START_ID; i <= NORMAL_END_ID; i++)
            {
                int num = GetLabourCount(i);
                if (maxnum < num)
                {
                    maxnum = num;
                    minecaveId = i;
                }
            }
            MineCaveConfigData caveData = Singleton<Table<MineCaveConfigData>>.me.GetById(minecaveId);
            Dictionary<int, Mine> NetMineDic;
            int[] mineIdArray = caveData.MineId;
            // Starts from the first configured mine and lets MineCompare replace it, so a mine
            // missing from the server list wins over an occupied one. Without server data for the
            // cave, the first mine is kept.
            int mineId = mineIdArray[0];
            if (mineCaveData != null && mineCaveData.ContainsKey(minecaveId))
            {
                MineCave cave = mineCaveData[minecaveId];
                NetMineDic = cave.MineList;
                for (int i = 0; i < mineIdArray.Length; i++)
                {
                    if (MineCompare(mineIdArray[i], mineId, NetMineDic))
                    {
                        mineId = mineIdArray[i];
                    }
                }
            }

            int selfMineQuality = 0;
            int otherMineQuality = 0;
            // A player holding no mine counts as quality 0, so any target with positive quality is
            // better.
            if (selfData.MineId != 0)
            {
                MineConfigData conData = Singleton<Table<MineConfigData>>.me.GetById(selfData.MineId);
                selfMineQuality = conData.MineQuality;
            }
            MineConfigData otherCondata = Singleton<Table<MineConfigData>>.me.GetById(mineId);
            otherMineQuality = otherCondata.MineQuality;

            // Navigates only to a strictly better mine; otherwise it shows a tip and stays put.
            if (otherMineQuality > selfMineQuality)
            {
                // The digits after the four-digit cave prefix give the mine's slot: suffix 7 gives
                // 7 % 5 = 2, and suffix 10 gives 0, which is mapped to 5 as the last slot of its
                // page.
                string strid = mineId.ToString();
                int len = strid.Length;
                int tmpId = int.Parse(strid.Substring(4, len - 4));
                m_iShowHandIndex = tmpId % 5;
                m_iShowHandIndex = tmpId != 0 && m_iShowHandIndex == 0 ? 5 : m_iShowHandIndex;

                int cavenum = GetCaveIdByMineId(mineId);
                int pagenum = GetPageNumByMineId(mineId);
                GotoMineCave(cavenum, pagenum);
            }
            else
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name1524), 2);
            }
        }

        //GetLabourCount
        private int GetLabourCount(int caveId)
        {
            // Counts the mines in the cave owned by the player's labour id. A cave without server
            // data counts as having free mines and scores 0. A cave whose configured mines are all
            // present in MineList returns -1.
            int num = 0;
            bool isHasNone = false;
            MineCaveConfigData caveData = Singleton<Table<MineCaveConfigData>>.me.GetById(caveId);
            if (mineCaveData != null && mineCaveData.ContainsKey(caveId))
            {
                MineCave cave = mineCaveData[caveId];
                Dictionary<int, Mine> dic = cave.MineList;
                for (int i = 0; i < caveData.MineId.Length; i++)
                {
                    if (!dic.ContainsKey(caveData.MineId[i]))
                    {
                        isHasNone = true;
                    }
                }
                // Labour id 0 means no labour, so ownership is not counted and the score stays 0,
                // or -1 when the cave is full.
                long id = Singleton<UserData>.me.player.Labour.Id;
                if (id != 0)
                {
                    foreach (KeyValuePair<int, Mine> item in dic)
                    {
                        if (item.Value.MineOwner.LabourId == id)
                        {
                            num++;
                        }
                    }
                }
            }
            else
            {
                isHasNone = true;
            }
            if (!isHasNone)
            {
                num = -1;
            }
            return num;
        }//GetMineQuality
        private int GetMineQuality(int mineId)
        {
            return Singleton<Table<MineConfigData>>.me.GetById(mineId).MineQuality;
        }//MineCompare
        /// <summary>
        /// Ordering for OneKeyFind: returns true when mineId1 should replace mineId2. A mine absent
        /// from netMineDic beats a present one, and two absent mines compare by MineQuality, where
        /// strictly greater wins. Two present mines return true, so the later one replaces the
        /// earlier.
        /// </summary>
        private bool MineCompare(int mineId1, int mineId2, Dictionary<int, Mine> netMineDic)
        {
            if (netMineDic.ContainsKey(mineId1))
            {
                return netMineDic.ContainsKey(mineId2);
            }
            else
            {
                if (netMineDic.ContainsKey(mineId2))
                {
                    return true;
                }
                else
                {
                    return GetMineQuality(mineId1) > GetMineQuality(mineId2);
                }
            }
        }
        //ChangeRewardTab
        public void ChangeRewardTab(MineRewardTabType type, bool isJump)
        {
            // Reward opens from cached data; the log tabs fetch first and open the panel in the
            // handler only when isJump is true.
            switch (type)
            {
                case MineRewardTabType.Reward:
                    CheckReward();
                    break;
                case MineRewardTabType.SelfLog:
                    SendGetSelfLog(isJump);
                    break;
                case MineRewardTabType.MineLog:
                    SendGetMineLog(isJump);
                    break;
            }
        }//CheckReward
        public void CheckReward()
        {
            GotoCheckRewardPanel(MineRewardTabType.Reward);
        }//SendGetSelfLog
        /// <summary>
        /// Refreshes a visible reward panel with the old list right away; the handler then compares
        /// the new list against m_listSelfLogs before replacing it.
        /// </summary>
        public void SendGetSelfLog(bool isJump)
        {
            m_bGotoSelfLogTab = isJump;
            if (MineRewardPanel.IsVisible())
            {
                MineRewardPanel.UpdateShow();
            }
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("minecave/log", OnCheckSelfLogHandle, false);
        }
        private void OnCheckSelfLogHandle(List<Net.MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_BATTLE_LOGS))
                {
                    PublicLog netData = Net.MsgJson.JsonDeserializeObject<PublicLog>(listData[i].Data);
                    // The comparison must run before the assignment below; otherwise the old list
                    // is already gone and nothing counts as new.
                    SetLogCheckNew(MineRewardTabType.SelfLog, m_listSelfLogs, netData.Logs);
                    m_listSelfLogs = netData.Logs;
                    if (m_bGotoSelfLogTab)
                    {
                        GotoCheckRewardPanel(MineRewardTabType.SelfLog);
                    }
                }
            }
        }//SendGetMineLog
        public void SendGetMineLog(bool isJump)
        {
            m_bGotoAllLogTab = isJump;
            if (MineRewardPanel.IsVisible())
            {
                MineRewardPanel.UpdateShow();
            }
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("minecave/arealog", OnCheckMineLogHandle, false);
        }
        private void OnCheckMineLogHandle(List<Net.MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_BATTLE_LOGS))
                {
                    PublicLog netData = Net.MsgJson.JsonDeserializeObject<PublicLog>(listData[i].Data);
                    // Accepts only logs of battle type 901; other log responses with the same ack
                    // id are ignored.
                    if (netData.BattleType == 901)
                    {
                        SetLogCheckNew(MineRewardTabType.MineLog, m_listMineLogs, netData.Logs);
                        m_listMineLogs = netData.Logs;
                        if (m_bGotoAllLogTab)
                        {
                            GotoCheckRewardPanel(MineRewardTabType.MineLog);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// A log counts as new when its Time matches no Time in the previous list. An empty or null
        /// new list never sets a flag, and a null previous list makes any non-empty new list new.
        /// Example: before {A, B} and after {B, C} sets the flag because of C.
        /// </summary>
        private void SetLogCheckNew(MineRewardTabType type, List<PublicLogItem> beforeLogs, List<PublicLogItem> afterLogs)
        {
            //标记更新-有Time更新了就是有新战报
            bool isHasNew = false;
            if (afterLogs != null && afterLogs.Count > 0)
            {
                if (beforeLogs != null && beforeLogs.Count >= 0)
                {
                    for (int i = 0; i < afterLogs.Count; i++)
                    {
                        PublicLogItem afterItem = afterLogs[i];
                        bool isHas = false;
                        for (int j = 0; j < beforeLogs.Count; j++)
                        {
                            PublicLogItem beforeItem = beforeLogs[j];
                            if (afterItem.Time.Equals(beforeItem.Time))
                            {
                                isHas = true;
                                break;
                            }
                        }
                        if (!isHas)
                        {
                            isHasNew = true;
                            break;
                        }
                    }
                }
                else
                {
                    isHasNew = true;
                }
            }
            //标记更新
            if (isHasNew)
            {
                // Flags are only ever set here, so a response with nothing new leaves an earlier
                // unread flag in place.
                if (type == MineRewardTabType.SelfLog)
                {
                    m_bSelfHasNewLog = true;
                    if (MineRewardPanel.IsVisible())
                    {
                        MineRewardPanel.UpdateSelfLogRed();
                    }
                }
                else if(type == MineRewardTabType.MineLog)
                {
                    m_bAllHasNewLog = true;
                    if (MineRewardPanel.IsVisible())
                    {
                        MineRewardPanel.UpdateAllLogRed();
                    }
                }
            }
        }
        /// <summary>
        /// Sets the tab before showing, so a visible panel refreshes into that tab and a hidden one
        /// opens on it.
        /// </summary>
        private void GotoCheckRewardPanel(MineRewardTabType type)
        {
            MineRewardPanel.SetShowType(type);
            if (MineRewardPanel.IsVisible())
            {
                MineRewardPanel.UpdateShow();
            }
            else
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MineRewardPanel);
            }
        }//Overplus
        /// <summary>
        /// Shows the buy-attack prompt with the next price, using the same clamp as GetCost, plus a
        /// VIP line of remaining purchases such as 5 - 2 = 3 of 5. Closing the prompt raises
        /// PormoptCloseMsg, whose listener calls BuyTimes.
        /// </summary>
        public void Overplus(bool isToChallenge = false)
        {
            this.isToChallenge = isToChallenge;
            SystemRefreshCostData data = Singleton<Table<SystemRefreshCostData>>.me.GetById((int)RefreshCostType.MineAtkTimes);
            int buyTimes = selfData.AtkBuyTimes;
            int[] NeedMoneys = data.NeedMoney;
            int length = NeedMoneys.Length;
            int index = 0;
            if (buyTimes < length)
            {
                if (buyTimes == 0)
                {
                    index = 0;
                }
                else
                {
                    index = buyTimes;
                }
            }
            else
            {
                index = length - 1;
            }
            int price = NeedMoneys[index];
            PanelManage.me.ShowCommonTips_2(Singleton<StringManager>.me.GetById(StringIndex.Name80) + price + Singleton<StringManager>.me.GetById(StringIndex.Name1525), ErrorID.Def);
            ObserverEvent.AddEventListener(eEventType.PormoptCloseMsg, onAddTimesBack);
            buyTimes = selfData.AtkBuyTimes;
            //VIP显示
            int maxTimes = DataManager.getVipData().GetByLevel(Singleton<UserData>.me.player.Vip).MineCaveAtk;
            string desc = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1526), maxTimes - buyTimes, maxTimes);
            UiPrompt2 Uiprompt2 = PanelManage.me.GetPanel<UiPrompt2>(PanelID.PromptPanel2);
            // isRed marks the VIP purchase limit as reached; when called from the attack chain,
            // isFree is forced true.
            bool isRed = buyTimes >= maxTimes;
            bool isFree = isRed;
            if (isToChallenge)
            {
                isFree = true;
            }
            Uiprompt2.SetBuyTimesDesc(desc, isRed, isFree);
        }
        private void onAddTimesBack(ObserverEventArgs evt)
        {
            BuyTimes();
        }//BuyTimes
        public void BuyTimes()
        {
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("minecave/buytimes", OnBuyTimesHandle, false);
        }
        /// <summary>
        /// Applies the new bought and used counts to selfData. It then either resumes the attack
        /// chain at CheckBattleTime or refreshes the panels and reopens the prompt with the updated
        /// price.
        /// </summary>
        private void OnBuyTimesHandle(List<Net.MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_MINECAVE_BUYTIMES))
                {
                    MineAtkBuyTimes netData = Net.MsgJson.JsonDeserializeObject<MineAtkBuyTimes>(listData[i].Data);
                    selfData.AtkBuyTimes = netData.BuyTimes;
                    selfData.AtkTimes = netData.CurTimes;
                    if (isToChallenge)
                    {
                        CheckBattleTime();
                    }
                    else
                    {
                        UpdatePanel();
                        Overplus(false);
                    }
                }
            }
        }//OccupyGoTo
        /// <summary>
        /// Opens the page that holds the player's own mine; does nothing when the player holds
        /// none.
        /// </summary>
        public void OccupyGoTo()
        {
            MineConfigData mineData = GetMineConfigData();
            if (mineData != null)
            {
                int cavenum = GetCaveIdByMineId(mineData.Id);
                int pagenum = GetPageNumByMineId(mineData.Id);
                GotoMineCave(cavenum, pagenum);
            }
        }//GotoCaveArrow
        /// <summary>
        /// Moves across pages and caves. Backward from the first page of any cave except a range's
        /// first cave goes to cave id - 1 at its last page, CaveCount / 5; for example CaveCount 10
        /// gives page 2. At the first page of a range's first cave it stays. Forward mirrors this,
        /// moving to cave id + 1 at page 1.
        /// </summary>
        public void GotoCaveArrow(bool isPre)
        {
            int mineId, page;
            if (isPre)
            {
                bool isFirstMine = false;
                bool isPageFirst = false;
                isFirstMine = IsFirstMine(mineAfterShowId);
                isPageFirst = IsPageFirst(mineAfterShowPage);
                if (isFirstMine)
                {
                    mineId = mineAfterShowId;
                    page = isPageFirst ? mineAfterShowPage : mineAfterShowPage - 1;
                }
                else
                {
                    if (isPageFirst)
                    {
                        mineId = mineAfterShowId - 1;
                        MineCaveConfigData caveData = Singleton<Table<MineCaveConfigData>>.me.GetById(mineId);
                        page = caveData.CaveCount / ONE_PAGE_COUNT;
                    }
                    else
                    {
                        mineId = mineAfterShowId;
                        page = mineAfterShowPage - 1;
                    }
                }
            }
            else
            {
                bool isLastMine = false;
                bool isPageLast = false;
                isLastMine = IsLastMine(mineAfterShowId);
                isPageLast = IsPageLast(mineAfterShowId, mineAfterShowPage);
                if (isLastMine)
                {
                    mineId = mineAfterShowId;
                    page = isPageLast ? mineAfterShowPage : mineAfterShowPage + 1;
                }
                else
                {
                    if (isPageLast)
                    {
                        mineId = mineAfterShowId + 1;
                        page = 1;
                    }
                    else
                    {
                        mineId = mineAfterShowId;
                        page = mineAfterShowPage + 1;
                    }
                }
            }
            // Compared before GotoMineCave because that call overwrites both fields.
            m_bIsShowPageEffect = (mineId != mineAfterShowId || page != mineAfterShowPage);
            GotoMineCave(mineId, page);
        }//IsFirstMine
        public bool IsFirstMine(int mineId)
        {
            return (mineId == HIGH_START_ID || mineId == NORMAL_START_ID);
        }//IsLastMine
        public bool IsLastMine(int mineId)
        {
            return (mineId == HIGH_END_ID || mineId == NORMAL_END_ID);
        }//IsPageFirst
        public bool IsPageFirst(int page)
        {
            return page == 1;
        }//IsPageLast
        public bool IsPageLast(int mineId, int page)
        {
            MineCaveConfigData caveData = Singleton<Table<MineCaveConfigData>>.me.GetById(mineAfterShowId);
            return (mineAfterShowPage == caveData.CaveCount / 5);
        }
        /// <summary>
        /// Both comparisons run before the fields are overwritten, so m_bShowNameEffect reflects
        /// whether the cave or page changed; opening from the main panel forces it true.
        /// </summary>
        public void GotoMineCave(int caveId, int page, bool isfromMainPanel = false)
        {
            if (isfromMainPanel)
            {
                m_bShowNameEffect = true;
            }
            else
            {
                m_bShowNameEffect = caveId != mineAfterShowId || page != mineAfterShowPage;
            }
            mineAfterShowPage = page;
            SetMineDic(caveId);
            UpdateAfterPanel(true);
        }
        /// <summary>
        /// Records the shown cave and re-points mineCaveDic to its MineList, or to null when the
        /// server sent no data for that cave.
        /// </summary>
        private void SetMineDic(int caveId)
        {
            mineAfterShowId = caveId;
            if (mineCaveData != null && mineCaveData.ContainsKey(caveId))
            {
                mineCaveDic = mineCaveData[caveId].MineList;
            }
            else
            {
                mineCaveDic = null;
            }
        }
        /// <summary>
        /// Refreshes the after-main panel if it is visible; otherwise, when isJump is true, hides
        /// the mine main panel and opens the after-main panel.
        /// </summary>
        private void UpdateAfterPanel(bool isJump = true)
        {
            if (AfterMainPanel.IsVisible())
            {
                AfterMainPanel.UpdateShow();
            }
            else if (isJump)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.MineMainPanel);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MineAfterMainPanel);
            }
        }

        /// <summary>
        /// Refreshes only the panels that are currently visible.
        /// </summary>
        private void UpdatePanel()
        {
            //刷新mainpanel
            if (AfterMainPanel.IsVisible())
            {
                AfterMainPanel.UpdateShow();
            }
            //刷新mainpanel
            if (MainPanel.IsVisible())
            {
                MainPanel.UpdateShow();
            }
            //刷新infomation
            if (MineInfoPanel.IsVisible())
            {
                MineInfoPanel.UpdateShow();
            }
        }

        /// <summary>
        /// Adds the page number when the cave has more than one page: CaveCount 10 gives 2 pages
        /// and a page-formatted name, while CaveCount 5 gives the plain name.
        /// </summary>
        public string GetMineCaveName()
        {
            MineCaveConfigData caveData = Singleton<Table<MineCaveConfigData>>.me.GetById(mineAfterShowId);
            int pageMax = caveData.CaveCount / 5;
            if (pageMax > 1)
            {
                return string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1527), caveData.CaveName, mineAfterShowPage);
            }
            return caveData.CaveName;
        }//GetDefendGrid
        public EmbattleBase GetDefendGrid()
        {
            return selfData.DefenseEmbattle;
        }

        /// <summary>
        /// Splits m_gridTempArr by index into three dash-joined strings: indices 0..5 are heroes,
        /// 6..10 animals, and 11 and above helps. Example: [1,2,0,0,0,0,7,0,0,0,0,3] gives
        /// "1-2-0-0-0-0", "7-0-0-0-0" and "3". An array of 11 or fewer entries leaves helps empty.
        /// </summary>
        public void SendEmbattleMsg()
        {
            // 把选择好的格子状态同步发到服务器里
            //选定的上阵英雄
            string heroFormation = string.Empty;
            string animalFormation = string.Empty;
            string mCurrentGridSelectGodId = "100001";
            string helpParams = string.Empty;
            for (int i = 0; i < GameData.Ins.m_gridTempArr.Length; i++)
            {
                if (i < 6)
                {
                    if (i != 0)
                    {
                        heroFormation = heroFormation + "-" + GameData.Ins.m_gridTempArr[i];
                    }
                    else
                    {
                        heroFormation = GameData.Ins.m_gridTempArr[i].ToString();
                    }
                }
                else if (i < 11)
                {
                    if (i != 6)
                    {
                        animalFormation = animalFormation + "-" + GameData.Ins.m_gridTempArr[i];
                    }
                    else
                    {
                        animalFormation = GameData.Ins.m_gridTempArr[i].ToString();
                    }
                }
                else
                {
                    if (i != 11)
                    {
                        helpParams = helpParams + "-" + GameData.Ins.m_gridTempArr[i];
                    }
                    else
                    {
                        helpParams = GameData.Ins.m_gridTempArr[i].ToString();
                    }
                }
            }

            //东皇太一ID
            mCurrentGridSelectGodId = GameData.Ins.mCurrentGridSelectGodId.ToString();
            
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("minecave/embattle", OnEmbattleHandle, false,
                 UrlParam.GenParams("heros", heroFormation),
                 UrlParam.GenParams("animals", animalFormation),
                 UrlParam.GenParams("ba", mCurrentGridSelectGodId),
                 UrlParam.GenParams("helps", helpParams));
        }

        /// <summary>
        /// Stores the returned defense formation and Fp on selfData, then hides the grid panels
        /// whether or not an ack was found.
        /// </summary>
        private void OnEmbattleHandle(List<Net.MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_MINE_EMBATTLE))
                {
                    EmbattleS netData = Net.MsgJson.JsonDeserializeObject<EmbattleS>(listData[i].Data);
                    selfData.DefenseEmbattle = netData.Embattle;
                    selfData.Fp = netData.Fp;
                }
            }
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.GridEnemyCheck);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.Null, null, false);
        }

        /// <summary>
        /// Returns null for an unknown cave instead of throwing.
        /// </summary>
        public MineCave GetCaveNetData(int caveId)
        {
            if (mineCaveData != null && mineCaveData.ContainsKey(caveId))
            {
                return mineCaveData[caveId];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Looks only in the shown cave's mine list, so a mine from another cave returns null.
        /// </summary>
        public Mine GetMineNetData(int mineId)
        {
            if (mineCaveDic != null && mineCaveDic.ContainsKey(mineId))
            {
                return mineCaveDic[mineId];
            }
            else
            {
                return null;
            }
        }//AddTime
        public void AddTime()
        {
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("minecave/addtime", OnAddTimeHandle, false);
        }
        /// <summary>
        /// Reads no response data. It rebuilds the info panel from config and the cached mine entry
        /// for m_iBattleMineId, and refreshes the after-main panel only if it is visible.
        /// </summary>
        private void OnAddTimeHandle(List<Net.MsgData> listData)
        {
            //刷新信息面板
            MineConfigData mineData = Singleton<Table<MineConfigData>>.me.GetById(m_iBattleMineId);
            Mine netData = GetMineNetData(m_iBattleMineId);
            MineInfoPanel.SetMineData(mineData, netData);
            if (MineInfoPanel.IsVisible())
            {
                MineInfoPanel.UpdateShow();
            }
            UpdateAfterPanel(false);
        }//RewardSettle
        public void RewardSettle()
        {
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("minecave/settle", OnRewardSettleHandle, false);
        }
        /// <summary>
        /// After the rewards are received, re-points mineCaveDic to the shown cave, hides the info
        /// panel and refreshes or opens the after-main panel.
        /// </summary>
        private void OnRewardSettleHandle(List<Net.MsgData> listData)
        {
            UtilsRewards.ReceiveRewardsCallBack(listData);
            SetMineDic(mineAfterShowId);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.MineInfoPanel);
            UpdateAfterPanel();
        }

        /// <summary>
        /// Runs in order: attack count, off-hours cost, confirm replacing own mine, self labour
        /// cost, then the grid. Each step either calls the next directly or waits for a confirm
        /// dialog callback.
        /// </summary>
        public void StartBattle()
        {
            CheckAtkTimes();
        }//CheckAtkTimes
        private void CheckAtkTimes()
        {
            // With no attacks left, the buy prompt runs in challenge mode, and a successful
            // purchase resumes at CheckBattleTime.
            if (GetOverplusTimes(MineTimesType.Attack) <= 0)
            {
                Overplus(true);
            }
            else
            {
                CheckBattleTime();
            }
        }//CheckBattleTime
        private void CheckBattleTime()
        {
            if (IsOtherTime())//非开放时间
            {
                string str = Singleton<StringManager>.me.GetById(StringIndex.Name650);
                str = string.Format(str, GetOtherTimeCost());
                // Confirming calls OutTimeBack, which checks diamonds before continuing.
                PanelManage.me.ShowCommonTips_3(str, ErrorID.Def, OutTimeBack);
            }
            else
            {
                CheckIsHasMine();
            }
        }//IsOtherTime
        /// <summary>
        /// Server hours 0 through 5 count as off-hours; for example 05:59 is off-hours and 06:00 is
        /// not.
        /// </summary>
        private bool IsOtherTime()
        {
            int hour = Singleton<ServerTime>.me.ServerTime1.Hour;
            return hour >= 0 && hour < 6;
        }//CheckDiamond
        private bool CheckDiamond(int needDiamond)
        {
            long diamod = Singleton<UserData>.me.player.Diamond;
            return diamod >= needDiamond;
        }//GetOtherTimeCost
        private int GetOtherTimeCost()
        {
            return Singleton<MetaConfigManager>.me.GetItemById<int>(MetaConfigIndex.Name254);
        }//GetOccSelfLabourCost
        private int GetOccSelfLabourCost()
        {
            return Singleton<MetaConfigManager>.me.GetItemById<int>(MetaConfigIndex.Name255);
        }
        /// <summary>
        /// Checks only the off-hours cost here; the self labour step later checks the combined
        /// price.
        /// </summary>
        private void OutTimeBack()
        {
            if (CheckDiamond(GetOtherTimeCost()))
            {
                CheckIsHasMine();
            }
            else
            {
                string str = Singleton<StringManager>.me.GetById(StringIndex.Name1047);
                GameData.Ins.ShowTips(str, 2);
            }
        }//CheckIsHasMine
        /// <summary>
        /// A player who already holds a mine must confirm before attacking another; MineId 0 skips
        /// the prompt.
        /// </summary>
        private void CheckIsHasMine()
        {
            if (selfData.MineId != 0)
            {
                string str = Singleton<StringManager>.me.GetById(StringIndex.Name1528);
                PanelManage.me.ShowCommonTips_3(str, ErrorID.Def, OccupyMine);
            }
            else
            {
                OccupyMine();
            }
        }
        #endregion
        //CheckSelfLabour
        private void OccupyMine()
        {
            if (CheckSelfLabour())
            {
                string str = Singleton<StringManager>.me.GetById(StringIndex.Name1529);
                str = string.Format(str, GetOccSelfLabourCost());
                PanelManage.me.ShowCommonTips_OnlineReward(str, ErrorID.Def, OccupySelfLabourTipsBack);
            }
            else
            {
                GoToGrid();
            }
        }
        /// <summary>
        /// The price is the self labour cost plus, during off-hours, the off-hours cost, for
        /// example 50 + 20 = 70; the grid opens only if the diamonds cover it.
        /// </summary>
        private void OccupySelfLabourTipsBack()
        {
            int price = GetOccSelfLabourCost();
            if (IsOtherTime())
            {
                price += GetOtherTimeCost();
            }
            if (CheckDiamond(price))
            {
                GoToGrid();
            }
            else
            {
                string str = Singleton<StringManager>.me.GetById(StringIndex.Name1047);
                GameData.Ins.ShowTips(str, 2);
            }
        }
        /// <summary>
        /// True only when the player has a labour (id not 0) and that labour owns m_iBattleMineId
        /// in the shown cave; a mine absent from mineCaveDic gives false.
        /// </summary>
        private bool CheckSelfLabour()
        {
            Mine mineTemp = null;
            if (mineCaveDic != null)
            {
                mineCaveDic.TryGetValue(m_iBattleMineId, out mineTemp);
            }
            bool isHas = false;
            long labourId = Singleton<UserData>.me.player.Labour.Id;
            if (mineTemp != null)
            {
                isHas = labourId != 0 && mineTemp.MineOwner.LabourId == labourId;
            }
            return isHas;
        }
        /// <summary>
        /// A target owned by another player is a PvP fight: the instance and scene come from
        /// config, and the owner's data is fetched before the grid opens. A target missing from
        /// mineCaveDic opens the grid directly. A target owned by the player only logs an error.
        /// </summary>
        private void GoToGrid()
        {
            Mine mineTemp = null;
            if (mineCaveDic != null)
            {
                mineCaveDic.TryGetValue(m_iBattleMineId, out mineTemp);
            }
            m_bIsPvp = false;
            if (mineTemp != null)
            {
                if (mineTemp.MineOwner.Pid != Singleton<UserData>.me.player.User.Pid)
                {
                    m_bIsPvp = true;
                    int instanceId = Singleton<Table<MineConfigData>>.me.GetById(m_iBattleMineId).InstanceId;
                    InstanceData data = Singleton<Table<InstanceData>>.me.GetById(instanceId);
                    m_sSceneName = data.SceneId1;
                    m_iInstanceId = instanceId;
                    Debuger.LogWarning("GoToGrid:Id(" + mineTemp.Id + "),InstanceId(" + mineTemp.InstanceId + ")");
                    SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("minecave/owner", GoToGridOnPlayerInfoHandle, false,
                        UrlParam.GenParams("pid", mineTemp.MineOwner.Pid));
                }
                else
                {
                    Debuger.LogError("Error! can't fight with self");
                }
            }
            else
            {
                Debuger.LogWarning("GoToGrid:InstanceId(" + m_iInstanceId + "),m_iBattleMineId(" + m_iBattleMineId + ")");
                GoToGridSwitch();
            }
        }

        /// <summary>
        /// Hides the info and after-main panels, sets the scene type so the battle result returns
        /// to the mine, sets the grid type and opens the mine attack grid.
        /// </summary>
        private void GoToGridSwitch()
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.MineInfoPanel);
            AfterMainPanel.SetVisible(false);
            GameData.Ins.SceneTypeEnum = EnumType.SceneTypeEnum.Battle_Result_To_Mine;
            DataMgr.DataManager.getGridData().m_gridType = GridType.MineAttackGrid;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GridMineAttackGrid);
        }

        /// <summary>
        /// Stores the Pvp data from the first owner ack only, then opens the grid; with no matching
        /// ack the grid is not opened.
        /// </summary>
        private void GoToGridOnPlayerInfoHandle(List<Net.MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_MINECAVE_OWNER))
                {

                    MineOwnerResp netData = Net.MsgJson.JsonDeserializeObject<MineOwnerResp>(listData[i].Data);
                    m_PvpEnemyData = netData.Pvp;
                    GoToGridSwitch();
                    break;
                }
            }
        }

        #region 其他处理
        /// <summary>
        /// Takes the first four digits of the mine id, for example 100107 gives cave 1001.
        /// </summary>
        public int GetCaveIdByMineId(int mineId)
        {
            string strid = mineId.ToString();
            return int.Parse(strid.Substring(0, 4));
        }
        /// <summary>
        /// The page is the suffix after the four cave digits divided by 5 and rounded up: suffix 7
        /// gives page 2, suffix 10 page 2, and suffix 11 page 3.
        /// </summary>
        public int GetPageNumByMineId(int mineId)
        {
            string strid = mineId.ToString();
            int len = strid.Length;
            int tmpId = int.Parse(strid.Substring(4, len - 4));
            int pagenum = tmpId / 5;
            if (tmpId % 5 != 0)
            {
                pagenum++;
            }
            return pagenum;
        }
        #endregion

        #region 领取奖励--列表数据
        public void ReceiveReward(int id)
        {
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("minecave/reward", OnReceiveRewardHandle, false,
                UrlParam.GenParams("id", id));
        }

        /// <summary>
        /// An empty response shows a tip and stops. Otherwise each id in ReadList is marked read if
        /// it is present in m_dicRewards, absent ids are skipped, the reward tab is shown, and the
        /// list is passed on to the mail data handler.
        /// </summary>
        private void OnReceiveRewardHandle(System.Collections.Generic.List<Net.MsgData> listData)
        {
            if (listData.Count == 0)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name1545), 2);
                return;
            }
            for (int i = 0; i < listData.Count; i++)
            {

                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_MINECAVE_READ_REWARD))
                {

                    MineRewardReadResp netData = Net.MsgJson.JsonDeserializeObject<MineRewardReadResp>(listData[i].Data);
                    int[] result = netData.ReadList;
                    for (int j = 0; j < result.Length; j++)
                    {
                        if (m_dicRewards.ContainsKey(result[j]))
                        {
                            m_dicRewards[result[j]].IsRead = true;
                        }
                    }
                    GotoCheckRewardPanel(MineRewardTabType.Reward);
                    DataMgr.DataManager.getMailData().OnGOMailBackHandle(listData);
                }
            }
        }

        #endregion

        #region MyRegion

        public PlayerMine getMineData()
        {
            return selfData;
        }

        #endregion

        #region 矿洞事件

        public void SendGetEvents()
        {
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("minecave/event", OnEventsHandle, false);
        }
        /// <summary>
        /// Replaces the stored events and refreshes the occupied event view only when the info
        /// panel is visible.
        /// </summary>
        private void OnEventsHandle(List<Net.MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_MINECAVE_EVENTS))
                {
                    MineEventResp netData = Net.MsgJson.JsonDeserializeObject<MineEventResp>(listData[i].Data);
                    mineEvents = netData.MineEvent;
                    if (MineInfoPanel.IsVisible())
                    {
                        MineInfoPanel.UpdateOccupiedEvent();
                    }
                }
            }
        }
        public MineEvent[] GetEvents()
        {
            return mineEvents;
        }

        #endregion

        #region 图标显示
        /// <summary>
        /// Icon name by bonus count: 3 gives Icon12, 4 or 5 give Icon13, and any other value gives
        /// an empty string.
        /// </summary>
        public string GetAddIcon(int addNum)
        {
            string typeName = string.Empty;
            switch (addNum)
            {
                case 3:
                    typeName = "Icon12";
                    break;
                case 4:
                case 5:
                    typeName = "Icon13";
                    break;
            }
            return typeName;
        }
        #endregion

        #region Panel
        /// <summary>
        /// Each access looks the panel up from PanelManage instead of caching it.
        /// </summary>
        private UiMineInfomation MineInfoPanel
        {
            get { return UI.PanelManage.me.GetPanel<UI.UiMineInfomation>(UI.PanelID.MineInfoPanel); }
        }
        private UiMineAfterMain AfterMainPanel
        {
            get { return UI.PanelManage.me.GetPanel<UI.UiMineAfterMain>(UI.PanelID.MineAfterMainPanel); }
        }
        private UiMineMain MainPanel
        {
            get { return UI.PanelManage.me.GetPanel<UI.UiMineMain>(UI.PanelID.MineMainPanel); }
        }
        private UiMineReward MineRewardPanel
        {
            get { return UI.PanelManage.me.GetPanel<UI.UiMineReward>(UI.PanelID.MineRewardPanel); }
        }
        #endregion
    }
}
