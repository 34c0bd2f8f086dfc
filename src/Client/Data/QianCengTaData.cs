/*
 * Keeps the client-side state for the tower mode and turns server replies into lists of rewards to
 * show. The state covers the progress snapshot, the code that picks which panel opens, reward and
 * sweep lists, card slots and running reward totals. UpdatePanelState copies the player's tower
 * record into clientTower and works out stateIndex and sweepIndex from the floor reached and the
 * server's flags. The box, sweep and top-data requests go out through HttpMgr, and each reply
 * callback fills mItemList or sweepRewards before switching panels. Init must run before MsgBack
 * or SweepNetBack, and clientTower must be assigned before the methods that read it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DataMgr;
using Net;
using Net.Data;
using UI;

namespace Client.Data
{
    public class QianCengTaData
    {

        public int needDiaond;
        public bool isInitSceneCs = true;

        /// <summary>
        /// <para> -1 初始状态 </para>
        /// <para> 0  普通场景点击上去 </para>
        /// <para> 1  弹出翻牌panel </para>
        /// <para> 2  弹出宝箱前置界面 </para>       
        /// <para> 3  弹出宝箱界面 </para> 
        /// <para> 4  弹出挑选buffpanel界面 </para> 
        /// <para> 5  弹出购买buffPanel界面 </para> 
        /// <para> 6  BOSS前置(boss模拟战) </para> 
        /// <para> 7 挑战buff前置 </para> 
        /// <para> 8 挑战宝箱前置 </para> 
        /// </summary>
        public int stateIndex = -1;

        /// <summary>
        /// Assigned from the player's tower record by UpdateTowerData (through UpdatePanelState)
        /// and by getProData. It is null until one of those runs, so GetIsBoss, getBuffListData,
        /// IsCloseBuffPanel and IsOverBuyBuffPanel depend on that call coming first.
        /// </summary>
        public Net.Data.Tower clientTower;

        public Net.Data.TowerTopData[] topData;

        public int enemyId = -1;
        public bool isBoss;
        public List<Item> mItemList;
        /// <summary>
        /// Sent as the "times" parameter of both the tower/box and tower/topdata requests.
        /// GetReward(true) zeroes it, and nothing else in this class changes it.
        /// </summary>
        public int boxTimes;

        /// <summary>
        /// ResetCardIDS replaces this with a fresh six-slot array; nothing else here allocates it.
        /// </summary>
        public int[] cardids;
        public QCTBuffData buffdata;
        public int EnemyIndex;
        /// <summary>
        /// Filled by SweepNetBack from the tower/sweep reply. It is null until Init runs.
        /// </summary>
        public List<Item> sweepRewards;
        /// <summary>
        /// Set together with stateIndex in UpdatePanelState: 0 goes with 6, 1 with 7 and 2 with 8.
        /// </summary>
        public int sweepIndex;

        /// <summary>
        /// 卡组排阵序列
        /// </summary>
        public int[] m_gridTempArr;

        //是否来自扫荡
        public bool isFromSaoDang;
        //是否来自活动
        public bool IsFromActivity;
        public int sweepBoxIndex;

        public int mIndex;
        //累计奖励
        public int cumulativeCoin;
        public int cumulativeDia;
        public int cumulativeItemcount;

        /// <summary>
        /// Allocates nothing; the reward lists and the formation array are created by Init.
        /// </summary>
        public QianCengTaData()
        {

        }
        /// <summary>
        /// Zeroes the three running totals that AddcumulativeTowerStepReard adds to, so a new tally
        /// starts from nothing.
        /// </summary>
        public void Resetcumulative()
        {
            cumulativeCoin = 0;
            cumulativeDia = 0;
            cumulativeItemcount = 0;
        }
        /// <summary>
        /// Adds one step reward row to the totals. Only the first ItemCount entry is counted, so
        /// ItemCount needs at least one element. For example, Coin 100, Diamond 5 and ItemCount {3,
        /// 7} raise the totals by 100, 5 and 3.
        /// </summary>
        public void AddcumulativeTowerStepReard(TowerStepReward data)
        {
            cumulativeCoin += data.Coin;
            cumulativeDia += data.Diamond;
            cumulativeItemcount += data.ItemCount[0];
        }
        public void SetEnemyIndex(int index)
        {
            EnemyIndex = index;
        }

        /// <summary>
        /// Discards the previous contents and leaves six zeroed slots.
        /// </summary>
        public void ResetCardIDS()
        {
            cardids = new int[6];
        }
        

        /// <summary>
        /// 当前关卡是不是BOSS关卡
        /// </summary>
        /// <returns></returns>
        public bool GetIsBoss()
        {
            // True on every fifth floor. OneceProgress 10 or 15 gives true, 11 gives false, and 0
            // also passes the modulo test. Needs clientTower to be assigned.
            return clientTower.OneceProgress % 5 == 0;
        }

        /// <summary>
        /// One-shot callback. MsgBack runs it before showing the reward panel, while OnRewardFinish
        /// runs it after switching panels. Both null it after the call, so it fires at most once
        /// per reply.
        /// </summary>
        public Action delege;
        /// <summary>
        /// Must run before MsgBack and SweepNetBack, because both call Clear on the lists created
        /// here. The formation array gets seven slots.
        /// </summary>
        public void Init()
        {
            mItemList = new List<Item>();
            sweepRewards = new List<Item>();
            m_gridTempArr = new int[7];

        }
        /// <summary>
        /// <para> 0 : 可领取奖励 </para>
        /// <para> 1 : 未达到 </para>
        /// <para> 2 :已领取 </para>
        /// </summary>
        public int GetArenaPosRewardType(TowerStepReward _data)
        {
            // The claimed check comes first, so a claimed step reports 2 even when progress would
            // also qualify it.
            if (getDaysForArena(_data.Id))
            {
                return 2;
            }
            else
            {
                // Progress is the larger of the historical and current values, read straight from
                // the player record rather than from clientTower, so this works before
                // UpdatePanelState. With History 12 and Onece 15, curPla is 15: NeedStep 15
                // returns 0 and NeedStep 20 returns 1.
                int curPla = Singleton<UserData>.me.player.Tower.HistoryProgress >= Singleton<UserData>.me.player.Tower.OneceProgress ? 
                    Singleton<UserData>.me.player.Tower.HistoryProgress : Singleton<UserData>.me.player.Tower.OneceProgress;
                if (curPla >= _data.NeedStep)
                {
                    return 0;
                }
                return 1;
            }
        }
        public bool qctRedPoint()
        {
            // Stops at the first claimable row in the step reward table. An empty table gives
            // false.
            var _data = Singleton<Table<TowerStepReward>>.me.datas;
            for (int i = 0; i < _data.Length; i++)
            {
                if (GetArenaPosRewardType(_data[i]) == 0)
                {
                    return true;
                }
            }
            return false;
        }
        public bool getDaysForArena(int id)
        {
            bool stepLog = true;
            // True only when the claim log reports true for this step id.
            return Singleton<UserData>.me.player.Tower.stepLog.Get(id) == stepLog;
        }

        public void GetReward(bool isReset)
        {
            if (isReset)
            {
                boxTimes = 0;
            }
            // If isReset is true, boxTimes is zeroed before it goes out as "times". The reply goes
            // to MsgBack, which rebuilds mItemList and opens the reward panel.
            HttpMgr.me.SendMsg("tower/box", new MsgCallBackHandler(MsgBack), false,
                UrlParam.GenParams("times", boxTimes));
        }
        public void SendSweepMsg()
        {
            // The reply goes to SweepNetBack.
            HttpMgr.me.SendMsg("tower/sweep", new MsgCallBackHandler(SweepNetBack), false);
        }
        public void GetTopData()
        {
            HttpMgr.me.SendMsg("tower/topdata", new MsgCallBackHandler(getTopDataBack), false, UrlParam.GenParams("times", boxTimes));
        }
        /// <summary>
        /// Does not read the reply payload; it only switches to the top-ranking panel.
        /// </summary>
        void getTopDataBack(List<MsgData> listdata)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.QCTTop);
        }

        public void SweepNetBack(List<MsgData> listData)
        {
            // Cleared first so that rewards from an earlier sweep do not carry over. Each message
            // is converted by its id, and ids other than item, equip, diamond and coin are
            // ignored.
            sweepRewards.Clear();
            for (int i = 0; i < listData.Count; i++)
            {
                int num = listData[i].MsgId;
                if (num == Convert.ToInt32(MsgId.ACK_ITEM))
                {
                    Net.Data.Item item = MsgJson.JsonDeserializeObject<Net.Data.Item>(listData[i].Data);
                    // Item messages keep the changed count and the item table row looked up by the
                    // message's item id.
                    Utils.AddToArrayList(new Client.Data.Item()
                    {
                        count = item.Changed,
                        ShowName = true,
                        item = Singleton<Table<ItemData>>.me.GetById(item.Id),

                    }
                    , sweepRewards);
                }
                else if (num == Convert.ToInt32(MsgId.ACK_NEW_EQUIP))
                {
                    Net.Data.NewEquip newEquip = MsgJson.JsonDeserializeObject<Net.Data.NewEquip>(listData[i].Data);
                    // Each new equip becomes one entry with count 1, and its item row is found
                    // through the equip's EquipId.
                    Utils.AddToArrayList(
                        new Client.Data.Equip()
                        {
                            equip = newEquip.Equip,
                            item = Singleton<Table<ItemData>>.me.GetById(newEquip.Equip.EquipId),
                            count = 1,
                            ShowName = true,
                        }, sweepRewards);
                }
                else if (num == Convert.ToInt32(MsgId.ACK_DIAMOND))
                {
                    BaseNetData data = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    // A diamond change of zero or less adds no entry. Coin messages below are
                    // added whatever their Changed value.
                    if (data.Changed > 0)
                    {
                        // The diamond entry is built from a fixed id, a localized name and an icon
                        // key. It is added with the extra false argument, as the coin entry below
                        // is.
                        Client.Data.Item item = Utils.CreateClientItem(data.Changed, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10000);
                        Utils.AddToArrayList(item, sweepRewards, false);
                    }
                }
                else if (num == Convert.ToInt32(MsgId.ACK_COIN))
                {
                    BaseNetData data = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    Client.Data.Item item = Utils.CreateClientItem(data.Changed, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000);
                    Utils.AddToArrayList(item, sweepRewards, false);
                }
            }
            // The main tower panel is hidden before switching, so the sweep results panel opens on
            // its own.
            PanelManage.me.getPanelById(PanelID.QianCengTaPanel).SetVisible(false);

            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.QCTSaoDang);
        }
        public List<Card> getBuffListData()
        {
            // Builds the cards offered for a buff. Owned cards are kept unless their CardsInfo
            // entry has Hp 0. Cards missing from CardsInfo, or every card when CardsInfo is null,
            // are kept. For example, three owned cards with CardsInfo {A: Hp 0, B: Hp 50} return B
            // and C.
            List<Card> dataList = new List<Card>();
            for (int i = 0; i < Singleton<CardList>.me.cards.Count; i++)
            {
                if (clientTower.CardsInfo != null)
                {
                    if (clientTower.CardsInfo.ContainsKey(Singleton<CardList>.me.cards[i].card.Id))
                    {

                        if (clientTower.CardsInfo[Singleton<CardList>.me.cards[i].card.Id].Hp == 0)
                        {
                            continue;
                        }
                        dataList.Add(Singleton<CardList>.me.cards[i]);
                    }
                    else
                    {
                        dataList.Add(Singleton<CardList>.me.cards[i]);
                    }
                }
                else
                {
                    dataList.Add(Singleton<CardList>.me.cards[i]);
                }
            }
            return dataList;

        }
        public bool IsCloseBuffPanel()
        {
            // Counts the Buff entries set to true. The result is true only when exactly three are,
            // so four true entries give false.
            int index = 0;
            foreach (KeyValuePair<int, bool> item in clientTower.Buff)
            {
                if (item.Value == true)
                {
                    index++;
                }
            }
            return index == 3 ? true : false;
        }
        public bool IsOverBuyBuffPanel()
        {
            // The mirror of IsCloseBuffPanel: true only when exactly three Buff entries are false.
            int index = 0;
            foreach (KeyValuePair<int, bool> item in clientTower.Buff)
            {
                if (item.Value == false)
                {
                    index++;
                }
            }
            return index == 3 ? true : false;
        }



        public void MsgBack(List<MsgData> listData)
        {
            // Applies the same id-by-id conversion as SweepNetBack, but writes into mItemList for
            // the box reward panel.
            mItemList.Clear();
            for (int i = 0; i < listData.Count; i++)
            {
                int num = listData[i].MsgId;
                if (num == Convert.ToInt32(MsgId.ACK_ITEM))
                {
                    Net.Data.Item item = MsgJson.JsonDeserializeObject<Net.Data.Item>(listData[i].Data);
                    Utils.AddToArrayList(new Client.Data.Item()
                    {
                        count = item.Changed,
                        ShowName = true,
                        item = Singleton<Table<ItemData>>.me.GetById(item.Id),

                    }
                    , mItemList);
                }
                else if (num == Convert.ToInt32(MsgId.ACK_NEW_EQUIP))
                {
                    Net.Data.NewEquip newEquip = MsgJson.JsonDeserializeObject<Net.Data.NewEquip>(listData[i].Data);
                    Utils.AddToArrayList(
                        new Client.Data.Equip()
                        {
                            equip = newEquip.Equip,
                            item = Singleton<Table<ItemData>>.me.GetById(newEquip.Equip.EquipId),
                            count = 1,
                            ShowName = true,
                        }, mItemList);
                }
                else if (num == Convert.ToInt32(MsgId.ACK_DIAMOND))
                {
                    BaseNetData data = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    if (data.Changed > 0)
                    {
                        Client.Data.Item item = Utils.CreateClientItem(data.Changed, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10000);
                        Utils.AddToArrayList(item, mItemList, false);
                    }
                }
                else if (num == Convert.ToInt32(MsgId.ACK_COIN))
                {
                    BaseNetData data = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    Client.Data.Item item = Utils.CreateClientItem(data.Changed, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000);
                    Utils.AddToArrayList(item, mItemList, false);
                }
            }
            // Plays the reward sound once the list is built and before any panel work.
            AudioManager.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound);

            if (delege != null)
            {
                delege();
                delege = null;
            }
            UiQCTGetRewardPanel _panel = PanelManage.me.GetPanel<UiQCTGetRewardPanel>(PanelID.QianCengTaGetReward);
            // Cleared before UpdateUIList so the panel is rebuilt from the new mItemList and not
            // added on top of old entries.
            _panel.ClearUI();
            _panel.UpdateUIList();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.QianCengTaGetReward);
            // Calls desBaoXiang on the main tower panel after the reward panel has been switched
            // in.
            PanelManage.me.GetPanel<UiQianCengTaPanel>(PanelID.QianCengTaPanel).desBaoXiang();

        }

        public void OnRewardFinish(List<MsgData> allData)
        {
            // Both shared lists are emptied first, because this handler refills them from the
            // reply. They belong to the mail and call-reward data, not to this class.
            DataManager.getMailData().mItemList.Clear();
            DataManager.getCallRewardData().mCardList.Clear();
            int i, num;
            for (i = 0; i < allData.Count; i++)
            {
                num = allData[i].MsgId;
                // Carnival, arena position and star prize messages update the player record
                // directly instead of adding a display entry.
                if (num == Convert.ToInt32(MsgId.ACK_CARNIVAL))
                {
                    CarnivalMsg msg = MsgJson.JsonDeserializeObject<CarnivalMsg>(allData[i].Data);
                    Singleton<UserData>.me.player.Event.Carnivals = msg.Carnivals;
                }
                else if (num == Convert.ToInt32(MsgId.ACK_ARENA_POS))
                {
                    ArenaPosReward msg = MsgJson.JsonDeserializeObject<ArenaPosReward>(allData[i].Data);
                    Singleton<UserData>.me.player.Arena.Reward = msg;
                }
                else if (num == Convert.ToInt32(MsgId.ACK_ITEM))
                {
                    Net.Data.Item item = MsgJson.JsonDeserializeObject<Net.Data.Item>(allData[i].Data);
                    Utils.AddToArrayList(new Client.Data.Item()
                    {
                        count = item.Changed,
                        ShowName = true,
                        item = Singleton<Table<ItemData>>.me.GetById(item.Id),

                    }
                    , DataManager.getMailData().mItemList);
                }
                else if (num == Convert.ToInt32(MsgId.ACK_COIN))
                {
                    BaseNetData data = MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);
                    Client.Data.Item item = Utils.CreateClientItem(data.Changed, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000);
                    Utils.AddToArrayList(item, DataManager.getMailData().mItemList);
                }
                else if (num == Convert.ToInt32(MsgId.ACK_DIAMOND))
                {
                    BaseNetData data = MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);
                    if (data.Changed > 0)
                    {
                        // Diamonds are again skipped when the change is not positive. Here the
                        // entry goes into the mail reward list.
                        Client.Data.Item item = Utils.CreateClientItem(data.Changed, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001);

                        Utils.AddToArrayList(item, DataManager.getMailData().mItemList);
                    }

                }
                else if (num == Convert.ToInt32(MsgId.ACK_VIGOUR))
                {
                    VigourChange data = MsgJson.JsonDeserializeObject<VigourChange>(allData[i].Data);
                    Client.Data.Item item = Utils.CreateClientItem(data.Changed, 100010, Singleton<StringManager>.me.GetById(StringIndex.Name582), "TiLi01", 10000);
                    Utils.AddToArrayList(item, DataManager.getMailData().mItemList);
                }
                else if (num == Convert.ToInt32(MsgId.ACK_LEVEL_AND_EXP))
                {
                    // Level-and-experience and team-level messages both produce the same kind of
                    // entry, built from the message's Changed value.
                    CardLevelAndExp data = MsgJson.JsonDeserializeObject<CardLevelAndExp>(allData[i].Data);
                    Client.Data.Item item = Utils.CreateClientItem(data.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001", 10000);
                    Utils.AddToArrayList(item, DataManager.getMailData().mItemList);
                }
                else if (num == Convert.ToInt32(MsgId.ACK_TEAM_LEVEL))
                {
                    CardLevelAndExp data = MsgJson.JsonDeserializeObject<CardLevelAndExp>(allData[i].Data);
                    Client.Data.Item item = Utils.CreateClientItem(data.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001", 10000);
                    Utils.AddToArrayList(item, DataManager.getMailData().mItemList);
                }
                else if (num == Convert.ToInt32(MsgId.ACK_NEW_CARD))
                {
                    NewCard data = MsgJson.JsonDeserializeObject<NewCard>(allData[i].Data);
                    // A new card is added to the crusade data and also recorded in the call-reward
                    // card list that was cleared above.
                    DataManager.getCrusadeData().AddCarditem(data, true);
                    DataManager.getCallRewardData().mCardList.Add(data);
                }
                else if (num == Convert.ToInt32(MsgId.ACK_STAR_PRIZE))
                {
                    InstanceStarMsg data = MsgJson.JsonDeserializeObject<InstanceStarMsg>(allData[i].Data);
                    Singleton<UserData>.me.player.Instance.StarPrize[data.Id] = data.Value;
                }
                else if (num == Convert.ToInt32(MsgId.ACK_NEW_EQUIP))
                {
                    NewEquip data = MsgJson.JsonDeserializeObject<NewEquip>(allData[i].Data);
                    Utils.AddToArrayList(
                        new Client.Data.Equip()
                        {
                            equip = data.Equip,
                            item = Singleton<Table<ItemData>>.me.GetById(data.Equip.EquipId),
                            count = 1,
                            ShowName = true,
                        }, DataManager.getMailData().mItemList);
                }
            }
            AudioManager.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound);
            UIMailReward _panel = PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel);
            _panel.ClearUI();
            _panel.UpdateUIList();
            // The switch happens before delege runs, the reverse of the order in MsgBack.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel);

            if (delege != null)
            {
                delege();
                delege = null;
            }
        }


        #region Net
        void UpdateTowerData()
        {
            // Assigns the player's tower record to clientTower; UpdatePanelState calls this first
            // so the flags it reads are current.
            clientTower = Singleton<UserData>.me.player.Tower;
            Debuger.Log(clientTower);
        }

        public int[] proValue;
        public void getProData()
        {
            clientTower = Singleton<UserData>.me.player.Tower;
            // A new array on each call keeps totals from building up across calls. Property types
            // 1, 2, 3, 6 and 9 go into slots 0 to 4, and any other type is dropped. Two type 2
            // entries of 10 and 15 leave proValue[1] at 25.
            proValue = new int[5];
            ExtProp[] data = clientTower.CommonProp;
            int length = data.Length;
            Debuger.Log("Tower   CommonProp  长度" + length);
            for (int i = 0; i < length; i++)
            {
                switch (data[i].Type)
                {
                    case 1:
                        proValue[0] += data[i].Value;
                        break;
                    case 2:
                        proValue[1] += data[i].Value;
                        break;
                    case 3:
                        proValue[2] += data[i].Value;
                        break;
                    case 6:
                        proValue[3] += data[i].Value;
                        break;
                    case 9:
                        proValue[4] += data[i].Value;
                        break;
                }
            }
            for (int i = 0; i < 5; i++)
            {
                Debuger.Log("属性id"+(i+1) + "属性值" + proValue[i]);
            }
        }

        public void UpdatePanelState(bool isFromActivity=true)
        {
            IsFromActivity = isFromActivity;
            UpdateTowerData();
            // Starts at 0 (plain scene). Early returns keep 0 unless a sweep state is chosen
            // first.
            stateIndex = 0;
            #region  扫荡时状态
            // On the first floor, sweeping needs HardProgress of at least 5. Below that the state
            // stays 0. At 5 or more with the sweep not done, the state is 6 with sweepIndex 0.
            if (clientTower.OneceProgress == 1)//是第一关
            {
                if (clientTower.HardProgress < 5)  //未完成5关
                {
                    return;
                }
                else
                {
                    if (!clientTower.SweepDone)  //扫荡重置
                    {
                        sweepIndex = 0;
                        stateIndex = 6;
                        return;
                    }
                }
            }
            Debuger.Log(clientTower.SweepDone + "/" + clientTower.SweepBuffDone + "/" + clientTower.SweepBoxDone);
            // After a finished sweep, the buff step (7, sweepIndex 1) is checked before the box
            // step (8, sweepIndex 2). When both are done, the floor rules below decide.
            if (clientTower.SweepDone)
            {
                if (!clientTower.SweepBuffDone)  //扫荡翻牌
                {

                    sweepIndex = 1;
                    stateIndex = 7;
                    return;
                }
                else if (!clientTower.SweepBoxDone)  //扫荡宝箱
                {
                    sweepIndex = 2;
                    stateIndex = 8;
                    return;
                }
            }
            #endregion
            Debuger.Log("clientTower.PreviousResult:" + clientTower.PreviousResult +
                 "clientTower.BuffCancel:" + clientTower.BuffCancel +
                 "clientTower.FreeBox:" + clientTower.FreeBox);
            if (isFromActivity)
            {
                // curLevel is the floor just passed. OneceProgress 16 gives 15, a multiple of both
                // 5 and 3: a win with BuffCancel false gives 5, and with BuffCancel true and
                // FreeBox false it gives 2. A curLevel of 0 also counts as a multiple of both.
                int curLevel = clientTower.OneceProgress - 1;//如果过关把当前关卡设置为上一关
                if (curLevel % 5 == 0 && curLevel % 3 == 0 && clientTower.PreviousResult && clientTower.BuffCancel == false)
                {
                    stateIndex = 5;
                }
                else if (curLevel % 5 == 0 && curLevel % 3 == 0 && clientTower.PreviousResult && clientTower.BuffCancel == true && clientTower.FreeBox == false)
                {
                    stateIndex = 2;
                }
                else if (curLevel % 5 == 0 && clientTower.PreviousResult && clientTower.FreeBox == false)
                {
                    stateIndex = 2;
                }
                else if (curLevel % 3 == 0 && clientTower.BuffCancel == false)
                {
                    stateIndex = 4;
                }
            }
            else
            {
                if (clientTower.PreviousResult == false)
                {
                    // A lost previous fight returns with state 0, and the early return leaves
                    // IsFromActivity false.
                    return;
                }
                int curLevel = clientTower.OneceProgress - 1;//如果过关把当前关卡设置为上一关
                if (curLevel % 5 == 0 && curLevel % 3 == 0 && clientTower.PreviousResult && clientTower.BuffCancel == false)
                {
                    stateIndex = 5;
                }
                else if (curLevel % 5 == 0 && curLevel % 3 == 0 && clientTower.PreviousResult && clientTower.BuffCancel == true && clientTower.FreeBox == false)
                {
                    stateIndex = 2;
                }
                else if (curLevel % 5 == 0 && clientTower.PreviousResult && clientTower.FreeBox == false)
                {
                    stateIndex = 2;
                }
                else if (curLevel % 5 == 0 && clientTower.PreviousResult && clientTower.FreeBox == true)
                {
                    stateIndex = 3;
                }
                else if (curLevel % 3 == 0 && clientTower.BuffCancel == false)
                {
                    stateIndex = 4;
                }
                else
                {
                    // A floor that matches none of the multiple-of-3 or multiple-of-5 rules opens
                    // the card flip, state 1.
                    stateIndex = 1;
                }
            }
            // Reached only on paths without an early return, so those paths keep whatever value
            // was passed in.
            IsFromActivity = true;
        }

        public string getType()
        {
            string empty = string.Empty;
            // Joins the localized names of profession codes 1 to 4 in OnlyProf, each followed by
            // "、"; other codes are skipped. OnlyProf {1, 3} yields two names joined by one "、".
            int[] ints = Singleton<UserData>.me.player.Tower.OnlyProf;
            for (int i = 0; i < ints.Length; i++)
            {
                Debuger.Log("上阵可造成伤害职业" + ints[i]);
                switch (ints[i])
                {
                    case 1:
                        empty += Singleton<StringManager>.me.GetById(StringIndex.Name186) + "、";
                        break;
                    case 2:
                        empty += Singleton<StringManager>.me.GetById(StringIndex.Name187) + "、";
                        break;
                    case 3:
                        empty += Singleton<StringManager>.me.GetById(StringIndex.Name188) + "、";
                        break;
                    case 4:
                        empty += Singleton<StringManager>.me.GetById(StringIndex.Name189) + "、";
                        break;
                }
            }
            // Drops the trailing separator. This needs at least one code from 1 to 4, since
            // otherwise LastIndexOf gives -1, which Remove rejects.
            empty = empty.Remove(empty.LastIndexOf("、"));
            return empty;
        }
        /// <summary>
        /// 判断卡组是否配置了限制职业卡牌
        /// </summary>
        /// <returns></returns>
        public bool CheckOnlyPro()
        {
            // Reads the first six slots of GameData.Ins.m_gridTempArr, not this class's own
            // seven-slot array. Empty slots (0) are skipped, and an empty formation returns true.
            List<int> limitPro = new List<int>(Singleton<UserData>.me.player.Tower.OnlyProf);
            for (int i = 0; i < 6; ++i)
            {
                if (GameData.Ins.m_gridTempArr[i] != 0)
                {
                    var card = Singleton<Table<CardTableData>>.me.GetById(GameData.Ins.m_gridTempArr[i]);
                    if (!limitPro.Contains(card.CardProf))
                    {
                        // The tip names the allowed professions through getType. It is shown at
                        // the first card that fails, so later slots go unchecked.
                        PanelManage.me.ShowCommonTips(string.Format(
                            Singleton<StringManager>.me.GetById(StringIndex.Name1027),
                            DataMgr.DataManager.getQCTdata().getType()), ErrorID.Def);
                        return false;
                    }
                }

            }
            return true;
        }

        public string getValueType(int id)
        {
            string type = string.Empty;
            // Ids 1 to 13 map to localized names; any other id gives an empty string.
            switch (id)
            {
                case 1:
                    type = Singleton<StringManager>.me.GetById(StringIndex.Name109);
                    break;
                case 2:
                    type = Singleton<StringManager>.me.GetById(StringIndex.Name195);
                    break;
                case 3:
                    type = Singleton<StringManager>.me.GetById(StringIndex.Name196);
                    break;
                case 4:
                    type = Singleton<StringManager>.me.GetById(StringIndex.Name197);
                    break;
                case 5:
                    type = Singleton<StringManager>.me.GetById(StringIndex.Name113);
                    break;
                case 6:
                    type = Singleton<StringManager>.me.GetById(StringIndex.Name114);
                    break;
                case 7:
                    type = Singleton<StringManager>.me.GetById(StringIndex.Name115);
                    break;
                case 8:
                    type = Singleton<StringManager>.me.GetById(StringIndex.Name116);
                    break;
                case 9:
                    type = Singleton<StringManager>.me.GetById(StringIndex.Name117);
                    break;
                case 10:
                    type = Singleton<StringManager>.me.GetById(StringIndex.Name118);
                    break;
                case 11:
                    type = Singleton<StringManager>.me.GetById(StringIndex.Name119);
                    break;
                case 12:
                    type = Singleton<StringManager>.me.GetById(StringIndex.Name120);
                    break;
                case 13:
                    type = Singleton<StringManager>.me.GetById(StringIndex.Name199);
                    break;
                default:
                    type = string.Empty;
                    break;
            }
            return type;
        }
        #endregion
    }


}
