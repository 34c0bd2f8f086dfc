/*
 * Fills one cloned rule-panel row from a reward table entry. The label reads the
 * StringIndex.Name875 template with the level range filled in. Slots Item1 to Item4 show the
 * buffer entries whose b flag is set, and the others are hidden. The two constructors differ in
 * the table type they accept and in how the icon sprite is applied.
 */
using UnityEngine;
using Net.Data;
using Client.Data;
using DataMgr;
using UI;
using Common;

namespace UI
{
    public class ruleRewardItem
    {
        /// <summary>
        /// The range is "4-10" when LevelTop is 4 and LevelBottom is 10, and just "1" when both are
        /// 1. datas needs at least four entries. This constructor assigns the icon name directly to
        /// spriteName.
        /// </summary>
        public ruleRewardItem(GameObject go, UiArenaOnlineRulePanel.RewarditemInfo[] datas, GloryIntData glorydata)
        {
            string str = string.Empty;
            if (glorydata.LevelTop == glorydata.LevelBottom)
            {
                str = glorydata.LevelTop.ToString();
            }
            else
            {
                str = glorydata.LevelTop + "-" + glorydata.LevelBottom;
            }
            PanelTools.FindChild<UILabel>(go, "Label").text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name875), str);
            for (int i = 0; i < 4; i++)
            {
                GameObject item = PanelTools.Find(go, "Item" + (i + 1));
                if (datas[i].b)
                {
                    PanelTools.FindChild<UILabel>(item, "Num").text = datas[i].count.ToString();
                    PanelTools.FindChild<UISprite>(item, "ItemIcon").spriteName = datas[i].icon;
                }
                else
                {
                    item.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Same as the GloryIntData constructor, except that the icon goes through
        /// ParameterDef.SetItemAtlasAndIcon instead of a direct spriteName assignment.
        /// </summary>
        public ruleRewardItem(GameObject go, UiArenaOnlineRulePanel.RewarditemInfo[] datas, GloryLanData glorydata)
        {
            string str = string.Empty;
            if (glorydata.LevelTop == glorydata.LevelBottom)
            {
                str = glorydata.LevelTop.ToString();
            }
            else
            {
                str = glorydata.LevelTop + "-" + glorydata.LevelBottom;
            }
            PanelTools.FindChild<UILabel>(go, "Label").text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name875), str);
            for (int i = 0; i < 4; i++)
            {
                GameObject item = PanelTools.Find(go, "Item" + (i + 1));
                if (datas[i].b)
                {
                    PanelTools.FindChild<UILabel>(item, "Num").text = datas[i].count.ToString();
                    ParameterDef.SetItemAtlasAndIcon(PanelTools.FindChild<UISprite>(item, "ItemIcon"), datas[i].icon, false);
                }
                else
                {
                    item.SetActive(false);
                }
            }
        }
    }
}
