/*
 * Runs the task panel with two tabs, index 0 and index 1. Tab 0 is locked below team level 10.
 * Choosing a tab sets m_questType, selects a quest filter in the shared quest data and rebuilds
 * the item list from that data's filtered quests. On show, CheckMQuestType picks the starting tab
 * from the red-point state, then the buttons are synced and the list is rebuilt. The claim-all
 * button claims every reward only for VIP 3 or higher.
 */
using System;
using System.Collections.Generic;
using Client.Data;
using Common;
using UnityEngine;

namespace UI
{
    public class UiTask : PanelBase
    {
        private const PanelID id = PanelID.TaskPanel;

        public TaskItemdata taskItemdata;
        public GameObject TaskItem;
        /// <summary>
        /// Slot i holds the button whose id is i, and OnTabClick and OnCheckQuesetType rely on that
        /// match.
        /// </summary>
        TaskTabBtn[] mBtnList = new TaskTabBtn[2];
        private UIScrollView scrollView;
        public GameObject grid;
        private List<GameObject> ItemArr;
        UITexture m_tex;
        GameObject suo;
     
        public int m_questType;
        private GameObject m_AllGetBtn;
        private UISprite m_allGetBtnspt;
        public GameObject m_closeBtnGuide;

        private GameObject RiChangRedP;
        private GameObject ZhuXianRedP;

        enum Icontype
        {
            icon1 = 0,
            icon2 = 1,
        }

        public override string GetResPath()
        {
            return "UiTask.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.TaskPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            TaskItem = prefabs[1];
            ItemArr = new List<GameObject>();
            m_tex = PanelTools.Find<UITexture>(Root, "BgPic");
            Singleton<ResourceManager>.me.SetTexture(m_tex, "UiTexUseCode/Mission/BgMission", "BgMission");

            // The guide reference and the base close button are the same object.
            m_closeBtnGuide = m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
            grid = PanelTools.Find(Root, "ScrollView_zhangjieSelect/ScrollView/Grid");
            scrollView = PanelTools.Find<UIScrollView>(Root, "ScrollView_zhangjieSelect/ScrollView");
            mBtnList[0] = PanelTools.Find(Root, "RiChangButton").AddComponent<TaskTabBtn>();
            mBtnList[1] = PanelTools.Find(Root, "ZhuXianButton").AddComponent<TaskTabBtn>();
            m_AllGetBtn =  PanelTools.Find(Root, "YiJianLingQu");
            UIEventListener.Get(m_AllGetBtn).onClick = OnAllGetBtnHandle;

            RiChangRedP = PanelTools.Find(Root, "RiChangButton/RedPoint");
            ZhuXianRedP = PanelTools.Find(Root, "ZhuXianButton/RedPoint");

            suo = PanelTools.Find(Root, "RiChangButton/Suo");
            m_allGetBtnspt = PanelTools.Find<UISprite>(m_AllGetBtn, "Background1");


            // The ids assigned here are what OnTabClick reads back to know which tab was pressed.
            for (int i = 0; i < 2; i++)
            {

                mBtnList[i].id = i;

                UIEventListener.Get(mBtnList[i].gameObject).onClick = OnTabClick;

            }

            SetVisible(false);


        }

        private void OnAllGetBtnHandle(GameObject go)
        {
            // Below VIP 3 an error is shown instead, and the quest data is flagged as having been
            // reached from the task panel.
            if (Singleton<UserData>.me.player.Vip < 3)
            {
                DataMgr.DataManager.getQuestData().isFromTask = true;
                PanelManage.me.ShowCommonError(Singleton<StringManager>.me.GetById(StringIndex.Name977),false);
            }
            else
            {
                DataMgr.DataManager.getQuestData().GetAllReward();
            }
        }

        void OnTabClick(GameObject go)
        {
            TaskTabBtn btn = go.GetComponent<TaskTabBtn>();
            // Tab 0 is refused below team level 10 with a tip, and the current selection stays as
            // it is.
            if (btn.id == 0 && Singleton<UserData>.me.player.TeamLevel < 10)
            {
				PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name1143), ErrorID.Def);
                return;
            }
            for (int i = 0; i < 2; i++)
            {
                if (mBtnList[i].id == btn.id)
                {
                    mBtnList[i].SetSate(true);
                }
                else
                {
                    mBtnList[i].SetSate(false);
                }
            }

            m_questType = btn.id;
            updateTaskList();



        }

        protected override void onShow()
        {
            base.onShow();
            // Incremented before SetUIPanelDepth, which runs next.
            mDepthCount++;

            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(scrollView.gameObject);
            CheckMQuestType();
            OnCheckQuesetType(m_questType);
            updateTaskList();



        }

        /// <summary>
        /// Below level 10 the lock icon is shown and tab 1 is forced. Otherwise tab 1 is chosen
        /// when only its red point is lit or the daily list is empty. For example, with the tab 0
        /// red point off and the tab 1 red point on, the result is 1; with both on, it is 0.
        /// </summary>
        int CheckMQuestType()
        {
            if (Singleton<UserData>.me.player.TeamLevel >= 10)
            {
                suo.SetActive(false);
                bool isDaiLyRed = DataMgr.DataManager.getQuestData().CheckRiChangRedP();
                bool isZhuXianRed = DataMgr.DataManager.getQuestData().CheckZhuXianRedP();
                bool isDaliyNull = DataMgr.DataManager.getQuestData().isDaliyNull();
                if ((isZhuXianRed && !isDaiLyRed) || isDaliyNull)
                {
                    m_questType = 1;
    
                }
                else
                {
                    m_questType = 0;

                }

            }
            else
            {
                suo.SetActive(true);
                m_questType = 1;

            }

            return m_questType;


        }
        /// <summary>
        /// Only updates the button visuals and m_questType; the caller must rebuild the list
        /// afterwards.
        /// </summary>
        public void OnCheckQuesetType(int index)
        {
            for (int i = 0; i < 2; i++)
            {
                if (mBtnList[i].id == index)
                {
                    mBtnList[i].SetSate(true);
                }
                else
                {
                    mBtnList[i].SetSate(false);
                }
            }
            m_questType = index;
        }

        public void RefreshRedPoint()
        {
            UpdateRedPoint(RiChangRedP, DataMgr.DataManager.getQuestData().CheckRiChangRedP());
            UpdateRedPoint(ZhuXianRedP, DataMgr.DataManager.getQuestData().CheckZhuXianRedP());
        }
        void UpdateRedPoint(GameObject pRedObj, bool p)
        {
            pRedObj.SetActive(p);
        }

        /// <summary>
        /// The claim-all sprite is refreshed on every rebuild so it follows the current VIP level.
        /// </summary>
        public void updateTaskList()
        {
            m_allGetBtnspt.spriteName = Singleton<UserData>.me.player.Vip < 3 ? "ButtonHui" : "Button14";
            if (m_questType == 0)
            {
                // CheckTaskState runs after SetFilter, so it applies to the list the filter has
                // just selected.
                DataMgr.DataManager.getQuestData().SetFilter(UiQuestData.ListArea.Filter.DailyQuest);
                DataMgr.DataManager.getQuestData().CheckTaskState();
            }
            else
            {
                DataMgr.DataManager.getQuestData().SetFilter(UiQuestData.ListArea.Filter.CommonQuest);
                DataMgr.DataManager.getQuestData().CheckTaskState();
            }
            // Old rows are destroyed and forgotten before the new ones are added, so ItemArr only
            // holds rows for the current tab.
            ClearItems();
            for (int i = 0; i < DataMgr.DataManager.getQuestData().listArea.quests.Count; ++i)
            {
                Quest task = DataMgr.DataManager.getQuestData().listArea.quests[i];
                GameObject go = PanelTools.AddChild(grid, TaskItem);

                // Rows are stacked 150 units apart, starting at 0: row 2 sits at y = -300.
                go.transform.localPosition = new Vector3(0, -150 * i, 0);
                go.SetActive(true);
                go.name = ("item" + i);
                ItemArr.Add(go);

                taskItemdata = go.GetComponent<TaskItemdata>();
                taskItemdata.TaskId = task.data.Id;
                taskItemdata.mTaskData = task.data;
                taskItemdata.init(task);
               


            }

            // Scrolling is enabled only when there are more than 3 quests.
            if (DataMgr.DataManager.getQuestData().listArea.quests.Count > 3)
            {
                scrollView.enabled = true;
            }
            else
            {
                scrollView.enabled = false;
            }

            RefreshRedPoint();
            // The scroll view springs back to the origin so a rebuilt list starts at the top.
            UpdateTaskListPos();

            // Guide 17 is checked after the rows exist, so it can point at them.
            GuideBase gb = Singleton<GuideManager>.me.GetGuideNotForced(GuideNotForced.Guide17);
            if (gb.IsFitCondition())
            {
                gb.ProcessGuide();
            }
        }

        /// <summary>
        /// Returns the first row whose TaskId matches, or null when none does.
        /// </summary>
        public GameObject getFixTaskItem(int id)
        {

            for (int i = 0; i < ItemArr.Count; i++)
            {
                if (ItemArr[i].GetComponent<TaskItemdata>().TaskId == id)
                {
                    return ItemArr[i];
                }
            }

            return null;
        }


        /// <summary>
        /// Returns the first row whose IsFinished value is 1, or null.
        /// </summary>
        public GameObject GetFixTaskItemByFinish()
        {

            for (int i = 0; i < ItemArr.Count; i++)
            {
                TaskItemdata td = ItemArr[i].GetComponent<TaskItemdata>();
                if (td.IsFinished == 1)
                {
                  return ItemArr [i];
                }
            }

            return null;
        }
		
        void UpdateTaskListPos()
        {
            var spring = SpringPanel.Begin(scrollView.gameObject, Vector3.zero, 8f);
            spring.onFinished = OnGuideHandle;
        }

        void OnGuideHandle()
        {

        }

        void ClearItems()
        {
            for (int i = 0; i < ItemArr.Count; i++)
            {
                GameObject go = ItemArr[i];
                // Destroy is deferred by Unity to the end of the frame, while the list itself is
                // cleared at once below.
                UnityEngine.Object.Destroy(go);
            };

            ItemArr.Clear();
        }

        public void CloseViewByGuide()
        {
            base.OnCloseBtnClick(null);
        }

    }

}
