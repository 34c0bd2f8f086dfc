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
    public class UISevenDayLogin : PanelBase
    {
        const PanelID id = PanelID.SevenDayLogin;

        private GameObject m_itemPrefab;
        private GameObject m_grid;
        private UILabel m_titleText;
        private List<GameObject> m_items = new List<GameObject>();

        public override string GetResPath()
        {
            return "UiSevenDayLogin.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_itemPrefab = prefabs[1];
            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");
            m_titleText = PanelTools.Find<UILabel>(Root, "Bg/WenZi");
            m_grid = PanelTools.Find(Root, "ScrollView/Grid");
            m_IsCanSetDepth = true;
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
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
                if (i == m_items.Count)
                {
                    m_items.Add(PanelTools.AddChild(m_grid, m_itemPrefab));
                }
                m_items[i].SetActive(true);
                SignDayItem item = m_items[i].GetComponent<SignDayItem>();
                item.init(activity.Tasks[i], DataManager.getAllActivityData().GetActivityTableData(activityId, activity.Tasks[i].Id));
                item.set7DaySize();
            }
            m_grid.GetComponent<UIGrid>().Reposition();
        }
    }
}
