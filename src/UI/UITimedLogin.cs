/*
 * Shows the selected timed-login activity as a row of reward items and marks those whose daily
 * time window contains the current server time as claimable. onShow calls UpDateUI, which hides
 * the pooled items, sets up one item for each task and records each task's window string in
 * timeList. UpDateUI raises isStart, and the next update call checks those windows against server
 * time once and then clears the flag.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using Net;
using Common;
using Client.Data;
using DataMgr;
using Net.Data;

namespace UI
{
    /// <summary>
    /// 每日限时登陆
    /// </summary>
    public class UiTimedLogin : PanelBase
    {
        GameObject scroll;
        UISprite bg;
        UILabel titleText;
        GameObject timedLoginItem;
        /// <summary>
        /// Two-slot pool, filled on first use by GetPoolGo and reused on later showings instead of
        /// being destroyed.
        /// </summary>
        GameObject[] m_ItemGo = new GameObject[2];

        PanelID id = PanelID.TimedLogin;
        bool isStart;
        /// <summary>
        /// One "H:M-H:M" window per task, in task order, so index i in update refers to pool slot
        /// i.
        /// </summary>
        List<string> timeList = new List<string>();
        public override PanelID GetPanelID()
        {
            return id;
        }

        public override string GetResPath()
        {
            return "UiTimedLogin.prefab";
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            timedLoginItem = prefabs[1];
            bg = PanelTools.Find<UISprite>(Root, "Bg/tu");
            titleText = PanelTools.Find<UILabel>(Root, "Bg/WenZi");
            scroll = PanelTools.Find(Root, "scrollview");
        }

        protected override void onShow()
        {
            base.onShow();
            UpDateUI();
        }

        void UpDateUI()
        {
            scroll.SetActive(true);
            Singleton<GameUIManager>.me.SetUIPanelDepth(scroll);
            RecoveryPool();
            string activityId = DataManager.getAllActivityData().GetSelectID();
            AllActivityType activityType = DataManager.getAllActivityData().GetAllActivityTypeById(activityId);
            List<ActivitySingleData> list = DataManager.getAllActivityData().GetDataByAllActvityType(activityType);
            titleText.text = DataManager.getAllActivityData().GetActivityTableData(activityId, string.Empty).TitleName;

            // Only the entry whose Id matches the selected activity is shown; other entries of the
            // same type are skipped.
            for (int i = 0; i < list.Count; i++)
            {
                if (activityId == list[i].Id)
                {
                    ActivityRewardData[] taskList = list[i].Tasks;
                    // Indexed by task position, as m_ItemGo is, so each task index must be 0 or 1
                    // for both lookups to succeed.
                    string[] titleList = new string[2] { "fuli_dingshi_txt_1", "fuli_dingshi_txt_2" };
                    timeList.Clear();
                    for (int j = 0; j < taskList.Length; j++)
                    {
                        GameObject item = GetPoolGo(j);
                        item.SetActive(true);
                        // Items sit 240 units apart horizontally, so the second task (j = 1) is
                        // placed at x = 240.
                        item.transform.localPosition = new Vector3(240 * j, 0, 0);
                        TimedLoginItem tllogin = item.GetComponent<TimedLoginItem>();
                        ActivityData taskdata = DataManager.getAllActivityData().GetActivityTableData(activityId, taskList[j].Id);
                        tllogin.init(taskList[j],taskdata, titleList[j]);
                        timeList.Add(taskdata.CondValue1);
                        isStart = true;
                    }
                }
            }

        }

        public override void update()
        {
            base.update();
            if (isStart)
            {
                long st = ServerTime.me.serverTime;
                DateTime date = Utils.GetTime(st.ToString());
                int m = date.Hour * 60 + date.Minute;

                for (int i = 0; i < timeList.Count; i++)
                {
                    string[] t = timeList[i].Split('-');
                    // "12:00-14:00" gives startTime 720 and endTime 840. Both ends are inclusive,
                    // so a current time of 12:30 (m = 750) or exactly 14:00 (840) counts as
                    // inside.
                    int startTime = (int.Parse(t[0].Split(':')[0])) * 60 + int.Parse(t[0].Split(':')[1]);
                    int endTime = (int.Parse(t[1].Split(':')[0])) * 60 + int.Parse(t[1].Split(':')[1]);
                    if (startTime <= m && m <= endTime)
                    {
                        GameObject item = GetPoolGo(i);
                        TimedLoginItem tllogin = item.GetComponent<TimedLoginItem>();
                        tllogin.setClaimable();
                    }
                }
                // Cleared after one pass, so a window that opens while the panel stays open is not
                // marked until UpDateUI runs again.
                isStart = false;
            }
        }

        /// <summary>
        /// Hides every created item so that no stale item stays visible when a showing has fewer
        /// tasks.
        /// </summary>
        void RecoveryPool()
        {
            for (int i = 0; i < m_ItemGo.Length; i++)
            {
                if (m_ItemGo[i] != null)
                {
                    m_ItemGo[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Creates the slot's item under scroll from prefabs[1] the first time the slot is used;
        /// later calls return that same object.
        /// </summary>
        GameObject GetPoolGo(int index)
        {
            if (m_ItemGo[index] == null)
            {
                m_ItemGo[index] = PanelTools.AddChild(scroll, timedLoginItem);
            }
            return m_ItemGo[index];
        }
    }
}
