/*
 * Shows the player's guild screen: header labels for name, id, member count, construction value,
 * level and claim text, and a scrolling list with one row per member. Initimp binds the UI nodes
 * and button callbacks once. onShow sets panel depths and then calls UpdateUiFromLabour, which
 * sorts DataManager.getLabourData().LabourMemList and rebuilds every row from it. Each row is a
 * LabourItem whose worship button depends on team level, the player's own pid and the daily cap
 * from GetMaxDaily. Clicking a row or its worship button copies that row's values into the shared
 * labour data object before another panel is switched in.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Client.Data;
using Net;
using Net.Data;
using Common;
using DataMgr;

namespace UI
{
    /// <summary>
    /// Panel registered under PanelID.LabourPanel; every widget field below is filled in Initimp,
    /// so the other methods can only run after it.
    /// </summary>
    public class UiLabourMain : PanelBase
    {
        /// <summary>
        /// Red-point markers on the management and worship buttons, switched on and off by
        /// CheckRedPoint.
        /// </summary>
        GameObject redPointMgr;
        GameObject redPointMoBai;
        const PanelID id = PanelID.LabourPanel;
        private UIButton BackBtn;                       //关闭按钮
        private GameObject MgrBtn;                      //公会管理按钮
        private GameObject GonghuiQuit;                 //退出公会
        private UIButton WorshipBtn;                    //膜拜跳转按钮
        private UISprite Icon;                         //公会图标
        private UILabel Name;                           //公会名称
        private UILabel GonghuiId;                      //公会ID  
        private UILabel GongHuiIdShu;                   //公会ID数目
        private UILabel GonghuiMum;                     //公会成员 
        private UILabel GongHuiMeberShu;                //公会成员数目
        private UILabel XuanYanNerRong;                 //公会宣言内容

        private UILabel JianSheDu;                      //公会建设度
        private UILabel GongHuiJianSheShu;              //公会建设度数目
        private UILabel GongHuiDengJi;                  //公会等级
        private GameObject pLabourTip;                 //公会帮助页面

        public GameObject ScrollGo;                     //整个Scroll
        public UIScrollView ScrollView;                 //scrollview
        private GameObject iconParent;

        public GameObject ItemPrefab;                   //图标元素
        /// <summary>
        /// Row GameObjects created by AddItem. ClearItems destroys them and empties the list, and
        /// the list's count decides whether scrolling is enabled.
        /// </summary>
        public List<GameObject> LabourItemArr;          //装载图标的集合
        /// <summary>
        /// Running row counter; after a rebuild it equals the number of rows and is shown as the
        /// member count.
        /// </summary>
        int index;
        /// <summary>
        /// Holds the row most recently created by AddItem.
        /// </summary>
        GameObject go;
        private UITexture m_tex;
        public override string GetResPath()
        {
            return "UiLabourMain.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.LabourPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            redPointMgr = PanelTools.Find(Root, "BtnGongHuiGuanLi/RedPoint");
            redPointMoBai = PanelTools.Find(Root, "MoBaiButton/RedPoint");
            m_tex = PanelTools.Find<UITexture>(Root, "BgPic");
            ResourceManager.me.SetTexture(m_tex, "UiTexUseCode/Mission/BgMission", "BgMission");
            // The second entry of prefabs is used as the member row template, so at least two
            // prefabs must be supplied.
            ItemPrefab = prefabs[1];
            LabourItemArr = new List<GameObject>();

            GameObject gonghuiMingzi = PanelTools.Find(Root, "GongHuiMingZi/MingZi");//公会名字父物体
            Name = PanelTools.FindChild<UILabel>(gonghuiMingzi, "GongHuiName");
            Icon = PanelTools.Find<UISprite>(Root, "GongHuiMingZi/TuBiao/Icon");
            GonghuiId = PanelTools.FindChild<UILabel>(gonghuiMingzi, "GongHuiId");
            GongHuiIdShu = PanelTools.FindChild<UILabel>(gonghuiMingzi, "GongHuiIdShu");
            GonghuiMum = PanelTools.FindChild<UILabel>(gonghuiMingzi, "GongHuiMeberNum");
            GongHuiMeberShu = PanelTools.FindChild<UILabel>(gonghuiMingzi, "GongHuiMeberShu");

            XuanYanNerRong = PanelTools.Find<UILabel>(Root, "GongHuiXuanYan/XuanYanNeiRong/NeiRong");

            ScrollGo = PanelTools.Find(Root, "GongHuiChengYuan/ScrollViewBody");
            ScrollView = PanelTools.FindChild<UIScrollView>(ScrollGo, "ScrollView");
            iconParent = PanelTools.Find(ScrollView.gameObject, "Grid");
            MgrBtn = PanelTools.FindChild(Root, "BtnGongHuiGuanLi");
            GonghuiQuit = PanelTools.FindChild(Root, "BtnTuiChuGongHui");
            WorshipBtn = PanelTools.FindChild<UIButton>(Root, "MoBaiButton");

            JianSheDu = PanelTools.FindChild<UILabel>(gonghuiMingzi, "GongHuiJianSheDu");
            GongHuiJianSheShu = PanelTools.FindChild<UILabel>(gonghuiMingzi, "GongHuiJianSheShu");
            GongHuiDengJi = PanelTools.FindChild<UILabel>(gonghuiMingzi, "DengJi");
            pLabourTip = PanelTools.FindChild(Root, "UiLabourTips");

            // The back button is handed to the base class through m_clostBtn.
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
            UIEventListener.Get(MgrBtn).onClick = OnMgrClick;
            UIEventListener.Get(GonghuiQuit).onClick = OnQuitLabour;
            UIEventListener.Get(WorshipBtn.gameObject).onClick = OnWorshipClick;
            UIEventListener.Get(PanelTools.FindChild(Root, "BtnGongHuiLog").gameObject).onClick = OnLogClick;
            // GuiZeButton and the help page's own Sprite both call OnHelpClick, so the page opens
            // from the button and closes from either of them.
            UIEventListener.Get(PanelTools.FindChild(Root, "GuiZeButton").gameObject).onClick = OnHelpClick;
            UIEventListener.Get(PanelTools.Find(Root, "UiLabourTips/Sprite").gameObject).onClick = OnHelpClick;
            // The panel starts hidden once setup is done.
            SetVisible(false);
        }
        //公会帮助点击事件
        private void OnHelpClick(GameObject go)
        {
            // Flips the help page: a visible page is hidden and a hidden page is shown.
            pLabourTip.SetActive(pLabourTip.activeSelf == true ? false : true);
        }
        protected override void onShow()
        {
            base.onShow();
            // Depth is set for both the scroll view and the help page on every show, before the
            // content is rebuilt.
            Singleton<GameUIManager>.me.SetUIPanelDepth(ScrollView.gameObject);
            Singleton<GameUIManager>.me.SetUIPanelDepth(PanelTools.Find(Root, "UiLabourTips"));
            UpdateUiFromLabour();
        }
        private void OnQuitLabour(GameObject go)
        {
            //先询问是否退出公会
            PanelManage.me.ShowCommonTips_3(Singleton<StringManager>.me.GetById(StringIndex.Name727)
                + ( 5 - UserData.me.player.DailyTimes.LabourJoinTimes) + Singleton<StringManager>.me.GetById(StringIndex.Name725), ErrorID.Def, OnTipsBack);
        }
        //退出公会
        private void OnTipsBack()
        {
            // The PormoptCloseMsg event is removed first, then the panel is hidden and the quit
            // request is sent.
            ObserverEvent.RemoveEvent(SLG.eEventType.PormoptCloseMsg);
            SetVisible(false);
            DataManager.getLabourData().GetLabourQuit();
        }

        public void CheckRedPoint()
        {
            // Both markers read their state from the labour data, so calling this refreshes them
            // without rebuilding the list.
            redPointMgr.SetActive(DataManager.getLabourData().CheckMgrRedPoint());
            redPointMoBai.SetActive(DataManager.getLabourData().CheckMoBaiRedPoint());

        }
        public void UpdateUiFromLabour()
        {
            CheckRedPoint();
            // Finds the player's own entry by pid. Profession 0 shows the quit button and hides
            // management, and any other value does the reverse. If no entry matches, both buttons
            // keep their previous state.
            foreach (var item in UserData.me.player.Labour.Members.Values)
            {
                if (item.Pid == UserData.me.player.User.Pid)
                {
                    if (item.Profession == 0)
                    {
                        MgrBtn.SetActive(false);
                        GonghuiQuit.SetActive(true);
                    }
                    else
                    {
                        MgrBtn.SetActive(true);
                        GonghuiQuit.SetActive(false);
                    }
                }
            }
            // Old rows are destroyed and the worship list is emptied before the rebuild, so
            // repeated calls do not stack rows.
            ClearItems();
            index = 0;
            List<LabourMember> mm = DataManager.getLabourData().LabourMemList;
            // Sorts the list returned by LabourMemList in place with CompareMembersByTime, and the
            // rows are created in that order.
            mm.Sort(CompareMembersByTime);
            labourItems.Clear();
            for (int i = 0; i < mm.Count; i++)
            {
                AddItem(index, mm[i].HeadPort, mm[i].Nick, mm[i].TeamLevel, mm[i].Profession, mm[i].OnlineState,
                    mm[i].LastOnlineTime, mm[i].Pid, mm[i].Sex, UserData.me.player.User.Pid, mm[i].DailyExp,mm[i].Frame);
                index++;
            }

            // With three rows or fewer, the view is moved back to its start position and the
            // scroll view component is disabled; four or more rows enable it again.
            if (LabourItemArr.Count <= 3)
            {
                ScrollView.ResetPosition();
                ScrollView.enabled = false;
            }
            else
            {
                ScrollView.enabled = true;
            }
            Name.text = UserData.me.player.Labour.Name;
            // The sprite name adds Icon + 1 to a fixed prefix: Icon 0 gives "icon/icon0001", and
            // Icon 9 gives "icon/icon00010".
            Icon.spriteName = "icon/icon000" + (UserData.me.player.Labour.Icon + 1);
            //公会id
            GonghuiId.text = Singleton<StringManager>.me.GetById(StringIndex.Name23);
            GongHuiIdShu.text = UserData.me.player.Labour.Id.ToString();
            GonghuiMum.text = Singleton<StringManager>.me.GetById(StringIndex.Name24);
            // Shows the number of rows built over MaxLimit; for example, 12 rows and a limit of 30
            // give "12/30".
            GongHuiMeberShu.text = index + "/" + UserData.me.player.Labour.MaxLimit;

            JianSheDu.text = Singleton<StringManager>.me.GetById(StringIndex.Name25);
            GongHuiJianSheShu.text = UserData.me.player.Labour.Exp.ToString();
            GongHuiDengJi.text = Singleton<StringManager>.me.GetById(StringIndex.Name26) + UserData.me.player.Labour.Level;
            XuanYanNerRong.text = UserData.me.player.Labour.Claim;
        }
        //按照大小排序
        public static int CompareMembersByTime(LabourMember x, LabourMember y)
        {
            var result = y.OnlineState.CompareTo(x.OnlineState);
            if (result != 0) return result;
            result = y.TeamLevel.CompareTo(x.TeamLevel);
            if (result != 0) return result;
            return y.LastOnlineTime.CompareTo(x.LastOnlineTime);
        }
        //膜拜跳转按钮
        private void OnWorshipClick(GameObject go)
        {
            // Switches to the worship panel, then calls UpdateUi on the instance that GetPanel
            // returns, passing today's worship count and income.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourWorshipPanel, null);
            UiLabourWorship labourWorship = PanelManage.me.GetPanel<UiLabourWorship>(PanelID.LabourWorshipPanel);
            labourWorship.UpdateUi(UserData.me.player.Labour.DailyWorship, UserData.me.player.Labour.WorshipIncome);

        }
        /// <summary>
        /// Creates one member row under the grid and fills it in; UpdateUiFromLabour passes
        /// consecutive index values starting at 0.
        /// </summary>
        private void AddItem(int index, int headport, string nick, int teamLv, byte zhiwu, byte IfOnline, long lastTime, long pid, int sex, long playerPid, int dailyExp, int frameId)
        {
            go = PanelTools.AddChild(iconParent, ItemPrefab);
            // Rows are stacked 90 units apart starting from y = 90: index 0 sits at 90, index 1 at
            // 0 and index 3 at -180.
            go.transform.localPosition = new Vector3(3, 90 - index * 90, 0);
            // A click on the row itself goes to OnLabourPopHandler.
            UIEventListener.Get(go).onClick = OnLabourPopHandler;
            LabourItemArr.Add(go);
            LabourItem item = go.GetComponent<LabourItem>();
            item.ItemName.text = nick;
            item.Lv.text = teamLv.ToString();
            // time, mPid and isOnline are stored on the row so that OnLabourPopHandler can copy
            // them out later.
            item.time = lastTime;
            item.mPid = pid;
            item.isOnline = IfOnline;

            item.m_frameHead.spriteName = UserData.me.GetFrameHead(frameId);
            // TeamLevel is kept on the row for the level check in OnItemWorshipClick.
            item.TeamLevel = teamLv;
            item.labourDailyExp.text = Singleton<StringManager>.me.GetById(StringIndex.Name27);
            item.JinRiGongXian.text = dailyExp.ToString();

            // Head port 1000 uses a fixed sprite chosen by sex (0 gives "C0000_nv", any other
            // value gives "C0000"). Other head ports go through the head port lookup.
            if (headport == 1000)
            {
                if (sex == 0)
                {
                    item.IconSp.spriteName = "C0000_nv";
                }
                else
                {
                    item.IconSp.spriteName = "C0000";
                }
            }
            else
            {
                ParameterDef.SetHeadAtlasAndIcon(item.IconSp,UserData.me.GetHeadPort(headport));
            }
            // The worship button is shown for members at or above the player's team level, and
            // only those rows are kept in labourItems for UpdateMoBaiBtn.
            if (teamLv >= UserData.me.player.TeamLevel)
            {
                item.mWorshipBtn.gameObject.SetActive(true);
                labourItems.Add(item);
            }
            else
            {
                item.mWorshipBtn.gameObject.SetActive(false);
            }
            // The button state depends on whether today's worship count differs from the cap
            // returned by GetMaxDaily.
            item.UpdateWroShipBtn(UserData.me.player.Labour.DailyWorship !=GetMaxDaily());
            // The player's own row is checked last, so it always hides its worship button and is
            // removed from labourItems, even when its level passed the check above.
            if (pid == playerPid)
            {
                item.mWorshipBtn.gameObject.SetActive(false);
                labourItems.Remove(item);
            }
            // Profession values 0, 1 and 2 map to localized titles; any other value leaves the
            // label as it is in the prefab.
            switch (zhiwu)
            {
                case 0:
                    item.ZhiWei.text = Singleton<StringManager>.me.GetById(StringIndex.Name28);
                    break;
                case 1:
                    item.ZhiWei.text = Singleton<StringManager>.me.GetById(StringIndex.Name29);
                    break;
                case 2:
                    item.ZhiWei.text = Singleton<StringManager>.me.GetById(StringIndex.Name30);
                    break;
            }
            // State 0 shows a relative time from getLastOnlineTime, and state 1 shows the
            // localized online text; any other value leaves the label untouched.
            switch (IfOnline)
            {
                case 0:
                    item.IfOnline.text = getLastOnlineTime(lastTime);
                    DataManager.getLabourData().time = lastTime;
                    break;
                case 1:
                    item.IfOnline.text = Singleton<StringManager>.me.GetById(StringIndex.Name32);
                    break;
            }

            // The worship button has its own click handler, separate from the row click.
            UIEventListener.Get(item.mWorshipBtn.gameObject).onClick = OnItemWorshipClick;
        }
        // 返回最近在线时间
        string getLastOnlineTime(long lastOnlineTime)
        {
            DateTime _serverTime = Utils.GetTime(ServerTime.me.serverTime.ToString());
            DateTime _lastOnlineTime = Utils.GetTime(lastOnlineTime.ToString());
            // Both DateTime tick counts are wrapped as TimeSpans so that subtracting them gives
            // the elapsed gap.
            TimeSpan _serverTimeSpan = new TimeSpan(_serverTime.Ticks);
            TimeSpan _lastOnlineTimeSpan = new TimeSpan(_lastOnlineTime.Ticks);
            TimeSpan _forTimeSpan = _serverTimeSpan.Subtract(_lastOnlineTimeSpan);
            if (_forTimeSpan.Days >= 30)
            {
                return string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name950), _forTimeSpan.Days / 30);
            }
            else if (_forTimeSpan.Days >= 1)
            {
                return string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name951), _forTimeSpan.Days);
            }
            else if (_forTimeSpan.Hours >= 1)
            {
                return string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name952), _forTimeSpan.Hours);
            }
            else if (_forTimeSpan.Minutes >= 1)
            {
                return string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name953), _forTimeSpan.Minutes);
            }
            else
            {
                return string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name954), _forTimeSpan.Seconds);
            }
        }
        // 显示公会成员管理界面
        private void OnLabourPopHandler(GameObject go)
        {
            // Copies the clicked row's values into the labour data object and then opens
            // LabourMgrPopPanel. lv is parsed back from the label that AddItem filled from an int,
            // and zhiwu holds the displayed title text, not the profession code.
            LabourItem _item = go.GetComponent<LabourItem>();
            DataManager.getLabourData().nick = _item.ItemName.text;
            DataManager.getLabourData().lv = int.Parse(_item.Lv.text);
            DataManager.getLabourData().zhiwu = _item.ZhiWei.text;
            DataManager.getLabourData().icon = _item.IconSp.spriteName;
            DataManager.getLabourData().pid = _item.mPid;
            DataManager.getLabourData().time = _item.time;
            DataManager.getLabourData().ifOnLine = _item.isOnline;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourMgrPopPanel, null);
        }
        public void UpdateMoBaiBtn()
        {
            // Refreshes the worship button state on the rows in labourItems without rebuilding the
            // list.
            if (labourItems.Count > 0)
            {
                for (int i = 0; i < labourItems.Count; i++)
                {
                    labourItems[i].UpdateWroShipBtn(UserData.me.player.Labour.DailyWorship != GetMaxDaily());
                }
            }
        }
        // 其它玩家膜拜
        private void OnItemWorshipClick(GameObject go)
        {
            //膜拜到上限了
            if (UserData.me.player.Labour.DailyWorship == GetMaxDaily())
            {
                // Reaching the daily cap stops the action with a tip. A target whose TeamLevel is
                // below the player's is refused the same way.
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name33), ErrorID.Def);
                return;
            }
            //膜拜对象等级低于自己
            if (UserData.me.player.TeamLevel > go.GetComponentInParent<LabourItem>().TeamLevel)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name34), ErrorID.Def);
                return;
            }
            // The row is found from the clicked button with GetComponentInParent, and its pid is
            // stored as mWorshipPid before the worship-get panel opens.
            DataManager.getLabourData().mWorshipPid = go.GetComponentInParent<LabourItem>().mPid;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourWorshipGetPanel, null);

        }

        /// <summary>
        /// Scans the VipData table for the row whose Level equals the player's Vip and returns that
        /// row's Labour value as the daily worship cap; it returns 0 if no row matches.
        /// </summary>
        private int GetMaxDaily()
        {
            for (int i = 0; i < Singleton<Table<VipData>>.me.GetAllData().Count; i++)
            {
                VipData _data = Singleton<Table<VipData>>.me.GetAllData()[i] as VipData;
                if (_data.Level == UserData.me.player.Vip)
                {
                    return _data.Labour;
                }
            }
            return 0;
        }
        // 管理界面
        private void OnMgrClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourMgrPanel, null);
        }
        //公会日志
        private void OnLogClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourLogPanel, null);
        }
        /// <summary>
        /// Destroys every row GameObject and empties the list. Unity's Destroy takes effect at the
        /// end of the frame, so the old objects still exist until then.
        /// </summary>
        public void ClearItems()
        {
            for (int i = 0; i < LabourItemArr.Count; i++)
            {
                GameObject item = LabourItemArr[i];
                GameObject.Destroy(item);
            }
            LabourItemArr.Clear();
        }
        /// <summary>
        /// Rows whose worship button is shown; the list is rebuilt on each UpdateUiFromLabour.
        /// </summary>
        private List<LabourItem> labourItems = new List<LabourItem>();

    }
}
