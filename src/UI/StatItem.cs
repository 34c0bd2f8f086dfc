/*
 * Fills one card slot of a damage statistics view. InitStatItem has to run first: it caches six
 * star objects and the icon, frame, level label, damage label and slider found under fixed child
 * paths of this object. UpdateUi then writes one card's values into those cached widgets.
 */
using System.Collections.Generic;
using UnityEngine;
using BattleClient;

namespace UI
{
    public class StatItem : MonoBehaviour
    {
        UISprite Icon;
        UISprite Kuang;
        UILabel Level;
        UILabel Damage;
        private List<GameObject> starObjs;
        UISlider Shanghai;

        public StatItem() : base()
        {
        }

        public void InitStatItem()
        {
            starObjs = new List<GameObject>();
            for (int i = 0; i < 6; i++)
            {
                starObjs.Add(PanelTools.Find(this.gameObject, "TouXiang/Stars/StarClone" + i));
            }

            Icon = PanelTools.Find<UISprite>(this.gameObject, "TouXiang/Icon");
            Kuang = PanelTools.Find<UISprite>(this.gameObject, "TouXiang/Kuang");
            Level = PanelTools.Find<UILabel>(this.gameObject, "TouXiang/Level/lvLbl");
            Damage = PanelTools.Find<UILabel>(this.gameObject, "ShangHai/Label");
            Shanghai = PanelTools.FindChild<UISlider>(this.gameObject, "ShangHai");
        }

        public void UpdateUi(int id, string iconName, string kuangName, int starCount, int level, int damage, float persent)
        {
            ParameterDef.SetHeadAtlasAndIcon(Icon, iconName);
            Kuang.spriteName = kuangName;
            Level.text = level.ToString();
            Damage.text = damage.ToString();
            Shanghai.value = persent;
            // A zero star count hides the whole star group. Otherwise the group is switched on
            // again, since an earlier call may have hidden it, and the six cached star objects are
            // handed to CardUtils.CardStarView with the star count.
            if (starCount == 0)
            {
                PanelTools.Find(this.gameObject, "TouXiang/Stars").SetActive(false);
            }
            else
            {
                PanelTools.Find(this.gameObject, "TouXiang/Stars").SetActive(true);
                CardUtils.CardStarView(starObjs, starCount, PanelTools.Find(this.gameObject, "TouXiang/Stars"), new Vector3(-20, -20, 0), 0, 10);
            }
        }
    }
}
