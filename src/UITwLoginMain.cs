/*
 * Server-selection login screen. Each show hides the server list and fetches it over HTTP.
 * ServerListHandle deserializes the reply into a dictionary keyed "1", "2" and so on. UpdateData
 * cuts it into pages of ten in serverdatas, picks the server to show and applies it through
 * UpdateMServerShow, which writes it to PlayerPrefs and the GameData globals. The info sprite
 * opens the list, where ProcessServerList, ItemSetHero, OnClickHandle and OnItemSetting fill two
 * scrolls and OnSubClickHandle applies a pick. When entry "1" reports a MinAPKVer other than 1, a
 * tip offers to open its APKAddress.
 */
using Client.Data;
using Common;
using LitJson;
using Net;
using Net.Data;
using System.Collections.Generic;
using UI;
using UnityEngine;
using UnityEngine.UI;


public class UITwLoginMain : UI.PanelBase
{

    private const UI.PanelID id = UI.PanelID.TwLoginMain;
    /// <summary>
    /// The currently applied server. It is set only in UpdateMServerShow and read by OnItemSetting
    /// to mark the selected row.
    /// </summary>
    private ChannelInfo mChannelInfoData;
    /// <summary>
    /// The server whose ID equals the saved prevLoginserverId. It is assigned only in UpdateData
    /// and stays null while no listed server has matched.
    /// </summary>
    private ChannelInfo lastLogin;
    /// <summary>
    /// Index into serverdatas of the page to highlight and open: the saved server's page, or 0.
    /// </summary>
    private int LastLoginIndex;
    private Dictionary<string, ChannelInfo> m_msgChannelList;
    private Dictionary<string, ChannelInfo> msgChannelList;
    GameObject listPanel;
    private OptimizeScroll mOptimizeScroll;
    private OptimizeScroll mSubOptimizeScroll;
    private OptimizeScroll mLoginedOptimizeScroll;
    private GameObject mScrollviewGrid;
    private GameObject mScrollview;
    private GameObject mItem;
    private GameObject mSubItem;
    private GameObject mLoginedScrollview;
    private GameObject mLoginedScrollviewGrid;
    private GameObject mRecommendScrollview;
    private GameObject mRecommendScrollviewGrid;
    /// <summary>
    /// The server list cut into pages of at most ten, in key order. The final server of the final
    /// page is the one given the Name1071 marker.
    /// </summary>
    List<List<ChannelInfo>> serverdatas = new List<List<ChannelInfo>>();
    GameObject mLastLogin;
    /// <summary>
    /// APK address taken from entry "1", opened by OnCallBackHandle.
    /// </summary>
    string mOpenNewAppUrl = string.Empty;
    public UITwLoginMain()
    {

    }

    public override string GetResPath()
    {
        return "UILoginMain.prefab";
    }

    public override UI.PanelID GetPanelID()
    {
        return UI.PanelID.TwLoginMain;
    }

    protected override void Initimp(List<GameObject> prefabs)
    {
        // prefabs must hold at least four entries: index 1 is the page-row template and index 3
        // the server-row template.
        mItem = prefabs[1];
        mSubItem = prefabs[3];
        listPanel = UI.PanelTools.FindChild(this.Root, "List");
        mScrollview = UI.PanelTools.Find(this.Root, "List/SeverList");
        mScrollviewGrid = UI.PanelTools.FindChild(mScrollview, "Grid");
        mLoginedScrollview = UI.PanelTools.Find(this.Root, "List/SeverLoginedList");
        mRecommendScrollview = UI.PanelTools.Find(this.Root, "List/SeverContentList");
        mOptimizeScroll = mScrollviewGrid.GetComponent<OptimizeScroll>();
        mLastLogin = UI.PanelTools.FindChild(listPanel, "ZuiJinDengLu");
        mRecommendScrollviewGrid = UI.PanelTools.FindChild(mRecommendScrollview, "Grid");
        mLoginedScrollviewGrid = UI.PanelTools.FindChild(mLoginedScrollview, "Grid");
        mSubOptimizeScroll = mRecommendScrollviewGrid.GetComponent<OptimizeScroll>();
        mLoginedOptimizeScroll = mLoginedScrollviewGrid.GetComponent<OptimizeScroll>();
        UIEventListener.Get(UI.PanelTools.Find(this.Root, "XinXi/Sprite")).onClick = OnXuanQuClick;
        UIEventListener.Get(UI.PanelTools.Find(this.Root, "AnchiorTopLeft/managerButton")).onClick = this.OnOpenAccountManagerHandle;
        UIEventListener.Get(UI.PanelTools.FindChild(this.Root, "LoginBtn")).onClick = OnLoginHandle;
        UIEventListener.Get(UI.PanelTools.Find(this.Root, "List/HeiDi")).onClick = OnCloseListHandle;
        LoginAnimLoad();
        SetVisible(false);
    }

    protected override void onShow()
    {
        base.onShow();

        Singleton<GameUIManager>.me.SetUIPanelDepth(mScrollview);
        Singleton<GameUIManager>.me.SetUIPanelDepth(mRecommendScrollview);
        Singleton<GameUIManager>.me.SetUIPanelDepth(mLoginedScrollview);

        // The list starts closed on each show and the server list is fetched again, so UpdateData
        // reruns every time.
        this.listPanel.SetActive(false);
        SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsgStr("http://203.0.113.10:10080/server10.lst", ServerListHandle, true, "get");
    }

    void OnLoginHandle(GameObject go)
    {
        // Needs the server list to have arrived and to contain key "1". When its MinAPKVer differs
        // from 1, a tip is shown whose callback opens the APK address.
        if(msgChannelList["1"].MinAPKVer != 1)
        {
            mOpenNewAppUrl = msgChannelList["1"].APKAddress;
            UI.PanelManage.me.ShowCommonTipsNew(StringManager.me.GetById(StringIndex.Name967), UI.ErrorID.Def, OnCallBackHandle);
            return;
        }
    }

    void loginFbCallBack(string result)
    {
        Debuger.Log(result);
        OnLoginGetTokenHandle(result);
    }

    /// <summary>
    /// The reply is JSON. Status "fail" shows data.msg. Otherwise ext holds a JSON string that is
    /// parsed a second time for uid, keysum and timestamp. The uid goes into
    /// mGooglePayOrders["charid"] and is also sent as the initial nick, together with sex 1, fid
    /// "tw" and cid from common.channel.
    /// </summary>
    void OnLoginGetTokenHandle(string msg)
    {
        Debuger.Log(msg);
        JsonData jsonData = JsonMapper.ToObject(msg);
        if (jsonData["status"].ToString() == "fail")
        {
            Debuger.Log(jsonData["data"]["msg"].ToString());
            PanelManage.me.ShowCommonTips(jsonData["data"]["msg"].ToString(), UI.ErrorID.Def);
            return;
        }
        JsonData jsonDataExt = JsonMapper.ToObject(jsonData["ext"].ToString());
        GameData.Ins.mGooglePayOrders["charid"] = jsonDataExt["uid"].ToString();
        HttpMgr.me.SendMsg("login", LoginBack, false, UrlParam.GenParams("uid", jsonDataExt["uid"].ToString()),
            UrlParam.GenParams("keysum", jsonDataExt["keysum"].ToString()),
            UrlParam.GenParams("sex", 1),
            UrlParam.GenParams("nick", jsonDataExt["uid"].ToString()),
            UrlParam.GenParams("fid", "tw"),
            UrlParam.GenParams("cid", jsonData["common"]["channel"].ToString()),
            UrlParam.GenParams("timestamp", jsonDataExt["timestamp"].ToString()));
    }

    // 登录回调
    void LoginBack(List<MsgData> allData)
    {
        // After login, this tracks the register event, hides all panels and saves the player
        // version. If the ShowCard guide does not start, it switches to the main scene.
        Game.Ins.AppsFlyerTrack("af_register", null, UserData.me.player.User.Uid);
        PanelManage.me.HideAll();
        PlayerPrefs.SetString("version", UserData.me.player.Version);
        if (!GuideManager.me.StartGuide(GuideType.ShowCard))
        {
            // A nick still equal to the Uid means the nick sent at login is unchanged. In that
            // case, at guide step 1, OnLoadComplete is hooked to call GuideManager.onLoadComplete
            // once the scene loads.
            if (GuideManager.me.stepCount == 1 && UserData.me.player.User.Uid == UserData.me.player.User.Nick)
            {
                Game.Ins.m_SceneLoadCompleteAct = OnLoadComplete;
            }
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.MainPanel, GameData.MainSceneName);
        }
    }

    void OnLoadComplete()
    {
        GuideManager.me.onLoadComplete();
    }

    private void ServerListHandle(string result)
    {
        msgChannelList = MsgJson.JsonDeserializeObject<Dictionary<string, ChannelInfo>>(result);
        UpdateData(msgChannelList);
        // Same version check as OnLoginHandle, run as soon as the list arrives.
        if (msgChannelList["1"].MinAPKVer != 1)
        {
            mOpenNewAppUrl = msgChannelList["1"].APKAddress;
            UI.PanelManage.me.ShowCommonTipsNew(StringManager.me.GetById(StringIndex.Name967), UI.ErrorID.Def, OnCallBackHandle);
        }
    }

    void OnCallBackHandle()
    {
        Application.OpenURL(mOpenNewAppUrl);
    }

    void OnOpenAccountManagerHandle(GameObject go)
    {
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.TwAccountManager);
    }

    void UpdateData(Dictionary<string, ChannelInfo> msgChannelList)
    {
        Debuger.Log(msgChannelList.Count);
        LastLoginIndex = 0;
        string serverId = string.Empty;
        if (PlayerPrefs.HasKey("prevLoginserverId"))
        {
            serverId = PlayerPrefs.GetString("prevLoginserverId");
        }
        if (msgChannelList.Count > 0)
        {
            m_msgChannelList = msgChannelList;
            serverdatas.Clear();
            List<ChannelInfo> datas = new List<ChannelInfo>();
            int div = 0;
            // Keys are read as "1" to Count, so they must be contiguous from "1"; a gap throws
            // KeyNotFoundException. With 23 servers the pages hold 10, 10 and 3. A saved server at
            // key 15 gives LastLoginIndex (15-1)/10 = 1.
            for (int a = 1; a <= msgChannelList.Count; a++)
            {
                div++;
                datas.Add(msgChannelList[a.ToString()]);
                if (msgChannelList[a.ToString()].ID == serverId && serverId != string.Empty)
                {
                    lastLogin = msgChannelList[a.ToString()];
                    LastLoginIndex = (a - 1) / 10;
                }
                // A full page is pushed and a new one begun, and the else-if pushes the short
                // final page. When Count is a multiple of ten, the last page is pushed here, so no
                // empty page is added.
                if (div == 10)
                {
                    serverdatas.Add(datas);
                    for (int b = 0; b < serverdatas.Count; b++)
                        for (int c = 0; c < serverdatas[b].Count; c++)
                        {
                            Debuger.Log("a = " + serverdatas[b][c].Name);
                        }
                    datas = new List<ChannelInfo>();
                    div = 0;
                }
                else if (a == msgChannelList.Count)
                {
                    serverdatas.Add(datas);
                }
            }
            Debuger.Log(PlayerPrefs.HasKey("prevLoginserverId"));
            // A listed server matching the saved ID is shown and the method returns. Otherwise
            // lastLogin is shown if set, else the final server of the final page.
            if (PlayerPrefs.HasKey("prevLoginserverId"))
            {
                bool isHaveSaveData = false;
                for (int a = 0; a < serverdatas.Count; a++)
                    for (int c = 0; c < serverdatas[a].Count; c++)
                    {
                        if (serverdatas[a][c].ID == PlayerPrefs.GetString("prevLoginserverId"))
                        {
                            Debuger.Log("prevLoginserverId " + PlayerPrefs.GetString("prevLoginserverId"));
                            isHaveSaveData = true;
                            UpdateMServerShow(serverdatas[a][c]);
                            return;
                        }
                    }
                if (!isHaveSaveData)
                    UpdateMServerShow(lastLogin == null ? serverdatas[serverdatas.Count - 1][serverdatas[serverdatas.Count - 1].Count - 1] : lastLogin);
            }
            else
                UpdateMServerShow(lastLogin == null ? serverdatas[serverdatas.Count - 1][serverdatas[serverdatas.Count - 1].Count - 1] : lastLogin);
        }
        else
        {
            Debuger.LogWarning("ProcessServerList:msgChannelList == 0!");
        }
    }

    /// <summary>
    /// Applies a server: saves its ID as prevLoginserverId and copies its address, ID and name into
    /// GameData. gssid is 110000 plus the numeric ID, so ID "7" gives "110007"; a non-numeric ID
    /// makes int.Parse throw.
    /// </summary>
    void UpdateMServerShow(ChannelInfo datas)
    {
        Debuger.Log("prevLoginserverId " + datas.Address);
        this.mChannelInfoData = datas;
        PlayerPrefs.SetString("prevLoginserverId", this.mChannelInfoData.ID);
        GameData.Ins.channelInfo = datas;
        GameData.m_HostServerURL = datas.Address;
        GameData.Ins.mGooglePayOrders["gssid"] = (110000 + int.Parse(datas.ID)).ToString();
        GameData.Ins.hostURL = datas.Address;
        GameData.m_Ext = datas.Address;
        
        GameData.m_serverId = datas.ID;
        GameData.m_serverName = datas.Name;
        // Only the final server of the final page gets the green Name1071 marker; all others get
        // the red Name1072 one. The [RRGGBB]...[-] pairs are NGUI color tags.
        ChannelInfo lastData = serverdatas[serverdatas.Count - 1][serverdatas[serverdatas.Count - 1].Count - 1];
        string state = string.Empty; ;
        if (lastData.ID == datas.ID)
        {
            state = "[00FF00]" + StringManager.me.GetById(StringIndex.Name1071) + "[-]    ";
        }
        else
        {
            state = "[FF0000]" + StringManager.me.GetById(StringIndex.Name1072) + "[-]    ";
        }
        PanelTools.Find<UILabel>(this.Root, "XinXi/Label").text = string.Format(StringManager.me.GetById(StringIndex.Name735), state + this.mChannelInfoData.ID) + "[DBDB70]" + this.mChannelInfoData.Name + "[-]";
    }

    /// <summary>
    /// Shows the last-login row only when lastLogin was found, then fills the page scroll. It reads
    /// serverdatas, so UpdateData must have run first.
    /// </summary>
    public void ProcessServerList(Dictionary<string, ChannelInfo> msgChannelList)
    {
        if (
            lastLogin == null)
        {
            mLastLogin.SetActive(false);
        }
        else
        {
            mLastLogin.SetActive(true);

            ChannelInfo lastData = serverdatas[serverdatas.Count - 1][serverdatas[serverdatas.Count - 1].Count - 1];
            string state = string.Empty; ;
            if (lastData.ID == lastLogin.ID)
            {
                state = "    [00FF00]" + StringManager.me.GetById(StringIndex.Name1071) + "[-]";
            }
            else
            {
                state = "    [FF0000]" + StringManager.me.GetById(StringIndex.Name1072) + "[-]";
            }
            PanelTools.FindChild<UILabel>(mLastLogin, "Qu").text = string.Format(StringManager.me.GetById(StringIndex.Name735), lastLogin.ID) + lastLogin.Name + state;
        }

        mOptimizeScroll.SetData<List<ChannelInfo>>(ItemSetHero, serverdatas, mItem);
    }

    /// <summary>
    /// Row setup for the page scroll: arg1 is the row, arg2 the page index and arg3 that page's
    /// list. The label shows the page's first and last IDs, such as 1-10, and XuanZhong marks the
    /// LastLoginIndex page. Setting up row 0 also opens the LastLoginIndex page in the server
    /// scroll, so every rebuild refreshes it.
    /// </summary>
    private void ItemSetHero(GameObject arg1, int arg2, object arg3)
    {
        List<ChannelInfo> result = arg3 as List<ChannelInfo>;
        Debuger.Log(result.Count);
        PanelTools.FindChild<UILabel>(arg1, "Qu").text = string.Format(StringManager.me.GetById(StringIndex.Name735), result[0].ID + "-" + result[result.Count - 1].ID);
        ItemClickCls itemClickCls = new ItemClickCls(arg1, result, OnClickHandle, arg2);
        PanelTools.Find(arg1, "XuanZhong").SetActive(LastLoginIndex == arg2 ? true : false);
        if (arg2 == 0)
        {
            OnClickHandle(serverdatas[LastLoginIndex], LastLoginIndex, arg1);
        }
    }

    /// <summary>
    /// Clicking another page stores its index and rebuilds the page scroll to move the highlight.
    /// When row 0's setup calls back here, the index already matches, so no second rebuild happens.
    /// The logined view is pushed off screen to x 10000, and the recommend view is placed with its
    /// clip offset reset, before the page's servers load.
    /// </summary>
    void OnClickHandle(List<ChannelInfo> datas, int index, GameObject go)
    {
        if (LastLoginIndex != index)
        {
            LastLoginIndex = index;
            mOptimizeScroll.SetData<List<ChannelInfo>>(ItemSetHero, serverdatas, mItem);
        }
        mLoginedScrollview.transform.localPosition = new Vector3(10000, 0, 0);
        mRecommendScrollview.transform.localPosition = new Vector3(131, -43, 0);
        mRecommendScrollview.GetComponent<UIPanel>().clipOffset = Vector2.zero;

        mSubOptimizeScroll.SetData<ChannelInfo>(OnItemSetting, datas, mSubItem);
    }

    /// <summary>
    /// Row setup for one server. It uses the same marker rule as UpdateMServerShow, and XuanZhong
    /// marks the applied server, so mChannelInfoData must already be set.
    /// </summary>
    private void OnItemSetting(GameObject arg1, int arg2, object arg3)
    {
        ChannelInfo result = arg3 as ChannelInfo;
        ChannelInfo lastData = serverdatas[serverdatas.Count - 1][serverdatas[serverdatas.Count - 1].Count - 1];
        string state = string.Empty; ;
        if (lastData.ID == result.ID)
        {
            state = "    [00FF00]" + StringManager.me.GetById(StringIndex.Name1071) + "[-]";
        }
        else
        {
            state = "    [FF0000]" + StringManager.me.GetById(StringIndex.Name1072) + "[-]";
        }
        PanelTools.FindChild<UILabel>(arg1, "Qu").text = string.Format(StringManager.me.GetById(StringIndex.Name735), result.ID) + result.Name + state;
        ItemSubClickCls<ChannelInfo> itemClickCls = new ItemSubClickCls<ChannelInfo>(arg1, result, OnSubClickHandle);
        PanelTools.Find(arg1, "XuanZhong").SetActive(result.ID == mChannelInfoData.ID ? true : false);
    }

    /// <summary>
    /// Picking a server closes the list and applies it.
    /// </summary>
    void OnSubClickHandle(ChannelInfo datas)
    {
        listPanel.SetActive(false);
        UpdateMServerShow(datas);
    }


    void OnXuanQuClick(GameObject go)
    {
        Debuger.Log("hasLogined() " + hasLogined() + " " + msgChannelList);
        // The list opens only after a server has been applied (m_HostServerURL set) and the server
        // list has arrived.
        if (!hasLogined() || msgChannelList == null)
            return;
        listPanel.SetActive(true);
        ProcessServerList(msgChannelList);
    }

    void OnCloseListHandle(GameObject go)
    {
        listPanel.SetActive(false);
    }

    bool hasLogined()
    {
        return !(GameData.m_HostServerURL == null);
    }


    void LoginAnimLoad()
    {
        GameObject loginAnim = null;
        string objname = "LoginAnim";
        // In bundle mode the animation comes from ResourceDownManager and has its materials reset;
        // otherwise it loads from Resources under UIPrefab. Either way, a copy is instantiated
        // under Root.
        if (ResourceLoadConfig.IsUseBundle())
        {
            SimpleResource res = Singleton<ResourceDownManager>.me.getResource(ResourceLoadType.Simple, objname) as SimpleResource;
            loginAnim = res.mainData as GameObject;
            ParameterDef.SetGameOjbectMaterialsReset(loginAnim);
        }
        else
        {
            loginAnim = Resources.Load<GameObject>("UIPrefab/" + objname);
        }
        PanelTools.AddChildGameObject(Root, GameObject.Instantiate(loginAnim));
    }
}
