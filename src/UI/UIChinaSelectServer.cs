/*
 * Lets the player pick a game server and log into it. onShow hides the list and requests
 * server.lst from the channel host. ServerListHandle turns the JSON map into the ordered
 * serverdatas list and shows a default choice through UpdateMServerShow, which also writes the
 * choice into GameData. The list opens through OptimizeScroll, and tapping a row makes that server
 * the choice. OnLoginHandle sends the stored account values with the chosen server's ID, and
 * LoginBack records that ID for the next visit before moving on.
 */
using System.Collections.Generic;
using Net;
using Net.Data;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The server choice of the China login (the Taiwan login main prefab with the server list
    /// items): loads the list, shows the server last played (or the newest), lets another be
    /// picked and logs into it with the account the account server gave (GUID and Key).
    /// </summary>
    public class UIChinaSelectServer : PanelBase
    {
        private GameObject listPanel;
        private GameObject mSubItem;
        private OptimizeScroll mSubOptimizeScroll;
        private Dictionary<string, ChannelInfo> msgChannelList;
        private List<ChannelInfo> serverdatas = new List<ChannelInfo>();
        /// <summary>
        /// The server now chosen. It is null until a list has loaded, and the login button does
        /// nothing while it is null.
        /// </summary>
        private ChannelInfo mChannelInfoData;

        public override string GetResPath()
        {
            return "UILoginMain.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.ChinaSelectServerPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // prefabs[3] is the row template that OptimizeScroll copies for each server.
            mSubItem = prefabs[3];
            listPanel = PanelTools.FindChild(Root, "List");
            mSubOptimizeScroll = PanelTools.Find(Root, "List/SeverContentList/Grid").GetComponent<OptimizeScroll>();
            UIEventListener.Get(PanelTools.Find(Root, "XinXi/Sprite")).onClick = OnXuanQuClick;
            UIEventListener.Get(PanelTools.Find(Root, "AnchiorTopLeft/managerButton")).onClick = OnAccountClick;
            UIEventListener.Get(PanelTools.FindChild(Root, "LoginBtn")).onClick = OnLoginHandle;
            UIEventListener.Get(PanelTools.Find(Root, "List/HeiDi")).onClick = OnCloseListHandle;
            PanelManage.me.LoginAnimLoad(Root);
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            // Gives the list's scroll panel its own depth so it draws above the rest of the panel.
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(PanelTools.Find(Root, "List/SeverContentList"));
            listPanel.SetActive(false);
            // The list is requested again on every show, and ServerListHandle runs when the reply
            // arrives.
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsgStr(SDKParams.CN_HOST + SDKParams.CN_CHANNEL_SERVERLIST_ID + "server.lst", ServerListHandle, true, "get");
        }

        private void ServerListHandle(string result)
        {
            // The reply is read as a map keyed by number strings. serverdatas is cleared before
            // refilling, so repeated shows do not double the list.
            msgChannelList = MsgJson.JsonDeserializeObject<Dictionary<string, ChannelInfo>>(result);
            serverdatas.Clear();
            if (msgChannelList == null || msgChannelList.Count == 0)
            {
                Debuger.LogWarning("UIChinaSelectServer: the server list is empty");
                return;
            }
            ChannelInfo show = null;
            string prevId = PlayerPrefs.GetString("prevLoginserverId");
            // Keys are probed in numeric order from 1 to Count, so the list keeps that order
            // whatever order the map has. A key that is missing is skipped, and keys outside that
            // range are never read. For example, with keys 1, 2 and 4, Count is 3, so 1 and 2 are
            // added, 3 is skipped and 4 is never read.
            for (int a = 1; a <= msgChannelList.Count; a++)
            {
                ChannelInfo info;
                if (!msgChannelList.TryGetValue(a.ToString(), out info))
                {
                    continue;
                }
                serverdatas.Add(info);
                // If several entries share the stored ID, the last one read wins.
                if (info.ID == prevId)
                {
                    show = info;
                }
            }
            if (serverdatas.Count > 0)
            {
                // With no stored match, the last entry read is shown. For keys 1 to 5 with no
                // match, that is entry 5.
                UpdateMServerShow(show ?? serverdatas[serverdatas.Count - 1]);
            }
        }

        private void UpdateMServerShow(ChannelInfo datas)
        {
            // The choice is kept both here and in GameData. Address goes into three GameData
            // fields, so later requests go to the chosen server.
            mChannelInfoData = datas;
            GameData.Ins.channelInfo = datas;
            GameData.m_HostServerURL = datas.Address;
            GameData.Ins.hostURL = datas.Address;
            GameData.m_Ext = datas.Address;
            GameData.m_serverId = datas.ID;
            GameData.m_serverName = datas.Name;
            // The label is the Name735 format string with the ID filled in, followed by the name.
            // List rows are built the same way.
            PanelTools.Find<UILabel>(Root, "XinXi/Label").text = string.Format(StringManager.me.GetById(StringIndex.Name735), datas.ID) + datas.Name;
        }

        private void OnXuanQuClick(GameObject go)
        {
            // The list cannot open until a server list has arrived.
            if (serverdatas.Count == 0)
            {
                return;
            }
            listPanel.SetActive(true);
            mSubOptimizeScroll.SetData<ChannelInfo>(OnItemSetting, serverdatas, mSubItem);
        }

        /// <summary>
        /// Called by OptimizeScroll for each row it fills: arg1 is the row object and arg3 its
        /// ChannelInfo. The click handler is replaced each time, so a reused row selects the server
        /// it now shows.
        /// </summary>
        private void OnItemSetting(GameObject arg1, int arg2, object arg3)
        {
            ChannelInfo result = arg3 as ChannelInfo;
            PanelTools.FindChild<UILabel>(arg1, "Qu").text = string.Format(StringManager.me.GetById(StringIndex.Name735), result.ID) + result.Name;
            // XuanZhong marks only the row whose ID matches the current choice.
            PanelTools.Find(arg1, "XuanZhong").SetActive(mChannelInfoData != null && result.ID == mChannelInfoData.ID);
            UIEventListener.Get(arg1).onClick = delegate (GameObject go)
            {
                listPanel.SetActive(false);
                UpdateMServerShow(result);
            };
        }

        private void OnCloseListHandle(GameObject go)
        {
            listPanel.SetActive(false);
        }

        private void OnAccountClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChinaMainPanel, null);
            SetVisible(false);
        }

        private void OnLoginHandle(GameObject go)
        {
            if (mChannelInfoData == null)
            {
                return;
            }
            // The GUID is sent as both uid and nick. It, the key and the timestamp are read from
            // PlayerPrefs as the account screens stored them, and a missing key reads as an empty
            // string.
            string guid = PlayerPrefs.GetString(SDKParams.PLAYER_LOGIN_GUID_TAG);
            HttpMgr.me.SendMsg("login", LoginBack, false,
                UrlParam.GenParams("uid", guid),
                UrlParam.GenParams("keysum", PlayerPrefs.GetString(SDKParams.PLAYER_LOGIN_KEY_TAG)),
                UrlParam.GenParams("sex", 1),
                UrlParam.GenParams("nick", guid),
                UrlParam.GenParams("fid", "cn"),
                UrlParam.GenParams("cid", SDKParams.CN_CHANNEL_ID),
                UrlParam.GenParams("timestamp", PlayerPrefs.GetString(SDKParams.PLAYER_LOGIN_TIMESTAMP_TAG)),
                UrlParam.GenParams("version", SDKParams.GetPakVersion()),
                UrlParam.GenParams("gsid", mChannelInfoData.ID));
        }

        private void LoginBack(List<MsgData> allData)
        {
            // Storing the ID here makes this server the default in the next ServerListHandle.
            PlayerPrefs.SetString("prevLoginserverId", mChannelInfoData.ID);
            PanelManage.me.HideAll();
            PlayerPrefs.SetString("version", Client.Data.UserData.me.player.Version);
            // When StartGuide returns false, the main panel and main scene are loaded instead.
            if (!GuideManager.me.StartGuide(GuideType.ShowCard))
            {
                // At guide step 1, and when the player's Uid equals their Nick, OnLoadComplete is
                // hooked so the guide is told once the scene has loaded.
                if (GuideManager.me.stepCount == 1 && Client.Data.UserData.me.player.User.Uid == Client.Data.UserData.me.player.User.Nick)
                {
                    Game.Ins.m_SceneLoadCompleteAct = OnLoadComplete;
                }
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.MainPanel, GameData.MainSceneName);
            }
        }

        private void OnLoadComplete()
        {
            GuideManager.me.onLoadComplete();
        }
    }
}
