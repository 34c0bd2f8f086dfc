/*
 * Shows one page of labour applicants, with prev/next paging and an agree or ignore action for
 * each applicant. onShow resets mPage to 0 and requests page 0 through GetLabourApplyListMsg.
 * UpdateUiFromLabour destroys the old rows and builds new ones from the data manager's applyerDic.
 * The paging buttons move mPage within bounds and request the new page. Each row stores its
 * applicant key, and its buttons pass that key to GetLabourAddMsg or GetLabourRefuse. labourItems
 * ends up referring to the shared applyerDic, so clearing either one empties both.
 */
using DataMgr;
using Common;
using UnityEngine;
using System.Collections.Generic;
using Client;
using Client.Data;

namespace UI
{
    public class UiLabourMgrApply : PanelBase
    {
        /// <summary>
        /// Entries must match the paging buttons' GameObject names. OnPrevOrNext maps a clicked
        /// name back to its position: 0 is prev, 1 is next.
        /// </summary>
        private string[] names = new string[] { "prev", "next"};
        public GameObject ScrollGo;
        public UIScrollView ScrollView;
        public GameObject Grid;
        private List<GameObject> btns = new List<GameObject>(); // 按钮控件列表 
        private UILabel showLabel;
        /// <summary>
        /// Number of rows built by the last UpdateUiFromLabour; the next call also checks it to
        /// decide whether to clear and re-request.
        /// </summary>
        private int index = 0;
        public int mPage = 0;    //页码
        public int countPage = 0;//总页数
        private UILabel YeShu;      //显示页数
        /// <summary>
        /// After UpdateUiFromLabour this holds the data manager's applyerDic itself, not a copy,
        /// because Dictionary is a reference type.
        /// </summary>
        private Dictionary<int, Net.Data.LabourApplyer> labourItems = new Dictionary<int, Net.Data.LabourApplyer>();
        private GameObject iconParent;   //用于实例对象的挂载点
        public GameObject ItemPrefab;
        public List<GameObject> LabourItemArr;

        private const PanelID id = PanelID.LabourMgrApplyPanel;

        public override string GetResPath()
        {
            return "UiLabourMgrApplyConfirm.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.LabourMgrApplyPanel;
        }
        protected override void Initimp(List<GameObject> prefabs)
        {
            // The second prefab is the row template, so prefabs must hold at least two entries.
            ItemPrefab = prefabs[1];
            LabourItemArr = new List<GameObject>();
            YeShu = PanelTools.Find<UILabel>(Root, "UpAndNextBtns/YeShu");
            iconParent = PanelTools.Find(Root, "GongHuiChengYuan/ScrollViewBody/ScrollView/Grid");
            ScrollGo = PanelTools.Find(Root, "GongHuiChengYuan/ScrollViewBody");
            ScrollView = PanelTools.Find(Root, "GongHuiChengYuan/ScrollViewBody/ScrollView").GetComponent<UIScrollView>();
            showLabel = PanelTools.Find(Root, "GongHuiChengYuan/Label").GetComponent<UILabel>();

            m_clostBtn = PanelTools.FindChild(Root, "ButtonClose");

            for (int i = 0; i < names.Length; i++)
            {
                // 关联方向按钮
                btns.Add(PanelTools.Find(Root, "UpAndNextBtns/" + names[i]));
            }

            for (int i = 0; i < btns.Count; i++)
            {
                // 设置监听
                UIEventListener.Get(btns[i]).onClick = OnPrevOrNext;
            }

            SetVisible(false);
        }
        /// <summary>
        /// Raises the scroll view's panel depth each time it is shown, then resets mPage and
        /// requests page 0.
        /// </summary>
        protected override void onShow()
        {
            base.onShow();
            // Inherited counter, raised on every show before the scroll panel's depth is set.
            mDepthCount++; 
            Singleton<GameUIManager>.me.SetUIPanelDepth(PanelTools.Find(Root, "GongHuiChengYuan/ScrollViewBody/ScrollView"));
            ScrollView.ResetPosition();
            mPage = 0;
            DataManager.getLabourApplyListData().GetLabourApplyListMsg(0);
        }
        private void OnPrevOrNext(GameObject go)
        {
            // This local shadows the index field. A name matching neither entry leaves it at 0,
            // which is handled as prev.
            int index = 0;
            for (int i = 0; i < names.Length; i++)
            {
                if (go.name == names[i])
                {
                    index = i;                    
                }
            }
            switch (index)
            {
                case 0:
                    // From page 0, mPage becomes -1, so tip Name10 is shown and mPage returns to 0
                    // with no request sent.
                    mPage--;
                    if (mPage < 0)
                    {
                        GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name10), 2);
                        mPage = 0;
                    }
                    else
                    {
                        DataManager.getLabourApplyListData().GetLabourApplyListMsg(mPage);
                    }
                    break;
                case 1:
                    // mCountPage is treated as the last zero-based page. With mCountPage 2, page 2
                    // is still requested, but a click from page 2 gives 3 > 2, which shows tip
                    // Name12 and clamps back to 2.
                    mPage++;
                    if (mPage > DataManager.getLabourApplyListData().mCountPage)
                    {
                        GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name12), 2);
                        mPage = DataManager.getLabourApplyListData().mCountPage;
                    }
                    else
                    {
                        DataManager.getLabourApplyListData().GetLabourApplyListMsg(mPage);
                    }
                    break;
                default:
                    break;
            }
            // Runs after every click, including clamped ones that sent no request.
            ScrollView.ResetPosition();
        }
        public void ClearDiction()
        {
            // Clears the shared dictionary, which labourItems also refers to after an update.
            DataManager.getLabourApplyListData().applyerDic.Clear();
        }
        public void ShowYeShu()
        {
            // Page numbers are shown 1-based: mPage 0 with countPage 2 displays "1/3".
            YeShu.text = (mPage + 1) + "/" + (countPage + 1);
        }
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }
        protected override void onHide()
        {
            base.onHide(); 
        }
        public void UpdateUiFromLabour()
        {
            // Old rows are destroyed first, so rows never pile up across updates.
            ClearItems();

            if (labourItems != null && index > 0)
            {
                // This clears the shared applyerDic, then requests mPage again before the
                // dictionary is read below.
                labourItems.Clear();
                DataManager.getLabourApplyListData().GetLabourApplyListMsg(mPage);
            }
            index = 0;
            labourItems = DataManager.getLabourApplyListData().applyerDic;
            if (DataManager.getLabourApplyListData().applyerDic != null)
            {
                foreach (KeyValuePair<int, Net.Data.LabourApplyer> m in labourItems)
                {
                    // Rows follow the dictionary's enumeration order. The running index sets each
                    // row's position, and the key becomes the row id.
                    AddItem(index, m.Value.HeadPort, m.Value.Sex, m.Value.TeamLevel, m.Value.Nick, m.Value.Vip, m.Key);
                    index++;
                }
                // The empty label and scrolling both depend on the applyers count, not on
                // applyerDic. Fewer than 5 applicants (for example 4) disables scrolling. A count
                // of 0 leaves ScrollView.enabled unchanged.
                showLabel.gameObject.SetActive(DataManager.getLabourApplyListData().applyers.Count == 0);
                if (DataManager.getLabourApplyListData().applyers.Count == 0)
                {
                    showLabel.gameObject.SetActive(true);
                }
                else if (DataManager.getLabourApplyListData().applyers.Count < 5)
                {
                    ScrollView.enabled = false;
                }
                else
                {
                    ScrollView.enabled = true;
                }
            }
            //设置页数
            ShowYeShu();
        }
        GameObject goObj;
        private void AddItem(int index, int headport, int sex, int lv, string nick, int vipLv, int id)
        {
            goObj = PanelTools.AddChild(iconParent, ItemPrefab);
            // Rows step down 95 units from y 85: index 0 sits at 85, index 1 at -10, index 2 at
            // -105.
            goObj.transform.localPosition = new Vector3(3, 85 - index * 95, 0);
            LabourItemArr.Add(goObj);
            LabourMgrApplyItem item = goObj.GetComponent<LabourMgrApplyItem>();
            item.id = id;
            // Head port 1000 with sex 0 uses a fixed sprite name. Every other combination is
            // resolved through UserData.GetHeadPort.
            if (headport == 1000 && sex == 0)
            {
                item.IconSp.spriteName = "C0000_nv";
            }
            else
            {
                ParameterDef.SetHeadAtlasAndIcon(item.IconSp, Singleton<UserData>.me.GetHeadPort(headport));
            }
            item.Lv.text = lv.ToString();
            item.Vip.text = "VIP " + vipLv.ToString();
            item.ItemName.text = nick;
            UIEventListener.Get(item.AgreeBtn.gameObject).onClick = OnAgreeClick;
            UIEventListener.Get(item.HulueBtn.gameObject).onClick = OnIgnoreClick;
        }
        private void OnAgreeClick(GameObject go)
        {
            // Relies on the clicked button being a direct child of the row that holds
            // LabourMgrApplyItem and the id set in AddItem.
            LabourMgrApplyItem ietm = go.transform.parent.GetComponent<LabourMgrApplyItem>();
            DataManager.getLabourData().GetLabourAddMsg(ietm.id);
        }
        private void OnIgnoreClick(GameObject go)
        {
            LabourMgrApplyItem ietm = go.transform.parent.GetComponent<LabourMgrApplyItem>();
            // Same lookup as OnAgreeClick, but the id goes to GetLabourRefuse.
            DataManager.getLabourData().GetLabourRefuse(ietm.id);
        }
        public void ClearItems()
        {
            for (int i = 0; i < LabourItemArr.Count; i++)
            {
                GameObject go = LabourItemArr[i];
                Object.Destroy(go);
            }
            LabourItemArr.Clear();
        }
    }

}
