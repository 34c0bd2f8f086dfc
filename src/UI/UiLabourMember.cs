/*
 * Member management list: each show rebuilds one LabourMemberItem row per entry in LabourMemList,
 * in the list's current order, under the scroll grid. Clicking a row copies its values into the
 * shared labour data object and opens LabourMgrPopPanel. The close button only hides this panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using DataMgr;
using Client.Data;
using Net.Data;
using Net;
namespace UI
{
    public class UiLabourMember : PanelBase
    {
        public UIDragScrollView ScrollGo;      //工会成员界面
        public UIScrollView ScrollView;     //工会成员界面
        private GameObject iconParent;

        public GameObject ItemPrefab;     //工会成员元素
        public List<GameObject> LabourItemArr;
        int index;
        const PanelID id = PanelID.LabourMgrMemberPanel;

        GameObject go;
        public override string GetResPath()
        {
            return "UiLabourMgrMemberManagement.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.LabourMgrMemberPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // The second prefab is the row template, so at least two prefabs must be passed.
            ItemPrefab = prefabs[1];
            LabourItemArr = new List<GameObject>();
            iconParent = PanelTools.Find(Root, "ChengYuanGuanLi/ScrollViewBody/ScrollView/Grid");
            ScrollGo = PanelTools.Find(Root, "ChengYuanGuanLi/ScrollViewBody").GetComponent<UIDragScrollView>();
            ScrollView = PanelTools.Find(Root, "ChengYuanGuanLi/ScrollViewBody/ScrollView").GetComponent<UIScrollView>();
            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");
            SetVisible(false);
        }
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }
        protected override void onShow()
        {
            base.onShow();
            // The depth counter is incremented before the scroll view depth is set on each show.
            ++mDepthCount;
            Singleton<GameUIManager>.me.SetUIPanelDepth(PanelTools.Find(Root, "ChengYuanGuanLi/ScrollViewBody/ScrollView"));
            UpdateUi();
        }
        public void UpdateUi()
        {
            UpdateUiFromLabour();
        }
        public void UpdateUiFromLabour()
        {
            // Old rows are destroyed before the rebuild, so repeated shows do not stack rows.
            ClearItems();
            index = 0;
            List<LabourMember> mm = DataManager.getLabourData().LabourMemList;
            for (int i = 0; i < mm.Count; i++)
            {
                AddItem(index, mm[i].HeadPort, mm[i].Sex, mm[i].Nick, mm[i].TeamLevel, mm[i].Profession, mm[i].LastOnlineTime, mm[i].Pid, mm[i].OnlineState);
                index++;
            }
            // Fewer than 5 rows disables the scroll view, and 5 or more enable it.
            if (LabourItemArr.Count < 5)
            {
                ScrollView.enabled = false;
            }
            else
            {
                ScrollView.enabled = true;
            }
        }
        private void AddItem(int index, int headport, int sex, string nick, int lv, byte profession, long lastOnLineTime, long pid, byte isOnline)
        {
            go = PanelTools.AddChild(iconParent, ItemPrefab);
            // Rows are stacked 100 units apart starting from y = 90: index 0 at 90, index 1 at -10
            // and index 3 at -210.
            go.transform.localPosition = new Vector3(-110, 90 - index * 100, 0);
            UIEventListener.Get(go).onClick = OnLabourPopHandler;
            LabourItemArr.Add(go);

            LabourMemberItem item = go.GetComponent<LabourMemberItem>();
            // Only head port 1000 together with sex 0 uses the fixed "C0000_nv" sprite. Every
            // other case, including head port 1000 with another sex, goes through the head port
            // lookup.
            if (headport == 1000 && sex == 0)
            {
                item.IconSp.spriteName = "C0000_nv";
            }
            else
            {
                ParameterDef.SetHeadAtlasAndIcon(item.IconSp,UserData.me.GetHeadPort(headport));
            }
            item.Pid = pid;
            item.Lv.text = lv.ToString();
            item.ItemName.text = nick;
            item.time = lastOnLineTime;
            item.isOnline = isOnline;
            // The last online time is converted by Utils.GetTime and formatted into the localized
            // Name21 string.
            System.DateTime _time = Utils.GetTime(lastOnLineTime.ToString());
            item.TimeLabel.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name21), _time);
            //职位
            switch (profession)
            {
                case 0:
                    item.Zhiwu.text = Singleton<StringManager>.me.GetById(StringIndex.Name28);
                    break;
                case 1:
                    item.Zhiwu.text = Singleton<StringManager>.me.GetById(StringIndex.Name29);
                    break;
                case 2:
                    item.Zhiwu.text = Singleton<StringManager>.me.GetById(StringIndex.Name30);
                    break;
            }
        }
        // 显示公会成员管理界面
        private void OnLabourPopHandler(GameObject go)
        {
            // lv is parsed back from a label that was set from an int, and zhiwu stores the
            // displayed title text, not the profession code.
            LabourMemberItem _item = go.GetComponent<LabourMemberItem>();
            DataManager.getLabourData().nick = _item.ItemName.text;
            DataManager.getLabourData().lv = int.Parse(_item.Lv.text);
            DataManager.getLabourData().zhiwu = _item.Zhiwu.text;
            DataManager.getLabourData().icon = _item.IconSp.spriteName;
            DataManager.getLabourData().pid = _item.Pid;
            DataManager.getLabourData().time = _item.time;
            DataManager.getLabourData().ifOnLine = _item.isOnline;
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourMgrPopPanel, null);

        }
        public void ClearItems()
        {
            // Destroys every row GameObject and then empties the list.
            for (int i = 0; i < LabourItemArr.Count; i++)
            {
                GameObject item = LabourItemArr[i];
                GameObject.Destroy(item);
            }
            LabourItemArr.Clear();
        }
    }
}
