/*
 * Client-side state and message handling for the seaway feature: boats in the sea area, the island
 * list, the player's own boat and island, defence lineups, notices and reward items. Outgoing
 * actions are HTTP requests through HttpMgr, and nearly all of them route their replies to
 * SeawayMsgBack. SeawayMsgBack deserializes each MsgData by MsgId, updates the fields here and
 * refreshes panels. Boats is a list of slots, where a slot whose boat is null is empty, and it is
 * kept in step with the server either by position (UpdateBoats, CheckBoatList) or by PID
 * (GetSingleBoat). Init must run before any island reply arrives, because replies index Islands by
 * island ID minus one. MsgBackDo is a one-shot callback that runs after a reply is handled and is
 * then cleared.
 */
using System.Collections.Generic;
using Net;
using Net.Data;
using UnityEngine;
using UI;
using System;
using System.Collections;

namespace Client.Data
{
    public class SeawayData
    {

        public const int SYSTEM_REF_ID = 13;

        public const double ROB_BOAT_PER = 0.15;

        //岛屿持有时间
        public const int ISLAND_HAVE_TIME = 21600;

        public const int ROB_ISLAND_CD = 600;

        public const int ROB_BOAT_CD = 600;

        //船到达岛屿时间
        public const int BOAT_ARR_TIME = 900;

        //无意义
        public const int ISLAND_TIME = 600;

        //岛屿产出完成时间
        public const int ISLAND_PRODUCT_TIME = 600;

        //岛屿点产出钻石，道具数量
        public const int ISLAND_PRODUCT_DIOMAND = 15;

        public const int ISLAND_PRODUCT_SUPER_DIOMAND = 20;

        /// <summary>
        /// Sets the size of Islands in Init. Island IDs from the server are used as ID - 1, so
        /// valid IDs here are 1 to 15.
        /// </summary>
        public const int ISLAND_NUM = 15;

        //需要钻石抢岛
        public const int Rob_Island_NeedDia = 50;

        //需要金币抢岛
        public const int Rob_Island_NeedCoin = 5000;

        public const int MAX_YUNSONG_TIMES = 2;

        //海域金币效益
        public const int COIN_ISLAND_S_PRODUCT = 100;

        //大陆金币效益
        public const int COIN_ISLAND_B_PRODUCT = 200;

        public const int MAX_ROB_ISLAND_TIMES = 6;

        /// <summary>
        /// The IDs that IslandCoinOrDio treats as members; any other ID returns false.
        /// </summary>
        public int[] islandType = new int[]{1,3,4,5,7};

        /// <summary>
        /// MsgBackDo is one-shot: SeawayBack and SeawayMsgBack invoke it once and then set it to
        /// null, so subscribers must re-subscribe for every request.
        /// </summary>
        public delegate void MsgBackHandle();
        //消息回放
        public event MsgBackHandle MsgBackDo;

        //刷到了船
        public delegate void OnBoatsAddHandel( Boat newboat);

        //事件
        public event OnBoatsAddHandel OnBoatAdd;


        //生产钻石或金币
        public int ProductDiomand(int type , IslandInfo info = null ,  bool issuperDia = false)
        {
            int num = 0;
            // fold is fixed at 1, so every branch returns the unscaled base amount.
            int fold = 1;
            //未知
            if (type == 0)
            {
                // Example: with issuperDia true the result is 20, otherwise 15.
                num = issuperDia ?ISLAND_PRODUCT_SUPER_DIOMAND *fold: ISLAND_PRODUCT_DIOMAND*fold;
            }
            else
            {
                // When type is not 0, info must be non-null, because its Type and TeamLevel are
                // read with no check.
                Debuger.Log( info.Type == 0);
                //大陆
                if (info.Type == 0)
                {
                    // Example: TeamLevel 30 gives 30 * 200 + 10000 = 16000.
                    num = (info.TeamLevel*COIN_ISLAND_B_PRODUCT+10000)*fold;
                }
                //海域
                else
                {
                    // Rob_Island_NeedCoin serves as the base here. Example: TeamLevel 30 gives 30
                    // * 100 + 5000 = 8000.
                    num = (info.TeamLevel * COIN_ISLAND_S_PRODUCT+Rob_Island_NeedCoin) *fold;
                }
            }
            return num;
        }

        //是否开启双倍
        public bool IsOpenDouble( )
        {
            // Server time goes through Utils.GetTime. Formatting to minutes and parsing back drops
            // the seconds, and only the hour is read afterwards.
            DateTime utcTime = Utils.GetTime(Singleton<ServerTime>.me.serverTime.ToString()); 
            DateTime tt = DateTime.Parse(utcTime.ToString("yyyy-MM-dd HH:mm"));
      
            // The range is inclusive, so the window covers hours 21, 22 and 23. Example: 22:30
            // returns true and 20:59 returns false.
            if (tt.Hour >= 21 && tt.Hour <= 23 )
            {
                return true;
            }
            return false;
        }

        public bool IsCanYunSong()
        {
            DateTime utcTime = Utils.GetTime(Singleton<ServerTime>.me.serverTime.ToString()); 
            DateTime tt = DateTime.Parse(utcTime.ToString("yyyy-MM-dd HH:mm"));
            // Uses the same server-hour conversion as IsOpenDouble. Any hour from 0 to 22 allows
            // it and hour 23 blocks it, so it overlaps the last hour of the double window.
            return tt.Hour < 23;
        }

        //检查是否有通知消息
        public void CheckNotice()
        {
            // Shows only the first queued notice per call. Each later reply routed to
            // SeawayNoticeBack shows the next one.
            if (notice.Count > 0)
            {
                ShowNoticePanel();
            }
            // req is cleared whether or not a notice was shown.
            req = string.Empty;
        }

        //是否是钻石岛
        public bool IslandCoinOrDio(int id)
        {
            // Linear scan over islandType. Example: id 3 returns true and id 2 returns false.
            for (int i = 0; i < islandType.Length; i++ )
            {
                if (islandType[i] == id)
                {
                    return true;
                }
            }
            return false;
        }

        void ShowNoticePanel()
        {
            // The panel is fetched and given its noticeType before the switch, and UpdateUI runs
            // after the switch, all using notice[0].
            UI.UIGreatNoticePanel panel = UI.PanelManage.me.GetPanel<UI.UIGreatNoticePanel>(UI.PanelID.GreatNotice);
            panel.noticeType = notice[0].type;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.GreatNotice);
            panel.UpdateUI(notice[0]);
            // Requests a fresh island map each time a notice is shown. The notice is removed only
            // afterwards, so notice[0] stays the same entry for the whole method.
            SendOpenIslandMapMsg();
            notice.RemoveAt(0);
        }

        //请求通知消息
        public List<NoticeMessage> notice = new List<NoticeMessage>();

        /// <summary>
        /// Replaces Islands with ISLAND_NUM fresh entries and drops any earlier island data. Every
        /// island reply handler depends on this array being allocated.
        /// </summary>
        public void Init()
        {
            Islands = new ClientIslandInfo[ISLAND_NUM];
            for (int i = 0; i < Islands.Length; i++)
            {
                Islands[i] = new ClientIslandInfo();
            }
        }

        public GameObject shipmodel = null;
        //海域数据
        public List<ClientBoat> Boats = new List<ClientBoat>();

        //自己的船所在海域
        public int mIslandIndex = -1;

        /// <summary>
        /// A PID of -1 means no target. When it is set, the next GetSingleBoat call updates or
        /// clears the boat with this PID and then resets the field to -1.
        /// </summary>
        public long updatePid = -1;

        /// <summary>
        /// Selects how the next ACK_SEAWAY_BOATS list is applied: true uses CheckBoatList once and
        /// resets the flag, false uses UpdateBoats.
        /// </summary>
        public bool isRollBoats = false;

        //通知奖励
        public List<Item> rewardItem = new List<Item>();

        //岛屿面板点击id
        public UI.PanelID showPanelID = UI.PanelID.GreatRoute;

        //海域对象
        public ClientBoat myBoat = new ClientBoat();

        /// <summary>
        /// Holds no data from any handler in this class; the island replies write into Islands and
        /// mIslandIndex instead.
        /// </summary>
        public ClientIslandInfo mIsland = new ClientIslandInfo();

        /// <summary>
        /// Written by the ACK_EMBATTLE handler only while the player's own boat has GuardPID 0.
        /// </summary>
        public EmbattleBase boatdefend = new EmbattleBase();

        /// <summary>
        /// Replaced with the Embattle of an ACK_SEAWAY_ISLAND reply whose island PID is the
        /// player's.
        /// </summary>
        public EmbattleBase islandEmbattle = new EmbattleBase();

        /// <summary>
        /// The ACK_SEAWAY_ISLANDMAP handler recomputes this from scratch on every map.
        /// ACK_SEAWAY_ISLAND and ACK_SEAWAY_CAPTURE_ISLAND can only set it to true.
        /// </summary>
        public bool ishaveMyIsland = false;

        public bool isCanGetReward;

        /// <summary>
        /// Overwritten by every ACK_SEAWAY_ISLAND_PVP_INFO reply. This is a separate
        /// deserialization from the one that fills Cards and SelectWays.
        /// </summary>
        public SeawayIslandDefendmsg seawayIslandDefendmsg;

        /// <summary>
        /// Overwritten by every ACK_SEAWAY_BOAT_PVP reply, which is also handled as a boat update
        /// in the same loop.
        /// </summary>
        public SeawayShipDefendmsg seawayShipDefendmsg;

        //岛屿对象
        public ClientIslandInfo[] Islands;

        /// <summary>
        /// An hour of the day. CalcTime treats crossing this hour on the same date as a new
        /// refresh.
        /// </summary>
        private int nTimeRefresh = 21;//刷新时间

        /// <summary>
        /// Set to an empty string by CheckNotice after each notice check.
        /// </summary>
        public string req;

        public int ShopRefJifen = 0;

        /// <summary>
        /// Card IDs of the player's own island defence, filled by position from the
        /// ACK_SEAWAY_ISLAND PVP cards, with 0 for an empty position. getIsDeIsland scans all 7
        /// entries.
        /// </summary>
        public int[] DeIslandCards = new int[7]; 

        public int deislandNum = 0;

        public List<GridItem> cards = new List<GridItem>();

        //是否有正在报名的岛屿状态改变
        public bool isIslandStateChanged = false;

        /// <summary>
        /// Rebuilt on every ACK_SEAWAY_ISLAND_PVP_INFO reply: cards first, then helpers, then
        /// animals, with null entries skipped.
        /// </summary>
        public List<Net.Data.Card> Cards = new List<Net.Data.Card>();

        //选择航道
        public Net.Data.SeawayIslandDefendmsg SelectWays;
        private bool boolen = false;

        public SeawayLogMsg logdatas;

        //返还的海域日志类型
        public int robType = 0;

        //水路一
        private int north = 0;

        //水路二
        private int south = 0;

        //水路三
        private int zhong = 0;

        //正上一波航海数据
        public Net.Data.PvpData _pvpData;


        /// <summary>
        /// Updates one boat slot by PID. A slot with a null boat is skipped, and the loop stops at
        /// the first match. If no slot matches, nothing changes.
        /// </summary>
        public void GetSingleBoat(Boat newboat)
        {
            // Targeted mode. A null newboat is allowed here and clears the matched slot.
            if (updatePid != -1)
            {
                for (int i = 0; i < Boats.Count; i++)
                {
                    if (Boats[i].boat == null)
                    {
                        continue;
                    }
                    if (Boats[i].boat.PID == updatePid)
                    {
                        if (newboat != null)
                        {
                            Boats[i].CheckBoat(newboat);
                        }
                        else
                        {
                            Boats[i].ClearBoat();
                        }
                        break;
                    }
                }
                // Reset even when no slot matched, so a target PID applies to one call only.
                updatePid = -1;
                return;
            }
          
            // Untargeted mode matches on newboat.PID, so newboat must be non-null on this path.
            for (int i = 0; i < Boats.Count; i++)
            {
                if (Boats[i].boat == null)
                {
                    continue;
                }
                if (Boats[i].boat.PID == newboat.PID)
                {
                    Boats[i].CheckBoat(newboat);
                    break;
                }
            }
        }

        //获得海域船对象
        public ClientBoat GetBoatByPid(long pid)
        {
            // Returns the first slot whose boat has the PID, or null when none matches. Empty
            // slots never match.
            for (int i = 0; i < Boats.Count; i++)
            {
                if (Boats[i].boat == null)
                {
                    continue;
                }
                if (Boats[i].boat.PID == pid)
                {
                    return Boats[i];
                }
                
            }

            return null;
        }

        //获得船上保卫阵容
        public EmbattleBase GetboatDefendGrid()
        {
            return boatdefend;
        }

        /// <summary>
        /// A one-time latch: after the first reply that finds an owned island, SendMyIslandMsg is
        /// not sent again, because nothing in this class resets the flag.
        /// </summary>
        bool isdo = false;

        //处理海域和服务器数据不吻合问题
        IEnumerator CheckBoatList(Boat[] boats)
        {
            //服务器海域船数量
            var length = boats.Length;
            //客户端海域船数量
            var count = Boats.Count;

            // Reconciles by position, not by PID. Example: with 5 server boats and 8 slots, slots
            // 0 to 4 are refreshed and slots 5 to 7 are cleared. With 8 server boats and 5 slots,
            // slots 0 to 4 are refreshed and boats 5 to 7 go to AddBoat.
            int small = 0;
            //如果服务器和客户端海域船都为0 停掉协程
            if (length == 0 && count == 0)
            {
                Game.Ins.StopCoroutine(CheckBoatList(boats));
            }

            //找出服务器和客户端   船数量最小的值
            small = length <= count ? length : count;

            //挨个检测客户端和服务器的船数量
            for (var a = 0; a < small; ++a)
            {
                // CheckBoat receives whatever the server array holds at that index.
                Boats[a].CheckBoat(boats[a]);
                // Pauses 0.01 s after indices 3, 6, 9 and so on, which spreads the slot updates
                // over several frames. Index 0 never pauses.
                if (a > 0 && a % 3 == 0)
                {
                    yield return new WaitForSeconds(0.01f);
                }
            }

            //如果服务器的船数量小于客户端
            if (length < count)
            {
                // Extra slots are emptied but kept in the list, so Boats.Count does not shrink
                // here.
                for (var a = length; a < count; ++a)
                {
                    Boats[a].ClearBoat();
                    if (a > 0 && a % 3 == 0)
                    {
                        yield return new WaitForSeconds(0.01f);
                    }
                }
                
            }

            
            if (length > count)
            {
                // Extra server boats are only handed to the OnBoatAdd event. Whether Boats grows
                // depends on that subscriber.
                for (var a = count; a < length; ++a)
                {
                    AddBoat(boats[a]);
                    if (a > 0 && a % 3 == 0)
                    {
                        yield return new WaitForSeconds(0.01f);
                    }
                }
                
            }
          
            // Runs only once every update above has finished, asking the server for the player's
            // own boat.
            SendOpenBoatMsg(Singleton<UserData>.me.player.User.Pid);
        }


        /// <summary>
        /// 去除空船做 刷船处理
        /// </summary>
        /// <param name="boat"></param>
        /// <returns></returns>
        private bool EmptyBoat(Boat boat)
        {
            // Fills the first empty slot and returns true. Otherwise it passes the boat to AddBoat
            // and returns false.
            for (var j = 0; j < Boats.Count; ++j)
            {
                if (Boats[j].boat == null)
                {
                    Boats[j].CheckBoat(boat);
                    return true;
                }
            }
            AddBoat(boat);
            return false;
        }


        //处理海域更新船数据
        IEnumerator UpdateBoats(Boat[] boats)
        {

            if (boats.Length == 0)
            {
                Game.Ins.StopCoroutine(UpdateBoats(boats));
            }
            // Applies the server list by index, so Boats must have at least boats.Length slots. A
            // null server entry clears the slot at that index.
            for (int i = 0; i < boats.Length; i++)
            {
                if (boats[i] == null)
                {
                    Boats[i].ClearBoat();
                }
                else
                {
                    Boats[i].CheckBoat(boats[i]);
                }
                // The same 3-item pacing as CheckBoatList.
                if (i > 0 && i % 3 == 0)
                {
                    yield return new WaitForSeconds(0.01f);
                }

            }
            // Requests the player's own boat after all slots are applied.
            SendOpenBoatMsg(Singleton<UserData>.me.player.User.Pid);

        }

        /// <summary>
        /// Joins slot PIDs with "-", writing 0 for an empty slot. Example: slots holding 101, empty
        /// and 205 give "101-0-205". An empty list gives an empty string.
        /// </summary>
        public string StrBoatList()
        {
            string s = string.Empty;
           
            for (int i = 0; i < Boats.Count; i++)
            {
                if (i == 0)
                {
                    if (Boats[i].boat == null)
                        s = "0";
                    else
                    {
                        s = Boats[i].boat.PID.ToString();
                    }
                    
                }
                else
                {
                    if (Boats[i].boat == null)
                    {
                        s += "-0";
                    }
                    else
                    {
                        s = s + "-" + Boats[i].boat.PID.ToString();
                    }
                    
                }
            }

            return s;
        }

        /// <summary>
        /// If OnBoatAdd has no subscriber, the boat is dropped without effect.
        /// </summary>
        void AddBoat(Boat newboat)
        {
            if (OnBoatAdd != null)
            {
                OnBoatAdd(newboat);
            }
        }


        /// <summary>
        /// Looks for the slot holding the local player's PID, not newboat's PID, and refreshes that
        /// slot with newboat.
        /// </summary>
        private bool IsHaveMyBoatInList(Boat newboat)
        {
            for (int i = 0; i < Boats.Count; i++)
            {
                if (Boats[i].boat == null)
                {
                    continue;
                }
                if (Boats[i].boat.PID == Singleton<UserData>.me.player.User.Pid)
                {
                    Boats[i].CheckBoat(newboat);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Places the boat in the first empty slot. It returns false when every slot is occupied.
        /// </summary>
        private bool IsHaveNullBoat( Boat newBoat)
        {
            for (int i = 0; i < Boats.Count; i++)
            {
                if (Boats[i].boat == null)
                {
                    Boats[i].CheckBoat(newBoat);
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// A per-route counter that cycles 1, 2, 3, 1 and so on. Route 1 uses north, 2 uses zhong
        /// and 3 uses south, and any other value returns 0. Example: three calls with 1 return 1,
        /// 2, 3, and the fourth increments to 4 and wraps to 1.
        /// </summary>
        public int RandomSeaway(int seaway)
        {
            int choice = 0;
            switch (seaway)
            {
                
                case 1:
                    north++;
                    if (north == 4)
                    {
                        north = 01;
                    }

                    choice = north;
                    break;
                case 2:
                    zhong++;
                    if (zhong == 4)
                    {
                        zhong = 1;
                    }

                    choice = zhong;
                    break;
                case 3:
                    south++;
                    if (south == 4)
                    {
                        south = 1;
                    }

                    choice = south;
                    break;
            }

            return choice;
        }

        public void OpenGreatShop()
        {
            DataMgr.DataManager.getShopDataManager().OpenShop(NewShopType.SEAWAYSHOP);
        }

        /// <summary>
        /// Reads the flag from the player's Ext data and does not query the server.
        /// </summary>
        public bool IsBoatAttried()
        {
           return Singleton<UserData>.me.player.Ext.SeawayArrived;
        }

        /// <summary>
        /// True when the shop is due for a refresh: the dates differ, or it is the same date and
        /// the current hour has reached nTimeRefresh while the last refresh happened before it.
        /// </summary>
        bool CalcTime()
        {
            DateTime utcTime = Utils.GetTime(Singleton<ServerTime>.me.serverTime.ToString());

            string s = string.Format("{0:HH:mm:ss}", utcTime);
            string ss = utcTime.ToString("yyyy-MM-dd");

            // Takes the hour from the "HH" part of the formatted time. Example: "21:05:00" gives
            // 21.
            int dd = int.Parse(s.Split(':')[0]);

            DateTime utcTime1 = Utils.GetTime(Singleton<UserData>.me.player.Seaway.Shop.LastRefTime.ToString()); 
            string s1 = string.Format("{0:HH:mm:ss}", utcTime1);
            string ss1 = utcTime1.ToString("yyyy-MM-dd");
            int dd1 = int.Parse(s1.Split(':')[0]);
            // Example: last refresh at 10:00 today and now 21:05 gives true. Last refresh at 21:30
            // today and now 22:00 gives false. Any change of date gives true.
            if ((ss.Equals(ss1) && dd >= nTimeRefresh && dd1 < nTimeRefresh) || !ss.Equals(ss1))
            {
               return true;
            }
            return false;
        }

        public void SendBoatBuffMsg()
        {
            HttpMgr.me.SendMsg("seaway/boatpray", SeawayMsgBack);
        }


        public void SendOpenBoatMsg(long pid)
        {
            // Like most senders here, it routes the reply through SeawayMsgBack. This call is also
            // made automatically after each boat list is applied.
            HttpMgr.me.SendMsg("seaway/openboat", SeawayMsgBack, false, UrlParam.GenParams("pid",pid));
        }

        public void SendRollQualityMsg()
        {
            HttpMgr.me.SendMsg("seaway/rollquality", SeawayMsgBack);
        }

        public void SendOpenIslandMapMsg()
        {
            HttpMgr.me.SendMsg("seaway/openislandmap",SeawayMsgBack);
        }

        //选择海路
        public void SendSelectSeawayMsg(int id)
        {
            HttpMgr.me.SendMsg("seaway/selectseaway", SeawayMsgBack, false, UrlParam.GenParams("id", id));
        }

        //防守
        public void SendSelfGuardMsg(int[] id)
        {
            string heros = string.Empty;
            string animals = string.Empty;
            string helps = string.Empty;

            // Splits the lineup by position: indices 0 to 5 go to heros, 6 to 10 to animals and 11
            // onward to helps, each joined with "-". Example: 13 IDs give 6 heros, 5 animals and 2
            // helps. Fewer than 7 IDs leave animals empty.
            for (int i = 0; i < id.Length; i++)
            {
                if (i < 6)
                {
                    heros = i == 0 ? id[i].ToString() : heros + "-" + id[i];
                }
                else if (i < 11)
                {
                    animals = i == 6 ? id[i].ToString() : animals + "-" + id[i];
                }
                else
                {
                    helps = i == 11 ? id[i].ToString() : helps + "-" + id[i];
                }
            }
            // The reply goes to SeawayBack, not SeawayMsgBack, so only boat messages in it are
            // applied. The ba value is read from GameData at send time.
            HttpMgr.me.SendMsg("seaway/selfguard", SeawayBack, false, UrlParam.GenParams("heros", heros), UrlParam.GenParams("animals", animals), UrlParam.GenParams("ba", GameData.Ins.mCurrentGridSelectGodId), UrlParam.GenParams("helps", helps));
        }

        //防守及邀请护卫的消息处理
        public void SeawayBack(List<MsgData> data)
        {
            // The queued callback runs before the reply data is applied, so it sees the state from
            // before this response.
            if (MsgBackDo != null)
            {
                MsgBackDo();
            }
            MsgBackDo = null;
            for (int i = 0; i < data.Count; i++)
            {
                // Handles only boat messages about the player's own boat. Boats of other players
                // in this reply are ignored.
                if (data[i].MsgId == (int)MsgId.ACK_SEAWAY_BOAT || data[i].MsgId == (int)MsgId.ACK_SEAWAY_BOAT_PVP)
                {
                    var boatMsg = MsgJson.JsonDeserializeObject<BoatMsg>(data[i].Data);
                    if (boatMsg.Boat.PID == Singleton<UserData>.me.player.User.Pid)
                    {
                        if (boatMsg.Boat.State == 1)
                        {
                            // The order matters because of short-circuiting: first refresh an
                            // existing own slot, else fill an empty slot, and only when both fail
                            // raise OnBoatAdd. This happens only for State 1.
                            if (!IsHaveMyBoatInList(boatMsg.Boat) && !IsHaveNullBoat(boatMsg.Boat))
                            {
                                AddBoat(boatMsg.Boat);
                            }
                        }
                        // myBoat is updated and the route panel is told the new state for every
                        // own-boat message, whatever the State.
                        myBoat.boat = boatMsg.Boat;
                        UI.PanelManage.me.GetPanel<UIGreatRoutePanel>(PanelID.GreatRoute).OnMyBoatStateChanged(boatMsg.Boat.State);
                    }
                }
            }
        }

        public void SendGetIslandChanged()
        {
            // The reply goes to SeawayNoticeBack, which shows a queued notice if there is one.
            HttpMgr.me.SendMsg("seaway/getislandreward", SeawayNoticeBack);
        }

        public void SendUpdateBoatsMsg(string idlist)
        {
            // Expects a "-"-joined PID string of the same shape that StrBoatList produces.
            HttpMgr.me.SendMsg("seaway/updateboats", SeawayMsgBack, false, UrlParam.GenParams("pids",idlist));
        }
       
        public void SendRollBoatsMsg()
        {
            HttpMgr.me.SendMsg("seaway/rollboats", SeawayMsgBack);

        }

        public void SendGetBoatPvpMsg(long pid)
        {
            HttpMgr.me.SendMsg("seaway/getboatpvp", SeawayMsgBack, false, UrlParam.GenParams("pid" , pid));
        }

        //派遣打劫船
        public void SendRobBoatStartMsg(int pid , int[] id)
        {
            // id must have at least 7 entries, sent as i1 to i7.
            HttpMgr.me.SendMsg("seaway/robboatstart", SeawayMsgBack, false, UrlParam.GenParams("pid", pid), UrlParam.GenParams("i1", id[0]), UrlParam.GenParams("i2", id[1]), UrlParam.GenParams("i3", id[2]), UrlParam.GenParams("i4", id[3]), UrlParam.GenParams("i5", id[4]), UrlParam.GenParams("i6", id[5]), UrlParam.GenParams("i7", id[6]));
        }

        //打劫完成
        public void SendRobBoatFinishMsg()
        {
  
        }

        public void SendGetBoatRewardMsg()
        {
            HttpMgr.me.SendMsg("seaway/getboatreward", SeawayMsgBack);
        }

        public void SendGetIslandInfoMsg(int id)
        {
            HttpMgr.me.SendMsg("seaway/getislandinfo",SeawayMsgBack, false, UrlParam.GenParams("id", id));
        }

        //设置岛屿防守
        public void SendSetIslandEmbattleMsg(long pid , int[] id)
        {
            // The same position split as SendSelfGuardMsg (0–5, 6–10, 11 onward), but the reply is
            // handled by SeawayMsgBack.
            string s1 = string.Empty;
            string s2 = string.Empty;
            string s3 = string.Empty;

            for (int i = 0; i < id.Length; i++)
            {
                if (i < 6)
                {
                    if (i == 0)
                    s1 = id[i].ToString();
                    else
                    {
                        s1 = s1 + "-" + id[i];
                    }
                }
                else if (i >= 6 && i < 11)
                {
                    if (i == 6)
                    {
                        s2 = id[i].ToString();
                    }
                    else
                    {
                        s2 = s2 + "-" + id[i];
                    }
                }
                else
                {
                    if (i == 11)
                    {
                        s3 = id[i].ToString();
                    }
                    else
                    {
                        s3 = s3 + "-" + id[i];
                    }
                }
                
            }
            HttpMgr.me.SendMsg("seaway/setislandembattle",SeawayMsgBack, false, UrlParam.GenParams("heros", s1), UrlParam.GenParams("animals", s2), UrlParam.GenParams("ba", GameData.Ins.mCurrentGridSelectGodId), UrlParam.GenParams("helps", s3));
        }

        //获取拥有岛屿的信息
        public void SendMyIslandMsg()
        {
          
            HttpMgr.me.SendMsg("seaway/myisland",SeawayMsgBack);
        }

        //获取船上防守数据
        public void SendMyBoatPvp(EmbattleBase zhenrong)
        {
            // The lineup in the reply is stored by the ACK_EMBATTLE handler into boatdefend, and
            // only while the own boat's GuardPID is 0.
            HttpMgr.me.SendMsg("seaway/getboatembattle",SeawayMsgBack);
        }

        //设置岛屿过滤品质
        public void SendSetIslandFilterMsg( int quality)
        {

            HttpMgr.me.SendMsg("seaway/setislandfilter", SeawayMsgBack, false, UrlParam.GenParams("quality", quality));
        }

        //报名抢岛阵容
        public void SendAttackIslandStartMsg(int islandid , int force , int[] id = null)
        {
            // Only the island id and force are sent as parameters.
            HttpMgr.me.SendMsg("seaway/attackislandstart", SeawayMsgBack, false, UrlParam.GenParams("id", islandid), UrlParam.GenParams("force", force));
        }

        //报名完成，抢岛
        public void SendAttackIslandFinishMsg()
        {
           
        }

        //岛屿掠夺日志
        public void SendIslandRobLogMsg()
        {

            HttpMgr.me.SendMsg("seaway/islandroblog", SeawayMsgBack);
        }
        //岛屿防卫日志
        public void SendIslandDefendLogMsg()
        {

            HttpMgr.me.SendMsg("seaway/islanddefendlog", SeawayMsgBack);
        }

        //岛屿掠夺奖励
        public void SendGetIslandRobMsg()
        {
           
        }

        public void SendGetIslandProductMsg()
        {
            
        }

        public void SendBattleLogMsg()
        {
            HttpMgr.me.SendMsg("seaway/battlelog",SeawayMsgBack);
        }

        public void SendLabourGuardsMsg()
        {
            HttpMgr.me.SendMsg("seaway/labourguards", SeawayMsgBack);
        }

        public void SendInviteGuardMsg(long pid)
        {
            // The reply is handled by SeawayBack, like the self-guard request.
            HttpMgr.me.SendMsg("seaway/inviteguard", SeawayBack, false, UrlParam.GenParams("pid", pid));
        }


        public void SendResetRobCDMsg()
        {
            // The route panel's CD update is queued to run once after the reply is handled. If the
            // island-state branch in SeawayMsgBack fires first, it clears the queue and this
            // update does not run.
            MsgBackDo += UI.PanelManage.me.GetPanel<UI.UIGreatRoutePanel>(PanelID.GreatRoute).UpdateCDTimeEvent;
            HttpMgr.me.SendMsg("seaway/resetrobcd", SeawayMsgBack);
        }

        public void ClearEvent()
        {
            // Drops any queued callback without running it.
            MsgBackDo = null;
        }

        public void SendResetattackIslandCDMsg()
        {
            MsgBackDo += UI.PanelManage.me.GetPanel<UI.UIGreatRoutePanel>(PanelID.GreatRoute).UpdateCDTimeEvent;
            HttpMgr.me.SendMsg("seaway/resetattackislandcd", SeawayMsgBack);
        }

        public bool getIsDeIsland(int cardid)
        {
            // Only the EscortLandGrid grid type can match; any other grid returns false without
            // scanning.
            if (DataMgr.DataManager.getGridData().m_gridType == GridType.EscortLandGrid )
            {
                for (int i = 0; i < 7; i++)
                {
                    if (DeIslandCards[i] == cardid)
                    {
                        return true;
                    }
                }
            }
          

            return false;
        }

        void SeawayNoticeBack(List<MsgData> allData)
        {
            // The reply data is not read; it only triggers a notice check.
            CheckNotice();
        }

        //海域消息处理
        void SeawayMsgBack(List<MsgData> allData)
        {
            // Each reply refreshes the double-reward display from the current server hour.
            UI.PanelManage.me.GetPanel<UIGreatRoutePanel>(PanelID.GreatRoute).ChangOpenShow(IsOpenDouble());
            // The reward list is cleared before each reply, so it holds only the items granted by
            // this response.
            DataMgr.DataManager.getMailData().mItemList.Clear();
            // Drops any queued callback and sends one getislandreward request, which surfaces
            // notices, then resets the flag. This happens only while the route panel is the
            // selected panel.
            if (isIslandStateChanged && showPanelID == UI.PanelID.GreatRoute)
            {
                MsgBackDo = null;
                SendGetIslandChanged();
                isIslandStateChanged = false;
            }
            // Each message is checked against every MsgId, so one message can match more than one
            // branch. For example, ACK_SEAWAY_BOAT_PVP is applied as a boat update and also stored
            // as seawayShipDefendmsg.
            for (int i = 0; i < allData.Count; i++)
            {

                //船数据
                if (allData[i].MsgId == (int)MsgId.ACK_SEAWAY_BOAT || allData[i].MsgId == (int)MsgId.ACK_SEAWAY_BOAT_PVP)
                {

                    var data = MsgJson.JsonDeserializeObject<BoatMsg>(allData[i].Data);
                    // Own boat: the same slot-placement rules as SeawayBack. Any other boat is
                    // matched by PID through GetSingleBoat, which honours updatePid.
                    if (data.Boat.PID == Singleton<UserData>.me.player.User.Pid)
                    {
                        if (data.Boat.State == 1)
                        {
                            if (!IsHaveMyBoatInList(data.Boat) && !IsHaveNullBoat(data.Boat))
                            {
                                AddBoat(data.Boat);
                            }
                        }
                        myBoat.boat = data.Boat;
                        UI.PanelManage.me.GetPanel<UIGreatRoutePanel>(PanelID.GreatRoute).OnMyBoatStateChanged(data.Boat.State);
                    }
                    else
                    {
                        GetSingleBoat(data.Boat);
                    }
                   


                }

                //船队列
                if (allData[i].MsgId == (int)MsgId.ACK_SEAWAY_BOATS)
                {
                    var data = MsgJson.JsonDeserializeObject<BoatsMsg>(allData[i].Data);
                    // A roll reconciles the whole list by position and can add or clear boats. A
                    // plain update only overwrites slots by index.
                    if (isRollBoats)
                    {
                        Game.Ins.StartCoroutine(CheckBoatList(data.Boats));
                        isRollBoats = false;
                    }
                    else
                    {
                        Game.Ins.StartCoroutine(UpdateBoats(data.Boats));
                    }
                }

                if (allData[i].MsgId == (int)MsgId.ACK_SEAWAY_LOG)
                {
                    // Stores the log and switches to the log panel for each log message.
                    logdatas = MsgJson.JsonDeserializeObject<SeawayLogMsg>(allData[i].Data);
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel,PanelID.GreatLog);
                }

                //岛屿信息
                if (allData[i].MsgId == (int)MsgId.ACK_SEAWAY_ISLAND)
                {
                    var data = MsgJson.JsonDeserializeObject<IslandMsg>(allData[i].Data);
                    // An island with the player's PID records the embattle, the zero-based island
                    // index and the defence card IDs.
                    if (data.Island != null)
                    {   //我自己
                        if (data.Island.PID == Singleton<UserData>.me.player.User.Pid)
                        {
                            islandEmbattle = data.Island.Embattle;
                            ishaveMyIsland = true;
                            mIslandIndex = data.Island.ID - 1;
                            
                            // DeIslandCards has 7 entries, so this loop expects at most 7 cards.
                            var card = data.Island.PVP.Cards;
                            for (int a = 0; a < card.Length; a++)
                            {
                                if (card[a] != null)
                                {
                                    DeIslandCards[a] = card[a].Id;
                                }
                                else
                                {
                                    DeIslandCards[a] = 0;
                                }
                            }
                        }
                        // A server ID of 0 or above ISLAND_NUM would fall outside Islands.
                        Islands[data.Island.ID - 1].CheckIslandData(data.Island);
                    }
                    // Refreshes the my-island panel only when it is both the selected panel and
                    // visible.
                    if ( showPanelID == PanelID.GreatMyIsland && PanelManage.me.IsVisiblePanelById(PanelID.GreatMyIsland))
                    {
                        PanelManage.me.GetPanel<UIMyIslandPanel>(PanelID.GreatMyIsland).CheckIsland();
                    }
               
                }
                //抢夺岛屿后的岛屿信息
                if (allData[i].MsgId == (int)MsgId.ACK_SEAWAY_CAPTURE_ISLAND)
                {
                    var data = MsgJson.JsonDeserializeObject<SeawayRobIslandReward>(allData[i].Data);

                    if (data.Island != null)
                    {   //我自己
                        // A captured island sets ownership and index but leaves islandEmbattle and
                        // DeIslandCards unchanged.
                        if (data.Island.PID == Singleton<UserData>.me.player.User.Pid)
                        {
                            ishaveMyIsland = true;
                            mIslandIndex = data.Island.ID - 1;
                        }                    
                        Islands[data.Island.ID - 1].CheckIslandData(data.Island);
                    }
                    if (showPanelID == PanelID.GreatMyIsland && PanelManage.me.IsVisiblePanelById(PanelID.GreatMyIsland))
                    {
                        PanelManage.me.GetPanel<UIMyIslandPanel>(PanelID.GreatMyIsland).CheckIsland();
                    }
                }

                if (allData[i].MsgId == (int)MsgId.ACK_SEAWAY_ISLAND_PVP_INFO)
                {
                    var data = MsgJson.JsonDeserializeObject<SeawayIslandDefendmsg>(allData[i].Data);
                    // Uses ChenckInfoData, whereas the island and capture replies use
                    // CheckIslandData.
                    Islands[data.Island.ID - 1].ChenckInfoData(data.Island);

                    
                    // Cleared before the null check, so a reply without PVP leaves Cards empty.
                    Cards.Clear();

                    if (data.PVP != null)
                    {
                        _pvpData = data.PVP;
                        for (var a = 0; a < data.PVP.Cards.Length; ++a)
                        {
                            if (data.PVP.Cards[a] != null)
                            {
                                Cards.Add(data.PVP.Cards[a]);
                            }
                           
                        }
                        for (var a = 0; a < data.PVP.Helpers.Length; ++a)
                        {
                            if (data.PVP.Helpers[a] != null)
                            {
                                Cards.Add(data.PVP.Helpers[a]);
                            }
                        }
                        for (var a = 0; a < data.PVP.Animals.Length; ++a)
                        {
                            if (data.PVP.Animals[a] != null)
                            {
                                Cards.Add(data.PVP.Animals[a]);
                            }
                        }
                        // SelectWays and _pvpData change only when PVP is present.
                        SelectWays = data;
                    }
                    else
                    {
                        // With no PVP data, the queued callback is dropped and does not run at the
                        // end of this reply.
                        MsgBackDo = null;
                    }
                                      
                }

                if (allData[i].MsgId == (int)MsgId.ACK_EMBATTLE)
                {
                    // Reads myBoat.boat.GuardPID, so myBoat.boat must already be set by an earlier
                    // boat message.
                    var data = MsgJson.JsonDeserializeObject<EmbattleS>(allData[i].Data);
                    //只有上船阵容赋值
                    if (myBoat.boat.GuardPID == 0)
                    {
                        boatdefend = data.Embattle;
                    }

                    
                }

                if (allData[i].MsgId == (int)MsgId.ACK_SEAWAY_LABOUR_GUARDS)
                {
                    var data = MsgJson.JsonDeserializeObject<SeawayLabourGuardsMsg>(allData[i].Data);
                    PanelManage.me.GetPanel<UISeawayLabourConvoy>(PanelID.GreatLabourConvoy).UpdateItem(data.Guards);
                }

                //岛屿地图数据
                if (allData[i].MsgId == (int)MsgId.ACK_SEAWAY_ISLANDMAP)
                {
                    // Ownership is recomputed from scratch: false unless some island in the map
                    // has the player's PID.
                    ishaveMyIsland = false;
                    var data = MsgJson.JsonDeserializeObject<IslandMapMsg>(allData[i].Data);
                    for (int a = 0; a < Islands.Length; a++)
                    {
                        // Map keys are byte island IDs 1 to 15; an island missing from the map
                        // keeps its previous data.
                        if (data.Island.ContainsKey((byte)(a + 1)))
                        {
                            var islanddatas = data.Island[(byte)(a + 1)];
                            Islands[a].ChenckInfoData(islanddatas);
                            if (islanddatas.PID == Singleton<UserData>.me.player.User.Pid)
                            {
                                ishaveMyIsland = true;
                            }
                        }
                    }
                }
                //点击岛屿时的消息 岛屿响应
                if (allData[i].MsgId == (int)MsgId.ACK_SEAWAY_ISLAND_PVP_INFO)
                {
                    // A second deserialization of the same message handled above, kept as
                    // seawayIslandDefendmsg.
                    seawayIslandDefendmsg = MsgJson.JsonDeserializeObject<SeawayIslandDefendmsg>(allData[i].Data);
                }

                //点击海域时消息  船响应
                if (allData[i].MsgId == (int)MsgId.ACK_SEAWAY_BOAT_PVP)
                {
                    seawayShipDefendmsg = MsgJson.JsonDeserializeObject<SeawayShipDefendmsg>(allData[i].Data);                   
                }

                // Asks the route panel to refresh its counts. The message data is not read.
                if (allData[i].MsgId == (int)MsgId.ACK_SEAWAY_CD_TIMES)
                {
                    PanelManage.me.GetPanel<UIGreatRoutePanel>(PanelID.GreatRoute).UpdateDalityTimes();
                }

                //金币获取显示
                if (allData[i].MsgId == (int)MsgId.ACK_COIN)
                {
                    // Each currency change becomes a client Item added to the mail item list
                    // cleared at the start of this reply.
                    var data = MsgJson.JsonDeserializeObject<Coin>(allData[i].Data);
                    Item item = Utils.CreateClientItem(data.Changed,100002,Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000);
                    Utils.AddToArrayList(item, DataMgr.DataManager.getMailData().mItemList);

                }

                if (allData[i].MsgId == (int)MsgId.ACK_SEAWAY_COIN)
                {
                    var data = MsgJson.JsonDeserializeObject<Coin>(allData[i].Data);
                    Item item = Utils.CreateClientItem(data.Changed, 100007, Singleton<StringManager>.me.GetById(StringIndex.Name583), "HangHaiBi01", 10000);
                    Utils.AddToArrayList(item, DataMgr.DataManager.getMailData().mItemList);
                }
                //钻石获取显示
                if (allData[i].MsgId == (int)MsgId.ACK_DIAMOND)
                {
                    var data = MsgJson.JsonDeserializeObject<Diamond>(allData[i].Data);
                    Item item = Utils.CreateClientItem(data.Changed, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001);
                    Utils.AddToArrayList(item, DataMgr.DataManager.getMailData().mItemList);
                }

                if (allData[i].MsgId == (int)MsgId.ACK_TEAM_LEVEL)
                {
                    var data = MsgJson.JsonDeserializeObject<TeamAndLevel>(allData[i].Data);
                    Item item = Utils.CreateClientItem(data.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name580), "100001", 10000);
                    Utils.AddToArrayList(item, DataMgr.DataManager.getMailData().mItemList);
                }

                if (allData[i].MsgId == (int)MsgId.ACK_ITEM)
                {
                    // Generic items are looked up in the item table by server Id, with the changed
                    // amount as the count.
                    var data = MsgJson.JsonDeserializeObject<Net.Data.Item>(allData[i].Data);
                    Item item = new Item();
                    item.ShowName = true;
                    item.count = data.Changed;
                    item.item = Singleton<Table<ItemData>>.me.GetById(data.Id);
                    Utils.AddToArrayList(item, DataMgr.DataManager.getMailData().mItemList);
                }
                if (allData[i].MsgId == (int)MsgId.ACK_SEAWAY_ISLAND_CHANGE)
                {
                    // Requests island reward notices each time an island-change message arrives.
                    SendGetIslandChanged();
                }
            }


            // Sends SendMyIslandMsg only the first time an owned island is seen, guarded by the
            // isdo latch.
            if (ishaveMyIsland && !isdo)
            {
                isdo = true;
                SendMyIslandMsg();
            }
            // The queued callback runs after every message is applied and is then cleared, unless
            // a branch above already cleared it.
            if (MsgBackDo != null)
            {
                MsgBackDo();
            }
            MsgBackDo = null;
        }

        /// <summary>
        /// Returns true as soon as a checked slot is nonzero and false when all are 0.
        /// </summary>
        bool isInit(EmbattleBase defend)
        {
            // For i from 0 to 5 it reads Heros[i]; at i = 6 it reads Animals at that same index.
            for (int i = 0; i < 7; i++)
            {
                if (i < 6)
                {
                    if (defend.Heros[i] != 0)
                    {
                        return true;
                    }


                }
                else
                {
                    if (defend.Animals[i] != 0)
                    {
                        return true;
                    }
                   
                }
            }
            return false;

        }
    }
}
