/*
 * Shows a scrollable list of battle records built from PublicLogItem entries. Initimp finds the
 * grid, scroll view, "no data" node and close button, and creates the lists, so it must run before
 * the panel is shown. Each onShow calls the virtual SetData, which subclasses override to fill
 * dataList. It then calls UpdateGridList, which destroys the old rows and builds one record prefab
 * per entry. PublicRecordItem binds one entry to the child widgets of its row, and battleType, set
 * by the subclass, decides how the row's time line is written.
 */
using System;
using System.Collections.Generic;
using Net.Data;
using UnityEngine;

namespace UI
{
    public class UiRecordBase : PanelBase
    {

        /// <summary>
        /// 记录父节点
        /// </summary>
        private GameObject mGridParent;
        /// <summary>
        /// 记录预制体
        /// </summary>
        private GameObject mRecordItem;
        /// <summary>
        /// 数字预制体
        /// </summary>
        private GameObject mNumberItem;

        /// <summary>
        /// 排名
        /// </summary>
        private UILabel mRankLabel;
        /// <summary>
        /// 战力
        /// </summary>
        private UILabel mPowerLabel;
        /// <summary>
        /// 挑战次数
        /// </summary>
        private UILabel mRivalTimesLabel;

        /// <summary>
        /// 每条记录间的y间距
        /// </summary>
        private float yInterval = 125f;
        /// <summary>
        /// 记录列表
        /// </summary>
        private List<GameObject> mGameObjectList;

        /// <summary>
        /// 无数据显示
        /// </summary>
        private GameObject mNoDataShow;

        /// <summary>
        /// Passed to every row; only BattleType_Jiewel_Capture makes PublicRecordItem write a time
        /// line, and every other value leaves it empty.
        /// </summary>
        protected BattleInterface.BattleType battleType = BattleInterface.BattleType.BattleType_None;

        //data
        protected List<PublicLogItem> dataList;
        private const PanelID id = PanelID.Null;

        public override string GetResPath()
        {
            return "UiArenaRecord.prefab";
        }

        #region 组件层级及休闲处理
        public override PanelID GetPanelID()
        {
            return id;
        }
        /// <summary>
        /// Reads prefab slots 1 and 2, so the list must have at least three entries. The panel
        /// starts hidden.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            mRecordItem = prefabs[1];
            mNumberItem = prefabs[2];
            mGridParent = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid");
            // Row spacing comes from the grid's cellHeight, so the 125 default is replaced before
            // any row is placed.
            yInterval = mGridParent.GetComponent<UIGrid>().cellHeight;
            mScrollView = PanelTools.Find<UIScrollView>(Root, "ScrollViewBody/ScrollView");
            mNoDataShow = PanelTools.Find(Root, "NoData");
            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");
            mGameObjectList = new List<GameObject>();
            dataList = new List<PublicLogItem>();
            mIsCanEase = true;
            SetVisible(false);

            if (mNumberItem != null)
            {
            }
        }

        /// <summary>
        /// SetData runs before UpdateGridList so the rows are built from freshly filled data rather
        /// than the previous show's entries.
        /// </summary>
        protected override void onShow()
        {
            base.onShow();
            mDepthCount++;
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(mScrollView.gameObject);
            SetData();
            UpdateGridList();
        }
        #endregion

        #region data顶层数据
        /// <summary>
        /// The base version only empties dataList. If no override refills it, UpdateGridList shows
        /// the "no data" node.
        /// </summary>
        protected virtual void SetData()
        {
            dataList.Clear();
        }
        #endregion

        private UIScrollView mScrollView;
        protected ArenaLog logData;
        /// <summary>
        /// 更新滚动列表
        /// </summary>
        public void UpdateGridList()
        {
            //1.先移除数据容器
            PanelTools.DestroyGameObject(mGameObjectList);
            // The list is cleared after its objects are destroyed, so it only ever holds rows that
            // are still alive.
            mGameObjectList.Clear();
            //2.添加新的数据容器
            if (dataList != null && dataList.Count > 0)
            {
                for (int i = 0; i < dataList.Count; i++)
                {
                    GameObject container = PanelTools.AddChild(mGridParent, mRecordItem);
                    mGameObjectList.Add(container);
                    // Rows are placed downward from the grid origin: with a cellHeight of 125, row
                    // i = 2 sits at y = -250.
                    container.transform.localPosition = new Vector3(0, -i * yInterval, 0);
                    PublicRecordItem item = new PublicRecordItem(container);
                    // The panel's virtual OnShareClick becomes the row callback, so share clicks
                    // on any row reach the subclass.
                    item.SetShow(dataList[i], OnShareClick,battleType);
                }
            }
            // The "no data" node is shown for a null or empty list. ResetPosition then returns the
            // scroll view to its start for the new content.
            mNoDataShow.SetActive(dataList == null || dataList.Count <= 0);
            mScrollView.ResetPosition();
        }

        /// <summary>
        /// Empty hook; subclasses override it to react to a row's share button.
        /// </summary>
        protected virtual void OnShareClick()
        {
        }
    }

    /// <summary>
    /// Wraps one instantiated record row. The constructor looks up all child widgets by fixed path
    /// once, and SetShow stores the callback and battle type before filling the widgets.
    /// </summary>
    public class PublicRecordItem
    {
        public System.Action onShareClick;
        private BattleInterface.BattleType battleType = BattleInterface.BattleType.BattleType_None;
        public UISprite sprHead;
        public UISprite sprFrame;

        public UILabel lblTime;
        public GameObject posUpArrow;
        public UILabel posUpNum;
        public GameObject posDownArrow;
        public UILabel posDownNum;
        public GameObject shareButton;
        public GameObject stormChapButton;
        public GameObject replayButton;
        public GameObject replayRed;

        public UILabel lblLevel;
        public UILabel lblNick;
        public GameObject win;
        public GameObject lose;
        public UILabel pos;
        private PublicLogItem data;

        GameObject Root;

        /// <summary>
        /// The up and down number labels are children of their arrow nodes. The click listeners are
        /// attached here once for each row object, and a fresh object is created on each rebuild.
        /// </summary>
        public PublicRecordItem(GameObject go)
        {
            Root = go;
            sprHead = PanelTools.Find<UISprite>(Root, "TouXiangXinXi/TouXiang");
            sprFrame = PanelTools.Find<UISprite>(Root, "TouXiangXinXi/TouXiangKuang");

            lblTime = PanelTools.Find<UILabel>(Root, "ShiJian");
            posUpArrow = PanelTools.Find(Root, "lvJianTou");
            posUpNum = PanelTools.Find<UILabel>(posUpArrow, "Label");
            posDownArrow = PanelTools.Find(Root, "honeJianTou");
            posDownNum = PanelTools.Find<UILabel>(posDownArrow, "Label");
            shareButton = PanelTools.Find(Root, "FenXiang");
            replayButton = PanelTools.Find(Root, "Bofang");
            replayRed = PanelTools.Find(replayButton, "RedPoint");

            lblLevel = PanelTools.Find<UILabel>(Root, "DengJi/DengJi");
            lblNick = PanelTools.Find<UILabel>(Root, "DengJi/MingZi");
            win = PanelTools.Find(Root, "ShengFu/Sheng");
            lose = PanelTools.Find(Root, "ShengFu/Fu");
            pos = PanelTools.Find<UILabel>(Root, "MingCi");
            UIEventListener.Get(shareButton).onClick = OnShareClick;
            UIEventListener.Get(replayButton).onClick = OnReplayClick;
        }

        /// <summary>
        /// battleType must be stored before UpdateShow runs, because it decides the time text. The
        /// replay button is hidden here and then set again from UpdateShow's isShow.
        /// </summary>
        public void SetShow(PublicLogItem pvpData, System.Action shareClick, BattleInterface.BattleType battleType)
        {
            data = pvpData;
            replayButton.SetActive(false);
            onShareClick = shareClick;
            this.battleType = battleType;
            UpdateShow(pvpData);
        }

        /// <summary>
        /// Rows built without a callback ignore the click.
        /// </summary>
        void OnShareClick(GameObject go)
        {
            if (onShareClick != null)
                onShareClick();
        }

        void OnChapClick(GameObject go)
        {
        }

        void OnReplayClick(GameObject go)
        {
        }

        /// <summary>
        /// The replay red dot shows only for unread entries. The level label is a localized prefix
        /// followed by the level number.
        /// </summary>
        public void UpdateShow(PublicLogItem pvpData)
        {
            replayRed.SetActive(!pvpData.IsRead);
            shareButton.SetActive(false);
            lblLevel.text = Singleton<StringManager>.me.GetById(StringIndex.Name0) + pvpData.TargetLevel.ToString();
            ParameterDef.SetCommonAtlasAndIcon(sprFrame, Utils.GetFrameName(pvpData.TargetFrame), false);

            ParameterDef.SetHeadAtlasAndIcon(sprHead, Singleton<Client.Data.UserData>.me.GetHeadPort(pvpData.TargetHead));
            lblNick.text = Utils.GetNick(pvpData.TargetNick);
            

            string time = string.Empty;
            DateTime date = pvpData.Time;
            bool isShow = false;
            bool isReplay = false;
            // Only the capture type builds text; Arena and any other type fall through with time
            // left empty.
            switch (battleType)
            {
                case BattleInterface.BattleType.BattleType_Arena:
                    //排位赛
                    break;
                case BattleInterface.BattleType.BattleType_Jiewel_Capture:
                    //劫富
                    string fromatStr = Singleton<StringManager>.me.GetById(StringIndex.Name1539);
                    string dateStr = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1540), date.Month, date.Day);
                    string timeStr = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1541), date.Hour, date.Minute);
                    int mineId;
                    int caveId;
                    string caveName;
                    string mineName;
                    mineId = pvpData.MineId;
                    // The cave is found from the mine id through the mine data, and then both
                    // names come from their config tables.
                    caveId = DataMgr.DataManager.getMineData().GetCaveIdByMineId(mineId);
                    caveName = Singleton<Table<MineCaveConfigData>>.me.GetById(caveId).CaveName;
                    mineName = Singleton<Table<MineConfigData>>.me.GetById(mineId).MineName;
                    // The localized format gets four arguments in this order: the formatted date,
                    // the formatted time, the cave name and the mine name.
                    time = string.Format(fromatStr, dateStr, timeStr, caveName, mineName);
                    isShow = false;
                    break;
            }
            replayButton.SetActive(isShow);

            lblTime.text = time;
            if (pvpData.DiffPos < 0)
            {
                int num = Math.Abs(pvpData.DiffPos);
                posUpNum.text = num.ToString();
            }
            else if (pvpData.DiffPos > 0)
            {
                posDownNum.text = pvpData.DiffPos.ToString();
            }
            // Exactly one of the win and lose markers is visible for any entry.
            win.SetActive(pvpData.IsWin);
            lose.SetActive(!pvpData.IsWin);
            posUpArrow.SetActive(pvpData.DiffPos < 0);
            posDownArrow.SetActive(pvpData.DiffPos > 0);
        }

        public GameObject GetRoot()
        {
            return Root;
        }
        public void SetActive(bool isActive)
        {
            Root.SetActive(isActive);
        }
    }
}
