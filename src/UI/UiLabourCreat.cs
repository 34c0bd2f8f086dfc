/*
 * Runs the guild join/create/search panel with three tabs. Each tab button shows one area, swaps
 * its normal and pressed sprites, and sets DataManager.getLabourData().isSearch. That flag is true
 * only on the search tab and is cleared on the other tabs and on close. Requests go out through
 * that labour data object, which also holds the results. The public methods UpdateUiFromLabour,
 * ShowYeShu, SearchLabourHandler and UpdateLabourIcon rebuild the widgets from that state and from
 * the player's labour data. List entries are LabourCreatItem components added at runtime to copies
 * of prefabs[1], and their apply buttons all route to OnApplyJoinClick.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using DataMgr;
using Net.Data;
using Client.Data;
using UI;

namespace UI
{
    public class UiLabourCreat : PanelBase
    {
        GameObject JoinArea;                                                  
        GameObject CreateArea;
        GameObject SearchArea;

        UISprite JoinNormal;
        UISprite JoinPressed;
        UISprite CreateNormal;
        UISprite CreatePressed;
        UISprite SearchNormal;
        UISprite SearchPressed;
        UILabel YeShu;
        //添加公会
        private UIInput GonghuiName;                                            //公会名字
        private UISprite GonghuiIcon;                                           //公会图标
        private UIButton CreateBtn;                                             //创建公会的按钮
        private UIButton LiulanBtn;                                             //浏览公会信息的按钮

        //查找公会
        private UIButton SearchBtn;                                             //搜索公会的按钮
        private UIInput idInput;                                                //公会ID

        /// <summary>
        /// Public and assigned outside this file. Initimp here only looks up ScrollView.
        /// </summary>
        public UIDragScrollView ScrollGo;                                       //滚动
        public UIScrollView ScrollView;
        private GameObject iconParent;                                          //所有加入公会记录的父物体
        private GameObject SearchLabourParent;                                  //搜索结果的父物体
        public GameObject ItemPrefab;                                           //子物体
        /// <summary>
        /// Holds only the join-list rows, so ClearItems can destroy them. The search result is
        /// tracked separately in labourGo.
        /// </summary>
        public List<GameObject> LabourItemArr;                                  //当前采集队所有列表

        private LabourCreatItem _createItem;                                           //Item映射

        //翻页相关
        private string[] names = new string[] { "prev", "next" };
        List<GameObject> btns;
        /// <summary>
        /// Both values are zero-based page indexes. ShowYeShu adds one to each for display.
        /// </summary>
        public int mPage = 0;
        public int countPage = 0;

        /// <summary>
        /// Only the last search-result object is stored. SearchLabourHandler destroys it before
        /// building new results.
        /// </summary>
        private GameObject labourGo;                          //点击搜索出来的临时物体
        const PanelID id = PanelID.LabourCreatPanel;                            //ID
        /// <summary>
        /// Shared scratch field that AddItem overwrites for every row it creates.
        /// </summary>
        private GameObject go;                                                //tempItem
        private UITexture m_tex;

        public override string GetResPath()
        {
            return "UiLabourCreateMain.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.LabourCreatPanel;
        }

        /// <summary>
        /// The item template is prefabs[1], so the panel needs at least two loaded prefabs.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            ItemPrefab = prefabs[1];
            LabourItemArr = new List<GameObject>();
            btns = new List<GameObject>();
            m_tex = PanelTools.Find<UITexture>(Root, "Bg/BgPic");
            Singleton<ResourceManager>.me.SetTexture(m_tex, "UiTexUseCode/Mission/BgMission", "BgMission");
            YeShu = PanelTools.Find<UILabel>(Root, "JiaRuGongNengQu/YeShu");
            iconParent = PanelTools.Find(Root, "JiaRuGongNengQu/ScrollViewBody/ScrollView/Grid");
            SearchLabourParent = PanelTools.Find(Root, "ChaZhaoGongNengQu/Bg");
            JoinArea = PanelTools.FindChild(Root, "JiaRuGongNengQu");
            CreateArea = PanelTools.FindChild(Root, "ChuangJianGongNengQu");
            SearchArea = PanelTools.FindChild(Root, "ChaZhaoGongNengQu");            
            JoinNormal = PanelTools.Find(Root, "JiaRu/Hui").GetComponent<UISprite>();
            JoinPressed = PanelTools.Find(Root, "JiaRu/XuanZhong").GetComponent<UISprite>();
            CreateNormal = PanelTools.Find(Root, "ChuangJian/Hui").GetComponent<UISprite>();
            CreatePressed = PanelTools.Find(Root, "ChuangJian/XuanZhong").GetComponent<UISprite>();
            SearchNormal = PanelTools.Find(Root, "ChaZhao/Hui").GetComponent<UISprite>();
            SearchPressed = PanelTools.Find(Root, "ChaZhao/XuanZhong").GetComponent<UISprite>();
            GonghuiName = PanelTools.Find(Root, "ChuangJianGongNengQu/MingCheng/ShuRuKuang/Input").GetComponent<UIInput>();
            GonghuiIcon = PanelTools.Find(Root, "ChuangJianGongNengQu/HuiZhang/TuBiao/Icon").GetComponent<UISprite>();
            CreateBtn = PanelTools.Find(Root, "ChuangJianGongNengQu/CreateGonghuiBtn").GetComponent<UIButton>();
            SearchBtn = PanelTools.Find(Root, "ChaZhaoGongNengQu/ChaZhao").GetComponent<UIButton>();
            LiulanBtn = PanelTools.Find(Root, "ChuangJianGongNengQu/HuiZhang/LiuLanBtn").GetComponent<UIButton>();
            idInput = PanelTools.Find(Root, "ChaZhaoGongNengQu/ShuRuKuang/Input").GetComponent<UIInput>();
            ScrollView = PanelTools.Find(Root, "JiaRuGongNengQu/ScrollViewBody/ScrollView").GetComponent<UIScrollView>();
            //翻页
            for (int i = 0; i < names.Length; i++)
            {
                // Added in the same order as names, so btns[0] is "prev" and btns[1] is "next".
                btns.Add(PanelTools.Find(Root, "JiaRuGongNengQu/" + names[i]));
            }
            UIEventListener.Get(PanelTools.Find(Root, "JiaRu").gameObject).onClick = OnJoinClick;
            UIEventListener.Get(PanelTools.Find(Root, "ChuangJian").gameObject).onClick = OnCreateClick;
            UIEventListener.Get(PanelTools.Find(Root, "ChaZhao").gameObject).onClick = OnSearchClick;
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
            // Each typed character passes through GonghuiValidata before it is accepted.
            GonghuiName.onValidate = GonghuiValidata;
            for (int i = 0; i < btns.Count; i++)
            {
                UIEventListener.Get(btns[i]).onClick = OnPrevOrNext;
            }
            SetVisible(false);
        }

        // 关闭按钮的事件
        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
            // Clears the search flag so other code reading it no longer sees the panel as
            // searching.
            DataManager.getLabourData().isSearch = false;
        }

        protected override void onShow()
        {
            base.onShow();
            mDepthCount++;
            Debuger.Log("当前的mDepthCount为：" + mDepthCount);
            // Passes the scroll-view node to SetUIPanelDepth on every show, right after
            // mDepthCount is raised.
            Singleton<GameUIManager>.me.SetUIPanelDepth(PanelTools.Find(Root, "JiaRuGongNengQu/ScrollViewBody/ScrollView"));
            // On every show the name input is reset to a 6-character limit and placeholder text,
            // and the icon is reset to "icon/icon0001". That is the name LabourCreatItem's formula
            // gives for Icon 0.
            GonghuiName.characterLimit = 6;
            GonghuiName.label.text = Singleton<StringManager>.me.GetById(StringIndex.Name9);
            GonghuiIcon.spriteName = "icon/icon0001";
            // Opens the join tab first, which rebuilds the list from data already held, then
            // requests page 0.
            OnJoinClick(null);
            DataManager.getLabourData().GetLabourOpenMsg(0);
        }

        /// <summary>
        /// Returning '\0' rejects the typed character. Only characters passing the
        /// integer-or-letter check or the Chinese check are kept.
        /// </summary>
        private char GonghuiValidata(string text, int charIndex, char addedChar)
        {
            if (Utils.isIntergerOrLetter(addedChar.ToString()) || Utils.HasChinese(addedChar.ToString()))
            {
                return addedChar;
            }
            return '\0';
        }

        //Datamanager回调后调用
        public void UpdateUiFromLabour()
        {
            // The list is rebuilt from scratch from m_labourList. With three or fewer rows,
            // scrolling is disabled. SpringPanel then springs the scroll view to a fixed position
            // with strength 18.
            ClearItems();
            for (int i = 0; i < DataManager.getLabourData().m_labourList.Count; i++)
            {
                LabourListItem item = DataManager.getLabourData().m_labourList[i];
                AddItem(i, item);
            }
            if (LabourItemArr.Count <= 3)
            {
                ScrollView.enabled = false;
            }
            else
            {
                ScrollView.enabled = true;
            }
            SpringPanel.Begin(ScrollView.gameObject, new Vector3(257, -92, 0), 18f);
        }

        //翻页
        private void OnPrevOrNext(GameObject go)
        {
            // A name matching neither entry leaves idx at 0, so it behaves as "prev".
            int idx = 0;
            for (int i = 0; i < names.Length; i++)
            {
                if (go.name == names[i]) idx = i;
            }
            switch (idx)
            {
                case 0:
                    // Going back from page 0 reaches -1. The code then shows a tip, resets to 0
                    // and sends no request.
                    mPage -= 1;
                    if (mPage < 0)
                    {
                        GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name10), 2);
                        mPage = 0; break;
                    }
                    DataManager.getLabourData().GetLabourOpenMsg(mPage);
                    break;
                case 1:
                    // The bound is the labour data's mCountPage, not this panel's countPage. With
                    // mCountPage 2 and mPage 2, the next page gives 3, which shows a tip and goes
                    // back to 2. Valid pages run from 0 to mCountPage.
                    mPage += 1;
                    if (mPage > DataManager.getLabourData().mCountPage)
                    {
                        GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name12), 2);
                        mPage = DataManager.getLabourData().mCountPage; break;
                    }
                    DataManager.getLabourData().GetLabourOpenMsg(mPage);
                    break;
            }
        }
        //显示页数
        public void ShowYeShu()
        {
            // For example, mPage 0 and countPage 2 show "1/3".
            YeShu.text = (mPage + 1) + "/" + (countPage + 1);
        }
        //添加物体
        private void AddItem(int index, LabourListItem data)
        {
            // Rows stack downward 110 units apart. Index 2 sits at y = -10 - 220 = -230.
            go = PanelTools.AddChild(iconParent, ItemPrefab);
            go.transform.localPosition = new Vector3(10, -10 - index * 110, 0);
            LabourItemArr.Add(go);
            _createItem = go.AddComponent<LabourCreatItem>();
            // Init must run before UpdateUI so that the widget fields are found.
            _createItem.Init();
            _createItem.id = data.ID;
            _createItem.require = data.Require;
            _createItem.UpdateUI(data);
            UIEventListener.Get(_createItem.ApplyBtn.gameObject).onClick = OnApplyJoinClick;
        }

        private void OnApplyJoinClick(GameObject go)
        {
            // The click comes from the apply button, so the lookup walks up to the row's
            // LabourCreatItem to get its id and require.
            LabourCreatItem createItem = go.GetComponentInParent<LabourCreatItem>();
            DataManager.getLabourData().JoinGonghuiStyle(createItem.id, createItem.require);
        }

        //清除items
        public void ClearItems()
        {
            for (int i = 0; i < LabourItemArr.Count; i++)
            {
                GameObject item = LabourItemArr[i];
                // Destroy takes effect at the end of the frame. The tracking list is emptied
                // immediately, so rows added afterwards are not affected.
                Destroy(item);
            }
            LabourItemArr.Clear();
        }

        //点击按钮触发的事件
        //点击加入区域
        private void OnJoinClick(GameObject go)
        {
            // Also called with a null argument from onShow. The list is rebuilt on every switch to
            // this tab.
            DataManager.getLabourData().isSearch = false;
            JoinArea.gameObject.SetActive(true);
            CreateArea.gameObject.SetActive(false);
            SearchArea.gameObject.SetActive(false);
            JoinPressed.gameObject.SetActive(true);
            CreatePressed.gameObject.SetActive(false);
            SearchPressed.gameObject.SetActive(false);
            JoinNormal.gameObject.SetActive(false);
            CreateNormal.gameObject.SetActive(true);
            SearchNormal.gameObject.SetActive(true);
            UpdateUiFromLabour();
        }
        //创建公会区域
        private void OnCreateClick(GameObject go)
        {
            DataManager.getLabourData().isSearch = false;
            JoinArea.gameObject.SetActive(false);
            CreateArea.gameObject.SetActive(true);
            SearchArea.gameObject.SetActive(false);
            JoinPressed.gameObject.SetActive(false);
            CreatePressed.gameObject.SetActive(true);
            SearchPressed.gameObject.SetActive(false);
            JoinNormal.gameObject.SetActive(true);
            CreateNormal.gameObject.SetActive(false);
            SearchNormal.gameObject.SetActive(true);

            // Handlers are assigned with "=" each time the tab opens, so they replace the previous
            // ones instead of stacking.
            UIEventListener.Get(LiulanBtn.gameObject).onClick = OnLabourIconClick;
            UIEventListener.Get(CreateBtn.gameObject).onClick = OnCreateGonghuiClick;
        }

        //调取创建公会的协议
        private void OnCreateGonghuiClick(GameObject go)
        {
            // The checks run in order, and the first match shows its tip. The name is rejected if
            // it equals the localized Name13 text, equals "XYTD", or fails IsUnlawCharacter. Only
            // after that is the diamond balance checked against 500. On success the name and the
            // player's current labour Icon are sent.
            bool a = DataManager.getLabourData().IsUnlawCharacter(GonghuiName.label.text);
            if (GonghuiName.label.text == Singleton<StringManager>.me.GetById(StringIndex.Name13))
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name13), 2);
            }
            else if (GonghuiName.label.text == "XYTD")
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name14), 2);
            }
            else if (a == true)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name15), 2);
            }
            else if (Singleton<UserData>.me.player.Diamond >= 500)
            {
                DataManager.getLabourData().GetLabourCreate(GonghuiName.label.text, Singleton<UserData>.me.player.Labour.Icon);
            }
            else
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name17), 2);
            }
        }

        //搜索工会 OnSearchClick
        private void OnSearchClick(GameObject go)
        {
            DataManager.getLabourData().isSearch = true;
            JoinArea.gameObject.SetActive(false);
            CreateArea.gameObject.SetActive(false);
            SearchArea.gameObject.SetActive(true);
            JoinPressed.gameObject.SetActive(false);
            CreatePressed.gameObject.SetActive(false);
            SearchPressed.gameObject.SetActive(true);
            JoinNormal.gameObject.SetActive(true);
            CreateNormal.gameObject.SetActive(true);
            SearchNormal.gameObject.SetActive(false);

            UIEventListener.Get(SearchBtn.gameObject).onClick = OnSearchLabourClick;
        }
        //搜索公会的相关操作 OnSearchLabourClick
        private void OnSearchLabourClick(GameObject go)
        {
            int id = 0;
            // Empty or non-numeric input, or a number outside int range, shows a tip instead of
            // searching.
            if (int.TryParse(idInput.label.text, out id))
            {
                DataManager.getLabourData().GetLabourSearch(id);
            }
            else
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name18), 2);
            }
        }

        public void SearchLabourHandler()
        {
            // Removes the previously shown result first. Then one object is added under the search
            // area for each entry in mSearchLabour.Labours, all at (0, -140), and wired to the
            // same apply handler as the join list.
            if (labourGo != null) PanelTools.DestroyGameObjectItem(labourGo);
            for (int i = 0; i < DataManager.getLabourData().mSearchLabour.Labours.Count; i++)
            {
                labourGo = PanelTools.AddChild(SearchLabourParent, ItemPrefab);
                _createItem = labourGo.AddComponent<LabourCreatItem>();
                _createItem.Init();
                labourGo.transform.localPosition = new Vector3(0, -140, 0);
                _createItem.id = DataManager.getLabourData().mSearchLabour.Labours[i].ID;
                _createItem.require = DataManager.getLabourData().mSearchLabour.Labours[i].Require;
                _createItem.UpdateUI(DataManager.getLabourData().mSearchLabour.Labours[i]);
                UIEventListener.Get(_createItem.ApplyBtn.gameObject).onClick = OnApplyJoinClick;
            }
        }

        private void OnLabourIconClick(GameObject go)
        {
            // Opens the icon picker. The chosen icon is shown later through UpdateLabourIcon.
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.LabourMgrIconPanel, null, true);
        }

        public void UpdateLabourIcon()
        {
            // Uses the same concatenation as LabourCreatItem, so Icon 0 gives "icon/icon0001".
            GonghuiIcon.spriteName = "icon/icon000" + (Singleton<UserData>.me.player.Labour.Icon + 1);
        }

    }
}
