/*
 * Shows the days of the selected login activity and reuses its rows across shows. onShow hides
 * every existing row and sets the title. It then activates and fills one row per task, adding a
 * row only when the task index reaches the row count. Rows beyond the task count stay hidden. If
 * the activity or its task list is missing, only the title changes.
 */
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using Net.Data;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The seven-day login gifts (prefab UiActivity/UiSevenDayLogin): one SignDayItem a day of
    /// the selected activity, each claimable, claimed or still locked as its task says.
    /// </summary>
    public class UISevenDayLogin : UIListPopup
    {
        private UILabel m_titleText;

        public UISevenDayLogin()
            : base(PanelID.SevenDayLogin, "UiSevenDayLogin.prefab")
        {
        }

        protected override void InitParts(List<GameObject> prefabs)
        {
            m_titleText = PanelTools.Find<UILabel>(Root, "Bg/WenZi");
        }

        protected override void onShow()
        {
            base.onShow();
            // Rows are hidden first, not destroyed, so rows left over from a longer activity stay
            // out of view and can be reused.
            for (int i = 0; i < m_items.Count; i++)
            {
                m_items[i].SetActive(false);
            }
            string activityId = DataManager.getAllActivityData().GetSelectID();
            ActivityData title = DataManager.getAllActivityData().GetActivityTableData(activityId, string.Empty);
            if (title != null)
            {
                m_titleText.text = title.TitleName;
            }
            List<ActivitySingleData> list = DataManager.getAllActivityData().GetDataByAllActvityType(DataManager.getAllActivityData().GetAllActivityTypeById(activityId));
            ActivitySingleData activity = list.Find(a => a.Id == activityId);
            if (activity == null || activity.Tasks == null)
            {
                return;
            }
            for (int i = 0; i < activity.Tasks.Length; i++)
            {
                // With 5 rows and 7 tasks, AddRow is called at i = 5 and i = 6, and the next line
                // then reads m_items[5] and m_items[6].
                if (i == m_items.Count)
                {
                    AddRow(m_itemPrefab);
                }
                m_items[i].SetActive(true);
                SignDayItem item = m_items[i].GetComponent<SignDayItem>();
                item.init(activity.Tasks[i], DataManager.getAllActivityData().GetActivityTableData(activityId, activity.Tasks[i].Id));
                item.set7DaySize();
            }
            Reposition();
        }
    }
}
