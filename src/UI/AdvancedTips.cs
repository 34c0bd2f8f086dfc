/*
 * Shows a profession's icon, name and description and, for the next profession, its unlock
 * condition. Initimp binds the four widgets under Root and hides Root. SetUiAdvancedTips fills the
 * widgets and moves Root to the right for the next profession or to the left for the current one.
 * It does not reactivate Root itself.
 */
using Client;
using System.Collections.Generic;
using UI;
using UnityEngine;


namespace UI
{
    /// <summary>
    /// 美术说用进阶界面封装了一个物体
    /// </summary>
    public class AdvancedTips : PanelBase
    {
        public UISprite ZhiYeIcon;
        public UILabel ZhiYeName;
        public UILabel ZhiYeTiaoJian;
        public UILabel ZhiYeMiaoShu;

        private const PanelID id = PanelID.CardAdvancedTips;

        public override string GetResPath()
        {
            return "UiAdvancedTips1.prefab";
        }


        public override PanelID GetPanelID()
        {
            return PanelID.CardAdvancedTips;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            ZhiYeIcon = PanelTools.Find<UISprite>(Root, "ZhiYeIcon/Sprite");
            ZhiYeTiaoJian = PanelTools.Find<UILabel>(Root, "ZhiYeTiaoJian");
            ZhiYeName = PanelTools.Find<UILabel>(Root, "XinZhiYe");
            ZhiYeMiaoShu = PanelTools.Find<UILabel>(Root, "XinZhiYMiaoShu");
            Root.SetActive(false);
        }

        /// <summary>
        /// 根据信息设置 是否亮显 职业图标   下一个职业描述以及职业 限制条件
        /// </summary>
        public void SetUiAdvancedTips(string iconName, string zhiyeMiaoShu, string zhiyeName, string zhiyeTiaoJian,bool isnext)
        {
            // Occupation/-1 is what CardUtils.GetProfIconName builds for id -1; that value hides
            // the icon instead of setting a sprite.
            if (iconName == "Occupation/-1")
            {
                ZhiYeIcon.gameObject.SetActive(false);
            }
            else
            {
                ZhiYeIcon.gameObject.SetActive(true);
                ZhiYeIcon.spriteName = iconName;
            }
            ZhiYeMiaoShu.text = zhiyeMiaoShu;
            ZhiYeName.text = zhiyeName;
            // The condition label is shown only for the next profession.
            if (isnext)
            {
                ZhiYeTiaoJian.gameObject.SetActive(true);
                ZhiYeTiaoJian.text = zhiyeTiaoJian;
                Root.transform.localPosition = new Vector3(186.01f, 91.9f, 0);
            }
            else
            {
                ZhiYeTiaoJian.gameObject.SetActive(false);
                Root.transform.localPosition = new Vector3(-186.63f, 91.9f, 0);
            }
        }
    }
}
