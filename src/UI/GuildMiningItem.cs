/*
 * Wraps one mine slot of the guild mining panel. Init finds the icon, name, power and resource
 * labels under the given object and hooks up the view button. UpdateInfo fills those labels from a
 * MineItemData. Init must run before UpdateInfo or SetAction because both use the fields it sets.
 * SetAction(false) hides the info and resource parts and switches to the last icon.
 */
using UnityEngine;
using Client.Data;
using DataMgr;

namespace UI
{
    public class GuildMiningItem
    {

        public UISprite sprIcon;
        public UILabel lblName;
        public UILabel lblPower;
        public UILabel lblMiningResources;

        public MineItemData mItemData;

        private GameObject Obj;

        public GuildMiningItem()
        {
        }

        public void Init(GameObject obj)
        {
            Obj = obj;
            sprIcon = PanelTools.FindChild<UISprite>(Obj, "KuangTu");
            lblName = PanelTools.Find<UILabel>(Obj, "XinXi/Lable/Name");
            lblPower = PanelTools.Find<UILabel>(Obj, "XinXi/Lable/ZhanLi/Num");
            lblMiningResources = PanelTools.Find<UILabel>(Obj, "ZiYuan/Num");

            // The view button asks the guild mining data to send a single-mine request without
            // passing this slot's data.
            UIEventListener.Get(PanelTools.Find(Obj, "XinXi/ChaKan")).onClick = OnItemClick;
        }

        private void OnItemClick(GameObject go)
        {
            DataManager.getGuildMiningData().SendGetSingleMineData();
        }

        public void UpdateInfo(MineItemData _data)
        {
            mItemData = _data;
            lblName.text = DataManager.getGuildMiningData().getItemName(mItemData.nameIndex);
            lblPower.text = UserData.getPowerStr(mItemData.fp);
            lblMiningResources.text = mItemData.MineralResources.ToString();
            UpdateIconState(mItemData.level);
        }

        public void UpdateIconState(int level)//ico ：KuangZhan/KuangDong1 -- KuangZhan/KuangDong6
        {
            // Integer division maps two levels to one sprite. Level 0 or 1 gives KuangDong1, level
            // 4 gives KuangDong3 and level 11 gives KuangDong6.
            sprIcon.spriteName = "KuangZhan/KuangDong" + (level / 2 + 1);
        }

        public void SetAction(bool b)
        {
            PanelTools.FindChild(Obj, "XinXi").SetActive(b);
            PanelTools.FindChild(Obj, "ZiYuan").SetActive(b);

            // Hidden slots always show the level 11 icon, KuangDong6.
            if (!b)
            {
                UpdateIconState(11);
            }
        }
    }
}
