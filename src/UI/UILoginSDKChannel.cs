/*
 * Builds the login panel's server-selection UI from a server list fetched as JSON.
 * ServerListHandle deserializes and filters the list. UpdateData splits it into pages of ten in
 * serverdatas and picks a starting server from the ID saved in PlayerPrefs. UpdateMServerShow
 * publishes the chosen server to GameData and the XuanQu label. ProcessXuQu later opens the list:
 * ItemSetHero draws the page rows, a page click fills the second scroll with that page's servers
 * through OnItemSetting, and a server click calls UpdateMServerShow again. ProcessShow must run
 * before each new list, because paging only appends to serverdatas. An empty list triggers a
 * market.lst request instead.
 */
using UnityEngine;
using Net;
using Net.Data;
using System.Collections.Generic;

namespace UI
{
    public class UILoginSDKChannel
    {
        UILoginSdk m_loginSdk;
        Dictionary<string, ChannelInfo> m_msgChannelList;
        /// <summary>
        /// Filtered list from the latest reply. It is null until a reply arrives, which
        /// IsChannelListError and ProcessXuQu rely on.
        /// </summary>
        Dictionary<string, ChannelInfo> msgChannelList;
        /// <summary>
        /// Index of the page in serverdatas that holds the remembered server. It also decides which
        /// page row is drawn selected, and a page-row click overwrites it.
        /// </summary>
        int LastLoginIndex;
        /// <summary>
        /// Currently chosen server. Only UpdateMServerShow sets it, and OnItemSetting reads it, so
        /// UpdateMServerShow must have run before any server row is drawn.
        /// </summary>
        ChannelInfo mChannelInfoData;
        /// <summary>
        /// Channel whose ID matched the saved ID during paging, or the only channel when the list
        /// has one entry. It stays null until such a case occurs.
        /// </summary>
        ChannelInfo lastLogin;
        /// <summary>
        /// Pages of up to ten channels in the dictionary's enumeration order. Every label compares
        /// against the last entry of the last page to choose between the Name1071 and Name1072
        /// tags.
        /// </summary>
        List<List<ChannelInfo>> serverdatas = new List<List<ChannelInfo>>();
        GameObject m_objListPanel;
        OptimizeScroll mOptimizeScroll;
        OptimizeScroll mSubOptimizeScroll;
        OptimizeScroll mLoginedOptimizeScroll;
        GameObject mScrollviewGrid;
        GameObject mScrollview;
        GameObject mItem;
        GameObject mSubItem;

        GameObject mLoginedScrollview;
        GameObject mLoginedScrollviewGrid;
        GameObject mRecommendScrollview;
        GameObject mRecommendScrollviewGrid;

        GameObject mLastLogin;
        GameObject m_Root;

        public UILoginSDKChannel(UILoginSdk loginSdk)
        {
            m_loginSdk = loginSdk;
        }

        /// <summary>
        /// Takes the row templates from prefabs[1] and prefabs[2] and resolves every child path
        /// under Root once. The paths and the OptimizeScroll components on each Grid must exist,
        /// because later methods use these references directly.
        /// </summary>
        public void Init(List<GameObject> prefabs,GameObject Root)
        {
            mItem = prefabs[1];
            mSubItem = prefabs[2];

            m_objListPanel = PanelTools.FindChild(Root, "List");
            mScrollview = PanelTools.Find(Root, "List/SeverList");
            mScrollviewGrid = PanelTools.FindChild(mScrollview, "Grid");
            mLoginedScrollview = PanelTools.Find(Root, "List/SeverLoginedList");
            mRecommendScrollview = PanelTools.Find(Root, "List/SeverContentList");
            mOptimizeScroll = mScrollviewGrid.GetComponent<OptimizeScroll>();
            mLastLogin = PanelTools.FindChild(m_objListPanel, "ZuiJinDengLu");
            mRecommendScrollviewGrid = PanelTools.FindChild(mRecommendScrollview, "Grid");
            mLoginedScrollviewGrid = PanelTools.FindChild(mLoginedScrollview, "Grid");
            mSubOptimizeScroll = mRecommendScrollviewGrid.GetComponent<OptimizeScroll>();
            mLoginedOptimizeScroll = mLoginedScrollviewGrid.GetComponent<OptimizeScroll>();


            m_Root = Root;
        }

        /// <summary>
        /// Hides the list and empties serverdatas. UpdateDataRefreshChannels only appends pages, so
        /// without this the old pages would stay in front of the new ones and every page index
        /// would shift.
        /// </summary>
        public void ProcessShow()
        {
            m_objListPanel.SetActive(false);

            for (int i = 0; i < serverdatas.Count; i++)
            {
                List<ChannelInfo> info = serverdatas[i];

                if (info!=null)
                {
                    serverdatas.Clear();
                }
            }
            serverdatas.Clear();
        }

        /// <summary>
        /// Handles the server.lst reply. The list is filtered before paging, so pages and indexes
        /// cover only the servers Utils.FilterServerList keeps. When none remain, the player gets
        /// the market prompt instead.
        /// </summary>
        public void ServerListHandle(string result)
        {
            Debug.Log("ServerListHandle:" + result);
            msgChannelList = MsgJson.JsonDeserializeObject<Dictionary<string, ChannelInfo>>(result);
            msgChannelList = Utils.FilterServerList(msgChannelList);
            UpdateData(msgChannelList);

            if (msgChannelList.Count==0)
            {
                SendMarketMessage();
            }
        }
        /// <summary>
        /// Opens the server list. It does nothing until a reply has been parsed; after that it sets
        /// the panel depth of both scroll views and fills the page scroll.
        /// </summary>
        public void ProcessXuQu()
        {
            if (msgChannelList == null )
            {
                return;
            }
            m_objListPanel.SetActive(true);
            Common.GameUIManager.me.SetUIPanelDepth(mScrollview);
            Common.GameUIManager.me.SetUIPanelDepth(mRecommendScrollview);

            ProcessServerList(msgChannelList);
        }


        /// <summary>
        /// Replaces the live list with 35 generated channels, IDs 1 to 35, each with State 1 and
        /// MinAPKVer 1. With the paging below this gives pages of 10, 10, 10 and 5.
        /// </summary>
        private void TestCreateChannel()
        {
            msgChannelList = new Dictionary<string, ChannelInfo>();

            for (int i = 1; i <= 35; i++)
            {
                TestCreateChannelData(i);
            }
        }

        private void TestCreateChannelData(int iIndex)
        {
            ChannelInfo info = new ChannelInfo();
            info.ID = iIndex.ToString();
            info.Name = "test_" + iIndex;
            info.Address = "https://203.0.113.10:20001/api/";
            info.MinAPKVer = 1;
            info.State = 1;

            msgChannelList.Add(iIndex.ToString(), info);
        }

        /// <summary>
        /// Resets LastLoginIndex, pages the list, then chooses the server to show. The choice is
        /// the channel whose ID equals the prevLoginserverId preference if any page holds it, else
        /// lastLogin, else the last entry of the last page.
        /// </summary>
        private void UpdateData(Dictionary<string, ChannelInfo> msgChannelList)
        {
            Debuger.Log("UpdateData:msgChannelList(" + msgChannelList.Count + ")");

            LastLoginIndex = 0;
            // lastID stays empty when no server was saved, which makes the pager skip ID matching.
            string lastID = string.Empty;
            //已经登陆过游戏，
            if ( PlayerPrefs.HasKey("prevLoginserverId"))
            {
              lastID=  PlayerPrefs.GetString("prevLoginserverId");
            }
            if (msgChannelList.Count > 0)
        {
                UpdateDataRefreshChannels(msgChannelList, lastID);
                //是否已经登陆过游戏

                Debuger.Log("UpdateData:ChannelHasKey(" + PlayerPrefs.HasKey("prevLoginserverId") + ")");
                if ( PlayerPrefs.HasKey("prevLoginserverId") )
                {
                    bool isfind = false;

                    // The search returns as soon as a match is shown, so the fallback below runs
                    // only when the saved ID is not in the filtered list.
                    for (int i=0;i< serverdatas.Count;i++)
                    {
                        for (int j = 0; j < serverdatas[i].Count; j++)
                        {
                            if (serverdatas[i][j].ID == PlayerPrefs.GetString("prevLoginserverId"))
                            {
                                Debuger.Log("UpdateData:prevLoginserverId(" + PlayerPrefs.GetString("prevLoginserverId") + ")");
                                isfind = true;
                                UpdateMServerShow(serverdatas[i][j]);
                                return;
                            }
                        }
                    }

              
                    if (isfind == false)
                    {
                        // Fallback for a saved server that is no longer listed. Indexing the last
                        // page works because the list had at least one entry, so paging added at
                        // least one page.
                        UpdateMServerShow(lastLogin == null ? serverdatas[serverdatas.Count - 1][serverdatas[serverdatas.Count - 1].Count - 1] : lastLogin);
                    }
                }
                else
                {
                    //最后登陆的不存在，取最后一个区
                    UpdateMServerShow(lastLogin == null ? serverdatas[serverdatas.Count - 1][serverdatas[serverdatas.Count - 1].Count - 1] : lastLogin);
                }

              
            }
            else
            {
                Debuger.LogWarning("ProcessServerList:msgChannelList == 0!");
            }
        }

        /// <summary>
        /// Appends pages of ten to serverdatas. iNum counts entries in the current page and iNext
        /// counts finished pages, so iNum + iNext*10 is the number of entries seen, and a partial
        /// last page is added when that reaches the total. With 23 channels the pages hold 10, 10
        /// and 3, and a saved ID at the 15th entry gives LastLoginIndex 1. With exactly 20, the
        /// full-page branch adds the second page and no empty page follows.
        /// </summary>
        private void UpdateDataRefreshChannels(Dictionary<string, ChannelInfo> msgChannelList ,string lastID)
        {
            m_msgChannelList = msgChannelList;
            List<ChannelInfo> tsingledatas = new List<ChannelInfo>();

            // A single channel becomes lastLogin even when its ID differs from the saved one, so
            // UpdateData falls back to it.
            if (msgChannelList.Count == 1)
            {
                foreach (string key in msgChannelList.Keys)
                {
                    tsingledatas.Add(msgChannelList[key]);
                    lastLogin = msgChannelList[key];
                    LastLoginIndex = 0;
                }

                serverdatas.Add(tsingledatas);
            }
            else
            {
                int iNum = 0;
                int iNext = 0;
                foreach (KeyValuePair<string, ChannelInfo> iter in msgChannelList)
                {
                    iNum++;
                    tsingledatas.Add(iter.Value);

                    // LastLoginIndex takes the index of the page being filled, which becomes that
                    // page's index once it is added.
                    if (lastID!=string.Empty)
                    {
                        if (iter.Value.ID == lastID)
                        {
                            lastLogin = iter.Value;
                            LastLoginIndex = iNext;
                        }
                    }

                    if (iNum==10)
                    {
                        serverdatas.Add(tsingledatas);
                        tsingledatas = new List<ChannelInfo>();

                        iNum = 0;
                        iNext++;
                    }
                    else if(( iNum + (iNext*10)) == msgChannelList.Count)
                    {
                        serverdatas.Add(tsingledatas);
                    }
                }
            }
        }

        /// <summary>
        /// Makes datas the chosen server. It saves the ID under prevLoginserverId so the next list
        /// reselects it, copies address, ID and name into GameData (OnLoginClick reads the server
        /// ID from there), and rewrites the XuanQu label. serverdatas must hold at least one page.
        /// </summary>
        private void UpdateMServerShow(ChannelInfo datas)
        {
            Debuger.Log("UpdateMServerShow:prevLoginserverId(" + datas.Address + ")");
            mChannelInfoData = datas;
            PlayerPrefs.SetString("prevLoginserverId",mChannelInfoData.ID);

            GameData.Ins.channelInfo = datas;
            GameData.Ins.hostURL = datas.Address;
            GameData.m_Ext = datas.Address;
            GameData.m_serverId = datas.ID;
            GameData.m_serverName = datas.Name;

            ChannelInfo maxdata = serverdatas[serverdatas.Count - 1][serverdatas[serverdatas.Count - 1].Count - 1];
            string strGan = string.Empty;
            // The chosen server gets the Name1071 tag only when it is the last entry of the last
            // page; every other server gets Name1072. The list rows use the same rule.
            if ( maxdata.ID== datas.ID)
            {
                strGan = "[00FF00]" + StringManager.me.GetById(StringIndex.Name1071) + "[-] ";
            }
            else
            {
                strGan = "[FF0000]" + StringManager.me.GetById(StringIndex.Name1072) + "[-] ";
            }

                UILabel mServerLabels = PanelTools.Find<UILabel>(m_Root, "XuanQu/Label");

            string strAdd = StringManager.me.GetById(StringIndex.Name735);
            string strColorChannel = "[DBDB70]" + mChannelInfoData.Name + "[-]";

            // The English build fills the Name735 format with the ID alone and puts the tag in
            // front. Other builds insert the tag together with the ID into the format.
            if (Game.Ins.eReleaseVersion== EReleaseVersion.ENGLISH)
            {
                mServerLabels.text = strGan + string.Format(strAdd, mChannelInfoData.ID) + strColorChannel;
            }
            else
            {
                mServerLabels.text = string.Format(strAdd, strGan + mChannelInfoData.ID) + strColorChannel;
            }
         }
        /// <summary>
        /// Shows the ZuiJinDengLu row only when a remembered server was matched. Then it hands the
        /// pages to the main scroll, which calls ItemSetHero for each row.
        /// </summary>
        private void ProcessServerList(Dictionary<string, ChannelInfo> msgChannelList)
        {
            if (lastLogin == null)
            {
                mLastLogin.SetActive(false);
            }
            else
            {
                mLastLogin.SetActive(true);

                UILabel mLastLoginLabel = PanelTools.FindChild<UILabel>(mLastLogin, "Qu");
                ChannelInfo maxdata = serverdatas[serverdatas.Count - 1][serverdatas[serverdatas.Count - 1].Count - 1];
                string strGan = string.Empty;
                if (maxdata.ID == lastLogin.ID)
                {
                    strGan = "    [00FF00]" + StringManager.me.GetById(StringIndex.Name1071) + "[-]";
                }
                else
                {
                    strGan = "    [FF0000]" + StringManager.me.GetById(StringIndex.Name1072) + "[-]";
                }

                mLastLoginLabel.text = string.Format(StringManager.me.GetById(StringIndex.Name735), lastLogin.ID) + lastLogin.Name+ strGan;
            }

            mOptimizeScroll.SetData<List<ChannelInfo>>(ItemSetHero, serverdatas, mItem);
        }

        /// <summary>
        /// Draws one page row, labelled with the first and last IDs of the page; IDs 11 to 20 give
        /// 11-20 in the Name735 format. The row whose index equals LastLoginIndex is marked and
        /// opens its page at once through OnClickHandle, so the server list is filled as soon as
        /// the page list appears.
        /// </summary>
        void ItemSetHero(GameObject go, int index, object rowData)
        {
            List<ChannelInfo> data = rowData as List<ChannelInfo>;

            Debuger.Log("ItemSetHero:" + data.Count);

            UILabel qulabel = PanelTools.FindChild<UILabel>(go, "Qu");
            qulabel.text = string.Format(StringManager.me.GetById(StringIndex.Name735), (data[0].ID) + "-" + (data[data.Count - 1].ID));

            bool bselected = (LastLoginIndex == index) ? true : false;
            // The row, page and OnClickHandle go to ItemClickCls; the instance is not kept here.
            ItemClickCls cls = new ItemClickCls(go, data, OnClickHandle, index);
            GameObject mSelected = PanelTools.Find(go, "XuanZhong");
            mSelected.SetActive(bselected);

            if (bselected)
            {
                OnClickHandle(serverdatas[LastLoginIndex], LastLoginIndex, go);
            }
        }

        /// <summary>
        /// Records the clicked page and moves the logined scroll view out to x 10000. It then
        /// places the recommend view, zeroes its clip offset so scrolling from an earlier page is
        /// cleared, and fills it with the page's servers through OnItemSetting.
        /// </summary>
        private void OnClickHandle(List<ChannelInfo> datas, int index, GameObject go)
        {
            LastLoginIndex = index;

            mLoginedScrollview.transform.localPosition = new Vector3(10000, 0, 0);
            mRecommendScrollview.transform.localPosition = new Vector3(131,-43,0);
            mRecommendScrollview.GetComponent<UIPanel>().clipOffset = Vector2.zero;

            mSubOptimizeScroll.SetData(OnItemSetting, datas, mSubItem);
        }

        /// <summary>
        /// Draws one server row with the same ID, name and tag text as the ZuiJinDengLu label. The
        /// row is marked when its ID equals the chosen server's.
        /// </summary>
        void OnItemSetting(GameObject go, int index, object rowData)
        {

            ChannelInfo data = rowData as ChannelInfo;

            UILabel qulabel = PanelTools.FindChild<UILabel>(go, "Qu");

            ChannelInfo maxdata = serverdatas[serverdatas.Count - 1][serverdatas[serverdatas.Count - 1].Count - 1];
            string strGan = string.Empty;
            if (maxdata.ID == data.ID)
            {
                strGan = "    [00FF00]" + StringManager.me.GetById(StringIndex.Name1071) + "[-]";
            }
            else
            {
                strGan = "    [FF0000]" + StringManager.me.GetById(StringIndex.Name1072) + "[-]";
            }
            qulabel.text = string.Format(StringManager.me.GetById(StringIndex.Name735), data.ID) + data.Name+ strGan;

            ItemSubClickCls<ChannelInfo> cls = new ItemSubClickCls<ChannelInfo>(go, data, OnSubClickHandle);
            GameObject mSelected = PanelTools.Find(go, "XuanZhong");
            mSelected.SetActive((data.ID == mChannelInfoData.ID) ? true : false);
        }

        /// <summary>
        /// Choosing a server closes the list and makes that server current, which also saves it for
        /// the next session.
        /// </summary>
        private void OnSubClickHandle(ChannelInfo datas)
        {
            m_objListPanel.SetActive(false);
           
            UpdateMServerShow(datas);
        }

        /// <summary>
        /// Reports true while no reply has arrived or the filtered list is empty; OnLoginClick
        /// blocks login in that case.
        /// </summary>
        public bool IsChannelListError()
        {
            if (msgChannelList != null && msgChannelList.Count > 0)
            {
                return false;
            }

            return true;
        }




        /// <summary>
        /// Last parsed market.lst reply. It is cleared before each request, so a failed request
        /// leaves no earlier address for the confirm handler.
        /// </summary>
        MarkInfo m_MarkInfo;
        /// <summary>
        /// Called only when the filtered server list is empty. It fetches market.lst from the same
        /// host URL as server.lst.
        /// </summary>
        private void SendMarketMessage()
        {
            m_MarkInfo = null;

            string strURL = GameData.m_HostServerURL + "market.lst";

            Debug.Log("SendMarketMessage:" + strURL);

            HttpMgr.me.SendMsgStr(strURL, OnMarketHandle);
        }

        /// <summary>
        /// Shows a two-button tip with the reply's Desc only when the reply parses; otherwise
        /// nothing is shown.
        /// </summary>
        private void OnMarketHandle(string strResult)
        {
            Debug.Log("OnMarketHandle:" + strResult);

            m_MarkInfo = MsgJson.JsonDeserializeObject<MarkInfo>(strResult);

            if (m_MarkInfo != null)
            {
                PanelManage.me.ShowCommonTipsTwoAction(m_MarkInfo.Desc, ErrorID.E_BAG_FULL, OnMaretTipHandle, OnMaretTipHandleCancel );
            }
        }

        /// <summary>
        /// Confirm opens the reply's APKAddress with Application.OpenURL.
        /// </summary>
        private void OnMaretTipHandle()
        {
            Debug.Log("OnMaretTipHandle:");
            if (m_MarkInfo != null)
            {
                Application.OpenURL( m_MarkInfo.APKAddress );
            }
        }

        private void OnMaretTipHandleCancel()
        {
            Debug.Log("OnMaretTipHandleCancel:" );
        }      
    }
}
