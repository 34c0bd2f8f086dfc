/*
 * Edits three team settings in local fields. The type arrows cycle the join rule through 0 to 2,
 * the level arrows step the minimum level between 18 and MaxTeamLevel, and the icon comes from the
 * picker panel. The picker writes the player's team icon at once and then calls UpdateLabourIcon
 * here, so closing this panel does not undo an icon choice locally. onShow reloads the rule and
 * the level from the player's labour record, which discards unsent arrow edits. SureClick hides
 * the panel and sends icon, rule and level to GetLabourSet.
 */
using DataMgr;
using Common;
using UnityEngine;
using System.Collections.Generic;
using Client;
using Client.Data;

namespace UI
{
    /// <summary>
    /// Team settings for icon, join rule and minimum level. Nothing is sent until SureClick.
    /// </summary>
    public class UiLabourMgrSet : PanelBase
    {
        private UISprite IconSp;
        private UIButton CloseBtn;

        private UILabel GonghuiTypeLabel;
        private UILabel MinLevelLabel;

        private int mIcon;
        /// <summary>
        /// Pending join rule, normally 0, 1 or 2, changed only by the type arrows and sent by
        /// SureClick.
        /// </summary>
        private int mRequire;
        /// <summary>
        /// Pending minimum level. Only the arrows clamp it, so a stored LvlLimit outside 18 to
        /// MaxTeamLevel is shown and sent as-is until an arrow is pressed.
        /// </summary>
        private int mMinLvllimt;

        private const PanelID id = PanelID.LabourMgrSetPanel;

        public override string GetResPath()
        {
            return "UiLabourMgrSetting.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.LabourMgrSetPanel;
        }
        protected override void Initimp(List<GameObject> prefabs)
        {
            IconSp = PanelTools.Find(Root, "GonghuiIcon/TuBiao/Icon").GetComponent<UISprite>();
            
            GonghuiTypeLabel = PanelTools.Find(Root, "GonghuiType/Xianshi/Label").GetComponent<UILabel>();
            MinLevelLabel = PanelTools.Find(Root, "MinLevel/Xianshi/Label").GetComponent<UILabel>();

            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");

            UIEventListener.Get(PanelTools.Find(Root, "GonghuiIcon/SureIconBtn").gameObject).onClick = SureIconClick;
            UIEventListener.Get(PanelTools.Find(Root, "GonghuiType/ZuoBtn").gameObject).onClick = ZuoTypeClick;
            UIEventListener.Get(PanelTools.Find(Root, "GonghuiType/YouBtn").gameObject).onClick = YouTypeClick;

            UIEventListener.Get(PanelTools.Find(Root, "MinLevel/ZuoBtn").gameObject).onClick = ZuoLvClick;
            UIEventListener.Get(PanelTools.Find(Root, "MinLevel/YouBtn").gameObject).onClick = YouLvClick;

            UIEventListener.Get(PanelTools.FindChild(Root, "SureBtn").gameObject).onClick = SureClick;
            // These are placeholders shown before the first onShow, which replaces both with the
            // stored icon and join rule.
            IconSp.spriteName = "icon/icon000"+1;
            GonghuiTypeLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name37);
            SetVisible(false);
        } 
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }
       
        protected override void onShow()
        {
            base.onShow();
            // Sprites are named icon0001..icon0006 from the zero-based icon. For example, Icon 2
            // becomes "icon/icon0003".
            IconSp.spriteName = "icon/icon000"+( Singleton<UserData>.me.player.Labour.Icon + 1);
            MinLevelLabel.text = Singleton<UserData>.me.player.Labour.LvlLimit.ToString();
            // The label and the pending field start from the same stored value, so they agree
            // until an arrow changes both.
            mMinLvllimt = Singleton<UserData>.me.player.Labour.LvlLimit;
            mRequire = Singleton<UserData>.me.player.Labour.Require;
            // mRequire is reloaded here, so arrows and SureClick start from the current join rule.
            switch (Singleton<UserData>.me.player.Labour.Require)
            {
                case 0:
                    GonghuiTypeLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name37);
                    break;
                case 1:
                    GonghuiTypeLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name38);
                    break;
                case 2:
                    GonghuiTypeLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name39);
                    break;
            }
        }

        private void ZuoTypeClick(GameObject go)
        {
            // The join rule cycles through 0, 1 and 2, wrapping at both ends.
            mRequire--;
            // Example: from 0, a left press gives -1, which wraps to 2.
            if (mRequire < 0)
            {
                mRequire = 2;
            }
            switch (mRequire)
            {
                case 0:
                    GonghuiTypeLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name37);
                    break;
                case 1:
                    GonghuiTypeLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name38);
                    break;
                case 2:
                    GonghuiTypeLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name39);
                    break;
            }
        } 
        private void YouTypeClick(GameObject go)
        {
            mRequire++;
            // Example: from 2, a right press gives 3, which wraps to 0.
            if (mRequire > 2)
            {
                mRequire = 0;
            }
            switch (mRequire)
            {
                case 0:
                    GonghuiTypeLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name37);
                    break;
                case 1:
                    GonghuiTypeLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name38);
                    break;
                case 2:
                    GonghuiTypeLabel.text = Singleton<StringManager>.me.GetById(StringIndex.Name39);
                    break;
            }
        }

        private void ZuoLvClick(GameObject go)
        {
            mMinLvllimt--;
            // The minimum level is clamped to at least 18 on the low end and to MaxTeamLevel on
            // the high end.
            if (mMinLvllimt <= 18)
            {
                mMinLvllimt = 18;
            }
            MinLevelLabel.text = mMinLvllimt.ToString();
        }
        private void YouLvClick(GameObject go)
        {
            mMinLvllimt++;
            // Example with MaxTeamLevel 30: at 29 a press gives 30, and further presses keep it at
            // 30.
            if (mMinLvllimt >= GameData.Ins.MaxTeamLevel)
            {
                mMinLvllimt = GameData.Ins.MaxTeamLevel;
            }
            MinLevelLabel.text = mMinLvllimt.ToString();
        }
        private void SureClick(GameObject go)
        {
            SetVisible(false);
            // Sends the icon already stored on the player by the picker, not a local copy.
            DataManager.getLabourData().GetLabourSet(Singleton<UserData>.me.player.Labour.Icon, mRequire, mMinLvllimt);
        }

        private void SureIconClick(GameObject go)
        {
            // The picker stores the chosen index on the player and then calls UpdateLabourIcon on
            // this panel and on the creation panel.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourMgrIconPanel, null, true);
        }
        public void UpdateLabourIcon()
        {
            // Uses the same +1 mapping as onShow and is called by the icon picker after it stores
            // a new index.
            IconSp.spriteName = "icon/icon000"+( Singleton<UserData>.me.player.Labour.Icon+1);
        }
    }

}
