/*
 * Shows a five-day carnival activity: day buttons on the left, up to three category tabs, and a
 * scroll list of task rows for the chosen day and category. The selection lives in the shared
 * carnival data object (m_CurrentFirstIndex for the day, m_CurrentSecondIndex for the category
 * key). Each click handler writes one of these indexes and then rebuilds the views that read it.
 * UICarnivalItem builds one task row and passes a claim click back to the panel as an
 * EventGetRewardClick, and the panel sends the task id to the server. While the panel is shown, a
 * countdown label is refreshed through Game.Ins.UpdateCDTimeDo.
 */
using Client.Data;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class UICarnival : PanelBase
    {
        private const PanelID id = PanelID.CarnivalPanel;
        private UnityEngine.GameObject m_TaskPrefab;
        private UnityEngine.GameObject m_RewardItemPrefab;
        /// <summary>
        /// Index i belongs to day button i+1; this entry is shown only on the selected day.
        /// </summary>
        private UnityEngine.GameObject[] objDayBackXuanZhong = new UnityEngine.GameObject[5];
        private UnityEngine.GameObject[] objDayBackWeiXuanZhong = new UnityEngine.GameObject[5];
        /// <summary>
        /// Covers shown on days after the current day index; see UpdateLeftButtonGrey.
        /// </summary>
        private UnityEngine.GameObject[] objDayBackHui = new UnityEngine.GameObject[5];
        private UnityEngine.GameObject[] objDayBackRedPoint = new UnityEngine.GameObject[5];
        /// <summary>
        /// Index i belongs to category tab i+1; UpdateRightButton shows this entry only for the
        /// selected tab.
        /// </summary>
        private UnityEngine.GameObject[] objItemBackXuanZhong = new UnityEngine.GameObject[3];
        private UnityEngine.GameObject[] objItemBackWeiXuanZhong = new UnityEngine.GameObject[3];
        private UnityEngine.GameObject[] objItemBackRedPoint = new UnityEngine.GameObject[3];
        private UnityEngine.GameObject m_listPanelObj;
        /// <summary>
        /// Task rows for the current day and category; UpdateRightTask destroys and rebuilds them
        /// on every change.
        /// </summary>
        private List<UnityEngine.GameObject> listTaskObjss;
        private List<UICarnivalItem> listTaskItems;
        /// <summary>
        /// Each label's parent is a tab button, which UpdateRightTag renames to "position|key" so
        /// that ItemButtonClickHandle can read the selection back from the clicked object.
        /// </summary>
        private UILabel[] labelItemBackLabels = new UILabel[3];
        private UILabel labelTime;
        private UILabel labelJindu;
        private UISlider sliderJindu;
        private UnityEngine.GameObject pGridObj;
        private UILabel labelDesc;
        private UIScrollView mView;
        private UITexture m_tex;
        public UICarnival()
        {
        }


        public override string GetResPath()
        {
            return "UiCarnival.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.CarnivalPanel;
        }

        /// <summary>
        /// Expects at least three prefabs: index 1 is the task row and index 2 is the reward icon.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            m_TaskPrefab = prefabs[1];
            m_RewardItemPrefab = prefabs[2];

            m_tex = PanelTools.Find<UITexture>(Root, "BgDiTu");
            Singleton<ResourceManager>.me.SetTexture(m_tex, "UiTexUseCode/Card/Bg1", "Bg1");

            m_listPanelObj = PanelTools.Find(Root, "Task/ScrollViewBody/ScrollView");

            m_clostBtn = PanelTools.Find(Root, "Container/ButtonBack");

            listTaskObjss = new List<UnityEngine.GameObject>();
            listTaskItems = new List<UICarnivalItem>();
            mView = PanelTools.Find<UIScrollView>(Root, "Task/ScrollViewBody/ScrollView");

            labelTime = PanelTools.Find<UILabel>(Root, "Xinxi/DaoJiShi");
            labelJindu = PanelTools.Find<UILabel>(Root, "JinDu/Jindu");
            sliderJindu = PanelTools.FindChild<UISlider>(Root, "JinDu");
            pGridObj = PanelTools.Find(Root, "Task/ScrollViewBody/ScrollView/Grid");
            labelDesc = PanelTools.Find<UILabel>(Root, "Xinxi/MiaoShu");

            string currentName;
            // Day buttons are named Button1 to Button5, so DayButtonClickHandle can read the day
            // from the single digit at character 6 of the name.
            for (int i = 0; i < 5; i++)
            {
                currentName = string.Format("{0}{1}", "LeftButton/Button", i + 1);
                UIEventListener.Get(PanelTools.Find(Root, currentName)).onClick = DayButtonClickHandle;
                objDayBackXuanZhong[i] = PanelTools.Find(Root, currentName + "/Background1");
                objDayBackWeiXuanZhong[i] = PanelTools.Find(Root, currentName + "/Background");
                objDayBackHui[i] = PanelTools.Find(Root, currentName + "/Backgroundhui");
                objDayBackRedPoint[i] = PanelTools.Find(Root, currentName + "/RedPoint");
            }

            for (int i = 0; i < 3; i++)
            {
                // These paths resolve only while the tabs still carry their prefab names;
                // UpdateRightTag renames them on every show, so these lookups must happen here and
                // only once.
                currentName = string.Format("{0}{1}", "Task/Button", i + 1);
                UIEventListener.Get(PanelTools.Find(Root, currentName)).onClick = ItemButtonClickHandle;
                objItemBackXuanZhong[i] = PanelTools.Find(Root, currentName + "/Background1");
                objItemBackWeiXuanZhong[i] = PanelTools.Find(Root, currentName + "/Background");
                labelItemBackLabels[i] = PanelTools.Find<UILabel>(Root, currentName + "/Label");
                objItemBackRedPoint[i] = PanelTools.Find(Root, currentName + "/RedPoint");
            }

            UIEventListener.Get(PanelTools.Find(Root, "LeftButton/GiftButton")).onClick = FinalRewardClickHandle;
            // The panel stays hidden until it is shown through the panel manager.
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            mDepthCount++;
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(m_listPanelObj);
            DataMgr.DataManager.getCarnivalData().InitCanivalData();
            // Clamps the current day into the five buttons, e.g. a day index of 7 selects day 5
            // and 0 selects day 1.
            DataMgr.DataManager.getCarnivalData().m_CurrentFirstIndex = Mathf.Clamp(DataMgr.DataManager.getCarnivalData().m_CurrentDayIndex, 1, 5);
            UpdateUI();
            RefreshRedPointLeft();
            RefreshRedPointRight(DataMgr.DataManager.getCarnivalData().m_CurrentFirstIndex);
            mView.ResetPosition();
        }
        protected override void onHide()
        {
            base.onHide();
            // Stops the countdown from writing to the label while the panel is hidden.
            Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
        }

        /// <summary>
        /// Order matters: UpdateLeftButton calls UpdateRightTag, which sets m_CurrentSecondIndex to
        /// the day's first category key, and UpdateRightTask reads that key to pick the task list.
        /// </summary>
        private void UpdateUI()
        {
            UpdateDesc();
            UpdateLeftButtonGrey();
            UpdateLeftButton(DataMgr.DataManager.getCarnivalData().m_CurrentFirstIndex - 1);
            // Highlights the first tab, which matches the category key UpdateRightTag just chose.
            UpdateRightButton(1);
            UpdateRightTask();
            UpdateTimePoint();
        }

        private void UpdateDesc()
        {
            // activityIds is indexed by the ActivityType value cast to int.
            labelDesc.text = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.OpenDressCarnival].mData.Desc;
        }

        private void UpdateTimePoint()
        {
            // Removing before adding keeps one subscription across repeated shows; in C#, removing
            // a handler that is not subscribed has no effect.
            Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
            Game.Ins.UpdateCDTimeDo += UpdateActivityTime;
            Game.Ins.InvokeRepet();
        }


        private void UpdateActivityTime()
        {
            // Seconds left = activity end time minus server time, e.g. 1000 - 400 = 600; after the
            // end this goes negative and is passed on unchanged.
            long leftsecond = DataMgr.DataManager.getNewActivityData().GetActiviyEndTime(ActivityType.OpenDressCarnival) - Singleton<ServerTime>.me.serverTime;

            labelTime.text = Utils.GetTimeActivity(leftsecond);
        }

        private void UpdateFinalSlider()
        {
            // Element 0 is progress and element 1 is the total, e.g. 3 and 10 give a value of 0.3
            // and the text "3/10"; the float division yields NaN or Infinity rather than throwing
            // when the total is 0.
            int[] progressAndNum = DataMgr.DataManager.getCarnivalData().GetFinalProgressAndNum();
            sliderJindu.value = (float)progressAndNum[0] / (float)progressAndNum[1];

            labelJindu.text = progressAndNum[0] + "/" + progressAndNum[1];

        }

        /// <summary>
        /// Button i stands for day i+1, so with a current day of 3, buttons 1 to 3 are uncovered
        /// and 4 and 5 are greyed.
        /// </summary>
        private void UpdateLeftButtonGrey()
        {
            for (int i = 0; i < objDayBackHui.Length; i++)
            {
                if (i + 1 <= DataMgr.DataManager.getCarnivalData().m_CurrentDayIndex)
                {
                    objDayBackHui[i].SetActive(false);
                }
                else
                {
                    objDayBackHui[i].SetActive(true);
                }
            }
        }
        /// <summary>
        /// Takes a zero-based button index, then rebuilds the category tabs for the day stored in
        /// m_CurrentFirstIndex.
        /// </summary>
        private void UpdateLeftButton(int value)
        {
            for (int i = 0; i < objDayBackXuanZhong.Length; i++)
            {
                if (i == value)
                {
                    objDayBackXuanZhong[i].SetActive(true);
                    objDayBackWeiXuanZhong[i].SetActive(false);
                }
                else
                {
                    objDayBackXuanZhong[i].SetActive(false);
                    objDayBackWeiXuanZhong[i].SetActive(true);
                }
            }
            UpdateRightTag();
        }

        /// <summary>
        /// Walks the selected day's map from category key to tasks: the first key becomes the
        /// selected category, and each tab gets its name and a "position|key" object name, e.g. the
        /// second entry with key 12 gives "2|12". Assumes at most three categories, the length of
        /// labelItemBackLabels; unused tabs are hidden.
        /// </summary>
        private void UpdateRightTag()
        {
            int index = 0;
            foreach (KeyValuePair<int, List<CarnivalTaskItem>> keyValues in DataMgr.DataManager.getCarnivalData().mTaskData[DataMgr.DataManager.getCarnivalData().m_CurrentFirstIndex - 1])
            {
                if (index == 0) DataMgr.DataManager.getCarnivalData().m_CurrentSecondIndex = keyValues.Key;
                labelItemBackLabels[index].text = DataMgr.DataManager.getCarnivalData().GetTagName(keyValues.Key);
                labelItemBackLabels[index].transform.parent.name = (index + 1).ToString() + "|" + keyValues.Key.ToString();
                labelItemBackLabels[index].transform.parent.gameObject.SetActive(true);
                index++;
            }
            for (int i = index; i < labelItemBackLabels.Length; i++)
            {
                labelItemBackLabels[i].transform.parent.gameObject.SetActive(false);
            }

        }
        /// <summary>
        /// Takes a one-based tab number; any value outside 1 to 3 leaves every tab unselected.
        /// </summary>
        private void UpdateRightButton(int value)
        {
            for (int i = 0; i < objItemBackXuanZhong.Length; i++)
            {
                if (i + 1 == value)
                {
                    objItemBackXuanZhong[i].SetActive(true);
                    objItemBackWeiXuanZhong[i].SetActive(false);
                }
                else
                {
                    objItemBackXuanZhong[i].SetActive(false);
                    objItemBackWeiXuanZhong[i].SetActive(true);
                }
            }
        }

        /// <summary>
        /// Rebuilds the task list for the selected day and category, then refreshes the overall
        /// progress bar and both sets of red points.
        /// </summary>
        public void UpdateRightTask()
        {
            for (int i = 0; i < listTaskObjss.Count; i++)
            {
                UnityEngine.GameObject.Destroy(listTaskObjss[i]);
            }
            listTaskObjss.Clear();
            listTaskItems.Clear();
            List<CarnivalTaskItem> datas = DataMgr.DataManager.getCarnivalData().mTaskData[DataMgr.DataManager.getCarnivalData().m_CurrentFirstIndex - 1][DataMgr.DataManager.getCarnivalData().m_CurrentSecondIndex];
            // Finish states must be refreshed before the rows are built, because each
            // UICarnivalItem reads finishType once in its constructor.
            DataMgr.DataManager.getCarnivalData().RefreshFinishTypeByTaskList(datas);
            for (int i = 0; i < datas.Count; i++)
            {
                GameObject go = PanelTools.AddChild(pGridObj, m_TaskPrefab);
                // Rows stack downwards 110 units apart: y is 160, 50, -60 and so on.
                go.transform.localPosition = new Vector3(-110, 160 - 110 * i, 0);
                go.SetActive(true);
                listTaskItems.Add(new UICarnivalItem(go, datas[i], m_RewardItemPrefab, OnTaskClickHandle));
                listTaskObjss.Add(go);
            }
            UpdateFinalSlider();
            RefreshRedPointLeft();
            RefreshRedPointRight(DataMgr.DataManager.getCarnivalData().m_CurrentFirstIndex);
        }

        private void RefreshRedPointLeft()
        {
            // Needs at least five flags; flag i drives the red point of day i+1.
            bool[] redpoints = DataMgr.DataManager.getCarnivalData().CheckRedPointForUICarnival();
            for (int i = 0; i < objDayBackRedPoint.Length; i++)
            {
                objDayBackRedPoint[i].SetActive(redpoints[i]);
            }
        }

        private void RefreshRedPointRight(int dayIndex)
        {
            // Takes a one-based day and needs at least three flags, one for each tab.
            bool[] redpoints = DataMgr.DataManager.getCarnivalData().CheckRedPointByDay(dayIndex);

            for (int i = 0; i < objItemBackRedPoint.Length; i++)
            {
                objItemBackRedPoint[i].SetActive(redpoints[i]);
            }
        }

        private void DayButtonClickHandle(GameObject go)
        {
            // "Button3" gives day 3; only single-digit names parse correctly.
            int index = int.Parse(go.name.Substring(6, 1));
            // Days after the current day show a tip and keep the current selection.
            if (index > DataMgr.DataManager.getCarnivalData().m_CurrentDayIndex)
            {
                GameData.Ins.ShowTips( Singleton<StringManager>.me.GetById( StringIndex.Name991), 2);
                return;
            }

            DataMgr.DataManager.getCarnivalData().m_CurrentFirstIndex = index;

            UpdateLeftButton(DataMgr.DataManager.getCarnivalData().m_CurrentFirstIndex - 1);
            UpdateRightButton(1);
            UpdateRightTask();
            RefreshRedPointRight(DataMgr.DataManager.getCarnivalData().m_CurrentFirstIndex);

            // Scrolls back to the top of the new list.
            mView.ResetPosition();
        }

        private void ItemButtonClickHandle(UnityEngine.GameObject go)
        {
            // A tab name such as "2|12" parses to {2, 12}: the tab position to highlight and the
            // category key to load.
            string[] vals = go.name.Split('|');
            int[] ins = new int[vals.Length];
            for (int i = 0; i < vals.Length; i++)
            {
                ins[i] = int.Parse(vals[i]);
            }
            DataMgr.DataManager.getCarnivalData().m_CurrentSecondIndex = ins[1];
            UpdateRightButton(ins[0]);

            UpdateRightTask();
        }

        private void FinalRewardClickHandle(UnityEngine.GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.CarnivalFinalRewardPanel,null,true);
        }

        private void OnTaskClickHandle(EventGetRewardClick evt)
        {
            // Only forwards the task id; this method does not redraw any row.
            DataMgr.DataManager.getCarnivalData().SendToServer(evt.id);
        }

    }
}

/// <summary>
/// Wraps one instantiated task row: the constructor finds its widgets, wires the claim button and
/// fills the row once from the given task.
/// </summary>
public class UICarnivalItem
{
    private Client.Data.CarnivalTaskItem data;

    private UnityEngine.GameObject Root;
    private UnityEngine.GameObject itemprefab;

    /// <summary>
    /// Supplied by the panel and called with the task id when the claim button is clicked.
    /// </summary>
    private System.Action<EventGetRewardClick> onTaskClickHandle;
    private UILabel labelTaskDesc;
    private UILabel labelJinduNum;
    private UILabel labeljindu;
    private UnityEngine.GameObject gridParent;
    private UnityEngine.GameObject objKelingqu;
    private UnityEngine.GameObject objWeilingqu;
    private UnityEngine.GameObject objYilingqu;

    private List<UnityEngine.GameObject> listItemObjs;

    private UI.UiItemTips tips;
    private UI.UiHeadTips tipscard;
    

    public UICarnivalItem(UnityEngine.GameObject root, Client.Data.CarnivalTaskItem data, UnityEngine.GameObject itemprefab, System.Action<EventGetRewardClick> onTaskClickHandle)
    {
        Root = root;
        this.data = data;
        this.itemprefab = itemprefab;
        this.onTaskClickHandle = onTaskClickHandle;

        labelTaskDesc = UI.PanelTools.FindChild<UILabel>(Root, "MingCheng");
        labelJinduNum = UI.PanelTools.FindChild<UILabel>(Root, "ZuiZhongJinDuNum");
        labeljindu = UI.PanelTools.FindChild<UILabel>(Root, "JinDu");
        gridParent = UI.PanelTools.Find(Root, "ScrollView");
        objKelingqu = UI.PanelTools.Find(Root, "KeLingQu");
        objWeilingqu = UI.PanelTools.Find(Root, "LingQuHui");
        objYilingqu = UI.PanelTools.Find(Root, "YiLingQu");

        // Only the claimable-state object takes clicks, and RefreshLingqu shows it only for
        // CanFinish tasks.
        UIEventListener.Get(objKelingqu).onClick = LingQuClickHandle;
        listItemObjs = new List<UnityEngine.GameObject>();
        Init();
    }

    private void Init()
    {
        RefreshUI();
        RefreshRewards();
        RefreshLingqu();
    }

    private void LingQuClickHandle(UnityEngine.GameObject go)
    {
        if (onTaskClickHandle != null)
        {
            EventGetRewardClick evt = new EventGetRewardClick();
            evt.id = this.data.data.Id;
            onTaskClickHandle(evt);
        }
    }

    private void RefreshUI()
    {
        labelTaskDesc.text = data.data.Desc;
        labelJinduNum.text = data.data.Point.ToString();
        CarnivalFinishProgress finishvalue = DataMgr.DataManager.getCarnivalData().GetFinishProgress((CarnivalTaskType)data.data.Type, data.data.FinishId, data.data.FinishValue);
        // Shows a localized prefix followed by current/target progress, e.g. "3/5".
        labeljindu.text = global::Singleton<global::StringManager>.me.GetById(StringIndex.Name927) + finishvalue.FirstIndex + "/" + finishvalue.SecondIndex;
    }

    /// <summary>
    /// Up to five reward slots; a reward that Utils.RewardItem turns into null is skipped, but its
    /// slot keeps its position, so gaps can remain.
    /// </summary>
    private void RefreshRewards()
    {
        for (int i = 0; i < listItemObjs.Count; i++)
        {
            UnityEngine.GameObject.Destroy(listItemObjs[i]);
        }
        listItemObjs.Clear();
        UpdateShow(0, Utils.RewardItem(data.data.Reward1));
        UpdateShow(1, Utils.RewardItem(data.data.Reward2));
        UpdateShow(2, Utils.RewardItem(data.data.Reward3));
        UpdateShow(3, Utils.RewardItem(data.data.Reward4));
        UpdateShow(4, Utils.RewardItem(data.data.Reward5));
    }

    /// <summary>
    /// Hides all three state objects first, so exactly one is visible for a known finish type and
    /// none for any other value.
    /// </summary>
    public void RefreshLingqu()
    {
        Client.Data.CarnivalFinishType finishType = data.finishType;
        objWeilingqu.SetActive(false);
        objYilingqu.SetActive(false);
        objKelingqu.SetActive(false);
        switch (finishType)
        {
            case Client.Data.CarnivalFinishType.CanFinish:
                objKelingqu.SetActive(true);
                break;
            case Client.Data.CarnivalFinishType.NotFinish:
                objWeilingqu.SetActive(true);
                break;
            case Client.Data.CarnivalFinishType.HadFinish:
                objYilingqu.SetActive(true);
                break;
            default:
                break;
        }
    }

    private void UpdateShow(int index, Client.Data.Item itemData)
    {
        if (itemData != null)
        {
            UnityEngine.GameObject go = UI.PanelTools.AddChild(gridParent, itemprefab);
            go.transform.localScale = new UnityEngine.Vector3(0.8f, 0.8f, 0.8f);
            // Slot x = -120 + 70 * index, e.g. slot 2 sits at 20.
            go.transform.localPosition = new UnityEngine.Vector3(-120 + index * 70, -60, 0);

            BagItem bagitem = go.GetComponent<BagItem>();
            bagitem.InitShow(itemData, true, BagItem.BagItemPanelType.Default);
            UIEventListener.Get(go).onPress = ItemPress;
            listItemObjs.Add(go);
        }
    }

    /// <summary>
    /// A press shows a tip and a release hides both tip panels; the tip panels are looked up again
    /// on every press.
    /// </summary>
    private void ItemPress(UnityEngine.GameObject go, bool boolen)
    {
        Client.Data.Item item = go.GetComponent<BagItem>().ItemData;
        tips = UI.PanelManage.me.GetPanel<UI.UiItemTips>(UI.PanelID.ItemTips);
        tipscard = UI.PanelManage.me.GetPanel<UI.UiHeadTips>(UI.PanelID.HeadTips);

        if (boolen)
        {
            // A single card uses the card tip, built from the card table row with the item's id;
            // everything else, including stacks of cards, uses the item tip.
            if (item.IsCard && item.count == 1)
            {
                CardTableData cardtip = Singleton<Table<CardTableData>>.me.GetById(item.item.Id);
                tipscard.Display(cardtip, cardtip.Level, go, 120);
            }
            else
            {
                tips.Display(item.count, item.item, go, 0, 40);
            }
        }
        else
        {
            tips.Hide();
            tipscard.Hide();
        }
    }
}

/// <summary>
/// Carries the id of the task whose reward was clicked from a row to the panel.
/// </summary>
public class EventGetRewardClick
{
    public int id;
}
