/*
 * Small text tip panel. When shown, it moves to the last mouse press position, converted from
 * world space into the UI root's local space. ShowHeroTypeTip sets the text and a fixed local
 * position before making it visible.
 */
using UnityEngine;

namespace UI
{
    public class UiLabelTip : PanelBase
    {
        private UILabel mLabel;
        private const PanelID id = PanelID.LabelTips;
        public override string GetResPath()
        {
            return "UiLabelTip.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.LabelTips;
        }

        protected override void Initimp(System.Collections.Generic.List<GameObject> prefabs)
        {
            // The label is cached once here, and the panel stays hidden until it is made visible.
            mLabel = PanelTools.FindChild<UILabel>(Root, "Label");
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            Vector3 localPos = Game.Ins.mUIRoot.transform.InverseTransformPoint(GameData.Ins.mMousePressPos);
            Debuger.Log(localPos);
            Root.transform.localPosition = localPos;
        }

        /// <summary>
        /// 显示英雄类型
        /// </summary>
        /// <param name="str"></param>
        public void ShowHeroTypeTip(string str)
        {
            mLabel.text = str;
            Root.transform.localPosition = new Vector3(-250,190,0);
            SetVisible(true);
        }
    }
}
