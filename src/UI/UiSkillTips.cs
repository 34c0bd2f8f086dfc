/*
 * A tip panel for an equipment skill. Initimp finds the widgets under Root and hides the panel,
 * and onShow registers Root with PanelManage as the current tips object. The three Display methods
 * fill the same icon, name, level and description fields and differ only in placement: by slot
 * index, by an explicit local position, or offset from a source object's x. UpPanelDepth raises
 * the panel's draw depth.
 */
using UnityEngine;
using System.Collections.Generic;
using DataMgr;
namespace UI
{
    /// <summary>
    /// 装备升灵技能TIPS
    /// </summary>
    public class UiSkillTips : PanelBase
    {
        #region 基础数据

        private const PanelID id = PanelID.SkillTips;

        #endregion

        #region 控件
        //技能名称、等级、级数描述
        private UILabel m_skillName;
        private UILabel m_skillLevel;
        private UILabel m_skillCurDes;
        private UILabel m_skillNextDes;
        private UISprite m_skillIcon;
        private GameObject m_skillArrow;

        #endregion
        public override string GetResPath()
        {
            return "UiSkillTips.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.SkillTips;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_skillName = PanelTools.Find<UILabel>(Root, "Name/Label");
            m_skillLevel = PanelTools.FindChild<UILabel>(Root, "Label");
            m_skillCurDes = PanelTools.FindChild<UILabel>(Root, "DangQian");
            m_skillNextDes = PanelTools.FindChild<UILabel>(Root, "XiaJi");
            m_skillIcon = PanelTools.Find<UISprite>(Root, "SkillIcon/Icon");
            m_skillArrow = PanelTools.FindChild(Root, "JianTou");
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            PanelManage.me.SetTipsObj(Root);
        }

        public void DisplayToCard(string icon,string _name,string curDesc,string nextDesc,int level,bool b, GameObject go, int index)
        {
            ParameterDef.SetSkillAtlasAndIcon(m_skillIcon, icon);
            m_skillName.text = _name;
            // The colon is full width. For example, level 3 shows "LV：3".
            m_skillLevel.text = string.Format("LV：{0}", level);
            m_skillCurDes.text = curDesc;
            m_skillNextDes.text = nextDesc;
            // The arrow between the current and next descriptions shows only when b is true.
            m_skillArrow.SetActive(b);
            Vector3 pos = UICamera.currentCamera.WorldToScreenPoint(go.transform.position);
            pos.y += 40;

            // The y position steps down 90 per slot index and is clamped at -130. Index 0 gives
            // 90, 1 gives 0, 2 gives -90, and 3 gives -180, which becomes -130. The x position is
            // always -219.
            int tempy = (90 - index * 90);
            Root.transform.localPosition = new Vector3(-219, tempy >= -130 ? tempy : -130, 0);

            SetVisible(true);
        }

        public void DisplayToCard(string icon, string _name, string curDesc, string nextDesc, int level, bool b, Vector3 pos)
        {
            ParameterDef.SetSkillAtlasAndIcon(m_skillIcon, icon);
            m_skillName.text = _name;
            m_skillLevel.text = string.Format("LV：{0}", level);
            m_skillCurDes.text = curDesc;
            m_skillNextDes.text = nextDesc;
            m_skillArrow.SetActive(b);
            // The given position is used directly as Root's local position.
            Root.transform.localPosition = pos;

            SetVisible(true);
        }

        public void DisplayToGod(string icon, string _name, string curDesc, string nextDesc, int level, bool b, GameObject go, int index)
        {
            ParameterDef.SetSkillAtlasAndIcon(m_skillIcon, icon);
            m_skillName.text = _name;
            m_skillLevel.text = string.Format("LV：{0}", level);
            m_skillCurDes.text = curDesc;
            m_skillNextDes.text = nextDesc;
            m_skillArrow.SetActive(b);

            Vector3 pos = go.transform.localPosition;
            pos.y += 40;
            // The tip sits 150 units left of the source object's local x, with y fixed at 0. For
            // example, a source at x 200 places it at x 50.
            Root.transform.localPosition = new Vector3(pos.x - 150, 0, 0);
            SetVisible(true);
        }
        public void UpPanelDepth()
        {
            // Each call adds 3, so repeated calls keep raising the depth.
            Root.GetComponent<UIPanel>().depth += 3;
        }
    }
}
