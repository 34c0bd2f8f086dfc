/*
 * Keeps the client's view of running activities and turns it into panels, badges and reward
 * displays. Init must create the dictionaries first. SendNetMsg's reply stores one server config
 * per activity, and UpdateNetActive registers each one in activityIds and _tempActivityIds.
 * UpdateList's reply replaces the player's event id map, and UpdateData rebuilds activityIds from
 * the event table before CheckOpenData layers the server configs back on and rebuilds the open
 * list (acIds), intList and activityPanels. The open methods read these collections to pick and
 * switch panels, and the red-point checks compare player event counters and claim bits with the
 * stored configs or tables. MsgBack turns reward replies into the mail reward panel and then fires
 * a one-shot callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DataMgr;
using Net.Data;
using Net;
using UI;

namespace Client.Data
{
    public class UiNewActivityData
    {
        /// <summary>
        /// Leaves activityIds, _tempActivityIds, activityPanels, acIds, LimitVIPCount and
        /// zhanLiData null. Init must run before any refresh, open or red-point method, because
        /// those methods use the dictionaries directly.
        /// </summary>
        public UiNewActivityData()
        {
        }
        /// <summary>
        /// Day whose limited-purchase rows currently fill items. UpdateItemsData rebuilds them only
        /// when it is asked for a different day.
        /// </summary>
        public int noshowDay;
        /// <summary>
        /// Purchase rows for the day in noshowDay, built by addItems. There is at most one row per
        /// non-empty slot of the chosen LimitData row, so at most six.
        /// </summary>
        public List<LimitItemData> items = new List<LimitItemData>();
        public LimitItemData buyData;
        /// <summary>
        /// LimitData rows of the current reward round, kept in table order. Index day - 1 picks the
        /// row for a given day.
        /// </summary>
        private List<LimitData> rechageDataList = new List<LimitData>();
        /// <summary>
        /// UpdateNetActive sets this directly. While type 114 is open, VipCountsConfigCallBack sets
        /// it instead, once the VIP-count reply arrives.
        /// </summary>
        public bool isFromNewAc;
        /// <summary>
        /// CheckXianShiData leaves this in 0..7 and IsCanBuy leaves it in 1..7. CheckXianShiData
        /// treats 0 as having no earlier day to compare against.
        /// </summary>
        public int xianShiDay;
        /// <summary>
        /// Becomes true at the end of UpdateNetActive and is not cleared anywhere in this class.
        /// </summary>
        public bool m_CanShowAcPanel;
        public SignType signType = SignType.dailySign;                    //今天要显示的签到类型
        /// <summary>
        /// Activity types found open. CheckOpenData clears and refills it, while getNetActivityData
        /// appends without clearing, so a type can appear more than once. The 114 checks and the
        /// tip scan read it.
        /// </summary>
        private List<int> intList = new List<int>();
        /// <summary>
        /// Shared out-parameter for event table ids. UpdateItemsData stores type 109's id here and
        /// CheckRedPointForRechargeDiam stores type 115's id, so each overwrites the other.
        /// TryGetValue writes 0 when the type is absent.
        /// </summary>
        private int eventId;

        /// <summary>
        /// RewardParam of the event that type 109 maps to. It selects which LimitData rows form the
        /// current round.
        /// </summary>
        public int rewardLunCount;

        /// <summary>
        /// Holds each EventData table row whose ActivityTextureId is not "0", each wrapped in a new
        /// MEventData. CheckOpenData rebuilds it and getNetActivityData scans it.
        /// </summary>
        private List<MEventData> _activityTiShiList = new List<MEventData>();
        /// <summary>
        /// Tip entries whose type is open and whose id matches the player's current event for that
        /// type. Only getNetActivityData appends to it, and nothing here clears it; it is re-sorted
        /// by display order after every scan.
        /// </summary>
        public List<MEventData> _activityOpenList = new List<MEventData>();
        public bool isFromSinglePay;
        
        public Dictionary<ActivityType, PanelID> activityPanels;    //开启的活动panel
        public Dictionary<int, MEventData> activityIds;             //开启的活动数据
        public Dictionary<int, MEventData> _tempActivityIds;        //显示的活动数据
        public List<MEventData> acIds;                              //开启的活动的集合
        /// <summary>
        /// Panel of the activity last opened by OpenSingleActivityPanel1 or OpenNewSingleActivity.
        /// It is hidden before the next non-main-panel activity is shown.
        /// </summary>
        public PanelID nowShow;
        /// <summary>
        /// Integer type of the last opened activity. IsNowShow compares against it and SetNowShow
        /// overwrites it.
        /// </summary>
        public int showid;

        /// <summary>
        /// Unlock rows that can be pushed, filled once by getTuiSongData while the list is empty.
        /// </summary>
        public List<SystemUnlockData> systemUnlockData = new List<SystemUnlockData>();
        /// <summary>
        /// getNowTuiSongData returns this list and clears it on each call, so a reference a caller
        /// keeps changes with the next call.
        /// </summary>
        public List<SystemUnlockData> nowSysData = new List<SystemUnlockData>();

        //vip 数量缓存
        public Dictionary<int, int> LimitVIPCount;

        /// <summary>
        /// One server config per key of CFEventInfo.CnfEvets, mapped in CallInfoBack. A field
        /// becomes null when its key is absent, and every CF red-point check except
        /// CheckRedPointCFDailyPay returns false for a null config.
        /// </summary>
        public ConfEvent cfXiMei;
        public ConfEvent cfRecharge;
        public ConfEvent cfSingleCharge;
        public ConfEvent cfCoinUse;
        public ConfEvent cfDiamondUse;
        public ConfEvent cfInfo;
        public ConfEvent cfDiamondCall;
        public ConfEvent cfDailyRecharge;
        public ConfEvent cfDail;
        public ConfEvent cfForcesTo;
        public ConfEvent cfForcesUp;
        public ConfEvent cfExchange;
        public ConfEvent cfLoginTop;
        public ConfEvent cfSaintSeiya;
        /// <summary>
        /// Drop tables from the same 219 message, stored by reference.
        /// </summary>
        public Dictionary<int, DropRate> dropRateConf;

        public Dictionary<int, ExtDropController> dropExtConf;
        
        /// <summary>
        /// Out-parameter for the tip scan in getNetActivityData. It holds the player's event id for
        /// the entry's type, or 0 when that type is absent.
        /// </summary>
        public int tempId;

        /// <summary>
        /// 战力别拼
        /// </summary>
        public List<Net.Data.EventFp> zhanLiData;
        /// <summary>
        /// Player's own position from the last EventFpListData. It is updated even when that
        /// message carries no list.
        /// </summary>
        public int mPos;
		
		/// <summary>
		/// Info lines from the last DialInfo message. MsgBack sets them here, and the CfXiMei
		/// callbacks set them through DataManager.getNewActivityData().
		/// </summary>
		public string[] logs;
		
		/// <summary>
		/// First field of that same DialInfo message.
		/// </summary>
		public int firstIndex;

        //主要给邮件调用领奖的回调函数
        public Action CallBackDo;

		//财源广进
		public int getValue;

        /// <summary>
        /// Builds the limited-purchase rows for one day and does nothing else when day equals
        /// noshowDay, though rechageDataList is emptied either way. Otherwise the player's event
        /// for type 109 gives the round (RewardParam), the LimitData rows of that round are
        /// collected in table order, and the row at day - 1 supplies up to six slots. Example: day
        /// 3 reads the third matching row.
        /// </summary>
        public void UpdateItemsData(int day)
        {
            rechageDataList.Clear();
            if (noshowDay != day)
            {
                // EventIds maps an activity type to an event table id. eventId becomes 0 when type
                // 109 is missing.
                Singleton<UserData>.me.player.Event.EventIds.TryGetValue(109, out eventId);
                EventData eventDt = Singleton<Table<EventData>>.me.GetById(eventId);
                rewardLunCount = eventDt.RewardParam;

                ArrayList lsit = Singleton<Table<LimitData>>.me.GetAllData();
                for (int i = 0; i < lsit.Count; i++)
                {
                    if ((lsit[i] as LimitData).RewardParam == rewardLunCount)
                    {
                        rechageDataList.Add(lsit[i] as LimitData);
                    }
                }

                noshowDay = day;
                // items is cleared only on a day change, so between changes it keeps the rows
                // built earlier.
                items.Clear();
                // day is 1-based: day 1 reads index 0.
                LimitData data = rechageDataList[day - 1];

                addItems(day, data.Item1);
                addItems(day, data.Item2);
                addItems(day, data.Item3);
                addItems(day, data.Item4);
                addItems(day, data.Item5);
                addItems(day, data.Item6);
            }
        }

        /// <summary>
        /// Turns one slot array into a purchase row. Index 0 is the item id, where -1 marks an
        /// empty slot, and index 1 is the count. Indexes 2 and 3 are unit prices multiplied by the
        /// count into shouldSell and nowSell, and index 4 is maxTimes. Example: {id, 5, 20, 10, 3}
        /// gives count 5, shouldSell 100, nowSell 50 and maxTimes 3. Id stores the day, not the
        /// item.
        /// </summary>
        private void addItems(int day, int[] data)
        {
            if (data[0] != -1)
            {
                LimitItemData item = new LimitItemData();
                Item item1 = Utils.GetItem(data[0], 1);
                item1.count = data[1];
                item1.ShowName = true;
                item.item = item1;
                item.Id = day;
                item.nowSell = data[3] * data[1];
                item.shouldSell = data[2] * data[1];
                item.maxTimes = data[4];

                items.Add(item);
            }
        }

        /// <summary>
        /// Scratch list for MsgBack's login-VIP branch, holding the indexes of qualifying tiers.
        /// </summary>
        List<int> _list = new List<int>();

        /// <summary>
        /// Looks up by the enum's integer value. The dictionary indexer throws KeyNotFoundException
        /// when the type is not in activityIds.
        /// </summary>
        public long GetActiviyEndTime(ActivityType type)
        {
            return activityIds[(int)type].endTime;
        }

        /// <summary>
        /// activityPanels holds only types that AddPanels or getNetActivityData found open, so this
        /// answers whether a panel is registered, not whether a config exists.
        /// </summary>
        public bool CheckActivityAlive(ActivityType type)
        {
            return activityPanels.ContainsKey(type);
        }

        /// <summary>
        /// Creates fresh collections and drops any earlier contents. This must run once before the
        /// refresh and open paths.
        /// </summary>
        public void Init()
        {
            zhanLiData = new List<EventFp>();
            activityIds = new Dictionary<int, MEventData>();
            _tempActivityIds = new Dictionary<int, MEventData>();
            LimitVIPCount = new Dictionary<int, int>();
            activityPanels = new Dictionary<ActivityType, PanelID>();
            acIds = new List<MEventData>();
        }

        /// <summary>
        /// Asks the server for configured events. CallInfoBack handles the reply.
        /// </summary>
        public void SendNetMsg()
        {
            HttpMgr.me.SendMsg("event/cfgeventinfo", CallInfoBack);
        }

        /// <summary>
        /// Reads only message id 219, storing one config per key plus the two drop tables.
        /// UpdateNetActive and the two main-panel refreshes run after the loop whether or not a 219
        /// message arrived.
        /// </summary>
        public void CallInfoBack(List<MsgData> data)
        {
            for (int i = 0; i < data.Count; i++)
            {
                int id =data[i].MsgId;
                if (id == 219)
                {

                    CFEventInfo cfEventInfo = MsgJson.JsonDeserializeObject<CFEventInfo>(data[i].Data);
                    // TryGetValue writes null when a key is missing, so an event dropped from the
                    // config clears its field.
                    cfEventInfo.CnfEvets.TryGetValue(3, out cfRecharge);
                    cfEventInfo.CnfEvets.TryGetValue(1, out cfCoinUse);
                    cfEventInfo.CnfEvets.TryGetValue(2, out cfDiamondUse);
                    cfEventInfo.CnfEvets.TryGetValue(4, out cfXiMei);
                    cfEventInfo.CnfEvets.TryGetValue(5, out cfInfo);
                    cfEventInfo.CnfEvets.TryGetValue(7, out cfDiamondCall);
                    cfEventInfo.CnfEvets.TryGetValue(8, out cfDailyRecharge);
                    cfEventInfo.CnfEvets.TryGetValue(9, out cfDail);
                    cfEventInfo.CnfEvets.TryGetValue(10, out cfForcesTo);
                    cfEventInfo.CnfEvets.TryGetValue(11, out cfForcesUp);
                    cfEventInfo.CnfEvets.TryGetValue(12, out cfExchange);
                    cfEventInfo.CnfEvets.TryGetValue(13, out cfLoginTop);
                    cfEventInfo.CnfEvets.TryGetValue(14, out cfSingleCharge);
                    cfEventInfo.CnfEvets.TryGetValue(15, out cfSaintSeiya);
                    dropRateConf = cfEventInfo.EDropRate;
                    dropExtConf = cfEventInfo.EExtDrop;
                    // Reads key 10 again and leaves the field null when it is absent. When it is
                    // present, it sets the same value that TryGetValue already stored.
                    cfEventInfo.CnfEvets.TryGetValue(10, out cfForcesTo);
                }

            }
            // Registers the configs just stored. It must follow the assignments above, because it
            // passes these fields on.
            UpdateNetActive();
            PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).XiMeiBtnState();
            PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).UpdateDropRate();
        }


        //更新活动列表
        public void UpdateList()
        {
            // Asks for the player's current event id map. UpdateIdMsg handles the reply.
            HttpMgr.me.SendMsg("event/refreshevent", UpdateIdMsg);
        }

        //这个请求回来的消息主要是活动ID列表更新
        private void UpdateIdMsg(List<MsgData> data)
        {
            // Makes sure the map exists, so UpdateData can iterate it even when no 277 message
            // arrives.
            if (Singleton<UserData>.me.player.Event.EventIds == null)
            {
                Singleton<UserData>.me.player.Event.EventIds = new Dictionary<int, int>();
            }
            for (int i = 0; i < data.Count; i++)
            {
                int id = data[i].MsgId;
                if (id == 277)
                {
                    Event_IDs eventIds = MsgJson.JsonDeserializeObject<Event_IDs>(data[i].Data);
                    // The old dictionary object is emptied before the field is pointed at the
                    // deserialized one, so any other holder of the old reference sees it empty.
                    Singleton<UserData>.me.player.Event.EventIds.Clear();
                    Singleton<UserData>.me.player.Event.EventIds = eventIds.EventIds;
                }
            }
            // Runs whether or not a 277 message was present.
            UpdateData();
        }

        //根据id列表得到data中的活动数据
        public void UpdateData()
        {
            // Rebuilds activityIds from table data keyed by EventData.Type. CheckOpenData later
            // restores the server-config entries from _tempActivityIds.
            activityIds.Clear();
            Debuger.Log("UpdateData:EventIds(" + Singleton<UserData>.me.player.Event.EventIds.Count + ")");
            // Each pair maps a type to an event table id. Only the first event seen for a given
            // Type is kept, and later events with the same Type are skipped.
            foreach (KeyValuePair<int, int> pair in Singleton<UserData>.me.player.Event.EventIds)
            {
                MEventData eventData = new MEventData();
                EventData ed = Singleton<Table<EventData>>.me.GetById(pair.Value);
                if (ed != null)
                {
                    //跳过抽卡活动
                    if (ed.Id == 17 && ed.Condition == 5) { continue; }
                    eventData.mData = ed;
                    eventData.SetEndTime();
                    if (!activityIds.ContainsKey(ed.Type))
                    {
                        activityIds.Add(ed.Type, eventData);
                    }
                }
                else
                {
                    UnityEngine.Debug.LogWarning("Error! UpdateData:Event.key(" + pair.Key + "),value(" + pair.Value + ")");
                }
            }

            //这里是添加风暴活动数据类型
            MEventData veData = new MEventData();
            // Event 222 is added even when EventIds does not list it, as long as the table has it
            // and its Type is not already taken.
            EventData vEventData = Singleton<Table<EventData>>.me.GetById(222);
            if (vEventData != null)
            {
                //跳过抽卡活动
                if (vEventData.Id == 17 && vEventData.Condition == 5) {}
                else
                {
                    veData.mData = vEventData;
                    veData.SetEndTime();
                    if (!activityIds.ContainsKey(vEventData.Type))
                    {
                        activityIds.Add(vEventData.Type, veData);
                    }
                }
            }

            // CheckOpenData layers _tempActivityIds over these table entries, decides which are
            // open and rebuilds activityPanels before the main panel refreshes.
            CheckOpenData();
            PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).PublicUpdate();
        }

        /// <summary>
        /// Registers each stored config in a fixed order. A null config only reruns the tip scan.
        /// When CFExchange is handled, intList holds the types opened by CheckOpenData and by the
        /// calls before it, and that content decides the 114 request.
        /// </summary>
        public void UpdateNetActive()
        {
            getNetActivityData(ActivityType.Dial, cfDail);
            getNetActivityData(ActivityType.CfDiamondUse, cfDiamondUse);
            getNetActivityData(ActivityType.CfCoinUse, cfCoinUse);
            getNetActivityData(ActivityType.CfRecharge, cfRecharge);
            getNetActivityData(ActivityType.CfXiMei, cfXiMei);
            getNetActivityData(ActivityType.CfGwelfareInfo, cfInfo);
            getNetActivityData(ActivityType.CfDiamondCall, cfDiamondCall);
            getNetActivityData(ActivityType.CfDailyPay, cfDailyRecharge);
            getNetActivityData(ActivityType.CFForcesTo, cfForcesTo);
            getNetActivityData(ActivityType.CFForcesUp, cfForcesUp);
            getNetActivityData(ActivityType.CFExchange, cfExchange);
            getNetActivityData(ActivityType.CFLoginTotal, cfLoginTop);
            getNetActivityData(ActivityType.CFSingleb,cfSingleCharge);
            getNetActivityData(ActivityType.SaintSeiya,cfSaintSeiya);

            m_CanShowAcPanel = true;

            // intList is filled with open types by getNetActivityData. While 114 is open,
            // isFromNewAc is left to VipCountsConfigCallBack instead of being set here.
            if (intList.Contains(114))
            {
                return;
            }
            isFromNewAc = true;
        }

        
        public ConfEvent getCfExchangeData()
        {
            return cfExchange;
        }

        /// <summary>
        /// For a non-null config, wraps it in an MEventData and stores it in activityIds and in
        /// _tempActivityIds. The second copy lets CheckOpenData put it back after UpdateData clears
        /// activityIds. If the activity is open, its type goes to intList, and it gets a panel and
        /// an acIds entry once. The tip list is then rescanned, and for CFExchange alone the
        /// VIP-count request is sent while type 114 is open.
        /// </summary>
        private void getNetActivityData(ActivityType type, ConfEvent confevent)
        {
            Debuger.Log(type + "////" + confevent);
            //获取有值的数据
            if (confevent != null)
            {
                MEventData veData = new MEventData();
                veData.SetData(type, confevent);
                if (activityIds.ContainsKey((int)type))
                {
                    activityIds[(int)type] = veData;
                    _tempActivityIds[(int)type] = veData;
                }
                else
                {
                    activityIds.Add(veData.mData.Type, veData);
                    _tempActivityIds.Add(veData.mData.Type, veData);
                }

                // A closed config still stays in both dictionaries, so a later CheckOpenData can
                // evaluate it again.
                if (veData.CheckActivityOpen())
                {
                    // The panel and the acIds entry are added only once per type, but intList gets
                    // the type on every call.
                    if (!activityPanels.ContainsKey(type))
                    {
                        acIds.Add(veData);
                        activityPanels.Add(type, getPanelId(type));
                    }
                    intList.Add(veData.mData.Type);
                }
            }

            // Runs even when confevent is null. tempId falls to 0 for a type missing from
            // EventIds, so an entry joins _activityOpenList only when its id matches the player's
            // current event for that type.
            foreach (MEventData ed in _activityTiShiList)
            {
                Singleton<UserData>.me.player.Event.EventIds.TryGetValue(ed.mData.Type, out tempId);
                if (intList.Contains(ed.mData.Type)
                    && !_activityOpenList.Contains(ed)
                    && tempId == ed.mData.Id)
                {
                    _activityOpenList.Add(ed);
                }
            }
            _activityOpenList.Sort(Utils.CompareByActivity);
            if (type == ActivityType.CFExchange)
            {
                // The reply goes to VipCountsConfigCallBack, which sets isFromNewAc, the flag
                // UpdateNetActive skips while 114 is open.
                if (intList.Contains(114))
                {
                    HttpMgr.me.SendMsg("event/limititemvipcounts", VipCountsConfigCallBack); //积天乾坤的活动消息。 
                }
               
            }
        }

        /// <summary>
        /// Recomputes the open activities in a fixed order. First, server configs from
        /// _tempActivityIds overwrite table entries with the same key. Then intList and acIds are
        /// rebuilt from the open entries and sorted by display order, the tip list is reloaded, and
        /// AddPanels rebuilds activityPanels from acIds.
        /// </summary>
        private void CheckOpenData()
        {
            // Both lists are rebuilt from scratch, while _activityOpenList is left as it is.
            acIds.Clear();
            _activityTiShiList.Clear();
            foreach (int key in _tempActivityIds.Keys)
            {
                if (activityIds.ContainsKey(key))
                {
                    activityIds[key] = _tempActivityIds[key];
                }
                else
                {
                    activityIds.Add(key, _tempActivityIds[key]);
                }
            }
            intList.Clear();
            Debuger.Log("CheckOpenData:activityIds(" + activityIds.Count + ")");
            foreach (MEventData ed in activityIds.Values)
            {
                if (ed.CheckActivityOpen())
                {
                    //检查是否是首充活动,是否已经领取了首充奖励
                    if (ed.mData.Type == 103)
                    {
                        if (DataMgr.DataManager.getNewActivityData().IsGetFirstPayReward())
                        {
                            continue;
                        }
                    }

                    // An open entry goes to both acIds and intList. A first-charge entry skipped
                    // above reaches neither, so it gets no panel.
                    acIds.Add(ed);
                    intList.Add(ed.mData.Type);
                }

            }

            //根据每个活动的显示顺序排序
            acIds.Sort(Utils.CompareByActivity);

            ArrayList list = Singleton<Table<EventData>>.me.GetAllData();
            for (int i = 0; i < list.Count; i++)
            {
                MEventData medata = new MEventData();
                EventData equipdata = (list[i] as EventData);
                // The check compares against the string "0", so any other texture id keeps the
                // row.
                if (equipdata.ActivityTextureId != "0")
                {
                    medata.mData = equipdata;
                    _activityTiShiList.Add(medata);
                }
            }
            // activityPanels now mirrors acIds and replaces panels that getNetActivityData added
            // earlier.
            AddPanels(acIds);
        }

        
        /// <summary>
        /// Fills systemUnlockData once, while it is empty. It keeps rows with a nonzero PushLevel
        /// and a NeedLevel not below the team level at that moment, so rows already unlocked then
        /// never enter the cache.
        /// </summary>
        private void getTuiSongData()
        {
            if (systemUnlockData.Count == 0)
            {
                SystemUnlockData[] all_data = Singleton<Table<SystemUnlockData>>.me.datas;
                for (int i = 0; i < all_data.Length; i++)
                {
                    if (0 != all_data[i].PushLevel)
                    {
                        if (all_data[i].NeedLevel >= Singleton<UserData>.me.player.TeamLevel)
                        {
                            systemUnlockData.Add(all_data[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the cached rows with PushLevel ≤ TeamLevel &lt; NeedLevel, using the player's
        /// TeamLevel for both bounds. Example: at TeamLevel 20, a row with PushLevel 15 and
        /// NeedLevel 25 is returned, while one with NeedLevel 20 is not.
        /// </summary>
        public List<SystemUnlockData> getNowTuiSongData(int level)
        {
            getTuiSongData();
            nowSysData.Clear();
            for (int i = 0; i < systemUnlockData.Count; i++)
            {
                if (systemUnlockData[i].PushLevel <= Singleton<UserData>.me.player.TeamLevel
                && systemUnlockData[i].NeedLevel > Singleton<UserData>.me.player.TeamLevel)
                {
                    nowSysData.Add(systemUnlockData[i]);
                }
            }
            return nowSysData;
        }

        /// <summary>
        /// Clears activityPanels and refills it from the given list, mapping each Type through
        /// getPanelId; the parameter shadows the activityIds field. Dictionary.Add throws if a Type
        /// repeats.
        /// </summary>
        public void AddPanels(List<MEventData> activityIds)
        {
            activityPanels.Clear();
            for (int i = 0; i < activityIds.Count; i++)
            {
                ActivityType id = (ActivityType)activityIds[i].mData.Type;
                activityPanels.Add(id, getPanelId((ActivityType)activityIds[i].mData.Type));
            }
        }
        //更新限时抢购的内容
        public void CheckXianShiData()
        {
            // Day since server opening is whole days elapsed plus one, wrapped by % 8. Example: 3
            // days gives 4, 7 days gives 8 and wraps to 0, and 8 days gives 9 and wraps to 1. A
            // change from a nonzero earlier day clears the player's LimitItemCount.
            int day;

            DateTime serverDate = Utils.GetTime(Singleton<ServerTime>.me.serverTime.ToString());
            DateTime openDate = Utils.GetTime(Singleton<UserData>.me.player.OpenTime.ToString());
            TimeSpan opents = serverDate - DateTime.Parse(openDate.ToString());
            // A span under one day, or a negative one, gives Days ≤ 0 and falls to day 1.
            if (opents.Days > 0)
            {
                day = opents.Days + 1;
            }
            else
            {
                day = 1;
            }
            day %= 8;
            if (day != xianShiDay && xianShiDay != 0)
            {
                Singleton<UserData>.me.player.Event.LimitItemCount = null;
            }
            xianShiDay = day;
        }

        /// <summary>
        /// Counts whole days since opening by integer-dividing seconds by 86400, and closes buying
        /// once d2 reaches 7. Otherwise the day d2 + 1 must equal xianShiDay. On a mismatch
        /// xianShiDay is updated and false is returned once, so the next call on the same day
        /// returns true. Example: 2.5 days gives d2 = 2 and day 3.
        /// </summary>
        public bool IsCanBuy()
        {
            long d = Singleton<ServerTime>.me.serverTime - Singleton<UserData>.me.player.OpenTime;
            int d2 = Convert.ToInt32(d / (60 * 60 * 24));//服务器当前时间距离开服时间的天数差
            if (d2 >= 7)
            {
                return false;
            }

            d2 = d2 + 1;
            if (d2 != xianShiDay)
            {
                xianShiDay = d2;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Maps an activity type to its panel. OnlineRewards, and any type without a case, returns
        /// PanelID.Null.
        /// </summary>
        public PanelID getPanelId(ActivityType id)
        {
            switch (id)
            {
                case ActivityType.DailyCheck: return PanelID.SignPanel;//签到
                case ActivityType.GrowthPlan: return PanelID.GrowthPanel;//成长计划
                case ActivityType.SevenBags: return PanelID.Login7Day;//七天登陆
                case ActivityType.FirstGiftBag: return PanelID.ActivityFirstCharge;//首充
                case ActivityType.SaintSeiya: return PanelID.ActivitySaintSeiya;//圣衣系列签到
                case ActivityType.PayBack: return PanelID.PayBack;//充值返还
                case ActivityType.DiamondRewards: return PanelID.DiamondCallReward;//钻石消耗
                case ActivityType.CoinRewards: return PanelID.CoinCallReward;//金币消耗
                case ActivityType.DailyPay: return PanelID.DailyPayPanel;//每日充值--掌门礼包
                case ActivityType.DiamondCallRewards: return PanelID.DiamondReward;//钻石抽卡奖励
                case ActivityType.DiscountGift: return PanelID.XianShiPanel;//限时抢购
                case ActivityType.MonthCard: return PanelID.MonthCardPanel;//月卡
                case ActivityType.LifeTimeCard: return PanelID.LifeTimeMember;//终身会员
                case ActivityType.OnlineRewards: break; //在线奖励

                case ActivityType.OpenDressCarnival: return PanelID.CarnivalPanel;//妙装开饰 
                case ActivityType.ForcsRewards: return PanelID.ZhanLiBiPin;//战力比拼
                case ActivityType.XianShiZeKou: return PanelID.LimitVipPanel;//限时折扣
                case ActivityType.RechargeTotal: return PanelID.DiamondRechargeTotal;//累计充值奖励


                //新添加几个活动：消费钻石，消费金币，充值送钻石,兑换等
                case ActivityType.CfDiamondUse: return PanelID.CfDiamondRewardPanel;
                case ActivityType.CfCoinUse: return PanelID.CfCoinRewardPanel;
                case ActivityType.CfRecharge: return PanelID.CfRechargePanel;

                case ActivityType.CfXiMei: return PanelID.XiMeiFuLi;
                case ActivityType.CfGwelfareInfo: return PanelID.CfGwelfare;
                
                case ActivityType.CfDiamondCall: return PanelID.CfDiamondCall;
                case ActivityType.CfDailyPay: return PanelID.CfDailyPayPanel;

                case ActivityType.CFForcesTo: return PanelID.CfForcesToPanel;
                case ActivityType.CFForcesUp: return PanelID.CFForcesUpPanel;

                case ActivityType.LoginVip: return PanelID.LoginVipActivity;
                case ActivityType.Dial: return PanelID.DialMain;
                case ActivityType.CFExchange: return PanelID.ExchangePanel;

                case ActivityType.CFLoginTotal: return PanelID.cfTotalLogin;
                case ActivityType.CFSingleb: return PanelID.CFSinglPay;

            }
            return PanelID.Null;
        }
        //打开活动页
        public void OpenSingleActivityPanel(ActivityType id)
        {
            // ForcsRewards, XianShiZeKou and CfXiMei fetch server data first and open from their
            // reply callbacks. Every other type opens at once through OpenSingleActivityPanel1.
            if (id == ActivityType.ForcsRewards)
            {
                HttpMgr.me.SendMsg("event/fptop", ForcsRewardsCallBack);
            }
            else if (id == ActivityType.XianShiZeKou)
            {
                HttpMgr.me.SendMsg("event/limititemvipcounts", XianShiZeKouCallBack);
            }
            else if (id == ActivityType.CfXiMei)
            {
                HttpMgr.me.SendMsg("event/cfgfinesisterinfo", CfXiMeiCallBack);
            }
            else
            {
                OpenSingleActivityPanel1(id);
            }

        }
        /// <summary>
        /// Opens on the reply's arrival without reading its content.
        /// </summary>
        private void ForcsRewardsCallBack(List<MsgData> data)
        {
            OpenSingleActivityPanel1(ActivityType.ForcsRewards);
        }

        private void XianShiZeKouCallBack(List<MsgData> data)
        {
            OpenSingleActivityPanel1(ActivityType.XianShiZeKou);
        }

        /// <summary>
        /// Stores the DialInfo fields through DataManager.getNewActivityData() before opening, so
        /// they are set by the time the panel shows.
        /// </summary>
        private void CfXiMeiCallBack(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                int msgid = listData[i].MsgId;
                if (msgid == Convert.ToInt32(MsgId.ACK_EVENT_FINESISTERINFO))
                {
                    DialInfo dialinfo = MsgJson.JsonDeserializeObject<DialInfo>(listData[i].Data);
                    DataMgr.DataManager.getNewActivityData().logs = dialinfo.Info;
                    DataMgr.DataManager.getNewActivityData().firstIndex = dialinfo.First;

                }
            }
            OpenSingleActivityPanel1(ActivityType.CfXiMei);
        }
		
		
        /// <summary>
        /// Stores the same fields as CfXiMeiCallBack but opens nothing. OpenNewSingleActivity
        /// switches panels right after sending the request, so the panel can appear before these
        /// fields change.
        /// </summary>
        private void NewCfXiMeiCallBack(List<MsgData> listData)
        {
            for (int i = 0; i < listData.Count; i++)
            {
                int msgid = listData[i].MsgId;
                if (msgid == Convert.ToInt32(MsgId.ACK_EVENT_FINESISTERINFO))
                {
                    DialInfo dialinfo = MsgJson.JsonDeserializeObject<DialInfo>(listData[i].Data);
                    DataMgr.DataManager.getNewActivityData().logs = dialinfo.Info;
                    DataMgr.DataManager.getNewActivityData().firstIndex = dialinfo.First;
                }
            }

        }
        //打开活动页
        public void OpenSingleActivityPanel1(ActivityType id)
        {
            // Rebuilds everything when either cache is empty. Otherwise a Null request refreshes
            // the open data first, so getFirstId sees a current acIds.
            if (activityIds.Count == 0 || activityPanels.Count == 0)
            {
                UpdateData();
            }
            else if (id == ActivityType.Null)
            {
                CheckOpenData();
            }
            // Null resolves to the first non-main-panel activity in display order, and stays Null
            // when there is none.
            id = id == ActivityType.Null ? getFirstId() : id;
            Debuger.Log("OpenSingleActivityPanel1:" + id);
            // The previous panel is hidden only when the new id is not a main-panel activity. This
            // happens before the activityPanels check, so an id with no panel still hides the
            // previous one.
            if (nowShow != PanelID.Null)
            {
                if (!IsMainPanelActivity(id))//判断是否是主界面活动
                {
                    Game.Ins.RestPanel();
                    PanelManage.me.getPanelById(nowShow).SetVisible(false);
                }
            }

            // Only ids with a registered panel open, and nowShow and showid change only in that
            // case.
            if (activityPanels.ContainsKey(id))
            {
                nowShow = getPanelId(id);
                showid = (int)id;
                if (!IsMainPanelActivity(id))
                {
                    if (!PanelManage.me.IsVisiblePanelById(PanelID.ActionPanel))
                    {
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ActionPanel);
                    }
                    PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).UpdateTabState();
                }
                // Every type except FirstGiftBag and CfXiMei hides the main panel while its own
                // panel shows.
                if (IsHideMainScene(id)) //对通过邮件来通知充值返回的动作进行特殊处理。
                {
                    if (PanelManage.me.IsVisiblePanelById(PanelID.MainPanel))
                    {
                        PanelManage.me.getPanelById(PanelID.MainPanel).SetVisible(false);
                    }
                }
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, activityPanels[id]);
            }
            Debuger.Log("OpenSingleActivityPanel1:nowShow(" + nowShow + ")");
        }

        //打开新加的活动界面
        public void OpenNewSingleActivity(ActivityType id)
        {
            // Follows the same resolution and hiding steps as OpenSingleActivityPanel1, but sends
            // the server requests after the panel is chosen. XianShiZeKou and CfXiMei switch to
            // their panels without waiting for the reply.
            if (activityIds.Count == 0 || activityPanels.Count == 0)
            {
                UpdateData();
            }
            else if (id == ActivityType.Null)
            {
                CheckOpenData();
            }
            id = id == ActivityType.Null ? getFirstId() : id;

            UnityEngine.Debug.Log(id);
            if (nowShow != PanelID.Null)
            {
                if (!IsMainPanelActivity(id))//判断是否是主界面活动
                {
                    Game.Ins.RestPanel();
                    PanelManage.me.getPanelById(nowShow).SetVisible(false);
                }
            }

            if (activityPanels.ContainsKey(id))
            {
                nowShow = getPanelId(id);
                showid = (int)id;
                if (!IsMainPanelActivity(id))
                {
                    if (!PanelManage.me.IsVisiblePanelById(PanelID.ActionPanel))
                    {
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ActionPanel);
                    }
                    PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).UpdateTabState();
                }
                if (!activityPanels.ContainsKey(id))
                {
                    activityPanels.Add(id, getPanelId(id));
                }
                // The ranking panel opens when the fptop reply arrives, and the normal switch
                // below is skipped.
                if (id == ActivityType.ForcsRewards)
                {
                    HttpMgr.me.SendMsg("event/fptop", NewForcsRewardsCallBack);
                    return;
                }
                else if (id == ActivityType.XianShiZeKou)
                {

                    // The reply goes to NewXianShiZeKouCallBack, which has an empty body.
                    HttpMgr.me.SendMsg("event/limititemvipcounts", NewXianShiZeKouCallBack);
                }
                else if (id == ActivityType.CfXiMei)
                {
                    HttpMgr.me.SendMsg("event/cfgfinesisterinfo", NewCfXiMeiCallBack);
                }
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, activityPanels[id]);
            }
        }

        //是否隐藏主场景 对通过邮件来通知充值返回的动作进行特殊处理。
        private bool IsHideMainScene(ActivityType typeId)
        {
            // Only these two types keep the main panel visible.
            if (typeId == ActivityType.FirstGiftBag || typeId == ActivityType.CfXiMei)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Lists the seven types whose panels open from the main screen rather than inside
        /// ActionPanel. They leave the current panel showing, skip ActionPanel, and are passed over
        /// by getFirstId and CheckRedPointForMainActivity.
        /// </summary>
        public bool IsMainPanelActivity(ActivityType activityId)
        {
            if (activityId == ActivityType.FirstGiftBag ||
                activityId == ActivityType.ForcsRewards ||
                activityId == ActivityType.OpenDressCarnival ||
                activityId == ActivityType.OnlineRewards ||
                activityId == ActivityType.Dial ||
                activityId == ActivityType.CfXiMei ||
                activityId == ActivityType.SaintSeiya)
            {
                return true;
            }
            return false;
        }
        //是否是显示的活动界面
        public bool IsNowShow(int id)
        {
            return id == showid;
        }
        public void SetNowShow(int id)
        {
            showid = id;
        }
        //获取活动集合中第一个不是在主界面的活动
        private ActivityType getFirstId()
        {
            // Walks acIds in the order set by CheckOpenData's sort. It returns ActivityType.Null
            // when acIds is empty or holds only main-panel activities.
            ActivityType id = ActivityType.Null;
            for (int i = 0; i < acIds.Count; i++)
            {
                if (!IsMainPanelActivity((ActivityType)acIds[i].mData.Type))
                {
                    id = (ActivityType)acIds[i].mData.Type;
                    break;
                }
            }
            return id;
        }

        /// <summary>
        /// Returns 1 only when ranking data exists and is showing the arena ranking, and 0
        /// otherwise.
        /// </summary>
        public int GetTypeInt()
        {
            if (DataManager.getRankingData() != null)
            {
                if (DataManager.getRankingData().showType == UiRankingPanelData.RankingType.ArenaRank)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// When FPList is null, the previous zhanLiData stays. Otherwise the entries are copied
        /// into a new List, so later changes to data.FPList don't reach it.
        /// </summary>
        public void UpdateZhanLiData(EventFpListData data)
        {
            mPos = data.FPPos;
            if (data.FPList == null)
            {
                return;
            }
            zhanLiData = new List<EventFp>(data.FPList);
        }
        /// <summary>
        /// Ignores the reply content and opens the ranking panel through OpenSingleAc.
        /// </summary>
        void NewForcsRewardsCallBack(List<MsgData> data)
        {
            OpenSingleAc();
        }
        /// <summary>
        /// Needs ForcsRewards in activityPanels, because the indexer throws otherwise. After the
        /// switch, it finds the two ranking children by their scene path under the instantiated
        /// panel and refreshes each, so the switch has to come first.
        /// </summary>
        public void OpenSingleAc()
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, activityPanels[ActivityType.ForcsRewards]);
            UnityEngine.GameObject HuoDongNew = UnityEngine.GameObject.Find("UiZhanLiBiPinMain(Clone)/HuoDongPaiMing");
            HuoDongNew.GetComponent<UiZhanLiPaiMing>().UpdateUi();
           

            UnityEngine.GameObject MyNew = UnityEngine.GameObject.Find("UiZhanLiBiPinMain(Clone)/WoDePaiMing");
            MyNew.GetComponent<UiZhanLiMyPaiMing>().UpdateUi();
        }

        void NewXianShiZeKouCallBack(List<MsgData> data)
        {

        }

        /// <summary>
        /// Sent from getNetActivityData while type 114 is open. It sets isFromNewAc in place of
        /// UpdateNetActive, then asks the main panel for its guide unless IsLessNeedLevel holds.
        /// </summary>
        void VipCountsConfigCallBack(List<MsgData> data)
        {
            isFromNewAc = true;

            if (!PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).IsLessNeedLevel())
            {
                PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).showGuide();
            }
        }

        /// <summary>
        /// Replaces any pending callback. MsgBack runs it once and then clears it.
        /// </summary>
        public void SetCallBack(Action act)
        {
            CallBackDo = null;
            CallBackDo = act;
        }

        /// <summary>
        /// Turns a reward reply into the mail reward display. The shared mail item list and card
        /// list are cleared first, so each reply shows only its own rewards. Each known message id
        /// adds display entries or updates player state, then a sound plays, the reward panel is
        /// rebuilt and shown, and CallBackDo fires.
        /// </summary>
        public void MsgBack(List<MsgData> listData)
        {
            DataManager.getMailData().mItemList.Clear();
            DataManager.getCallRewardData().mCardList.Clear();
            for (int j = 0; j < listData.Count; j++)
            {
                int msgid = listData[j].MsgId;
                if (msgid == Convert.ToInt32(Net.MsgId.ACK_ITEM))//物品
                {
                    Net.Data.Item item = MsgJson.JsonDeserializeObject<Net.Data.Item>(listData[j].Data);
                    // Only positive changes are shown, and the coin, diamond, gem coin and gem
                    // token branches below follow the same rule.
                    if (item.Changed > 0)
                    {
                        Item it = new Item();
                        it.count = item.Changed;
                        it.ShowName = true;
                        it.item = Singleton<Table<ItemData>>.me.GetById(item.Id);
                        Utils.AddToArrayList(it, DataManager.getMailData().mItemList, false);
                    }
                }
                else if(msgid == Convert.ToInt32(Net.MsgId.ACK_NEW_EQUIP))//装备
                {
                    Net.Data.NewEquip newequip = MsgJson.JsonDeserializeObject<Net.Data.NewEquip>(listData[j].Data);
                    // Equipment is always shown as a single piece, with no Changed check.
                    Equip eq = new Equip();
                    eq.equip = newequip.Equip;
                    eq.item = Singleton<Table<ItemData>>.me.GetById(newequip.Equip.EquipId);
                    eq.count = 1;
                    eq.ShowName = true;
                    Utils.AddToArrayList(eq, DataManager.getMailData().mItemList, false);
                 

                }
                else if (msgid == Convert.ToInt32(Net.MsgId.ACK_NEW_CARD))//武将
                {
                    Net.Data.NewCard newcard = MsgJson.JsonDeserializeObject<Net.Data.NewCard>(listData[j].Data);
                    // A new card goes both into crusade data and into the card list the reward
                    // panel shows.
                    DataManager.getCrusadeData().AddCarditem(newcard, true);
                    DataManager.getCallRewardData().mCardList.Add(newcard);
                
                }
                else if (msgid == Convert.ToInt32(Net.MsgId.ACK_EVENT_DAILY_LOGIN_BIT))
                {
                    // Collects the indexes of the eight login-VIP tiers whose login-day
                    // requirement is met and whose bit i + 2 in the new DailyLoginRewardBit is
                    // set. The coin entry then reads rewardExp at _list.Count - 1. Example: three
                    // qualifying tiers read rewardExp[2].
                    _list.Clear();
                    PanelManage.me.GetPanel<UILoginVip>(PanelID.LoginVipActivity).UpdateList();
                    LoginVip daitLDatat = MsgJson.JsonDeserializeObject<LoginVip>(listData[j].Data);
                    Singleton<UserData>.me.player.Event.DailyLoginRewardBit = daitLDatat.Id;
                    for (int i = 0; i < 8; i++)
                    {
                        if (Singleton<UserData>.me.player.Other.LoginDays >= PanelManage.me.GetPanel<UILoginVip>(PanelID.LoginVipActivity).loginDays[i] && Utils.getBitValue((i + 2), (int)Singleton<UserData>.me.player.Event.DailyLoginRewardBit))
                        {
                            _list.Add(i);
                        }
                    }
                    PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).UpdateSingleRedPoint(ActivityType.LoginVip);


                    Item coin = Utils.CreateClientItem(PanelManage.me.GetPanel<UILoginVip>(PanelID.LoginVipActivity).rewardExp[_list.Count - 1], 100005, Singleton<StringManager>.me.GetById(StringIndex.Name1191), "VIPCoin", 10000, true);
                    Utils.AddToArrayList(coin, DataManager.getMailData().mItemList, false);

                }
                else if (msgid == Convert.ToInt32(Net.MsgId.ACK_COIN))//金币
                {
                    Net.Data.BaseNetData coin = MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(listData[j].Data);
                    if (coin.Changed > 0)
                    {
                        Item item = Utils.CreateClientItem(coin.Changed, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000, true);
                        Utils.AddToArrayList(item, DataManager.getMailData().mItemList, false);
                    }
                }
                else if (msgid == Convert.ToInt32(Net.MsgId.ACK_DIAMOND))//钻石
                {
                    Net.Data.BaseNetData diamond = MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(listData[j].Data);
                    if (diamond.Changed > 0)
                    {
                        Item item = Utils.CreateClientItem(diamond.Changed, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true);
                        Utils.AddToArrayList(item, DataManager.getMailData().mItemList, false);
                    }
                }
                else if (msgid == Convert.ToInt32(Net.MsgId.ACK_GEMCOIN))//铜钱
                {
                    Net.Data.BaseNetData gemcoin = MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(listData[j].Data);
                    if (gemcoin.Changed > 0)
                    {
                        Item item = Utils.CreateClientItem(gemcoin.Changed, 100101, Singleton<StringManager>.me.GetById(StringIndex.Name1506), "ZhanBu20", 10101, true);
                        Utils.AddToArrayList(item, DataManager.getMailData().mItemList, false);
                    }
                }
                else if (msgid == Convert.ToInt32(Net.MsgId.ACK_GEMTOKEN))
                {
                    Net.Data.BaseNetData gemcoin = MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(listData[j].Data);
                    if (gemcoin.Changed > 0)
                    {
                        Item item = Utils.CreateClientItem(gemcoin.Changed, 100102, Singleton<StringManager>.me.GetById(StringIndex.Name1551), "21", 10101, true);
                        Utils.AddToArrayList(item, DataManager.getMailData().mItemList, false);
                    }
                }
                else if (msgid == Convert.ToInt32(Net.MsgId.ACK_EVENT_FINESISTERINFO))//东方不败幻化
                {
                    DialInfo dialinfo = MsgJson.JsonDeserializeObject<DialInfo>(listData[j].Data);
                    logs = dialinfo.Info;
                    firstIndex = dialinfo.First;
                }
                else if (msgid == Convert.ToInt32(Net.MsgId.ACK_EVENT_FINESISTER))//东方不败抽奖
                {
                    FineSister fineSister = MsgJson.JsonDeserializeObject<FineSister>(listData[j].Data);
                    getValue = fineSister.Reward;
                    Singleton<UserData>.me.player.Event.CnfFineSister = fineSister.Times;
                }
                else if (msgid == Convert.ToInt32(Net.MsgId.ACK_CARD_TRANSFORM))//卡转化
                {
                    // Marks the first mail entry whose item id equals the transformed card id as a
                    // card, and adds a NewCard carrying that entry's count. The break leaves any
                    // later match alone.
                    Net.Data.BaseNetData card = MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(listData[j].Data);
                    for (int i = 0; i < DataManager.getMailData().mItemList.Count; i++)
                    {
                        if (DataManager.getMailData().mItemList[i].item.Id == card.Id)
                        {
                            DataManager.getMailData().mItemList[i].IsCard = true;
                            Net.Data.NewCard newcard = new Net.Data.NewCard();
                            newcard.Card = new Net.Data.Card();
                            newcard.Card.Id = card.Id;
                            newcard.Card.Changed = DataManager.getMailData().mItemList[i].count;
                            DataManager.getCallRewardData().mCardList.Add(newcard);  
                            break;
                        }
                    }
                }
                else if (msgid == Convert.ToInt32(Net.MsgId.ACK_REWARD_SEAWAY))//掠影幻境
                {
                    Net.Data.TowerStepReward towerStepReward = MsgJson.JsonDeserializeObject<Net.Data.TowerStepReward>(listData[j].Data);
                    // Tower-step rewards only set the returned bit in the matching progress bit
                    // set and add nothing to the displayed list.
                    Singleton<UserData>.me.player.Seaway.seaBitSet.Set(towerStepReward.Bit);
                }
                else if (msgid == Convert.ToInt32(Net.MsgId.ACK_REWARD_EXPD))//劫空远征
                {
                    Net.Data.TowerStepReward towerStepReward = MsgJson.JsonDeserializeObject<Net.Data.TowerStepReward>(listData[j].Data);
                    Singleton<UserData>.me.player.Expd.expdBitSet.Set(towerStepReward.Bit);
                }
                else if (msgid == Convert.ToInt32(Net.MsgId.ACK_GEMREWARD))//灵石征途
                {
                    Net.Data.TowerStepReward towerStepReward = MsgJson.JsonDeserializeObject<Net.Data.TowerStepReward>(listData[j].Data);
                    Singleton<UserData>.me.player.playMine.MineBitSet.Set(towerStepReward.Bit);
                }
                else if (msgid == Convert.ToInt32(Net.MsgId.ACK_REWARD_LABOUR))//推演战法
                {
                    Net.Data.TowerStepReward towerStepReward = MsgJson.JsonDeserializeObject<Net.Data.TowerStepReward>(listData[j].Data);
                    Singleton<UserData>.me.player.Labour.labourBitSet.Set(towerStepReward.Bit);
                }
            }
            // Display runs after every message is processed, so the panel reads the complete
            // lists.
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound, false);
            UIMailReward m_UIReward = PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel);
            m_UIReward.ClearUI();
            m_UIReward.UpdateUIList();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel);
            // Clearing after the call means each SetCallBack fires at most once.
            if (CallBackDo != null)
            {
                CallBackDo();
                CallBackDo = null;
            }


        }


#region

        /// <summary>
        /// 检查红点是否显示
        /// </summary>
        public bool CheckRedPoint(ActivityType id)
        {
            // Dispatches to the per-type check. PayBack, DiscountGift, CFExchange and SaintSeiya
            // always report false. OnlineRewards, OpenDressCarnival and unlisted types fall
            // through to false.
            switch (id)
            {
                case ActivityType.DailyCheck://每日签到
                    return CheckRedPointForSign();
                case ActivityType.GrowthPlan://成长计划
                    return CheckRedPointForGrowth();
                case ActivityType.SevenBags://七日登陆
                    return CheckRedPointForSeven();
                case ActivityType.FirstGiftBag://首充活动
                    return CheckRedPointForFirstPay();
                case ActivityType.LoginVip://VIP登录活动
                    return CheckRedLoginVip();
                case ActivityType.PayBack://充值返还
                    return false;
                case ActivityType.DiamondRewards://钻石消耗活动
                    return CheckRedPointForUseDiamond();
                case ActivityType.CoinRewards://金币消耗活动
                    return CheckRedPointForUseCoin();
                case ActivityType.DailyPay://充值送大礼包
                    return CheckRedPointDailyPay();
                case ActivityType.DiamondCallRewards://钻石抽卡活动
                    return CheckRedPointForDiamondRoll();
				case ActivityType.DiscountGift:  //折扣
					return false;
                case ActivityType.MonthCard://月卡活动
                    return CheckRedPointMonthCard();
                case ActivityType.RechargeTotal://累计充值钻石的活动
                    return CheckRedPointForRechargeDiam();
                case ActivityType.OnlineRewards://在线奖励
                    break;
                case ActivityType.OpenDressCarnival://妙装开饰
                    break;
                case ActivityType.ForcsRewards://战力比拼
                     return CheckRedPointFPBiPin();

                case ActivityType.CfRecharge:
                    return CheckRedPointForCFRecharge();
                case ActivityType.CfDiamondUse:
                    return CheckRedPointForCFUseDiamond();
                case ActivityType.CfCoinUse:
                    return CheckRedPointForCFUseCoin();
                case ActivityType.CfXiMei:
                    return CheckRedPointCfXiMei();
                case ActivityType.CfDiamondCall:
                    return CheckRedPointForCFDiamondCall();
                case ActivityType.CfDailyPay:
                    return CheckRedPointCFDailyPay();
                case ActivityType.CFForcesTo:
                    return CheckRedPointForCFFight();
                case ActivityType.CFForcesUp:
                    return CheckRedPointForCFFightUp();
                case ActivityType.CFLoginTotal:
                    return CheckRedPointForLogin();
                case ActivityType.CFExchange:
                    return false;
                case ActivityType.CFSingleb:
                    return CheckRedPointSinglePay();
                case ActivityType.SaintSeiya:
                    return false;
            }

            return false;
        }

        /// <summary>
        /// True as soon as any single-pay reward has a Status of exactly 1. A null map, or no entry
        /// at 1, gives false.
        /// </summary>
        private bool CheckRedPointSinglePay()
        {
            bool flag = false;
            if (Singleton<UserData>.me.player.Event.SingleReward != null)
            {
                foreach (var singleReward in Singleton<UserData>.me.player.Event.SingleReward)
                {
                    if (singleReward.Value.Status>0 && singleReward.Value.Status < 2)
                        return true;  
                }
            }
          
            return flag;
        }

        /// <summary>
        /// 是否获取过首充
        /// </summary>
        /// <returns></returns>
        public bool IsGetFirstPayReward()
        {
            // Needs a non-empty Product list and FirstChargeDone. CheckRedPointForFirstPay tests
            // the same list with the flag negated, so with products present exactly one of the two
            // is true.
            if (Singleton<UserData>.me.player.Product.Count > 0 && Singleton<UserData>.me.player.OneTime.FirstChargeDone)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 世界BOSS活动的红点是否应该显示
        /// </summary>
        /// <returns></returns>
        public bool IsWorldBossOpenForAll()
        {
            DateTime openTime = Utils.GetTime(Singleton<UserData>.me.player.OpenTime.ToString());
            // Aims for 24 h after the start of the opening day, that is, midnight of the next day.
            int openDayTime = Singleton<UserData>.me.player.OpenTime - (openTime.Hour * 3600 + openTime.Minute * 60 + openTime.Second) + 60 * 60 * 24;
            // Example: an opening at 15:30:00 subtracts 55800 seconds to reach that day's start,
            // and adding 86400 lands on the next midnight.
            if (Singleton<ServerTime>.me.serverTime >= openDayTime)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 世界BOSS活动是否开启
        /// </summary>
        /// <returns></returns>
        public bool IsWorldBossOpen()
        {
            // True when the server is past the first day, the boss start and the current time
            // share a day of the month, and the time runs from 30 minutes before WorldBossOpenTime
            // up to, but not including, WorldBossCloseTime. Example: a 20:00 start already counts
            // at 19:30.
            if (IsWorldBossOpenForAll())
            {
                DateTime startTime = Utils.GetTime(Singleton<UserData>.me.player.Ext.WorldBossOpenTime.ToString());
                DateTime currTime = Utils.GetTime(Singleton<ServerTime>.me.serverTime.ToString());
                if (startTime.Day == currTime.Day && Singleton<UserData>.me.player.Ext.WorldBossOpenTime - 30 * 60 <= Singleton<ServerTime>.me.serverTime &&
                    Singleton<ServerTime>.me.serverTime < Singleton<UserData>.me.player.Ext.WorldBossCloseTime)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 是否有相应的主界面活动红点
        /// </summary>
        public bool CheckRedPointForMainActivity()
        {
            // Only registered activities that are not main-panel ones count, and the loop stops at
            // the first one that needs a badge.
            bool flag = false;
            foreach (ActivityType key in activityPanels.Keys)
            {
                if (!IsMainPanelActivity(key))
                {
                    if (CheckRedPoint(key))
                    {
                        flag = true;
                        break;
                    }
                }
            }
            return flag;
        }
        /// <summary>
        /// 天命转盘
        /// </summary>
        /// <returns></returns>
        public bool CheckRedPointForDial()
        {
            // True while the dial data reports more than zero daily times.
            if (DataMgr.DataManager.getDialData().GetDailyTime() > 0)
            {
                return true;
            }
            return false;
        }



        /// <summary>
        /// 每日签到
        /// </summary>
        /// <returns></returns>
        public bool CheckRedPointForSign()
        {
            // Shows the badge when bit 0 of MonthCheckIn is clear, when a best check-in is
            // claimable, or when a total check-in reward is claimable.
            if ((Singleton<UserData>.me.player.Event.MonthCheckIn & 1) == 0 || CheckHighSign()||CheckTotalSign())
                return true;
            return false;
        }
        /// <summary>
        /// 超值签到检查是否有可以领取的奖励
        /// </summary>
        /// <returns></returns>
        public bool CheckHighSign()
        {
            if (Singleton<UserData>.me.player.Event.BestCheckIn == null)
                return false;
            // Only indexes 1 to 3 are checked, and a value of exactly 1 counts as claimable.
            for (int i = 1; i < 4; i++)
            {
                if (Singleton<UserData>.me.player.Event.BestCheckIn[i] == 1)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// 累计签到检查是否有可以领取的奖励
        /// </summary>
        /// <returns></returns>
        public bool CheckTotalSign()
        {
            if (Singleton<UserData>.me.player.Event.TotalCheckIn == null)
                return false;
            // Equal counts already count as claimable.
            if (Singleton<UserData>.me.player.Event.TotalCheckIn.TotalCount >= Singleton<UserData>.me.player.Event.TotalCheckIn.DrawCount)
                return true;
            return false;
        }
        /// <summary>
        /// 成长计划
        /// </summary>
        /// <returns></returns>
        public bool CheckRedPointForGrowth()
        {
            // Bit 0 of GrowthFund must be set and the level must be at least 10. Then the tier
            // count is the number of growth rows with NeedLevel ≤ level, and any clear bit from 1
            // to that count gives true. Example: level 25 with tiers at 10 and 20 checks bits 1
            // and 2.
            bool flag = false;
            int growthFun = (int)Singleton<UserData>.me.player.Event.GrowthFund;
            int level = Singleton<UserData>.me.player.TeamLevel;
            bool isGet = Utils.getGuideCommonValue(0, growthFun);
            if (isGet)
            {
                if (level >= 10)
                {
                    int count = Singleton<Table<UiGrowthData>>.me.GetAllDataList().FindAll(d => level >= d.NeedLevel).Count;
                    // Each fund tier reached (10, 20, 30, 40, 45 ...) tests its own bit, starting at bit 1.
                    for (int i = 0; i < count; i++)
                    {
                        if (!Utils.getGuideCommonValue(i + 1, growthFun))
                        {
                            flag = true;
                        }
                    }
                }
            }
            else
            {
                flag = false;
            }
            return flag;
        }
        /// <summary>
        /// 检查七日登录左侧按钮是否可见
        /// </summary>
        /// <returns></returns>
        public bool CheckMainBtnShow()
        {
            // Days 1 to 7 map to bits 1 to 7 of SevenLogin. If any day is still clear, the button
            // shows only below team level 5; if all seven are set, it shows.
            for (int i = 1; i <= 7; i++)
            {
                if (getDaysForSeven(i) == 0)
                {
                    if (Singleton<UserData>.me.player.TeamLevel < 5)
                        return true;
                    else
                        return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 七天登陆
        /// </summary>
        /// <returns></returns>
        public bool CheckRedPointForSeven()
        {
            // No badge below team level 5. Otherwise a day counts when its bit is clear and
            // LoginDays has reached it. Example: LoginDays 3 with day 2 unclaimed returns true,
            // while day 5 unclaimed alone does not.
            if (Singleton<UserData>.me.player.TeamLevel < 5)
                return false;
            for (int i = 0; i < 7; i++)
            {
                if (getDaysForSeven(i + 1) == 0)
                {
                    if (Singleton<UserData>.me.player.Other.LoginDays >= i + 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 根据id获取1左移N位的id值
        /// </summary>
        /// <param name="days"></param>
        /// <returns></returns>
        public int getDaysForSeven(int days)
        {
            // Example: days = 3 gives mask 8 and tests bit 3 of SevenLogin. The result is 8 when
            // the bit is set and 0 when clear, not 1.
            int mask = 1 << days;
            return (mask & Singleton<UserData>.me.player.Event.SevenLogin);
        }
        /// <summary>
        /// 是否显示红点
        /// </summary>
        /// <returns></returns>
        public bool CheckRedPointForFirstPay()
        {
            if (Singleton<UserData>.me.player.Product.Count > 0 && !Singleton<UserData>.me.player.OneTime.FirstChargeDone)
            {
                return true;
            }

            return false;
        }

        public bool CheckRedLoginVip()
        {
            // Checks only the first three tiers, bits 2 to 4. A tier shows the badge when its
            // login days are reached and its bit is still clear, while MsgBack scans eight tiers
            // with the same bit layout.
            for (int i = 0; i < 3; i++)
            {
                if (Singleton<UserData>.me.player.Other.LoginDays >= PanelManage.me.GetPanel<UILoginVip>(PanelID.LoginVipActivity).loginDays[i] && ! Utils.getBitValue((i + 2), (int)Singleton<UserData>.me.player.Event.DailyLoginRewardBit))
                    return true;
            }
            return false;
        }
        /// <summary>
        /// 钻石消耗活动
        /// </summary>
        public bool CheckRedPointForUseDiamond()
        {
            // Any tier whose NeedDiamond is within UseDiam.Count and whose RId bit in UseDiam.Bit
            // is clear gives true. Example: a tier with NeedDiamond 500 and RId 2, 600 spent, and
            // bit 2 clear returns true.
            bool flag = false;
            ArrayList list = Singleton<Table<UseDiamondRewardData>>.me.GetAllData();
            for (int i = 0; i < list.Count; i++)
            {
                if ((list[i] as UseDiamondRewardData).NeedDiamond <= Singleton<UserData>.me.player.Event.UseDiam.Count &&
                    !Utils.getBitValue((list[i] as UseDiamondRewardData).RId, (int)Singleton<UserData>.me.player.Event.UseDiam.Bit))
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }
        /// <summary>
        /// 充值钻石达到活动
        /// </summary>
        /// <returns></returns>
        public bool CheckRedPointForRechargeDiam()
        {
            // Finds the round through the event that type 115 maps to and keeps the
            // RechargeRewardData rows of that round. Any reached tier whose RId bit in
            // AllCharge.Bit is clear gives the badge. This overwrites the shared eventId field,
            // and the local rechageDataList shadows the field of the same name.
            bool flag = false;
            Net.Data.Event eventT = Singleton<UserData>.me.player.Event;
            if (eventT.EventIds == null)
            {
                return false;
            }

            eventT.EventIds.TryGetValue(115, out eventId);
            EventData eventDt = Singleton<Table<EventData>>.me.GetById(eventId);
            int paramId = eventDt.RewardParam;

            ArrayList lsit = Singleton<Table<RechargeRewardData>>.me.GetAllData();
            List<RechargeRewardData> rechageDataList = new List<RechargeRewardData>();
            for (int i = 0; i < lsit.Count; i++)
            {
                if ((lsit[i] as RechargeRewardData).RewardParam == paramId)
                {
                    rechageDataList.Add(lsit[i] as RechargeRewardData);
                }
            }

            for (int i = 0; i < rechageDataList.Count; i++)
            {
                if (rechageDataList[i].NeedDiamond <= Singleton<UserData>.me.player.Event.AllCharge.Count &&
                    !Utils.getBitValue(rechageDataList[i].RId, (int)Singleton<UserData>.me.player.Event.AllCharge.Bit))
                {
                    flag = true;
                    break;
                }
            }

            return flag;
        }
        /// <summary>
        /// 金币消耗活动
        /// </summary>
        public bool CheckRedPointForUseCoin()
        {
            bool flag = false;
            // Same reached-and-unclaimed rule as the diamond check, using NeedCoin against
            // UseCoin.
            List<UseCoinRewardData> list = Singleton<Table<UseCoinRewardData>>.me.GetAllDataList();
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].NeedCoin <= Singleton<UserData>.me.player.Event.UseCoin.Count &&
                    !Utils.getBitValue(list[i].RId, (int)Singleton<UserData>.me.player.Event.UseCoin.Bit))
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }
        /// <summary>
        /// 每日充值检查红点
        /// </summary>
        /// <returns></returns>
        public bool CheckRedPointDailyPay()
        {
            return false;
        }

        public bool CheckRedPointCFDailyPay()
        {
            // Reward key 1 is compared with Count and uses bit value 1, and key 2 is compared with
            // Num and uses bit value 2. Example: Count 300 against a key-1 requirement of 300,
            // with Bit 0, returns true.
            if (Singleton<UserData>.me.player.Event.CnfDailyRecharge.Count >= DataMgr.DataManager.getNewActivityData().cfDailyRecharge.Reward[1].Count && (Singleton<UserData>.me.player.Event.CnfDailyRecharge.Bit & 1) == 0)
            {
                return true;
            }
            if (Singleton<UserData>.me.player.Event.CnfDailyRecharge.Num >= DataMgr.DataManager.getNewActivityData().cfDailyRecharge.Reward[2].Count && (Singleton<UserData>.me.player.Event.CnfDailyRecharge.Bit & 2) == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 钻石抽卡活动
        /// </summary>
        public bool CheckRedPointForDiamondRoll()
        {
            bool flag = false;
            ArrayList list = Singleton<Table<DiamondRollRewardData>>.me.GetAllData();
            for (int i = 0; i < list.Count; i++)
            {
                // The table Count is the required roll total, checked with the same
                // reached-and-unclaimed rule against DiamRoll.
                if ((list[i] as DiamondRollRewardData).Count <= Singleton<UserData>.me.player.Event.DiamRoll.Count &&
                    !Utils.getBitValue((list[i] as DiamondRollRewardData).RId, (int)Singleton<UserData>.me.player.Event.DiamRoll.Bit))
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }

        /// <summary>
        /// 战力比拼
        /// </summary>
        public bool CheckRedPointFPBiPin()
        {
            // Keeps the Type 2 rows, sorts them with Utils.CompareByZhanLi and checks only the
            // first. Its StartPoint is compared with HistoryFp and its Id with the FPRewards keys,
            // so later rows never produce a badge here.
            List<EventFpData> dataList = Singleton<Table<EventFpData>>.me.GetAllDataList();
            List<EventFpData> fData = new List<EventFpData>();
            for (int i = 0; i < dataList.Count; i++)
            {
                if (dataList[i].Type == 2)
                {
                    fData.Add(dataList[i]);
                }
            }
            fData.Sort(Utils.CompareByZhanLi);
            if (fData[0].StartPoint<= Singleton<UserData>.me.player.HistoryFp && !Singleton<UserData>.me.player.Event.FPRewards.ContainsKey(fData[0].Id))
            {
                return true;
            }
            return false;
        }

     
        public bool CheckRedPointMonthCard()
        {
            // Three independent claims give the badge: the normal card inside its window and
            // unclaimed, the high card likewise, or a final reward with FinalStartTime > 0 that is
            // unclaimed. Each window includes its start and excludes its end.
            Net.Data.MonthCard monthCardData = Singleton<UserData>.me.player.Privilege.MonthCard;
            if (monthCardData == null)
            {
                return false;
            }

            long serverTime = Singleton<ServerTime>.me.serverTime;
            if (serverTime < monthCardData.NormalEndTime && serverTime >= monthCardData.NormalStartTime && !monthCardData.IsNormalGot)
            {
                return true;
            }
            else if (serverTime < monthCardData.HighEndTime && serverTime >= monthCardData.HighStartTime && !monthCardData.IsHighGot)
            {
                return true;
            }
            else if (monthCardData.FinalStartTime > 0 && !monthCardData.IsFinalGot)
            {
                return true;
            }

            return false;
        }


        public bool CheckRedPointCfXiMei()
        {
            // Shows the badge while the VIP daily allowance minus the draws used in CnfFineSister
            // is positive. Example: VIP 6 allows 6, and 4 used leaves 2, so it returns true.
            if (cfXiMei == null)
            {
                return false;
            }

            if (GetFineSisterDailyTimes() - Singleton<UserData>.me.player.Event.CnfFineSister > 0)
            {
                return true;

            }
            return false;
        }

        /// <summary>
        /// VIP 10 and up gives 8 draws, 7 to 9 gives 7, 5 to 6 gives 6, and anything lower gives 5.
        /// </summary>
        private int GetFineSisterDailyTimes()
        {
            if (Singleton<UserData>.me.player.Vip >= 10)
            {
                return 8;
            }

            if (Singleton<UserData>.me.player.Vip >= 7)
            {
                return 7;
            }

            if (Singleton<UserData>.me.player.Vip >= 5)
            {
                return 6;
            }

            return 5;
        }


        public bool CheckRedPointForCFUseCoin()
        {
            // Both the config and the player counter must exist. Any config tier with Count ≤
            // CnfUseCoin.Count and a clear Id bit gives true.
            bool flag = false;

            if (cfCoinUse == null)
            {
                return flag;
            }

            if (Singleton<UserData>.me.player.Event.CnfUseCoin == null)
            {
                return flag;
            }

            foreach (KeyValuePair<int, ConsumGift> pair in cfCoinUse.Reward)
            {
                if (pair.Value.Count <= Singleton<UserData>.me.player.Event.CnfUseCoin.Count &&
                    !Utils.getBitValue(pair.Value.Id, (int)Singleton<UserData>.me.player.Event.CnfUseCoin.Bit))
                {
                    flag = true;
                    break;
                }
            }

            return flag;
        }

        /// <summary>
        /// Same rule, measured against CnfDiamondRoll.
        /// </summary>
        public bool CheckRedPointForCFDiamondCall()
        {
            bool flag = false;

            if (cfDiamondCall == null)
            {
                return flag;
            }

            if (Singleton<UserData>.me.player.Event.CnfDiamondRoll == null)
            {
                return flag;
            }

            foreach (KeyValuePair<int, ConsumGift> pair in cfDiamondCall.Reward)
            {
                if (pair.Value.Count <= Singleton<UserData>.me.player.Event.CnfDiamondRoll.Count &&
                    !Utils.getBitValue(pair.Value.Id, (int)Singleton<UserData>.me.player.Event.CnfDiamondRoll.Bit))
                {
                    flag = true;
                    break;
                }
            }

            return flag;
        }

        /// <summary>
        /// Each tier's Count is compared with CnfTotalLogin.Count, and its Id bit with
        /// CnfTotalLogin.Bit.
        /// </summary>
        public bool CheckRedPointForLogin()
        {
            bool flag = false;

            if (cfLoginTop == null)
            {
                return flag;
            }

            if (Singleton<UserData>.me.player.Event.CnfTotalLogin == null)
            {
                return flag;
            }

            foreach (KeyValuePair<int, ConsumGift> pair in cfLoginTop.Reward)
            {
                if (pair.Value.Count <= Singleton<UserData>.me.player.Event.CnfTotalLogin.Count &&
                    !Utils.getBitValue(pair.Value.Id, (int)Singleton<UserData>.me.player.Event.CnfTotalLogin.Bit))
                {
                    flag = true;
                    break;
                }
            }

            return flag;
        }

        /// <summary>
        /// Same reached-and-unclaimed rule, measured against CnfUseDiamond.
        /// </summary>
        public bool CheckRedPointForCFUseDiamond()
        {
            bool flag = false;

            if (cfDiamondUse == null)
            {
                return flag;
            }

            if (Singleton<UserData>.me.player.Event.CnfUseDiamond == null)
            {
                return flag;
            }

            foreach (KeyValuePair<int, ConsumGift> pair in cfDiamondUse.Reward)
            {
                if (pair.Value.Count <= Singleton<UserData>.me.player.Event.CnfUseDiamond.Count &&
                    !Utils.getBitValue(pair.Value.Id, (int)Singleton<UserData>.me.player.Event.CnfUseDiamond.Bit))
                {
                    flag = true;
                    break;
                }
            }

            return flag;
        }

        /// <summary>
        /// Tiers are compared with HistoryFp. CnfFight supplies only the claim bits, but a null
        /// CnfFight still suppresses the badge.
        /// </summary>
        public bool CheckRedPointForCFFight()
        {
            bool flag = false;

            if (cfForcesTo == null)
            {
                return flag;
            }

            if (Singleton<UserData>.me.player.Event.CnfFight == null)
            {
                return flag;
            }

            foreach (KeyValuePair<int, ConsumGift> pair in cfForcesTo.Reward)
            {
                if (pair.Value.Count <= Singleton<UserData>.me.player.HistoryFp &&
                    !Utils.getBitValue(pair.Value.Id, (int)Singleton<UserData>.me.player.Event.CnfFight.Bit))
                {
                    return true;
                }
            }

            return flag;
        }

        public bool CheckRedPointForCFFightUp()
        {
            bool flag = false;

            if (cfForcesUp == null)
            {
                return flag;
            }

            if (Singleton<UserData>.me.player.Event.CnfFightUp == null)
            {
                return flag;
            }

            // Progress is the gain over the baseline in CnfFightUp.Count. Example: HistoryFp 12000
            // and a baseline of 10000 give 2000, so tiers with Count ≤ 2000 and clear bits show
            // the badge.
            int Value = Singleton<UserData>.me.player.HistoryFp - Singleton<UserData>.me.player.Event.CnfFightUp.Count;
            foreach (KeyValuePair<int, ConsumGift> pair in cfForcesUp.Reward)
            {
                if (pair.Value.Count <= Value &&
                    !Utils.getBitValue(pair.Value.Id, (int)Singleton<UserData>.me.player.Event.CnfFightUp.Bit))
                {
                    return true;
                }
            }

            return flag;
        }

        /// <summary>
        /// Same rule, measured against CnfRecharge.
        /// </summary>
        public bool CheckRedPointForCFRecharge()
        {
            bool flag = false;

            if (cfRecharge == null)
            {
                return flag;
            }

            if (Singleton<UserData>.me.player.Event.CnfRecharge == null)
            {
                return flag;
            }

            foreach (KeyValuePair<int, ConsumGift> pair in cfRecharge.Reward)
            {
                if (pair.Value.Count <= Singleton<UserData>.me.player.Event.CnfRecharge.Count &&
                    !Utils.getBitValue(pair.Value.Id, (int)Singleton<UserData>.me.player.Event.CnfRecharge.Bit))
                {
                    flag = true;
                    break;
                }
            }

            return flag;
        }
#endregion
    }
}
