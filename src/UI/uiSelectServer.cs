/*
 * Drives a server-selection panel. On every show it fetches server.lst from the host URL, filters
 * it, and splits the servers into pages of at most ten, shown as a list of pages beside the
 * servers of the picked page. The server whose id matches the saved prevLoginserverId, otherwise
 * the last server of the last page, becomes the selection in mChannelInfoData, and picking a
 * server row replaces it. The enter button sends a login request for that selection; the reply
 * saves its id for the next show and switches to the main scene. ItemClickCls and ItemSubClickCls
 * route row clicks back to the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Net.Data;
using Common;
using Newtonsoft.Json;

namespace UI
{
    public class uiSelectServer : PanelBase
    {
        public const string textPash = "/mDataText.txt";
        private const PanelID id = PanelID.SelectServer;
        private string loginSession = "http://login.example/login?session=YOUR_SESSION&framework_version=ANDROID_UNITY_2.1.1&server_id=1&plugin_id=3&uapi_secret=YOUR_UAPI_SECRET&uid=YOUR_UID&uapi_key=YOUR_UAPI_KEY&private_key=YOUR_PRIVATE_KEY&channel=xiaomi&plugin_version=2.1.2_4.4.33";
        /// <summary>
        /// Last non-empty filtered server map, set by UpdateData and used to look up server names
        /// by id for the state rows and the recent-login label.
        /// </summary>
        private Dictionary<string, ChannelInfo> m_msgChannelList = null;
        private GameObject m_objSelChannel;
        private GameObject mItem;
        private GameObject mRecommendItem;
        private GameObject mSubItem;
        private GameObject mScrollview;
        private UIScrollView mRealScrollview;
        private GameObject mScrollviewGrid;

        private GameObject mRecommendScrollview;
        private GameObject mRecommendScrollviewGrid;

        private GameObject mLoginedScrollview;
        private GameObject mLoginedScrollviewGrid;

        private OptimizeScroll mOptimizeScroll;

        private OptimizeScroll mSubOptimizeScroll;
        private OptimizeScroll mLoginedOptimizeScroll;

        private GameObject objFullIcon;
        private GameObject objQuBg;
        private UILabel labelQu;
        private UILabel labelVersion;
        private GameObject listPanel;
        private GameObject m_backBtn;
        private GameObject mLastLogin;
        /// <summary>
        /// Filtered server map from the latest server.lst reply; while it is null, OnXuanQuClick
        /// does not open the list.
        /// </summary>
        private Dictionary<string, ChannelInfo> msgChannelList;
        private Dictionary<string, StateInfo> m_mapChannelinfos;
        /// <summary>
        /// Entries of the state map parsed in ServerListDataHandle, each given its map key as ID,
        /// sorted with Utils.CompareByTimeStamp; these are the rows of the logined list.
        /// </summary>
        private List<StateInfo> mMapChannelInfoState;
        /// <summary>
        /// Page index in serverdatas of the saved server; ItemSetHero auto-selects that page, and
        /// OnClickHandle overwrites it with the clicked page.
        /// </summary>
        private int LastLoginIndex = 0;
        /// <summary>
        /// Page row whose XuanZhong highlight is on, so the next page click can switch it off.
        /// </summary>
        private GameObject lastSelectObj = null;
        /// <summary>
        /// Current server choice, changed only by UpdateMServerShow; InToGame logs in to it and
        /// LoginBack saves its ID.
        /// </summary>
        private ChannelInfo mChannelInfoData;
        private string mOpenNewAppUrl = string.Empty;

        /// <summary>
        /// Server whose ID equals the saved prevLoginserverId in the latest UpdateData pass; while
        /// null, the recent-login row is hidden.
        /// </summary>
        private ChannelInfo lastLogin = null;
        /// <summary>
        /// Servers in dictionary enumeration order, cut into pages of ten; only the last page can
        /// hold fewer.
        /// </summary>
        private List<List<ChannelInfo>> serverdatas = new List<List<ChannelInfo>>();
        public override string GetResPath()
        {
            return "UiSelectServer.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.SelectServer;
        }
        public void SetData(string key, string ID)
        {
            PlayerPrefs.SetString(key, ID);
        }
        /// <summary>
        /// PlayerPrefs.GetString treats its second argument as the default, so ID comes back when
        /// key is not stored.
        /// </summary>
        public string GetData(string key, string ID)
        {
           return  PlayerPrefs.GetString(key, ID);          
        }
        /// <summary>
        /// prefabs[1] to prefabs[3] are the row templates: page rows, state rows (used by
        /// onRecommendHandle) and single-server rows, which each grid's OptimizeScroll fills its
        /// list from. The panel stays hidden until shown.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            mItem = prefabs[1];
            mRecommendItem = prefabs[2];
            mSubItem = prefabs[3];
            m_backBtn = PanelTools.FindChild(Root, "back");
            mScrollview = PanelTools.Find(Root, "List/SeverList");
            // Same object as mScrollview, fetched as UIScrollView so ProcessServerList can set its
            // drag amount.
            mRealScrollview = PanelTools.Find<UIScrollView>(Root, "List/SeverList");
            mRecommendScrollview = PanelTools.Find(Root, "List/SeverContentList");
            mLoginedScrollview = PanelTools.Find(Root, "List/SeverLoginedList");

            objFullIcon = PanelTools.Find(Root, "XuanQu/FullIcon");
            objQuBg = PanelTools.Find(Root, "XuanQu/Bg");
            labelQu = PanelTools.Find<UILabel>(Root, "XuanQu/Qu");
            labelVersion = PanelTools.FindChild<UILabel>(Root, "Version");

            mScrollviewGrid = PanelTools.FindChild(mScrollview, "Grid");
            mRecommendScrollviewGrid = PanelTools.FindChild(mRecommendScrollview, "Grid");
            mLoginedScrollviewGrid = PanelTools.FindChild(mLoginedScrollview, "Grid");
            mOptimizeScroll = mScrollviewGrid.GetComponent<OptimizeScroll>();
            mSubOptimizeScroll = mRecommendScrollviewGrid.GetComponent<OptimizeScroll>();
            mLoginedOptimizeScroll = mLoginedScrollviewGrid.GetComponent<OptimizeScroll>();

            listPanel = PanelTools.Find(Root, "List");
            mLastLogin = PanelTools.FindChild(listPanel, "ZuiJinDengLu");

            m_objSelChannel = PanelTools.Find(Root, "XuanQu");
            UIEventListener.Get(m_objSelChannel).onClick = OnXuanQuClick;
            UIEventListener.Get(PanelTools.FindChild(Root, "Button")).onClick = InToGame;
            UIEventListener.Get(m_backBtn).onClick = OnBackHandle;
            SetVisible(false);
        }

        void OnBackHandle(GameObject go )
        {
            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchPanelAndClearScene, PanelID.LoginSelectPanel, GameData.DefSceneName);
        }
        /// <summary>
        /// Opens the list only once a login host is known and server.lst has answered; the page
        /// list is rebuilt from serverdatas on every open.
        /// </summary>
        void OnXuanQuClick(GameObject go)
        {
            if (!hasLogined() || msgChannelList == null)
                return;
            listPanel.SetActive(true);
            ProcessServerList(msgChannelList);
        }
        /// <summary>
        /// Copies the chosen server's address, id and name into GameData, then sends the login
        /// request with the account fields held in GameData; LoginBack handles the reply. With no
        /// selection it only logs a warning.
        /// </summary>
        void InToGame(GameObject go)
        {
            if (!hasLogined())
                return;
            ChannelInfo infoChannel = null;
            infoChannel = mChannelInfoData;
            if (infoChannel != null)
            {
                GameData.Ins.hostURL = infoChannel.Address;
                GameData.m_Ext = infoChannel.Address;
                GameData.m_serverId = infoChannel.ID;
                GameData.m_serverName = infoChannel.Name;
                Net.HttpMgr.me.SendMsg("login", LoginBack, false,
                Net.UrlParam.GenParams("uid", GameData.m_loginUid),
                Net.UrlParam.GenParams("keysum", GameData.m_Keysum),
                Net.UrlParam.GenParams("sex", 1),
                Net.UrlParam.GenParams("nick", GameData.m_loginUid),
                Net.UrlParam.GenParams("fid", GameData.m_frameId),
                Net.UrlParam.GenParams("cid", GameData.m_channelId));
            }
            else
            {
                Debuger.LogWarning("InToGame:infoChannel==null!");
            }
        }
        /// <summary>
        /// Swaps the two lists: the state list moves into view at (131, -43) and the page's server
        /// list is parked at x 10000. Resetting clipOffset makes the clipped panel start at its
        /// top.
        /// </summary>
        void onRecommendHandle(GameObject go)
        {
            mLoginedScrollview.transform.localPosition = new Vector3(131, -43, 0);
            mLoginedScrollview.GetComponent<UIPanel>().clipOffset = Vector2.zero;
            mRecommendScrollview.transform.localPosition = new Vector3(10000, 0, 0);
            mLoginedOptimizeScroll.SetData<StateInfo>(ItemLoginedSetting, mMapChannelInfoState, mRecommendItem);
        }
        /// <summary>
        /// Fills one state row; data.ID must be a key of m_msgChannelList, or the indexer throws
        /// KeyNotFoundException. Clicking the row calls OnLoginedClickHandle.
        /// </summary>
        private void ItemLoginedSetting(GameObject go, int index, object rowData)
        {
            var data = rowData as StateInfo;
            PanelTools.FindChild<UILabel>(go, "Qu").text = string.Format(StringManager.me.GetById(StringIndex.Name735), data.ID) + "：" + m_msgChannelList[data.ID].Name;
            PanelTools.FindChild<UILabel>(go, "Name").text = data.Nick;
            PanelTools.FindChild<UILabel>(go, "LvText").text = "Lv:" + data.Level;
            PanelTools.Find<UISprite>(go, "TouXiangXinXi/TouXiang").spriteName = Client.Data.UserData.me.GetHeadPort(data.HeadPort);
            PanelTools.Find<UISprite>(go, "TouXiangXinXi/TouXiangKuang").spriteName = Client.Data.UserData.me.GetFrameHead(data.Frame);
            new ItemSubClickCls<StateInfo>(go, data, OnLoginedClickHandle);
        }
        private void OnLoginedClickHandle(StateInfo datas)
        {

        }

        /// <summary>
        /// lastLogin is cleared so a match from an earlier show cannot carry over when the saved id
        /// is gone from the new list. The list stays hidden until the XuanQu click, and the server
        /// data is fetched again on every show.
        /// </summary>
        protected override void onShow()
        {
            base.onShow();
            AudioManager.me.PlayRegistPanel("Audios/bgm/uibgm/denglu", GetPanelID(), AudioManager.ChannelName.BgMusic);
            lastLogin = null;

            GameData.Ins.isServerInit = true;

            labelVersion.text = "version:" + Application.version;
            m_backBtn.SetActive(false);
            Singleton<GameUIManager>.me.SetUIPanelDepth(mScrollview);
            Singleton<GameUIManager>.me.SetUIPanelDepth(mRecommendScrollview);
            Singleton<GameUIManager>.me.SetUIPanelDepth(mLoginedScrollview);
            listPanel.SetActive(false);
            GetAndRefreshServerData();
        }
        /// <summary>
        /// A non-null host URL is the only test of being logged in; it gates the fetch, the list
        /// and the enter button.
        /// </summary>
        private bool hasLogined()
        {
            return GameData.m_HostServerURL != null;
        }

        /// <summary>
        /// Without a host, the selection label is cleared, its icons are hidden and no request is
        /// sent, so mChannelInfoData keeps its earlier value.
        /// </summary>
        public void GetAndRefreshServerData()
        {
            if (hasLogined())
            {
                objQuBg.SetActive(true);
                objFullIcon.SetActive(true);
                Net.HttpMgr.me.SendMsgStr(GameData.m_HostServerURL + "server.lst", ServerListHandle, true, "get");
            }
            else
            {
                labelQu.text = string.Empty;
                objQuBg.SetActive(false);
                objFullIcon.SetActive(false);
            }
        }
        /// <summary>
        /// The reply passes through Utils.FilterServerList and IsTipsUpdate before paging; when
        /// IsTipsUpdate reports an empty list, market.lst is requested and UpdateData still runs,
        /// logging its empty-list warning.
        /// </summary>
        void ServerListHandle(string result)
        {          
            msgChannelList = Net.MsgJson.JsonDeserializeObject<Dictionary<string, Net.Data.ChannelInfo>>(result);
            msgChannelList = Utils.FilterServerList(msgChannelList);
            if(IsTipsUpdate())
            {
                getMarketLst();
            }
           
            UpdateData(msgChannelList);  
            
            if (string.IsNullOrEmpty(loginSession))
            {
            }
        }
        /// <summary>
        /// Asks the host for market.lst; onMarketHandle turns the reply into a confirm tip.
        /// </summary>
        void getMarketLst()
        {
            if (Game.Ins.mMultiplatform)
            {               
                Net.HttpMgr.me.SendMsgStr(GameData.m_HostServerURL + "market.lst", onMarketHandle, false, "get");
            }
            else
            {
                Net.HttpMgr.me.SendMsgStr(GameData.m_HostServerURL + "market.lst", onMarketHandle, false, "get");
            }
        }
        /// <summary>
        /// Edits msgChannelList in place, so UpdateData never receives a "-1" entry.
        /// </summary>
        bool IsTipsUpdate()
        {
            // A "-1" entry is always removed, so a list holding only "-1" ends up empty and the
            // new-app prompt appears.
            if (msgChannelList.ContainsKey("-1"))
            {
                msgChannelList.Remove("-1");
            }
            if (msgChannelList.Count == 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// The reply is a flat string map; the value under SDKParams.CN_CHANNEL_ID is the URL that
        /// confirming the tip opens through OnCallBackHandle. A reply without that key throws
        /// KeyNotFoundException.
        /// </summary>
        void onMarketHandle(string result)
        {
            Dictionary<string, string> tempDic = Net.MsgJson.JsonDeserializeObject<Dictionary<string, string>>(result);
            mOpenNewAppUrl = tempDic[SDKParams.CN_CHANNEL_ID];
            PanelManage.me.ShowCommonTipsNew(StringManager.me.GetById(StringIndex.Name967), ErrorID.Def, OnCallBackHandle);
        }
        void OnCallBackHandle()
        {
            Application.OpenURL(mOpenNewAppUrl);
        }
        /// <summary>
        /// The reply carries a second JSON string in its ext field, so it is parsed twice: first
        /// into ExtInfoTest, then ext into ExtInfo.
        /// </summary>
        void ServerListDataHandle(string strResponse)
        {
            ExtInfoTest resultTest = Net.MsgJson.JsonDeserializeObject<ExtInfoTest>(strResponse);
            ExtInfo result = Net.MsgJson.JsonDeserializeObject<ExtInfo>(resultTest.ext);
           
            if (result != null)
            {
              
                Debuger.Log("mapChannels:" + result.state);
            }
            else
            {
                Debuger.Log("msgChannelList==null!");
                return;
            }
            // result is non-null here; a failed parse returns after the log line.
            string m_strKeysum = result.keysum;
            string m_strUserID = result.uid;
            string m_strTimestamp = result.timestamp;
            // keysum, timestamp and uid are read only to build this log line.
            string str = "m_strKeysum(" + m_strKeysum + "),m_strTimestamp(" + m_strTimestamp + "),m_strUserID(" + m_strUserID + ")";
            mMapChannelInfoState = new List<StateInfo>();
          
            if (!string.IsNullOrEmpty(result.state))
            {
                
            
                // state is itself a JSON object keyed by server id; each key is written into its
                // entry's ID so the entries keep it once they are in the list.
                m_mapChannelinfos = Net.MsgJson.JsonDeserializeObject<Dictionary<string, StateInfo>>(result.state);
              
                Debuger.Log("endd " + result.state);
                mMapChannelInfoState = new List<StateInfo>();
                foreach (string ss in m_mapChannelinfos.Keys)
                {
                    Debuger.Log(ss.ToString());
                    m_mapChannelinfos[ss].ID = ss;
                    mMapChannelInfoState.Add(m_mapChannelinfos[ss]);
                }
                str += ",m_mapChannelinfos(" + m_mapChannelinfos.Count + ")";
              
            }
            Debuger.Log(str);
            // mMapChannelInfoState is recreated for every response; it is empty when state is empty.
            mMapChannelInfoState.Sort(Utils.CompareByTimeStamp);
            // The label is set only when at least one state entry exists.
            if (mMapChannelInfoState.Count > 0)
                PanelTools.Find<UILabel>(Root, "List/ZuiJinDengLu/Qu").text = string.Format(StringManager.me.GetById(StringIndex.Name735), mMapChannelInfoState[0].ID) + m_msgChannelList[mMapChannelInfoState[0].ID].Name;
            // Puts the state list in view in place of the page's server list.
            onRecommendHandle(null);
           
        }


        /// <summary>
        /// Pages are cut in dictionary enumeration order. With 23 servers, items 1–10 close page 0
        /// when itemindex reaches 10 (j becomes 1), items 11–20 close page 1 (j becomes 2), and the
        /// last three form page 2 once 3 + 2 × 10 equals 23. With exactly 20, the second page
        /// closes through the itemindex == 10 branch, so no empty page is added.
        /// </summary>
        void UpdateData(Dictionary<string, ChannelInfo> msgChannelList)
        {
            Debuger.Log("msgChannelList.Count===" + msgChannelList.Count);
            
            // Reset so that a list without the saved server opens on page 0.
            LastLoginIndex = 0;
			string prevID = string.Empty;
			if (PlayerPrefs.HasKey("prevLoginserverId")) {
				prevID = PlayerPrefs.GetString("prevLoginserverId");
			}
            if (msgChannelList.Count > 0)
            {
                
                m_msgChannelList = msgChannelList;
                // Shared through GameData.Ins only for a non-empty list; an empty reply leaves the
                // field and GameData holding the previous list.
                GameData.Ins.m_msgChannelList = msgChannelList;
                List<ChannelInfo> OneServerList = new List<ChannelInfo>();
                int itemindex = 0;
                serverdatas.Clear();
                int j = 0;
                foreach (var item in msgChannelList)
                {
                    itemindex++;
                    OneServerList.Add(item.Value);
					if (prevID != string.Empty && item.Value.ID == prevID) {
						lastLogin = item.Value;
						// The page being filled is the number of pages already closed.
						LastLoginIndex = j;
					}
                    if (itemindex == 10)
                    {
                        serverdatas.Add(OneServerList);
                        // Logs every server of every closed page each time a page closes.
                        for (int i = 0; i < serverdatas.Count; i++)
                        {
                            for (int a = 0; a < serverdatas[i].Count; a++)
                            {
                                Debuger.Log("a = " + serverdatas[i][a].Name);
                            }
                        }
                        OneServerList = new List<ChannelInfo>();
                        itemindex = 0;
                        j += 1;
                    }
                    else if(itemindex + j * 10== msgChannelList.Count)
                    {
                        serverdatas.Add(OneServerList);
                    }
                  
                }

                Debuger.Log(PlayerPrefs.HasKey("prevLoginserverId"));

                // Prefers the saved server, then lastLogin, then the last server of the last page,
                // which ProcessServerList also uses as its reference server.
                if(PlayerPrefs.HasKey("prevLoginserverId"))
                {
                    bool isUpdate = false;
                    for (int i = 0; i < serverdatas.Count; i++)
                    {
                        for (int a = 0; a < serverdatas[i].Count; a++)
                        {
                            if(serverdatas[i][a].ID == PlayerPrefs.GetString("prevLoginserverId"))
                            {
                                Debuger.Log("prevLoginserverId " + PlayerPrefs.GetString("prevLoginserverId"));
                                isUpdate = true;
                                UpdateMServerShow(serverdatas[i][a]);
                                return;
                            }
                        }
                    }

                    if(!isUpdate)
                    {
                        // msgChannelList had entries, so serverdatas holds at least one page and
                        // the last-page index is valid.
                        UpdateMServerShow(lastLogin == null ? serverdatas[serverdatas.Count - 1][serverdatas[serverdatas.Count - 1].Count - 1] : lastLogin);
                    }
                }
                else
                {
                    UpdateMServerShow(lastLogin == null ? serverdatas[serverdatas.Count - 1][serverdatas[serverdatas.Count - 1].Count - 1] : lastLogin);
                }
            }
            else
            {
                Debuger.LogWarning("ProcessServerList:msgChannelList == 0!");
            }

        }
        /// <summary>
        /// Builds the recent-login row from lastLogin and the page list from serverdatas, both
        /// filled by UpdateData.
        /// </summary>
        public void ProcessServerList(Dictionary<string, ChannelInfo> msgChannelList)
        {


            if(lastLogin == null)
            {
                mLastLogin.SetActive(false);
            }
            else
            {
                mLastLogin.SetActive(true);
                // The last server of the last page is the reference: the label gets the
                // green-tagged Name1071 string when the recent login is that server, else the
                // red-tagged Name1072 string; [-] closes the NGUI color tag.
                ChannelInfo maxServer = serverdatas[serverdatas.Count -1][serverdatas[serverdatas.Count - 1].Count -1];
                string maxStr = string.Empty;
                if (maxServer.ID == lastLogin.ID)
                {
                    maxStr = "    [00FF00]" + StringManager.me.GetById(StringIndex.Name1071) +"[-]" ;
                }
                else
                {
                    maxStr = "    [FF0000]" + StringManager.me.GetById(StringIndex.Name1072) + "[-]";
                }
              
                PanelTools.FindChild<UILabel>(mLastLogin, "Qu").text = string.Format(StringManager.me.GetById(StringIndex.Name735), lastLogin.ID) +lastLogin.Name + maxStr;
            }

            mOptimizeScroll.SetData<List<ChannelInfo>>(ItemSetHero, serverdatas, mItem);
            // The vertical drag stays at the top for page indexes below 10; from 10 up it is the
            // index over the page count, so page 12 of 20 scrolls to 12 / 20 = 0.6.
            float scrollbarSize = LastLoginIndex < 10 ? 0 : (float)LastLoginIndex / serverdatas.Count;
            mRealScrollview.SetDragAmount(0, scrollbarSize, false);
          
            
        }
        /// <summary>
        /// Fills one page row; the label shows the first and last server ids through the Name735
        /// format, so ids 1 and 10 give 1-10. The row at LastLoginIndex selects itself, filling the
        /// server list without a click.
        /// </summary>
        private void ItemSetHero(GameObject go, int index, object rowData)
        {
            var data = rowData as List<ChannelInfo>;
            Debuger.Log(data.Count);
            PanelTools.FindChild<UILabel>(go, "Qu").text = string.Format(StringManager.me.GetById(StringIndex.Name735), data[0].ID + "-" + data[data.Count - 1].ID);
            new ItemClickCls(go, data, OnClickHandle, index);
            // The highlight starts off; OnClickHandle turns it on for the selected page.
            PanelTools.Find(go, "XuanZhong").SetActive(false);
            if(LastLoginIndex ==  index)
            {
                OnClickHandle(serverdatas[LastLoginIndex], LastLoginIndex, go);
            }
        }

        /// <summary>
        /// Moves the highlight from lastSelectObj to this row, puts the page's server list in view
        /// and parks the state list at x 10000, then fills the list with the page's servers and
        /// disables its UIScrollView component.
        /// </summary>
        void OnClickHandle(List<ChannelInfo> datas, int index, GameObject go)
        {
            LastLoginIndex = index;
            if (lastSelectObj != null)
            {
                lastSelectObj.transform.FindChild("XuanZhong").gameObject.SetActive(false);
            }
            go.transform.FindChild("XuanZhong").gameObject.SetActive(true);
            lastSelectObj = go;
            mLoginedScrollview.transform.localPosition = new Vector3(10000, 0, 0);
            mRecommendScrollview.transform.localPosition = new Vector3(131, -43, 0);
            mRecommendScrollview.GetComponent<UIPanel>().clipOffset = Vector2.zero;

            mSubOptimizeScroll.SetData<ChannelInfo>(OnItemSetting, datas, mSubItem);
            mSubOptimizeScroll.getScrollView.enabled = false;
        }
        /// <summary>
        /// Highlights the row whose id matches mChannelInfoData, the server chosen through
        /// UpdateMServerShow; clicking a row makes that server the selection.
        /// </summary>
        private void OnItemSetting(GameObject go, int index, object rowData)
        {

            var data = rowData as ChannelInfo;
            PanelTools.FindChild<UILabel>(go, "Qu").text = string.Format(StringManager.me.GetById(StringIndex.Name735), data.ID) + "：" + data.Name;
            new ItemSubClickCls<ChannelInfo>(go, data, OnSubClickHandle);
            PanelTools.Find(go, "XuanZhong").SetActive(data.ID == mChannelInfoData.ID ? true:false) ;
        }

        /// <summary>
        /// Closes the list after a server is picked; the pick only changes the selection, and login
        /// waits for the enter button.
        /// </summary>
        private void OnSubClickHandle(ChannelInfo datas)
        {
            listPanel.SetActive(false);
            UpdateMServerShow(datas);
        }

        /// <summary>
        /// The one place the selection changes: the field, GameData.Ins.channelInfo and the XuanQu
        /// label are set together.
        /// </summary>
        void UpdateMServerShow(ChannelInfo datas)
        {
            mChannelInfoData = datas;
            GameData.Ins.channelInfo = datas;              
            PanelTools.Find<UILabel>(Root, "XuanQu/Qu").text = string.Format(StringManager.me.GetById(StringIndex.Name735), mChannelInfoData.ID) + mChannelInfoData.Name;
        }

        /// <summary>
        /// Saves the server id under prevLoginserverId, which UpdateData reads on the next show to
        /// preselect it. The main scene loads only when StartGuide(ShowCard) returns false.
        /// </summary>
        void LoginBack(List<Net.MsgData>  allData)
        {
            SetData("prevLoginserverId", mChannelInfoData.ID);
            SetVisible(false);
            PlayerPrefs.SetString("version", Client.Data.UserData.me.player.Version);
            if (!Singleton<GuideManager>.me.StartGuide(GuideType.ShowCard))
            {
                if (Singleton<GuideManager>.me.stepCount == 1)
                {
                    // InToGame sends m_loginUid as nick, so this compares the stored nick with the
                    // uid; only when they match is onLoadComplete hooked to the scene load.
                    if (Client.Data.UserData.me.player.User.Uid == Client.Data.UserData.me.player.User.Nick)
                    {
                        Game.Ins.m_SceneLoadCompleteAct = this.onLoadComplete;
                    }
                }
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.MainPanel, GameData.MainSceneName);
            }
        }
        void onLoadComplete()
        {
            Singleton<GuideManager>.me.onLoadComplete();
        }
    }
    /// <summary>
    /// Binds a page row's click to the panel callback with that page's servers, its index and the
    /// row. Assigning onClick with = replaces any handler an earlier binding set on the same
    /// GameObject, and the delegate keeps this object alive.
    /// </summary>
    class ItemClickCls
    {
        //用来表示单个GameObject中内容
        private List<ChannelInfo> mDatas;
        private Action<List<ChannelInfo>, int, GameObject> mEventDelegate;
        private GameObject obj;
        private int index = 0;

        public ItemClickCls(GameObject go, List<ChannelInfo> datas, Action<List<ChannelInfo>, int, GameObject> eventDelegate, int index)
        {
            this.index = index;
            obj = go;
            mEventDelegate = eventDelegate;
            mDatas = datas;
            UIEventListener.Get(go).onClick = onClickHandle;
            if (obj != null)
            {
              
            }
        }
        void onClickHandle(GameObject go)
        {
            if (mEventDelegate != null)
            {
                mEventDelegate(mDatas, index, obj);
            }
        }
    }
    /// <summary>
    /// Same binding for a single-item row: a click passes only the stored item to the callback.
    /// </summary>
    class ItemSubClickCls<T> where T : class, new()
    {
        private T mDatas;
        private Action<T> mEventDelegate;

        public ItemSubClickCls(GameObject go, T datas, Action<T> eventDelegate)
        {
            mEventDelegate = eventDelegate;
            mDatas = datas;
            UIEventListener.Get(go).onClick = onClickHandle;
        }
        void onClickHandle(GameObject go)
        {
            if (mEventDelegate != null)
            {
                mEventDelegate(mDatas);
            }
        }
    }
}
