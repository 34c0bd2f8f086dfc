/*
 * Client-side arena logic that sends HTTP requests through HttpMgr and applies the replies to this
 * object, to UserData.me.player.Arena or to arena panels. Each Send method names a callback, and
 * most callbacks scan the returned message list for one message id, deserialize its JSON, store
 * the result and then open or refresh a panel. mArenaRand is filled by the rival request and later
 * read by LookPlayerInfo, GetWinTimes, GetFb and onReadLogHandle, so a rival list must have
 * arrived before those run. Rank-reward state comes from a bit mask in the player's arena reward
 * data, which GetArenaPosRewardType and CheckPaiMingRewardRed turn into display states.
 */
using BattleClient;
using DataMgr;
using Net;
using Net.Data;
using SLG;
using System;
using System.Collections.Generic;
using UI;
using UnityEngine;

namespace Client.Data
{
    public class UiArenaData
    {
        /// <summary>
        /// 队长IdRef指向
        /// </summary>
        public const int SYSTEM_REF_ID = 11;

        /// <summary>
        /// Null until OnRivalHandle has run; LookPlayerInfo, GetWinTimes, GetFb and onReadLogHandle
        /// read its members directly.
        /// </summary>
        public ArenaRand mArenaRand;
        public ArenaTop mArenaTopData;
        public ArenaPvp mArenaTipsData;
        public ArenaLog mArenaLog;
        public int mId;
        public int mRankPos;

        public string RefreshTime;
        /// <summary>
        /// Hour of day, 0 to 23, that CalcTime treats as the daily shop refresh boundary.
        /// </summary>
        private int nTimeRefresh = 21;
        public int ShopRefJifen;

        public ArenaHistoryTop mHisTopData;
        public bool mIsTop;

        public TopData enemyData;
        public int laseData;

        public List<BattleServerCard> ReplayTarget;
        public bool isFromJewHoe;
        /// <summary>
        /// Set by SendbuyTimesMsg and read by OnBuyTimesHandle when the reply arrives; since it is
        /// one field, a second purchase request sent before the first reply overwrites the choice.
        /// </summary>
        private bool IsToChallge;

        public void Init()
        {
             
        }

        /// <summary>
        /// Walks table ids 1 to Count and returns the first row whose LevelTop to LevelBottom range
        /// holds the 1-based rank Position + 1; for example Position 0 gives rank 1, which matches
        /// a row with LevelTop 1 and LevelBottom 10. Returns null when no row covers the rank.
        /// </summary>
        public ArenaData GetPointReward()
        {
            var lstAll = Table<ArenaData>.me.GetAllData();
            for (int i = 0; i < lstAll.Count; i++)
            {
                // Looks rows up by id rather than by list index, so it relies on ids running from
                // 1 without gaps.
                var data = Table<ArenaData>.me.GetById(i + 1);
                if (UserData.me.player.Arena.TopData.Position + 1 >= data.LevelTop &&
                    UserData.me.player.Arena.TopData.Position + 1 <= data.LevelBottom)
                {
                    return data;
                }
            }

            return null;
        }


        public void SendChangeRivalMsg()
        {
            HttpMgr.me.SendMsg("arena/rand", OnRivalHandle);
        }

        private void OnRivalHandle(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_ARENA_RAND))
                {
                    // Assigned before the loop below because GetFb searches mArenaRand.PvpData,
                    // which must already hold this reply.
                    mArenaRand = MsgJson.JsonDeserializeObject<ArenaRand>(listData[i].Data);

                    var players = new List<TopData>();
                    for (int j = 0; j < mArenaRand.Players.Length; j++)
                    {
                        // Fills each player's Fp with the TotalFP of the matching PvpData entry,
                        // or 0 when none matches, so the sort below can compare on it.
                        mArenaRand.Players[j].Fp = GetFb(mArenaRand.Players[j].Pid);
                        players.Add(mArenaRand.Players[j]);
                    }
                    
                    // Sorts a copied list with Utils.CompareByTopdata and writes it back as the
                    // array the arena panel lists.
                    players.Sort(Utils.CompareByTopdata);
                    mArenaRand.Players = players.ToArray();
                    UIArena panel = PanelManage.me.GetPanel<UIArena>(PanelID.ArenaPanel);
                    panel.UpdateList();
                }
            }
        }

        public void SendEmbattleMsg()
        {
            string sHero = string.Empty;
            string sAnimal = string.Empty;
            string sBa = "100001";
            string sHelp = string.Empty;
            // Joins grid slots with dashes into three groups: indexes 0 to 5 form heros, 6 to 10
            // animals, and 11 onward helps. For example slots 0 to 5 holding 5, 7, 0, 0, 0, 0 give
            // heros "5-7-0-0-0-0". A group whose slots lie past the array's end stays empty.
            for (int i = 0; i < GameData.Ins.m_gridTempArr.Length; i++)
            {
                if (i < 6)
                {
                    // The first slot of each group is assigned instead of appended, so the string
                    // has no leading dash.
                    if (i != 0) sHero += "-" + GameData.Ins.m_gridTempArr[i];
                    else sHero = GameData.Ins.m_gridTempArr[i].ToString();
                }
                else if (i < SYSTEM_REF_ID)
                {
                    if (i != 6) sAnimal += "-" + GameData.Ins.m_gridTempArr[i];
                    else sAnimal = GameData.Ins.m_gridTempArr[i].ToString();
                }
                else
                {
                    if (i != SYSTEM_REF_ID) sHelp += "-" + GameData.Ins.m_gridTempArr[i];
                    else sHelp = GameData.Ins.m_gridTempArr[i].ToString();
                }
            }

            // The ba parameter sent is the currently selected god id, which replaces the initial
            // value above.
            sBa = GameData.Ins.mCurrentGridSelectGodId.ToString();

            HttpMgr.me.SendMsg("arena/embattle", OnEmbattleHandle,
             false,
             UrlParam.GenParams("heros", sHero),
             UrlParam.GenParams("animals", sAnimal),
             UrlParam.GenParams("ba", sBa),
             UrlParam.GenParams("helps", sHelp));
        }

        private void OnEmbattleHandle(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_EMBATTLE))
                {
                    var data = MsgJson.JsonDeserializeObject<EmbattleS>(listData[i].Data);
                    UserData.me.player.Arena.DefenseEmbattle = data.Embattle;
                }
            }


            // These two panel switches run after the loop whether or not an ACK_EMBATTLE message
            // was present.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.GridEnemyCheck);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.Null, null, false);
        }

        public void SendTopMsg()
        {
            HttpMgr.me.SendMsg("arena/top", OnTopHandle);
        }

        private void OnTopHandle(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_ARENA_TOP50))
                {
                    mArenaTopData = MsgJson.JsonDeserializeObject<ArenaTop>(listData[i].Data);
                    // The panel is fetched, shown, and only then asked to rebuild its grid from
                    // mArenaTopData.
                    UIArenaTop panel = PanelManage.me.GetPanel<UIArenaTop>(PanelID.ArenaTopPanel);
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaTopPanel);
                    panel.UpdateGridList();
                }
            }
        }

        public void SendPlayerInfoMsg(int pid)
        {
            HttpMgr.me.SendMsg("arena/info", OnPlayerInfoHandle,
                false,
                UrlParam.GenParams("pid", pid)
            );
        }

        /// <summary>
        /// Stores the requested player's data, copies Pvp.TotalFP into Fb, opens the info panel,
        /// and stops at the first matching message.
        /// </summary>
        private void OnPlayerInfoHandle(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_ARENA_PVP))
                {
                    var data = MsgJson.JsonDeserializeObject<ArenaPvp>(listData[i].Data);
                    mArenaTipsData = data;
                    mArenaTipsData.Fb = data.Pvp.TotalFP;
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaPlayerInfoPanel);
                    break;
                }
            }
        }


        /// <summary>
        /// Builds the info panel data from the cached rival list without a server request. When
        /// several entries share the pid the last one wins; when none does, mArenaTipsData keeps
        /// its earlier value, yet the panel still opens.
        /// </summary>
        public void LookPlayerInfo(int pid, int pos)
        {
            for (int i = 0; i < mArenaRand.PvpData.Length; i++)
            {
                if (mArenaRand.PvpData[i].Pid == pid)
                {
                    mArenaTipsData = new ArenaPvp();
                    mArenaTipsData.Pvp = mArenaRand.PvpData[i];
                    mArenaTipsData.Position = pos;
                    mArenaTipsData.WinTimes = GetWinTimes(pid);
                    mArenaTipsData.Fb = 0;
                    mArenaTipsData.Fb = mArenaRand.PvpData[i].TotalFP;
                }
            }

            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaPlayerInfoPanel);
        }

        /// <summary>
        /// Returns the win count of the first player with this pid, or 0 when the pid is not in the
        /// rival list.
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

        /// <summary>
        /// Returns the TotalFP of the last PvpData entry with this pid, or 0 when none matches.
        /// </summary>
        public int GetFb(int pid)
        {
            int nTotal = 0;
            for (int i = 0; i < mArenaRand.PvpData.Length; i++)
            {
                if (mArenaRand.PvpData[i].Pid == pid)
                {
                    nTotal = mArenaRand.PvpData[i].TotalFP;
                }
            }

            return nTotal;
        }


        public void SendBattleLogMsg()
        {
            HttpMgr.me.SendMsg("arena/log", OnBattleLogHandle);
        }

        private void OnBattleLogHandle(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_ARENA_LOG))
                {
                    mArenaLog = MsgJson.JsonDeserializeObject<ArenaLog>(listData[i].Data);
                    // A reply without logs gets an empty list, so the record panel always finds a
                    // non-null Logs.
                    if (mArenaLog.Logs != null)
                    {
                        mArenaLog.Logs.Sort(Utils.CompareByRecorddata);
                    }
                    else
                    {
                        mArenaLog.Logs = new List<Net.Data.ArenaLogItem>();
                    }

                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaRecordPanel);
                }
            }
        }

        public void OpenArenaSHop()
        {
            DataManager.getShopDataManager().OpenShop(NewShopType.ARENASHOP);
        }

        /// <summary>
        /// Pass true to open the attack panel as soon as the purchase reply arrives, or false to
        /// refresh the counts shown on the arena panel.
        /// </summary>
        public void SendbuyTimesMsg(bool b = false)
        {
            IsToChallge = b;
            HttpMgr.me.SendMsg("arena/buytimes", OnBuyTimesHandle);
        }

        private void OnBuyTimesHandle(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_ARENA_BUYTIME))
                {
                    var data = MsgJson.JsonDeserializeObject<ArenaAddTimes>(listData[i].Data);
                    // Daily and bought challenge counts are taken as the server sends them rather
                    // than adjusted locally.
                    UserData.me.player.Arena.DailyTimes = data.DailyTimes;
                    UserData.me.player.Arena.BuyTimes = data.BuyTimes;
                }
            }

            // This branch runs after the loop even when the reply held no ACK_ARENA_BUYTIME
            // message.
            if (IsToChallge)
            {
                // The arena panel is hidden first and the attack panel then opened with
                // SwitchOnlyPanel.
                PanelManage.me.getPanelById(PanelID.ArenaPanel).SetVisible(false);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GridArenaAttackPanel);
            }
            else
            {
                UIArena panel = PanelManage.me.GetPanel<UIArena>(PanelID.ArenaPanel);
                panel.UpdateList();
                panel.UpdateChallengeTimesBtn();
                panel.updateTimes();
            }
        }


        /// <summary>
        /// Only shows the prompt. The reset request is sent from the PormoptCloseMsg listener when
        /// the prompt closes; the listener removes the event's listeners when it runs, as UIArena's do.
        /// </summary>
        public void SendResetCDMsg() //竞技场 - 清除CD
        {
            PanelManage.me.ShowCommonTips_2(Singleton<StringManager>.me.GetById(StringIndex.Name731), ErrorID.Def);
            ObserverEvent.AddEventListener(eEventType.PormoptCloseMsg, onAddTimesBack);
        }

        /// <summary>
        /// Does not read evt, so the reset request goes out on every close of the prompt that
        /// reaches this listener.
        /// </summary>
        private void onAddTimesBack(ObserverEventArgs evt)
        {
            ObserverEvent.RemoveEvent(eEventType.PormoptCloseMsg);
            HttpMgr.me.SendMsg("arena/resetcd", OnResetCdHandle);
        }

        /// <summary>
        /// Reads the same ACK_ARENA_BUYTIME message as OnBuyTimesHandle and updates the same two
        /// counts, but refreshes no panel.
        /// </summary>
        private void OnResetCdHandle(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                if (listData[i].MsgId == Convert.ToInt32(MsgId.ACK_ARENA_BUYTIME))
                {
                    var data = MsgJson.JsonDeserializeObject<ArenaAddTimes>(listData[i].Data);
                    UserData.me.player.Arena.DailyTimes = data.DailyTimes;
                    UserData.me.player.Arena.BuyTimes = data.BuyTimes;
                }
            }
        }

        public void SendReadlog()
        {
            HttpMgr.me.SendMsg("arena/readlog", onReadLogHandle);
        }

        /// <summary>
        /// HasNewLog is cleared whatever the response contains.
        /// </summary>
        private void onReadLogHandle(List<MsgData> listData)
        {
            mArenaRand.HasNewLog = false;
        }

        /// <summary>
        /// Returns true when the shop is due to refresh: either the server date differs from the
        /// date of the last refresh, or both fall on the same date and the hour has passed
        /// nTimeRefresh since then. For example a last refresh at 20:30 and now 21:05 on the same
        /// day gives true, while 21:10 and 22:00 give false.
        /// </summary>
        private bool CalcTime()
        {
            var nowTime = Utils.GetTime(ServerTime.me.serverTime.ToString());
            string temp0 = string.Format("{0:HH:mm:ss}", nowTime);
            string temp1 = nowTime.ToString("yyyy-MM-dd");
            // The hour is taken from the "HH" field of the formatted time, so it ranges from 0 to
            // 23.
            var nowHours = int.Parse(temp0.Split(':')[0]);

            var lastTime = Utils.GetTime(UserData.me.player.Arena.Shop.LastRefTime.ToString());
            string last0 = string.Format("{0:HH:mm:ss}", lastTime);
            string last1 = lastTime.ToString("yyyy-MM-dd");
            var lastHours = int.Parse(last0.Split(':')[0]);

            // Dates are compared as yyyy-MM-dd strings, so any change of calendar day counts as
            // due whatever the hours are.
            if ((temp1.Equals(last1) && nowHours >= nTimeRefresh && lastHours < nTimeRefresh) ||
                !temp1.Equals(last1))
            {
                return true;
            }

            return false;
        }

        //0.灰色 1.领取 2.已领取
        public uint getDaysForArena(int id)
        {
            // Masks bit id of the reward bit field, so id 3 tests the value 8; a nonzero result
            // means that reward is claimed. C# takes an int shift count modulo 32, so ids of 32 or
            // more wrap onto low bits.
            uint bitNum = (uint)(1 << id);
            return bitNum & UserData.me.player.Arena.Reward.Bit;
        }

        /// <summary>
        /// Returns 2 when the claimed bit is set; otherwise 0 when HistoryTop is below NeedLevel
        /// and 1 when it is not. For example HistoryTop 50 against NeedLevel 100 gives 0, and 120
        /// against 100 gives 1.
        /// </summary>
        public int GetArenaPosRewardType(ArenaPosRewardData _data)
        {
            if (getDaysForArena(_data.Id) != 0) return 2;
            return (UserData.me.player.Arena.TopData.HistoryTop < _data.NeedLevel) ? 0 : 1;
        }

        public void SendArenaPosServer(int posid)
        {
            // posid is sent as seqid; the reply goes to OnRewardFinish, which shows the granted
            // rewards.
            HttpMgr.me.SendMsg("arena/arenaposreward", OnRewardFinish,
                false,
                UrlParam.GenParams("seqid", posid));
        }

        /// <summary>
        /// Both lists are emptied first so the reward popup lists only what this reply grants; each
        /// message id below either updates player state or appends one display entry.
        /// </summary>
        public void OnRewardFinish(List<MsgData> allData)
        {
            DataManager.getMailData().mItemList.Clear();
            DataManager.getCallRewardData().mCardList.Clear();

            for (int i = 0; i < allData.Count; i++)
            {
                var id = allData[i].MsgId;
                if (id == Convert.ToInt32(MsgId.ACK_CARNIVAL))
                {
                    var carn = MsgJson.JsonDeserializeObject<CarnivalMsg>(allData[i].Data);
                    UserData.me.player.Event.Carnivals = carn.Carnivals;
                }
                else if (id == Convert.ToInt32(MsgId.ACK_ARENA_POS))//排名奖励
                {
                    var posReward = MsgJson.JsonDeserializeObject<ArenaPosReward>(allData[i].Data);
                    UserData.me.player.Arena.Reward = posReward;
                }
                else if (id == Convert.ToInt32(MsgId.ACK_ITEM))
                {
                    var dataItem = MsgJson.JsonDeserializeObject<Net.Data.Item>(allData[i].Data);
                    // Each item entry shows the changed amount rather than the new total.
                    Utils.AddToArrayList(new Client.Data.Item() { count = dataItem.Changed, ShowName = true, item = Table<ItemData>.me.GetById(dataItem.Id) }, DataManager.getMailData().mItemList, false);
                }
                else if (id == Convert.ToInt32(MsgId.ACK_COIN))
                {
                    var coin = MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);
                    var coinTemp =
                        Utils.CreateClientItem(coin.Changed, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000);
                    Utils.AddToArrayList(coinTemp, DataManager.getMailData().mItemList, false);
                }
                else if (id == Convert.ToInt32(MsgId.ACK_DIAMOND))
                {
                    var dia = MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);
                    // Diamond and gem coin entries are added only when the change is positive, so
                    // spending or zero grants add no line.
                    if (dia.Changed > 0) //钻石大于0才显示
                    {
                        var diaTemp =
                                        Utils.CreateClientItem(dia.Changed, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001);
                        Utils.AddToArrayList(diaTemp, DataManager.getMailData().mItemList, false);
                    }
                }
                else if (id == Convert.ToInt32(MsgId.ACK_VIGOUR))
                {
                    var vigour = MsgJson.JsonDeserializeObject<VigourChange>(allData[i].Data);
                    var vigourTemp =
                                    Utils.CreateClientItem(vigour.Changed, 100010, Singleton<StringManager>.me.GetById(StringIndex.Name582), "TiLi01", 10000);
                    Utils.AddToArrayList(vigourTemp, DataManager.getMailData().mItemList, false);
                }
                else if (id == Convert.ToInt32(MsgId.ACK_LEVEL_AND_EXP))
                {
                    var lvExp = MsgJson.JsonDeserializeObject<CardLevelAndExp>(allData[i].Data);
                    var lvExpTemp =
                                    Utils.CreateClientItem(lvExp.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001", 10000);
                    Utils.AddToArrayList(lvExpTemp, DataManager.getMailData().mItemList, false);
                }
                else if (id == Convert.ToInt32(MsgId.ACK_TEAM_LEVEL))
                {
                    // A team level message is shown with the same display values as a card level
                    // and exp message.
                    var lvExp = MsgJson.JsonDeserializeObject<CardLevelAndExp>(allData[i].Data);
                    var lvExpTemp =
                                    Utils.CreateClientItem(lvExp.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001", 10000);
                    Utils.AddToArrayList(lvExpTemp, DataManager.getMailData().mItemList, false);
                }
                else if (id == Convert.ToInt32(MsgId.ACK_NEW_CARD))
                {
                    var card = MsgJson.JsonDeserializeObject<NewCard>(allData[i].Data);
                    // New cards are added to the crusade card data and also listed for the reward
                    // popup.
                    DataManager.getCrusadeData().AddCarditem(card, true);
                    DataManager.getCallRewardData().mCardList.Add(card);
                }
                else if (id == Convert.ToInt32(MsgId.ACK_STAR_PRIZE))
                {
                    var starPrize = MsgJson.JsonDeserializeObject<InstanceStarMsg>(allData[i].Data);
                    // Star prize values are stored by id and add nothing to the popup lists.
                    UserData.me.player.Instance.StarPrize[starPrize.Id] = starPrize.Value;
                }
                else if (id == Convert.ToInt32(MsgId.ACK_NEW_EQUIP))
                {
                    var equipInfo = MsgJson.JsonDeserializeObject<NewEquip>(allData[i].Data);
                    Utils.AddToArrayList(new Client.Data.Equip() { equip = equipInfo.Equip, item = Table<ItemData>.me.GetById(equipInfo.Equip.EquipId), count = 1, ShowName = true }, DataManager.getMailData().mItemList, false);
                }
                else if (id == Convert.ToInt32(MsgId.ACK_GEMCOIN))
                {
                    var gem = MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);
                    if (gem.Changed > 0)//水晶大于0才显示
                    {
                        var gemTemp =
                                    Utils.CreateClientItem(gem.Changed, 100101, Singleton<StringManager>.me.GetById(StringIndex.Name1506), "ZhanBu20", 10101);
                        Utils.AddToArrayList(gemTemp, DataManager.getMailData().mItemList, false);
                    }
                }
            }
            // The sound and panel updates run after the loop even when the reply contained no
            // reward messages.
            AudioManager.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound, false, false);
            var mailPanel = PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel);
            // The mail panel is cleared and rebuilt from the lists filled above before it is
            // shown.
            mailPanel.ClearUI();
            mailPanel.UpdateUIList();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel);
            // The rank reward panel is refreshed after the popup opens so its entries reflect the
            // new Reward bit field.
            PanelManage.me.GetPanel<UIArenaRankReward>(PanelID.ArenaRankRewardPanel).UpdatePos();
        }

        /// <summary>
        /// Returns true as soon as any rank reward row is in state 0 under GetArenaPosRewardType,
        /// and false for an empty table or when every row is in state 1 or 2.
        /// </summary>
        public bool CheckPaiMingRewardRed()
        {
            var lstAll = Table<ArenaPosRewardData>.me.GetAllDataList();
            for (int i = 0; i < lstAll.Count; i++)
            {

                if (GetArenaPosRewardType(lstAll[i]) == 0)
                {
                    return true;
                }
            }

            return false;
        }




    }
}
