/*
 * Keeps the client state for the cross-server arena screens and sends the HTTP requests that fill
 * it. Each Send method posts to a route through HttpMgr and names a private handler for the reply.
 * Most handlers scan the returned message list for one ack id, deserialize that payload into a
 * field such as mArenaRand, mArenaLog or mArenaTopData, and then open or refresh the panel that
 * reads the field. The data must therefore be stored before the panel switch. The diamond and
 * glory setters share one registered callback. getMyRank remembers the rank from its last call so
 * it can raise isShowRefEffect when the rank changes, and two static helpers map a rank position
 * to a glory table row.
 */
using Holoville.HOTween;
using UnityEngine;
using System.Collections.Generic;
using System;
using DataMgr;
using BattleInterface;
using BattleClient;
using UI;
using Net;
using Net.Data;
using System.Linq;
using Common;
using EnumType;

namespace Client.Data
{
    public class UiArenaOnlineData
    {
        /// <summary>
        /// UiArenaOnlineRecordPanel sets this to false in onShow and back to true in onHide.
        /// </summary>
        public bool isCanMove = true;
        public Net.Data.ArenaRand mArenaRand;
        public int mId;
        public int mRankPos;
        /// <summary>
        /// One callback slot, shared by the diamondNum and gloryNum setters. SetSystemAction
        /// replaces whatever was there before, and ResetAction empties it.
        /// </summary>
        Action updateDiaon;
        long DiamondNum;
        public Net.Data.TopData sweepData;//玩家数据
        public bool isShowRefEffect;
        long  GloryNum;
        /// <summary>
        /// The starting value is negative, so the first getMyRank call cannot raise
        /// isShowRefEffect, because every change check requires a previous rank of 0 or more.
        /// </summary>
        int _myRank = -10;
        /// <summary>
        /// When this is 0, SendGetAllReward returns without sending a request.
        /// </summary>
        public int JiFenNum;
        public Net.Data.ArenaBattleFinish battleFinishData;
        public Net.Data.ArenaOnLineBattleStartBack battleStartData;
        public int gloryChanged;
        public Net.Data.TopData enemyData;
        public RankType rankShowType;

        public Net.Data.ArenaLog mArenaLog;

        public List<BattleClient.BattleServerCard> ReplayTarget;
      
        public Net.Data.ArenaTopOnline mArenaTopData;

        public Net.Data.ArenaPvp mArenaTipsData;

        /// <summary>
        /// SendPlayerInfoMsg sets this to index - 1, and OnPlayerInfoHandle copies it into
        /// mArenaTipsData.Position.
        /// </summary>
        public int myServerRank;

        /// <summary>
        /// Stores the type from SendChangeRivalMsg so the asynchronous OnRivalHandle can tell
        /// whether a type-1 refresh was requested.
        /// </summary>
        int refType;

        /// <summary>
        /// One-shot callback. OnRivalHandle invokes it after storing mArenaRand and then clears it,
        /// so a second reply does not run it again.
        /// </summary>
        public Action backDo;

        public long diamondNum
        {
            get
            {
                return DiamondNum;
            }
            set
            {
                // The value is stored before the callback runs, so the callback reads the new
                // amount. It fires on every assignment, even when the value is unchanged.
                DiamondNum = value;
                if (updateDiaon != null)
                {
                    updateDiaon();
                }
            }
        }

        public long gloryNum
        {
            get
            {
                return GloryNum;
            }
            set
            {
                GloryNum = value;
                if (updateDiaon != null)
                {
                    updateDiaon();
                }
            }
        }

        public void SetSystemAction(Action action)
        {
            updateDiaon = action;
        }

        public void ResetAction()
        {
            updateDiaon = null;
        }

        /// <summary>
        /// Returns an empty string when the channel list is null or has no key for the id. The list
        /// is keyed by the id as a string. Otherwise the result is the localized template filled
        /// with serverId, followed by the channel name in parentheses. For example, id 12 with
        /// channel name "A" gives the formatted template plus "(A)".
        /// </summary>
        public string GetServerName(int serverId)
        {
            string name = string.Empty;

            Dictionary<string, ChannelInfo> servers = GameData.Ins.m_msgChannelList ?? new Dictionary<string, ChannelInfo>();

            if (servers.ContainsKey(serverId.ToString()))
            {
                var serverInfo = servers[serverId.ToString()];
                name = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name735), serverId) + "(" + serverInfo.Name + ")";
            }
            return name;
        }

        /// <summary>
        /// Returns true, and shows the localized tip, when the player has no cross-arena record,
        /// has no defence lineup, or has a defence lineup whose power sums to 0. The checks are
        /// chained in this order because getDefendFP dereferences DefenseEmbattle without a null
        /// check. It may run only after the first two tests have passed.
        /// </summary>
        public bool IsNeedSetDefend()
        {
            bool isSet = false;
            if (Singleton<UserData>.me.player.CrossArena == null)
            {
                isSet = true;
            }
            else
            if (Singleton<UserData>.me.player.CrossArena.DefenseEmbattle == null)
            {
                isSet = true;
            } 
            else
            if (getDefendFP() == 0)
            {
                isSet = true;
            }

            if (isSet)
            {
                UI.PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1413), UI.ErrorID.Def);
            }

            return isSet;
        }

        #region 领取竞技场奖励
        public void SendMsgGetReward(int id)
        {
            // Sends the reward id as the "id" parameter. The single reward and the claim-all
            // request share OnRewardFinish.
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("cross/reward", OnRewardFinish, false, new UrlParam[]{
                UrlParam.GenParams("id",id)});
        }

        public void SendGetAllReward()
        {
            if (JiFenNum == 0)
            {
                return;
            }
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("cross/rewardall",OnRewardFinish,
                false,new UrlParam[]{});
        }

        /// <summary>
        /// First clears the mail item list and the call-reward card list, so the reward popup shows
        /// only what this reply granted. It then dispatches each message by id. Carnival, arena
        /// position reward, star prize and daily bit set replies update player state directly.
        /// Currency, item, equipment and level replies are turned into display items, and new cards
        /// go to the card list. Finally it plays a sound, rebuilds and opens the mail reward panel,
        /// and refreshes the points reward list.
        /// </summary>
        private void OnRewardFinish(List<MsgData> allData)
        {
            DataManager.getMailData().mItemList.Clear();
            DataManager.getCallRewardData().mCardList.Clear();

            for (int i = 0; i < allData.Count; i++)
            {
                int msgId = allData[i].MsgId;

                // Messages with an id not listed in this chain are skipped without any effect.
                if (msgId == Convert.ToInt32(MsgId.ACK_CARNIVAL))
                {
                    var msg = MsgJson.JsonDeserializeObject<CarnivalMsg>(allData[i].Data);
                    Singleton<UserData>.me.player.Event.Carnivals = msg.Carnivals;
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_ARENA_POS))
                {
                    var eventData = MsgJson.JsonDeserializeObject<ArenaPosReward>(allData[i].Data);
                    Singleton<UserData>.me.player.Arena.Reward = eventData;
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_ITEM))
                {
                    var eventData = MsgJson.JsonDeserializeObject<Net.Data.Item>(allData[i].Data);
                    // The item row is looked up by the id in the reply, and the shown count is the
                    // Changed amount, not the new total.
                    Utils.AddToArrayList(new Item()
                    {
                        count = eventData.Changed,
                        ShowName = true,
                        item = Singleton<Table<ItemData>>.me.GetById(eventData.Id)
                    }, DataManager.getMailData().mItemList);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_COIN))
                {
                    var eventData = MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);
                    var coinItem = Utils.CreateClientItem(eventData.Changed, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577),
                        "JinBi01", 10000, true, 1);
                    Utils.AddToArrayList(coinItem, DataManager.getMailData().mItemList);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_DIAMOND))
                {
                    var eventData = MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);
                    // A diamond item is added only for a positive change. The other currency
                    // branches add an item whatever the sign of Changed.
                    if (eventData.Changed > 0)
                    {
                        var coinItem = Utils.CreateClientItem(eventData.Changed, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578),
                        "ZuanShi01", 10001, true, 1);
                        Utils.AddToArrayList(coinItem, DataManager.getMailData().mItemList);
                    }
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_VIGOUR))
                {
                    var eventData = MsgJson.JsonDeserializeObject<VigourChange>(allData[i].Data);
                    var coinItem = Utils.CreateClientItem(eventData.Changed, 100010, Singleton<StringManager>.me.GetById(StringIndex.Name582),
                        "TiLi01", 10000, true, 1);
                    Utils.AddToArrayList(coinItem, DataManager.getMailData().mItemList);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_LEVEL_AND_EXP))
                {
                    var eventData = MsgJson.JsonDeserializeObject<CardLevelAndExp>(allData[i].Data);
                    var coinItem = Utils.CreateClientItem(eventData.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581),
                        "100001", 10000, true, 1);
                    Utils.AddToArrayList(coinItem, DataManager.getMailData().mItemList);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_TEAM_LEVEL))
                {
                    // A team level reply builds the same display item as a card level and
                    // experience reply, from its Changed value.
                    var eventData = MsgJson.JsonDeserializeObject<CardLevelAndExp>(allData[i].Data);
                    var coinItem = Utils.CreateClientItem(eventData.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581),
                        "100001", 10000, true, 1);
                    Utils.AddToArrayList(coinItem, DataManager.getMailData().mItemList);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_COIN_GLORYCOIN))
                {
                    var eventData = MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);
                    var coinItem = Utils.CreateClientItem(eventData.Changed, 100008, Singleton<StringManager>.me.GetById(StringIndex.Name1410),
                        "RongYaoBi01", 10000, true, 1);
                    Utils.AddToArrayList(coinItem, DataManager.getMailData().mItemList);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_NEW_CARD))
                {
                    var eventData = MsgJson.JsonDeserializeObject<NewCard>(allData[i].Data);
                    // A new card goes to the crusade data and also to the call-reward card list,
                    // which was cleared at the top of this handler.
                    DataManager.getCrusadeData().AddCarditem(eventData, true);
                    DataManager.getCallRewardData().mCardList.Add(eventData);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_STAR_PRIZE))
                {
                    var eventData = MsgJson.JsonDeserializeObject<InstanceStarMsg>(allData[i].Data);
                    Singleton<UserData>.me.player.Instance.StarPrize[eventData.Id] = eventData.Value;
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_NEW_EQUIP))
                {
                    var eventData = MsgJson.JsonDeserializeObject<NewEquip>(allData[i].Data);
                    Utils.AddToArrayList(new Equip()
                    {
                        equip = eventData.Equip,
                        item = Singleton<Table<ItemData>>.me.GetById(eventData.Equip.EquipId),
                        count = 1,
                        ShowName = true
                    }, DataManager.getMailData().mItemList);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_CROSS_BITSETUPDATE))
                {
                    var eventData = MsgJson.JsonDeserializeObject<Net.Data.TowerStepReward>(allData[i].Data);
                    // Sets the returned bit before UpdateList runs at the end of the handler, so
                    // the refreshed points list reads the new bit set.
                    Singleton<UserData>.me.player.CrossArena.DailyRewardBitSet.Set(eventData.Bit);
                }
            }

            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0011");
            var mailRewardPanel = PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel);
            // ClearUI runs before UpdateUIList so the panel is rebuilt only from the lists filled
            // above.
            mailRewardPanel.ClearUI();
            mailRewardPanel.UpdateUIList();
          
            // The reward panel is opened only after both lists are complete.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel, null, true);

            var onlinePanel = PanelManage.me.GetPanel<UiArenaOnlineJiFenReward>(PanelID.ArenaOnlineJifen);
            onlinePanel.UpdateList();
        }
        #endregion

        #region 战报
        public void SendBattleLogMsg()
        {
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("cross/logs", OnBattleLogHandle,false);
        }

        /// <summary>
        /// Replaces mArenaLog with the reply. A null Logs is swapped for an empty list so that
        /// UiArenaOnlineRecordPanel.UpdateGridList can iterate it. The record panel opens only when
        /// the log ack is present, and only after the data is stored and sorted.
        /// </summary>
        void OnBattleLogHandle(List<MsgData> listData) {

            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_CROSS_ARENA_LOGS))
                {
                    mArenaLog = MsgJson.JsonDeserializeObject<Net.Data.ArenaLog>(listData[i].Data);

                    if (mArenaLog.Logs != null)
                    {
                        // Reorders the logs with Utils.CompareByRecorddata before the record panel
                        // builds its rows from this list.
                        mArenaLog.Logs.Sort(Utils.CompareByRecorddata);
                    }
                    else
                    {
                        mArenaLog.Logs = new List<Net.Data.ArenaLogItem>();
                    }

                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaOnlineRecordPanel, null, true);
                }
            }
        }
        #endregion

        #region 已读
        public void SendReadlog()
        {
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("arena/readlog", onReadLogHandle, false);
        }

        void onReadLogHandle(List<MsgData> listData)
        {
            // Clears the new-log flag on any reply, without reading the messages, and assumes
            // mArenaRand is already loaded.
            mArenaRand.HasNewLog = false;
        }
        #endregion

        #region 购买挑战次数
        public void SendBuyTiems()
        {
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("cross/buytimes", BuyTimesBack, false);
        }

        /// <summary>
        /// The daily attack limit is the base GameData.m_ArenaOnlineTimes plus the Glory value of
        /// the VIP table row looked up by the player's Vip through the "Level" key. For example, a
        /// base of 5 and a Glory value of 3 give 8.
        /// </summary>
        public int maxAttackTimes
        {
            get
            {
                return GameData.m_ArenaOnlineTimes + Singleton<Table<VipData>>.me.GetByStrId(Singleton<UserData>.me.player.Vip, "Level").Glory;
            }
        }

        void BuyTimesBack(List<MsgData> datas)
        {
            // The reply content is not read. Both calls go to the ArenaOnline panel, with
            // UpdateAttackTimes first and then BuyTimes(null).
            PanelManage.me.GetPanel<UiArenaOnlinePanel>(PanelID.ArenaOnline).UpdateAttackTimes();
            PanelManage.me.GetPanel<UiArenaOnlinePanel>(PanelID.ArenaOnline).BuyTimes(null);
        }
        #endregion

        #region 联服天梯排行榜

        public void SendAllTopMsg(int type) {
            
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("cross/rank", OnTopHandle, false,
                new UrlParam[]{UrlParam.GenParams("type",type)});
        }

        void OnTopHandle(List<MsgData> listData) {

            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_CROSS_ARENA_RANK))
                {
                    // The panel reference is fetched after the data is stored. UpdateGridList runs
                    // after the switch, so the ranking grid is built from this fresh mArenaTopData
                    // while the panel is open.
                    mArenaTopData = MsgJson.JsonDeserializeObject<Net.Data.ArenaTopOnline>(listData[i].Data);
                    
                    var onLinePanel = PanelManage.me.GetPanel<UiArenaOnlineRankingPanel>(PanelID.ArenaOnlineRanking);
                    
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaOnlineRanking, null, true);

                    onLinePanel.UpdateGridList();
                }
            }
        }
        #endregion

        #region 联服天梯查看信息
        /// <summary>
        /// Works locally, with no request. It builds mArenaTipsData from the PvpData entry whose
        /// Pid matches and skips null slots. With duplicates the last match wins. With no match,
        /// mArenaTipsData keeps its earlier value, but the info panel still opens. Win times come
        /// from mArenaRand.Players, and power comes from TotalFP.
        /// </summary>
        public void LookPlayerInfo(int pid, int pos)
        {
            for (int j = 0; j < mArenaRand.PvpData.Length; j++)
            {
                if (mArenaRand.PvpData[j] == null)
                {
                    continue;
                }
                if (mArenaRand.PvpData[j].Pid == pid)
                {
                    mArenaTipsData = new ArenaPvp();
                    mArenaTipsData.Pvp = mArenaRand.PvpData[j];
                    mArenaTipsData.Position = pos;
                    mArenaTipsData.WinTimes = GetWinTimes(pid);
                    mArenaTipsData.Fb = mArenaRand.PvpData[j].TotalFP;
                }
            }
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaOnlinePlayerinfo, null, true);
        }

        public void SendPlayerInfoMsg(int pid,int index) {
            // Converts the 1-based list index to the stored 0-based Position. For example, index 3
            // stores 2, which getMyRank would show again as 2 + 1.
            myServerRank = index - 1;
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("cross/info",
                 OnPlayerInfoHandle,false,new UrlParam[]{UrlParam.GenParams("pid",pid)});
        }

        /// <summary>
        /// Only the first matching message is used, because of the break. Its power is copied from
        /// Pvp.TotalFP before the info panel opens.
        /// </summary>
        void OnPlayerInfoHandle(List<MsgData> listData) {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_CROSS_ARENA_PVP))
                {
                    var pvpInfo = MsgJson.JsonDeserializeObject<ArenaPvp>(listData[i].Data);
                    mArenaTipsData = pvpInfo;
                    mArenaTipsData.Position = myServerRank;
                    mArenaTipsData.Fb = pvpInfo.Pvp.TotalFP;
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaOnlinePlayerinfo, null, true);
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the first non-null PvpData entry with a matching Pid, or null when none matches.
        /// </summary>
        public Net.Data.PvpData getpvpdata(int pid)
        {
            for (int j = 0; j < mArenaRand.PvpData.Length; j++)
            {
                if (mArenaRand.PvpData[j] == null)
                {
                    continue;
                }
                if (mArenaRand.PvpData[j].Pid == pid)
                {
                  return mArenaRand.PvpData[j];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first matching player's WinTimes, or 0 when no player in mArenaRand.Players
        /// has that Pid.
        /// </summary>
        private int GetWinTimes(int pid)
        {
            for (int i = 0; i < mArenaRand.Players.Length; i++)
            {
                if (mArenaRand.Players[i].Pid == pid)
                {
                    return mArenaRand.Players[i].WinTimes;
                }
            }
            return 0;
        }
        #endregion

        /// <summary>
        /// Returns Position + 1 from TopData, which turns the 0-based position into a 1-based rank.
        /// When the cross-arena record or TopData is missing, it returns 10001. Each branch raises
        /// isShowRefEffect if the remembered rank is 0 or more and differs from the new one, then
        /// stores the new one. For example, a remembered 5 and a Position of 2 return 3 and raise
        /// the flag. This method only sets the flag and does not clear it.
        /// </summary>
        public int getMyRank()
        {
            if (Singleton<UserData>.me.player.CrossArena == null)
            {
                if (_myRank >= 0 && _myRank != 10001)
                {
                    isShowRefEffect = true;
                }
                _myRank = 10001;
                return 10001;
            }
            if (Singleton<UserData>.me.player.CrossArena.TopData == null)
            {
                if (_myRank >= 0 && _myRank != 10001)
                {
                    isShowRefEffect = true;
                }
                _myRank = 10001;
                return 10001;
            }
            if (_myRank >= 0 && _myRank != Singleton<UserData>.me.player.CrossArena.TopData.Position + 1)
            {
                isShowRefEffect = true;
            }
            _myRank = Singleton<UserData>.me.player.CrossArena.TopData.Position + 1;
            return _myRank;
        }

        public void SendChangeRivalMsg(int type, Action _backDo)
        {
            // The callback and the type are stored before the request is sent, because
            // OnRivalHandle reads both when the reply arrives.
            backDo = _backDo;
            refType = type;
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("cross/rand", OnRivalHandle, false,new UrlParam[]{UrlParam.GenParams("type",type)});
        }

        /// <summary>
        /// A type-1 request raises isShowRefEffect whatever the reply contains. The rival ack
        /// replaces mArenaRand, and its Players are copied to a list, sorted with
        /// Utils.CompareByTopdata and written back as an array. backDo then runs once even if no
        /// rival ack arrived.
        /// </summary>
        void OnRivalHandle(List<MsgData> listData)
        {
            if (refType == 1)
            {
                isShowRefEffect = true;
            }
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_CROSS_ARENA_RAND))
                {
                    mArenaRand = MsgJson.JsonDeserializeObject<Net.Data.ArenaRand>(listData[i].Data);
                    List<TopData> listTopdata = new List<TopData>();
                    for (int j = 0; j < mArenaRand.Players.Length; j++)
                    {
                        listTopdata.Add(mArenaRand.Players[j]);
                    }
                    listTopdata.Sort(Utils.CompareByTopdata);
                    mArenaRand.Players = listTopdata.ToArray();
                }
            }
            if (backDo != null)
            {
                backDo();
                backDo = null;
            }
        }

        /// <summary>
        /// Adds up the Fp of every non-null card in each PvpData entry with a matching Pid, and
        /// returns 0 when none matches. This sum comes from the cards, while LookPlayerInfo uses
        /// TotalFP.
        /// </summary>
        public int GetFb(int pid) {
            int fb = 0;
            for (int j = 0; j < mArenaRand.PvpData.Length; j++)
            {
                if (mArenaRand.PvpData[j] == null)
                {
                    continue;
                }
                if (mArenaRand.PvpData[j].Pid == pid)
                {
                    for (int i = 0; i < mArenaRand.PvpData[j].Cards.Length; i++)
                    {
                        if (mArenaRand.PvpData[j].Cards[i] != null)
                        {
                            fb += mArenaRand.PvpData[j].Cards[i].Fp;
                        }
                    }
                }
            }
            return fb;
        }
        /// <summary>
        /// Joins GameData.Ins.m_gridTempArr into dash-separated strings by index. Indices 0 to 5
        /// become heros, 6 to 10 become animals, and 11 onward become helps. For example, twelve
        /// entries 1 to 12 give "1-2-3-4-5-6", "7-8-9-10-11" and "12". With fewer than 12 entries,
        /// helps stays empty.
        /// </summary>
        public void SendEmbattleMsg()
        {
            string hero = string.Empty;
            string animals = string.Empty;
            string ba = "100001";
            string help = string.Empty;
            for (int i = 0; i < GameData.Ins.m_gridTempArr.Length; i++)
            {
                if (i < 6)
                {
                    if (i != 0)
                    {
                        hero = hero + "-" + GameData.Ins.m_gridTempArr[i];
                    }
                    else
                    {
                        hero = GameData.Ins.m_gridTempArr[i].ToString();
                    }
                }
                else if (i < 11)
                {
                    if (i != 6)
                    {
                        animals = animals + "-" + GameData.Ins.m_gridTempArr[i];
                    }
                    else
                    {
                        animals = GameData.Ins.m_gridTempArr[i].ToString();
                    }
                }
                else if (i != 11)
                {
                    help = help + "-" + GameData.Ins.m_gridTempArr[i];
                }
                else
                {
                    help = GameData.Ins.m_gridTempArr[i].ToString();
                }
            }
           
            // The initial value of ba is replaced by the currently selected god id before the
            // request is built.
            ba = GameData.Ins.mCurrentGridSelectGodId.ToString();
           
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("cross/embattle",
                OnEmbattleHandle, false, new UrlParam[] {
                    UrlParam.GenParams("heros",hero),
                    UrlParam.GenParams("animals",animals),
                    UrlParam.GenParams("ba",ba),
                    UrlParam.GenParams("helps",help)});

        }

        /// <summary>
        /// Saves the returned lineup as the defence lineup only when a cross-arena record exists.
        /// getDefendFP and IsNeedSetDefend read it later. The two panel switches then run whether
        /// or not the ack was present.
        /// </summary>
        void OnEmbattleHandle(List<MsgData> listData) {

            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_CROSS_EMBATTLE))
                {
                    var embattle = MsgJson.JsonDeserializeObject<Net.Data.EmbattleS>(listData[i].Data);
                    if (Singleton<UserData>.me.player.CrossArena != null)
                    {
                        Singleton<UserData>.me.player.CrossArena.DefenseEmbattle = embattle.Embattle;
                    }
                }
            }

            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.GridEnemyCheck, null, true);

            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.Null, null, false);
        }
        #region 联服天梯阵容
        /// <summary>
        /// Returns 0 when there is no cross-arena record. Otherwise it adds card.card.Fp for each
        /// hero and help id, found through GetSingleCard, and each animal id, found through
        /// GetSingleGodCard. Ids with no card and null arrays are skipped. DefenseEmbattle must be
        /// non-null, which IsNeedSetDefend checks before calling.
        /// </summary>
        public int getDefendFP()
        {
            if (Singleton<UserData>.me.player.CrossArena == null)
            {
                return 0;
            }
            Net.Data.EmbattleBase embattle = Singleton<UserData>.me.player.CrossArena.DefenseEmbattle;
            int fp = 0;
            if (embattle.Heros != null)
            {
                for (int i = 0; i < embattle.Heros.Length; i++)
                {
                    Card card = Singleton<CardList>.me.GetSingleCard(embattle.Heros[i]);
                    if (card != null)
                    {
                        fp += card.card.Fp;
                    }
                }
            }
            if (embattle.Helps != null)
            {
                for (int i = 0; i < embattle.Helps.Length; i++)
                {
                    Card card = Singleton<CardList>.me.GetSingleCard(embattle.Helps[i]);
                    if (card != null)
                    {
                        fp += card.card.Fp;
                    }
                }
            }
            if (embattle.Animals != null)
            {
                for (int i = 0; i < embattle.Animals.Length; i++)
                {
                    Card card = Singleton<CardList>.me.GetSingleGodCard(embattle.Animals[i]);
                    if (card != null)
                    {
                        fp += card.card.Fp;
                    }
                }
            }
            return fp;
        }
        #endregion

        #region 荣耀等级
        /// <summary>
        /// Returns the first table row whose LevelTop to LevelBottom range, both ends included,
        /// contains pos, or null when no row does. For example, a row spanning 1 to 10 matches pos
        /// 10. If ranges overlap, the earlier row in table order wins.
        /// </summary>
        public static GloryLanData gloryLanData(int pos)
        {
            foreach (var item in Singleton<Table<GloryLanData>>.me.datas)
            {
                if (item.LevelTop <= pos && pos <= item.LevelBottom)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Uses the same inclusive range match as gloryLanData, but against the GloryIntData table.
        /// </summary>
        public static GloryIntData gloryIntData(int pos)
        {
            foreach (var item in Singleton<Table<GloryIntData>>.me.datas)
            {
                if (item.LevelTop <= pos && pos <= item.LevelBottom)
                {
                    return item;
                }
            }
            return null;
        }
        #endregion

    }
}
