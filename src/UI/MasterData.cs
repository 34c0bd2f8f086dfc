/*
 * Fills a name label and a level label found under the given object; UpdateShow can be called
 * again later to refresh both.
 */
using UnityEngine;

namespace UI
{
    public class MasterData
    {
        public UILabel _Name;
        public UILabel _Lv;
        public void Init(GameObject obj, string str, int lv)
        {
            _Name = PanelTools.Find<UILabel>(obj, "Name");
            _Lv = PanelTools.Find<UILabel>(obj, "LV/LvNum");
            UpdateShow(str, lv);
        }

        public void UpdateShow(string str ,int lv)
        {
            _Name.text = str;
            _Lv.text = lv.ToString();
        }
    }
}
