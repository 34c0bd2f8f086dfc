/*
 * Tracks the rewarded-video feature: whether the server has it open, per-type play counts and
 * rewards, and a local cooldown between plays. RefreshWatchVideoMsg requests watchvideo/info, and
 * the reply fills the maps and refreshes the main and task panels; the Is and Get helpers answer
 * from those maps. ProcessWatchVideo checks eligibility and cooldown, stores the play type and
 * hands it to the SDK manager. ProcessPlayVideoEnd then starts the cooldown and, on success,
 * reports watchvideo/finish with that type. The finish reply updates play counts, refreshes
 * visible panels and shows any granted items in the mail reward panel.
 */
using UnityEngine;
using UI;
using System.Collections.Generic;
using Net.Data;
using DataMgr;
using Net;

namespace Client.Data
{
    public class UiWatchVideoData
    {
        /// <summary>
        /// Set by ProcessWatchVideo, sent with the finish request by ProcessPlayVideoEnd, and read
        /// by the GetCur helpers.
        /// </summary>
        private EPlayVideoType m_ePlayType;
        private bool m_bIsOpen;
        /// <summary>
        /// Keyed by the int value of EPlayVideoType; while null, before an info reply arrives,
        /// every lookup returns null.
        /// </summary>
        private Dictionary<int, WatchVideoTime> m_mapWatchTimes;
        private Dictionary<int, WatchVideoReward> m_mapReward;
        private int m_iSendWatchHour;
        /// <summary>
        /// Cooldown seconds between plays; ResetData sets 30 and each info reply replaces it with
        /// the server CD.
        /// </summary>
        private int m_iIntervalCDTime;

        /// <summary>
        /// realtimeSinceStartup value after which the next play is allowed; zero means no cooldown
        /// has started yet.
        /// </summary>
        private float m_fPlayEndTime;

        private const string STR_WATCH_FAILD = "Watch video faild!";
        private const string STR_INTERVAL_CD = "Video in {0}s";
        private const string STR_TASK_NOT_OPEN_INFO = "New user ads will open in 12 hours";

        public void Init()
        {
            m_ePlayType = EPlayVideoType.None;
            m_bIsOpen = false;
            m_mapWatchTimes = null;
            m_mapReward = null;
            ResetData();
        }

        public void ResetData()
        {
            m_iSendWatchHour = 0;
            m_iIntervalCDTime = 30;
            m_fPlayEndTime = 0f;
        }

        /// <summary>
        /// Sends the request when the GameData flag is clear and records the server hour. Once the
        /// hour differs, the flag is cleared, so the next call sends again. Example: sent at 13, a
        /// call at 14 clears the flag, and the call after sends and records 14.
        /// </summary>
        public void RefreshWatchVideoMsg()
        {
            if (!GameData.Ins.m_bIsSendWatchVideo)
            {
                SendWatchVideoInfo();
                GameData.Ins.m_bIsSendWatchVideo = true;
                m_iSendWatchHour = GetCurServerHour();
            }
            else
            {
                int iHour = GetCurServerHour();
                if (m_iSendWatchHour != iHour)
                {
                    GameData.Ins.m_bIsSendWatchVideo = false;
                }
            }
        }

        public void SendWatchVideoInfo()
        {
            // Both maps are dropped before the request, so eligibility checks fail until the reply
            // fills them.
            m_mapWatchTimes = null;
            m_mapReward = null;
            SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg("watchvideo/info", OnWatchVideoInfo, false);
        }

        private void OnWatchVideoInfo(List<Net.MsgData> listData)
        {
            int iReturnID = System.Convert.ToInt32(MsgId.ACK_WATCH_VIDEO_INFO);
            MsgData netData = Tools.me.GetSingleData(iReturnID, listData);
            // With no info message in the reply, the maps stay null and no panel is refreshed.
            if (netData != null)
            {
                WatchVideoData data = MsgJson.JsonDeserializeObject<WatchVideoData>(netData.Data);
                m_bIsOpen = data.IsOpen;
                m_mapWatchTimes = data.WatchTimes;
                m_mapReward = data.Reward;
                m_iIntervalCDTime = data.CD;

                RefreshUIMainWatch();
                RefreshUITaskWatch();
            }
        }

        private void RefreshUIMainWatch()
        {
            UiMain uiMain = PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel);
            if (uiMain.IsVisible())
            {
                uiMain.RefreShowWatchBtn();
            }
        }

        private void RefreshUIWatchVideo()
        {
            UIWatchVideo uiV = PanelManage.me.GetPanel<UIWatchVideo>(PanelID.WatchVideo);
            if (uiV.IsVisible())
            {
                uiV.RefreshShow();
            }
        }

        private void RefreshUIWinWatch()
        {
            UiWin uiW = PanelManage.me.GetPanel<UiWin>(PanelID.BattleWinPanel);
            if (uiW.IsVisible())
            {
                uiW.RefreShowWatchBtn(true);
            }
        }

        private void RefreshUIFailWatch()
        {
            UIBattleFail uiF = PanelManage.me.GetPanel<UIBattleFail>(PanelID.BattleFailPanel);
            if (uiF.IsVisible())
            {
                uiF.RefreShowWatchBtn(true);

                int iSurplusTimes = GetCurSurplusPlayTimes();
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name61) + iSurplusTimes, ErrorID.Def);
            }
        }
        private void RefreshUITaskWatch()
        {
            if (PanelManage.me.IsVisiblePanelById(PanelID.TaskPanel))
            {
                UiTask uiW = PanelManage.me.GetPanel<UiTask>(PanelID.TaskPanel);
                uiW.updateTaskList();
            }
        }


        public EPlayVideoType ePlayType
        {
            get{return m_ePlayType;}
            set{m_ePlayType = value;}
        }
        private bool IsOpenWatch()
        {
            return m_bIsOpen;
        }

        /// <summary>
        /// A type can be watched while the feature is open, once its reward exists, the account is old enough, and the play
        /// count is below Num. If there is no time record, the type has not been watched yet and is
        /// allowed.
        /// </summary>
        public bool IsCanWatchType(EPlayVideoType eType)
        {
            WatchVideoReward rewardWatch = GetWatchVideoReward(eType);
            if (IsOpenWatch() && rewardWatch != null && IsCanWatchCreateRoleTime(rewardWatch.StartTime))
            {
                WatchVideoTime watchWatch = GetWatchVideoTime(eType);
                if (watchWatch != null)
                {
                    // Times at or above Num blocks the type: with Num 3, plays are allowed while
                    // Times is 0, 1 or 2.
                    if (watchWatch.Times < rewardWatch.Num)
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsCanWatchCreateRoleTime(long lNeedTime)
        {
            long lServerTime = Singleton<ServerTime>.me.serverTime;
            long lCreateTime = Singleton<UserData>.me.player.User.CreateTime;
            // Allowed once lNeedTime has passed since account creation. Server 1000, created 200
            // and need 500 give 300, so true; need 900 gives -100, so false.
            long lResultTime = lServerTime - lCreateTime - lNeedTime;
            Debuger.Log("IsCanWatchCreateRoleTime:lServerTime(" + lServerTime + "),lCreateTime(" + lCreateTime + "),lResultTime(" + lResultTime + ")");
            if (lResultTime >= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Remaining cooldown for a type, or 0 when either its time record or its reward is
        /// missing.
        /// </summary>
        public long GetWatchSurplusTime(EPlayVideoType eType)
        {
            long lResultTime = 0;
            WatchVideoTime wVideoTime = GetWatchVideoTime(eType);
            WatchVideoReward wVideoReward = GetWatchVideoReward(eType);
            if (wVideoTime != null && wVideoReward != null)
            {
                long lLastTime = wVideoTime.LastTime;
                long lNeedTime = wVideoReward.CoolingTime;
                long lCurTime = Singleton<ServerTime>.me.serverTime;
                // Last play plus cooling time minus now: last 100, cooling 60 and now 130 give 30;
                // now 170 gives -10, clamped to 0.
                lResultTime = lLastTime + lNeedTime - lCurTime;
                if (lResultTime < 0)
                {
                    lResultTime = 0;
                }
            }
            return lResultTime;
        }

        public WatchVideoTime GetWatchVideoTime(EPlayVideoType eType)
        {
            if (m_mapWatchTimes != null && m_mapWatchTimes.ContainsKey((int)eType))
            {
                return m_mapWatchTimes[(int)eType];
            }
            return null;
        }

        public WatchVideoReward GetWatchVideoReward(EPlayVideoType eType)
        {
            if (m_mapReward != null && m_mapReward.ContainsKey((int)eType))
            {
                return m_mapReward[(int)eType];
            }
            return null;
        }

        public WatchVideoTime GetCurWatchVideoTime()
        {
            return GetWatchVideoTime(ePlayType);
        }

        public WatchVideoReward GetCurWatchVideoReward()
        {
            return GetWatchVideoReward(ePlayType);
        }

        public void ProcessPlayVideoEnd(bool bIsSuc)
        {
            // The local cooldown starts whether or not the video succeeded.
            m_fPlayEndTime = UnityEngine.Time.realtimeSinceStartup + m_iIntervalCDTime;

            if (bIsSuc)
            {
                // With no type set, a successful play is not reported.
                if (ePlayType != EPlayVideoType.None)
                {
                    SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("watchvideo/finish", OnPlayVideoEndBack, false, UrlParam.GenParams("id", (int)ePlayType));
                }
            }
            else
            {
                PanelManage.me.ShowCommonTips(STR_WATCH_FAILD, ErrorID.Def);
            }
        }

        /// <summary>
        /// Only the open flag and play counts come from the finish reply; the reward map keeps its
        /// previous contents.
        /// </summary>
        private void OnPlayVideoEndBack(List<Net.MsgData> listData)
        {
            int iReturnID = System.Convert.ToInt32(MsgId.ACK_WATCH_VIDEO_END);
            MsgData netData = Tools.me.GetSingleData(iReturnID, listData);
            if (netData != null)
            {
                WatchVideoFinishData data = MsgJson.JsonDeserializeObject<WatchVideoFinishData>(netData.Data);
                m_bIsOpen = data.IsOpen;
                m_mapWatchTimes = data.WatchTimes;

                RefreshUIMainWatch();
                RefreshUIWatchVideo();
                RefreshUIWinWatch();
            }

            // Granted items are processed even when the reply holds no finish message.
            OnPlayVideoEndBackRefreshItem(listData);
        }

        /// <summary>
        /// Rebuilds the shared mail item list from item, coin and diamond messages, and opens the
        /// reward panel only if something was added. The call-reward card list is emptied and not
        /// refilled here.
        /// </summary>
        private void OnPlayVideoEndBackRefreshItem(List<Net.MsgData> listData)
        {
            List<Item> allData = DataManager.getMailData().mItemList;
            allData.Clear();
            DataManager.getCallRewardData().mCardList.Clear();

            for(int i=0; i<listData.Count; i++)
            {
                Net.MsgData data = listData[i];
                int netcode = data.MsgId;

				if (netcode == System.Convert.ToInt32(MsgId.ACK_ITEM))
				{
					Net.Data.Item info = MsgJson.JsonDeserializeObject<Net.Data.Item>(data.Data);
					Item item_data = new Item();
					item_data.count = info.Changed;
					item_data.ShowName=true;
					item_data.item=(Table<ItemData>.me.GetById (info.Id));
					Utils.AddToArrayList (item_data, allData, false);
				}
				else if (netcode == System.Convert.ToInt32(MsgId.ACK_COIN))
				{
					Net.Data.BaseNetData info =  MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(data.Data);
					Item TemItem= Utils.CreateClientItem(info.Changed, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000, true, 1);
					Utils.AddToArrayList(TemItem,allData,false);
				}
				else if (netcode == System.Convert.ToInt32(MsgId.ACK_DIAMOND))
				{
					Net.Data.BaseNetData info = MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(data.Data);
					// Diamonds are listed only for a positive change, while coins and items are
					// listed whatever their amount.
					if (info.Changed > 0)
					{
						Item TemItem = Utils.CreateClientItem(info.Changed, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true, 1);
						Utils.AddToArrayList(TemItem, allData, false);
					}
				}
            }

            if(allData.Count>0)
            {
                SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound, false, false);
                UIMailReward mailReward = PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel);
                mailReward.ClearUI();
                mailReward.UpdateUIList();
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel, null, true);
            }
        }

        /// <summary>
        /// Task videos must first pass the full eligibility check. Every type must then be past the
        /// cooldown before the play type is stored and the video requested.
        /// </summary>
        public void ProcessWatchVideo(EPlayVideoType eInputPlayType)
        {
            if (eInputPlayType == EPlayVideoType.Task && !IsCanWatchType(eInputPlayType))
            {
                PanelManage.me.ShowCommonTips(STR_TASK_NOT_OPEN_INFO, ErrorID.Def);
                return;
            }

            // When the cooldown blocks, ePlayType keeps its previous value.
            if (IsCanPlayByIntervalCD())
            {
                ePlayType = eInputPlayType;
                Singleton<U8SDKMgr>.me.OnWatchVideo(ePlayType);
            }
        }

        public int GetCurMaxPlayTimes()
        {
            int iTimes = 0;
            WatchVideoReward watch = GetCurWatchVideoReward();
            if (watch != null)
            {
                iTimes = watch.Num;
            }
            return iTimes;
        }

        public int GetCurSurplusPlayTimes()
        {
            int iHasPlayTimes = 0;
            int iMaxTimes = GetCurMaxPlayTimes();

            WatchVideoTime watch = GetCurWatchVideoTime();
            if (watch != null)
            {
                iHasPlayTimes = watch.Times;
            }

            // Clamped at zero: Num 3 and Times 5 give 0.
            int iSurplusTimes = iMaxTimes - iHasPlayTimes;
            if (iSurplusTimes < 0)
            {
                iSurplusTimes = 0;
            }
            return iSurplusTimes;
        }

        /// <summary>
        /// Formats server time as HH:mm:ss and parses the part before the first colon; 14:05:09
        /// gives 14.
        /// </summary>
        public int GetCurServerHour()
        {
            long lCurTime = Singleton<ServerTime>.me.serverTime;
            System.DateTime dateTimeTemp = Utils.GetTime(lCurTime.ToString());
            string strCurTimeFormat = string.Format("{0:HH:mm:ss}", dateTimeTemp);
            return int.Parse(strCurTimeFormat.Split(':')[0]);
        }

        public bool IsCanPlayByIntervalCD()
        {
            // The cast truncates toward zero, so a play needs a full second past the end time. End
            // 100.0 and now 100.7 give 0 and still block, while now 95.2 gives -4 and the tip
            // shows 4s.
            int iSecond = (int)(Time.realtimeSinceStartup - m_fPlayEndTime);
            if (iSecond > 0)
            {
                return true;
            }

            Debuger.Log("IsCanPlayByIntervalCD:iSecond(" + iSecond + ")");
            PanelManage.me.ShowCommonTips(string.Format(STR_INTERVAL_CD, System.Math.Abs(iSecond)), ErrorID.Def);
            return false;
        }

        /// <summary>
        /// True whenever a Task reward entry exists, regardless of the open flag or play counts.
        /// </summary>
        public bool IsCanShowTaskWatch()
        {
            WatchVideoReward watch = GetWatchVideoReward(EPlayVideoType.Task);
            if (watch != null)
            {
                return true;
            }
            return false;
        }
    }
}
