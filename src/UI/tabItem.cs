/*
 * Holds one tab object and its day number. SetState shows only the child marker that matches the
 * given state.
 */
using UnityEngine;

namespace UI
{
    public class tabItem
    {
        private GameObject select;
        private GameObject hui;

        private GameObject weiKaiQi;

        public GameObject obj;

        public int day;

        public tabItem(int _day, GameObject tab)
        {
            day = _day;
            obj = tab;
            // The three child markers are found by name once, here, and SetState toggles them
            // later.
            select = PanelTools.Find(tab, "Select");
            hui = PanelTools.Find(tab, "Hui");
            weiKaiQi = PanelTools.Find(tab, "WeiKai");
        }

        /// <summary>
        /// 0可点击，1已点击为灰色，2未开启 为灰色
        /// </summary>
        public void SetState(int state)
        {
            // A state outside 0 to 2 hides all three markers.
            select.SetActive(state == 0 ? true : false);
            hui.SetActive(state == 1 ? true : false);
            weiKaiQi.SetActive(state == 2 ? true : false);
        }

    }
}
