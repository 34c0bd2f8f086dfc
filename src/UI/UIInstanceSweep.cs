/*
 * Shows the outcome of an instance sweep or a cross-arena sweep as a column of reward rows in a
 * scroll view. onShow picks one of two HTTP requests from GameData.Ins.sweepIsFromArena. Each
 * response handler destroys the previous rows, turns the server messages into SweepSingle entries
 * in pSweepAlls, and starts the UpdateGridView coroutine on Game.Ins. That coroutine adds the rows
 * one at a time with short pauses, stacks them downward through mPrePosY, springs the scroll view
 * after them and ends with a completion effect row. For instance sweeps it then refreshes the
 * target-item tip, extra rewards, the next sweep count and the re-sweep button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine;
using Client.Data;
using SLG;
using Net;
using Net.Data;
using DataMgr;
using Common;
using Item = Client.Data.Item;
using Equip = Client.Data.Equip;


namespace UI
{
    public class UIInstanceSweep : PanelBase
    {
        /// <summary>
        /// Tip block for the target item, filled by ShowItemGetTips and hidden on every show.
        /// </summary>
        private GameObject mitemTips;

        private GameObject mSweepItem;
        private GameObject mItem;
        private UILabel mExpLbl;
        private UILabel mCoinLbl;
        private UIScrollView sweepScroll;

        private GameObject mGridParent;
        /// <summary>
        /// One entry per sweep run. The response handlers fill it and UpdateGridView reads it.
        /// </summary>
        private List<SweepSingle> pSweepAlls = new List<SweepSingle>();
        /// <summary>
        /// Row objects spawned under mGridParent. They are destroyed before each new result and in
        /// OnBack.
        /// </summary>
        private List<GameObject> mItems = new List<GameObject>();
        /// <summary>
        /// Extra reward cells added directly under Root by ShowOtherReward.
        /// </summary>
        private List<GameObject> mOtherGoItems = new List<GameObject>();
        private List<Item> mOtherItems = new List<Item>();
        private UILabel saoDangTimesLable;
        private GameObject reSweepBtn;
        private UILabel reSweepLable;
        private GameObject sweepParent;
        /// <summary>
        /// Completion effect row cloned from hasSaoEffect the first time it is needed. It is then
        /// reused and only hidden on close.
        /// </summary>
        private GameObject _sweepItem2;
        /// <summary>
        /// Template for the completion effect. It is instantiated once in Initimp and kept
        /// inactive.
        /// </summary>
        private GameObject hasSaoEffect;


        private const PanelID id = PanelID.InstanceSweepPanel;

        /// <summary>
        /// Y position for the next row. It is reset to -50 on show and lowered by each row's
        /// height.
        /// </summary>
        private int mPrePosY;
        /// <summary>
        /// Total of the target item dropped across all runs in the current response.
        /// </summary>
        private int mCurGetItemNum;
        /// <summary>
        /// Running total of the target item over the rows shown so far. It is reset at the start
        /// and end of UpdateGridView.
        /// </summary>
        int indexCount = 0;

        UISprite itemBox;
        UISprite itemIcon;
        UISprite itemBg;
        GameObject debrisGo;
        UILabel needitemNum;
        UILabel getitemNum;
        UILabel iconName;
        UILabel countShow;
        UILabel _MuBiaoWuPin;


        /// <summary>
        /// Id compared against drop ids. For equipment it is the configured id times 10.
        /// </summary>
        int curGetItemRealId = 0;

        public UIInstanceSweep() { }
        public override string GetResPath()
        {
            return "UiInstanceSweep.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.InstanceSweepPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // prefabs[1] is the row template and prefabs[2] is the single reward cell template.
            mSweepItem = prefabs[1];
            sweepParent = PanelTools.FindChild(Root, "SaoDangBg");
            mItem = prefabs[2];
            // The effect object only serves as a template. It stays inactive, and copies are made
            // with AddChild in UpdateGridView.
            hasSaoEffect = Singleton<ResourcesPoolMgr>.me.InstantiateObjectFromPathName("UIPrefab/Effect/UI_Effect/", "UI_Effect_SaoDang_WanCheng");
            hasSaoEffect.SetActive(false);
            mitemTips = PanelTools.FindChild(Root, "TiShi");
            m_clostBtn = PanelTools.Find(Root, "ButtonClose");
            UIEventListener.Get(m_clostBtn).onClick = OnBack;

            mGridParent = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid");

            sweepScroll = PanelTools.Find<UIScrollView>(Root, "ScrollViewBody/ScrollView");

            saoDangTimesLable = PanelTools.Find<UILabel>(Root, "SaoDangTimes");
            reSweepBtn = PanelTools.Find(Root, "ReSweepBtn");
            reSweepLable = PanelTools.Find<UILabel>(reSweepBtn, "Label");
            UIEventListener.Get(reSweepBtn).onClick = OnReSweepHandle;
            saoDangTimesLable.gameObject.SetActive(false);

            // Tapping the backdrop closes the panel the same way as the close button.
            UIEventListener.Get(PanelTools.Find(Root, "HeiDi")).onClick = OnBack;

            this.SetVisible(false);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {

            this.SetVisible(false);
            if (_sweepItem2 != null)
            {
                _sweepItem2.SetActive(false);
            }

            OnBack(null);
        }

        protected override void onShow()
        {
            base.onShow();
            mitemTips.SetActive(false);
            reSweepBtn.SetActive(false);
            mDepthCount++;
            Singleton<GameUIManager>.me.SetUIPanelDepth(PanelTools.Find(Root, "ScrollViewBody/ScrollView"));
            // Layout and target counter restart each show because the handlers only append to
            // them.
            mPrePosY = -50;
            mCurGetItemNum = 0;
            // A target item only applies to instance sweeps. An Equip-type id is scaled, so
            // mGetItemId 2301 becomes 23010 before matching drops.
            if (!GameData.Ins.sweepIsFromArena)
            {
                if (GameData.Ins.mGetItemId != 0)
                {
                    ItemData item = Table<ItemData>.me.GetById(GameData.Ins.mGetItemId);
                    if (item.ItemType == (int)ENUM_ITEMTYPE.Equip)
                    {
                        curGetItemRealId = GameData.Ins.mGetItemId * 10;
                    }
                    else
                    {
                        curGetItemRealId = GameData.Ins.mGetItemId;
                    }
                }

                sweepParent.SetActive(true);
            }
            else
            {
                saoDangTimesLable.gameObject.SetActive(false);
                sweepParent.SetActive(false);
            }
            
            // The same flag picks which request is sent, and so which handler fills pSweepAlls.
            if (GameData.Ins.sweepIsFromArena)
            {
                ShowSweepArenaOnline();
            }
            else
            {
                ShowSweepView();
            }
        }

        private void ShowSweepView()
        {
            // Sends the instance id and the run count n; OnSweepNtmFinish handles the reply.
            HttpMgr.me.SendMsg("instance/sweepnth", OnSweepNtmFinish, false, UrlParam.GenParams("id", GameData.Ins.currentInsanceId), UrlParam.GenParams("n", GameData.Ins.currentInstanceSweepCount));
        }
        void ShowSweepArenaOnline()
        {
            // Sends the pid and pos kept in the arena sweep data; ArenaOnlineSweepBack handles the
            // reply.
            HttpMgr.me.SendMsg("cross/sweep", ArenaOnlineSweepBack, false, UrlParam.GenParams("pid", DataManager.getArenaOnlineData().sweepData.Pid),
                UrlParam.GenParams("pos", DataManager.getArenaOnlineData().sweepData.Position));
        }
        /// <summary>
        /// Each ACK_CROSS_ARENA_VALUE message updates the player's arena values and glory and
        /// yields one row with zero coin and exp and a single glory item.
        /// </summary>
        private void ArenaOnlineSweepBack(List<MsgData> listData)
        {
            PanelTools.DestroyGameObject(mItems);
            mItems.Clear();
            PanelTools.DestroyGameObject(mOtherGoItems);
            mOtherGoItems.Clear();
            pSweepAlls.Clear();
            mOtherItems.Clear();
            for (int i = 0; i < listData.Count; i++)
            {
                int msgId = listData[i].MsgId;
                if (msgId == Convert.ToInt32(MsgId.ACK_CROSS_ARENA_VALUE))
                {
                    ArenaOnLineBattleStartBack dataStartBack = MsgJson.JsonDeserializeObject<ArenaOnLineBattleStartBack>(listData[i].Data);
                    Singleton<UserData>.me.player.CrossArena.Value = dataStartBack.Value;
                    Singleton<UserData>.me.player.CrossArena.DailyTimes = dataStartBack.DailyTimes;
                    DataManager.getArenaOnlineData().battleStartData = dataStartBack;
                    // The change has to be taken before GloryCoin is overwritten on the next line.
                    // For example, old 500 and new 530 give 30, and so does 560 to 530.
                    DataManager.getArenaOnlineData().gloryChanged = Mathf.Abs(dataStartBack.Glory-Singleton<UserData>.me.player.GloryCoin);
                    Singleton<UserData>.me.player.GloryCoin = dataStartBack.Glory;
                    DataManager.getArenaOnlineData().gloryNum = dataStartBack.Glory;
                    PanelManage.me.GetPanel<UiArenaOnlinePanel>(PanelID.ArenaOnline).UpdateAttackTimes();

                    SweepSingle one = new SweepSingle();
                    one.Dropitems = new List<Item>();
                    one.Dropitems.Clear();

                    one.coinCount = 0;
                    one.expCount = 0;

                    // The item count is the glory change. UpdateGridView later adds a bonus label
                    // to id 100008 when addType is nonzero.
                    Item rongyaobi = Utils.CreateClientItem(DataManager.getArenaOnlineData().gloryChanged, 100008, Singleton<StringManager>.me.GetById(StringIndex.Name1410), "RongYaoBi01", 10000, false);
                    one.Dropitems.Add(rongyaobi);

                    one.addType = dataStartBack.AddType;
                    pSweepAlls.Add(one);
                }
            }
            // Snap back to the top before rows are added. Only lists of at most two rows get the
            // drag-finish handler that springs back to the top again.
            SpringPanel.Begin(sweepScroll.gameObject, new Vector3(0, 0, 0), 100);
            Game.Ins.StartCoroutine(UpdateGridView());
            if (pSweepAlls.Count > 2)
            {
                sweepScroll.onDragFinished = null;
            }
            else
            {
                sweepScroll.onDragFinished = SetScrollViewDragHandle;
            }
        }

        /// <summary>
        /// Parses the instance sweep reply. A sweep result gives one entry per run, a VIP shop
        /// trigger sets a flag for ShowOtherReward, and other-item messages add to mOtherItems.
        /// </summary>
        void OnSweepNtmFinish(List<MsgData> jsonList)
        {
            GlobalEventSet.FireEvent(eEventType.UpdateXiuXingZhiDiEvent);
            PanelTools.DestroyGameObject(mItems);
            mItems.Clear();
            PanelTools.DestroyGameObject(mOtherGoItems);
            mOtherGoItems.Clear();
            pSweepAlls.Clear();
            mOtherItems.Clear();
            saoDangTimesLable.gameObject.SetActive(false);
            for (int i = 0; i < jsonList.Count; i++)
            {
                int msgId = jsonList[i].MsgId;
                if (msgId == Convert.ToInt32(MsgId.ACK_SWEEP_RESULT))
                {
                    SweepResult result = MsgJson.JsonDeserializeObject<SweepResult>(jsonList[i].Data);

                    // Reads result.Result[j] for currentInstanceSweepCount runs, so the reply must
                    // hold at least that many entries.
                    for (int j = 0; j < GameData.Ins.currentInstanceSweepCount; j++)
                    {
                        SweepSingle one = new SweepSingle();
                        one.Dropitems = new List<Item>();
                        one.Dropitems.Clear();
                        SweepResultSingle jsonOne = result.Result[j];

                        one.coinCount = jsonOne.coin;
                        one.expCount = jsonOne.exp;

                        // Key is the item id and value the count. Matching drops add up across all
                        // runs, so drops of 2, 0 and 1 give mCurGetItemNum 3.
                        foreach (KeyValuePair<int, int> itemStr in jsonOne.item)
                        {
                            Item item = new Item();
                            item.item = Table<ItemData>.me.GetById(itemStr.Key);
                            item.count = itemStr.Value;
                            one.Dropitems.Add(item);
                            if (curGetItemRealId == itemStr.Key)
                            {
                                mCurGetItemNum += itemStr.Value;
                            }
                        }

                        // Equipment cells come after plain items in each row. They are added with
                        // count 0 and no name.
                        for (int k = 0; k < jsonOne.equip.Length; k++)
                        {
                            Equip equip = new Equip();
                            equip.item = Table<ItemData>.me.GetById(jsonOne.equip[k].EquipId);
                            equip.equip = jsonOne.equip[k];
                            equip.ShowName = false;
                            equip.count = 0;
                            one.Dropitems.Add(equip);
                        }

                        pSweepAlls.Add(one);
                    }
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_VIP_SHOP_TRIGGER))
                {
                    // The flag is cleared in ShowOtherReward when the high shop tip is opened.
                    DataManager.getInstaceDescData().isShowHighShopTip = true;
                    HighShopMsg msg = MsgJson.JsonDeserializeObject<HighShopMsg>(jsonList[i].Data);

                    Singleton<UserData>.me.player.DailyCDS.VIPShopTriggerCD = msg.Id;
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_OTHER_ITEM))
                {
                    Net.Data.Item jsonOne = MsgJson.JsonDeserializeObject<Net.Data.Item>(jsonList[i].Data);

                    Item item = new Item();
                    item.item = Table<ItemData>.me.GetById(jsonOne.Id);
                    item.count = jsonOne.Changed;
                    Utils.AddToArrayList(item, mOtherItems);
                }
                else if (msgId == Convert.ToInt32(MsgId.ACK_REFTIME_CHANGE))
                {
                }
            }

            // Same scroll reset and drag rule as the arena handler. The instance description panel
            // is then refreshed with the new counts.
            SpringPanel.Begin(sweepScroll.gameObject, new Vector3(0, 0, 0), 100);
            Game.Ins.StartCoroutine(UpdateGridView());
            if (pSweepAlls.Count > 2)
            {
                sweepScroll.onDragFinished = null;
            }
            else
            {
                sweepScroll.onDragFinished = SetScrollViewDragHandle;
            }
            PanelManage.me.GetPanel<UiInstanceDesc>(PanelID.InstanceDescPanel).UpdateDataCount();
            PanelManage.me.GetPanel<UiInstanceDesc>(PanelID.InstanceDescPanel).UpdateReset();
        }
        /// <summary>
        /// Springs the scroll view back to its top position after a drag on a short list.
        /// </summary>
        private void SetScrollViewDragHandle()
        {
            SpringPanel.Begin(sweepScroll.gameObject, new Vector3(0, 0, 0), 100);
        }
        /// <summary>
        /// Destroys all spawned cells and rows and clears the lists. Resetting sweepIsFromArena
        /// makes the next show default to an instance sweep.
        /// </summary>
        public void OnBack(GameObject go)
        {
            PanelTools.DestroyGameObject(mItems);
            mItems.Clear();
            PanelTools.DestroyGameObject(mOtherGoItems);
            mOtherGoItems.Clear();
            pSweepAlls.Clear();
            mOtherItems.Clear();

            this.SetVisible(false);

            GameData.Ins.sweepIsFromArena = false;
            if (_sweepItem2 != null)
            {
                _sweepItem2.SetActive(false);
            }
        }

        /// <summary>
        /// UpdateGridView runs on Game.Ins, so stopping Game.Ins coroutines halts any rows still
        /// being added.
        /// </summary>
        protected override void onHide()
        {
            base.onHide();
            Game.Ins.StopAllCoroutines();
            if (_sweepItem2 != null)
            {
                _sweepItem2.SetActive(false);
            }

            if (PanelManage.me.IsVisiblePanelById(PanelID.InstanceDescPanel))
            {
                PanelManage.me.GetPanel<UiInstanceDesc>(PanelID.InstanceDescPanel).DelayEnableButton();
            }

        }

        /// <summary>
        /// Adds a 100x28 label 100 units right of a cell. Addtype 1 shows "x2" and any other value
        /// shows "x1.5", each followed by a localized string.
        /// </summary>
        void Addlabel(GameObject parent, int addtype)
        {
            UILabel label = NGUITools.AddChild<UILabel>(parent);

            label.trueTypeFont = Game.Ins.mFont;
            label.width = 100;
            label.height = 28;
            label.gameObject.transform.localPosition = Vector3.zero + new Vector3(100f, 0f, 0f);
            label.depth = 60;
            label.fontSize = 30;


            if (addtype == 1)
            {
                label.text = "x2" + Singleton<StringManager>.me.GetById(StringIndex.Name114);
            }else
            {
                label.text = "x1.5"+ Singleton<StringManager>.me.GetById(StringIndex.Name114);
            }

              

        }
        /// <summary>
        /// Loops Count + 1 times. The last pass places the completion effect and exits.
        /// </summary>
        IEnumerator UpdateGridView()
        {
            indexCount = 0;
            for (int i = 0; i < pSweepAlls.Count + 1; i++)
            {
                if (i == pSweepAlls.Count)
                {
                    if (_sweepItem2 == null)
                    {
                        _sweepItem2 = PanelTools.AddChild(mGridParent, hasSaoEffect);
                        _sweepItem2.SetActive(true);
                    }
                    else
                    {
                        _sweepItem2.SetActive(true);
                    }
                    // The effect counts as a one-line row, with height 80 * 1 + 50 = 130.
                    int count1 = 1;
                    _sweepItem2.transform.localPosition = new Vector3(0, mPrePosY, 0);

                    mPrePosY -= (80 * count1 + 50);
                    int _val1 = 480 - (80 * count1 + 50);

                    yield return new WaitForSeconds(0.1f);
                    UpScrollP(i, (mPrePosY + _val1));
                    break;
                }
                GameObject _sweepItem = PanelTools.AddChild(mGridParent, mSweepItem);
                mItems.Add(_sweepItem);
                PanelTools.Find<UILabel>(_sweepItem, "JinBiShu").text = pSweepAlls[i].coinCount.ToString();
                PanelTools.Find<UILabel>(_sweepItem, "JinYanShu").text = pSweepAlls[i].expCount.ToString();
                PanelTools.Find<UILabel>(_sweepItem, "ZhanDou").text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name334), i + 1);
                GameObject _itemParent = PanelTools.FindChild(_sweepItem, "Grid");
                GameObject _itemBg = PanelTools.Find(_sweepItem, "Bg/Bg");

                // Number of five-wide cell lines, so 7 drops give 2. With no drops, (0 - 1) / 5
                // truncates to 0, so one line is still reserved.
                int count = (pSweepAlls[i].Dropitems.Count - 1) / 5 + 1;
                _itemBg.GetComponent<UISprite>().height = 70 * count + 50;

                _sweepItem.transform.localPosition = new Vector3(0, mPrePosY, 0);

                // For example, a first row with 3 drops sits at y -50 and leaves mPrePosY at -180.
                // Its _val is 350, so UpScrollP gets 170.
                mPrePosY -= (80 * count + 50);
                int _val = 480 - (80 * count + 50);

                yield return new WaitForSeconds(0.1f);
                UpScrollP(i, (mPrePosY + _val));

                if (pSweepAlls[i].Dropitems.Count == 0)
                {
                    PanelTools.FindChild(_sweepItem, "Nothing").SetActive(true);
                }
                else
                {
                    PanelTools.FindChild(_sweepItem, "Nothing").SetActive(false);
                    for (int j = 0; j < pSweepAlls[i].Dropitems.Count; j++)
                    {
                        // Each cell appears after 0.2 s. If the row's Grid child is missing or
                        // inactive, the remaining cells of that row are skipped.
                        yield return new WaitForSeconds(0.2f);
                        if (null == _itemParent || !_itemParent.activeSelf)
                        {
                            yield return 0;
                            break;
                        }
                        GameObject _item = PanelTools.AddChild(_itemParent, mItem);
                        
                        if (pSweepAlls[i].addType != 0 && pSweepAlls[i].Dropitems[j].item.Id == 100008) {
                            Addlabel(_item, pSweepAlls[i].addType); 
                        }
                       
                        // Five cells per line, 100 apart. For example, j = 7 gives x = 100 and y =
                        // -88.
                        _item.transform.localPosition = new Vector3(-100 + (j % 5) * 100, 12 - (j / 5) * 100, 0);
                        _item.GetComponent<BagItem>().InitShow(pSweepAlls[i].Dropitems[j], true);
                        UIEventListener.Get(_item).onPress = onRewardPressHandle;
                    }
                }
                // The tip shown next counts the target item only up to this row.
                foreach (var it in pSweepAlls[i].Dropitems)
                {
                    if (it.item.Id == curGetItemRealId)
                    {
                        indexCount += it.count;
                    }
                }
              

                if (!GameData.Ins.sweepIsFromArena)
                {
                    ShowItemGetTips();
                }
              
                 yield return new WaitForSeconds(0.2f);
            }
            indexCount = 0;
            yield return new WaitForSeconds(0.2f);
            if (!GameData.Ins.sweepIsFromArena)
            {
                // The times label shows only for instance type 0 in multi-times mode. Its prefix
                // string depends on whether the count is exactly 10.
                bool isVisable = GameData.Ins.mCurrentInstanceType == 0 ? true : false;
                saoDangTimesLable.gameObject.SetActive(isVisable && DataManager.getInstaceDescData().isMultiTImes); 
                saoDangTimesLable.text = GameData.Ins.currentInstanceSweepCount == 10 ? Singleton<StringManager>.me.GetById(StringIndex.Name1124) + GameData.Ins.currentInstanceSweepCount + Singleton<StringManager>.me.GetById(StringIndex.Name1126)
                                                     : Singleton<StringManager>.me.GetById(StringIndex.Name1125) + GameData.Ins.currentInstanceSweepCount + Singleton<StringManager>.me.GetById(StringIndex.Name1126);
                ShowOtherReward();
                UpdateTimes();

                // UpdateTimes has just set the next sweep count. The button shows if the label is
                // hidden or at least one run is possible.
                reSweepBtn.SetActive(!saoDangTimesLable.gameObject.activeSelf || GameData.Ins.currentInstanceSweepCount >= 1);

                if (GameData.Ins.currentInstanceSweepCount < 1)
                {
                    SetVisible(false);
                }
            }
        }
        /// <summary>
        /// Extra rewards go under Root at y -190. X is -257 + (i % 5) * 100, so i = 2 gives -57.
        /// </summary>
        void ShowOtherReward()
        {
            for (int i = 0; i < mOtherItems.Count; i++)
            {
                GameObject _item = PanelTools.AddChild(Root, mItem);
                _item.transform.localPosition = new Vector3(-257 + (i % 5) * 100, -190, 0);
                _item.GetComponent<BagItem>().InitShow(mOtherItems[i], true);
                UIEventListener.Get(_item).onPress = onRewardPressHandle;
                mOtherGoItems.Add(_item);
            }

            // Cleared before opening, so the high shop tip opens once per trigger.
            if (DataManager.getInstaceDescData().isShowHighShopTip)
            {
                DataManager.getInstaceDescData().isShowHighShopTip = false;
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.UIHighShopTip, null, true);

            }
        }
        /// <summary>
        /// Sets the next run count and the re-sweep button text. Single mode always uses 1. Multi
        /// mode uses the description panel's count for type 0. Other types use the daily allowance
        /// minus GetRelationRefTimes, such as 3 - 1 = 2, and a result of 0 is replaced by 3.
        /// </summary>
        void UpdateTimes()
        {
            PanelManage.me.GetPanel<UiInstanceDesc>(PanelID.InstanceDescPanel).UpdateDataCount();
            PanelManage.me.GetPanel<UiInstanceDesc>(PanelID.InstanceDescPanel).UpdateReset();
            if (GameData.Ins.mCurrentInstanceType == 0)
            {
                if (!DataManager.getInstaceDescData().isMultiTImes)
                {
                    reSweepLable.text = Singleton<StringManager>.me.GetById(StringIndex.Name1335) + "1" + Singleton<StringManager>.me.GetById(StringIndex.Name297);

                    GameData.Ins.currentInstanceSweepCount = 1;
                }
                else
                {
                    reSweepLable.text = Singleton<StringManager>.me.GetById(StringIndex.Name1335) + PanelManage.me.GetPanel<UiInstanceDesc>(PanelID.InstanceDescPanel).count + Singleton<StringManager>.me.GetById(StringIndex.Name297);

                    GameData.Ins.currentInstanceSweepCount = PanelManage.me.GetPanel<UiInstanceDesc>(PanelID.InstanceDescPanel).count;
                }
            }
            else
            {
                if (!DataManager.getInstaceDescData().isMultiTImes)
                {
                    reSweepLable.text = Singleton<StringManager>.me.GetById(StringIndex.Name1335) + "1" + Singleton<StringManager>.me.GetById(StringIndex.Name297);

                    GameData.Ins.currentInstanceSweepCount = 1;
                }
                else
                {
                    int count = DataManager.getInstaceDescData().getInstanceDailyTime() - Singleton<UserData>.me.GetRelationRefTimes(GameData.Ins.currentInsanceId);
                    if (count == 0)
                    {
                        count = 3;
                    }
                    reSweepLable.text = Singleton<StringManager>.me.GetById(StringIndex.Name1335) + count + Singleton<StringManager>.me.GetById(StringIndex.Name297);
                    GameData.Ins.currentInstanceSweepCount = count;
                }
            }
        }

        /// <summary>
        /// OnBack runs first so old rows and lists are cleared before the panel is reopened and the
        /// description panel starts the next single or multi sweep.
        /// </summary>
        void OnReSweepHandle(GameObject go)
        {
            OnBack(null);

            if (_sweepItem2 != null)
            {
                _sweepItem2.SetActive(false);
            }
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.InstanceSweepPanel, null, true);
            if (!DataManager.getInstaceDescData().isMultiTImes)
            {
                PanelManage.me.GetPanel<UiInstanceDesc>(PanelID.InstanceDescPanel).OnSweepHandle(null);
            }
            else
            {
                PanelManage.me.GetPanel<UiInstanceDesc>(PanelID.InstanceDescPanel).MultSeep();
            }
        }

        /// <summary>
        /// Press shows the item tip with the owned count from the bag, or 0 when the bag has none.
        /// Release hides it.
        /// </summary>
        void onRewardPressHandle(GameObject go, bool b)
        {
            UiItemTips itemTips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
            if (b)
            {
                BagItem item = go.GetComponent<BagItem>();
                Item ownedItem = Singleton<UiBagData>.me.GetItemDataById(item.ItemData.item.Id);
                int itemCount = ownedItem != null ? ownedItem.count : 0;
                itemTips.Display(itemCount, item.ItemData.item, go, 0, 40);
            }
            else
            {
                itemTips.Hide();
            }
        }


        /// <summary>
        /// Rows 0 and 1 never scroll. Later rows spring the view to y = -index with strength 8.
        /// </summary>
        void UpScrollP(int nCount, int index)
        {
            if (nCount < 2)
            {
                return;
            }
            SpringPanel.Begin(sweepScroll.gameObject, new Vector3(0, -index, 0), 8);
        }


        /// <summary>
        /// Shown only when a target item is set and isCanSweep is true. The widget lookups run once
        /// and are cached in the fields.
        /// </summary>
        void ShowItemGetTips()
        {
           
            if (GameData.Ins.mGetItemId != 0 && DataManager.getInstaceDescData().isCanSweep)
            {
                mitemTips.SetActive(true);
                if (itemBox == null)
                {
                    itemBox = PanelTools.Find<UISprite>(mitemTips, "DaoJu/Kuang");
                    itemIcon = PanelTools.Find<UISprite>(mitemTips, "DaoJu/Tu");
                    debrisGo = PanelTools.Find(mitemTips, "DaoJu/SuiPian");
                    itemBg = PanelTools.Find<UISprite>(mitemTips, "DaoJu/Di");
                    iconName = PanelTools.FindChild<UILabel>(mitemTips, "MingZi");
                    needitemNum = PanelTools.FindChild<UILabel>(mitemTips, "ChaJu");
                    _MuBiaoWuPin = PanelTools.FindChild<UILabel>(mitemTips, "MuBiaoWuPin");
                    getitemNum = PanelTools.FindChild<UILabel>(mitemTips, "HuoDe");
                    countShow = PanelTools.Find<UILabel>(mitemTips, "count");
                }

                ItemData getitem = Table<ItemData>.me.GetById(GameData.Ins.mGetItemId);
                iconName.text = getitem.Name;
                iconName.color = UiCardData.me.GetColorsByQuality(getitem.Quality)[0];
                itemBox.spriteName = CardUtils.getQualityBoxName(getitem.Quality);
                // Quality starts at 1, so quality 1 reads m_BgQuality[0].
                itemBg.spriteName = GameData.m_BgQuality[getitem.Quality - 1];
                debrisGo.SetActive(getitem.ItemType == 9 ? true : false);
                ParameterDef.SetItemAtlasAndIcon(itemIcon, getitem.Icon);
                int count = Singleton<UiBagData>.me.GetDrugCountById(curGetItemRealId);
                // Progress is indexCount plus bag count minus mCurGetItemNum, so it climbs back by
                // each row's drops. With a bag of 10, 4 dropped, need 12 and 1 in the first row,
                // it shows 7/12 in white.
                if (indexCount + count - mCurGetItemNum < Singleton<UiCardData>.me.__ItemNeedCout)
                {
                    needitemNum.gameObject.SetActive(false);
                    _MuBiaoWuPin.color = Color.white;
                    countShow.text = (indexCount + count - mCurGetItemNum) + "/" + Singleton<UiCardData>.me.__ItemNeedCout;
                    countShow.color = Color.white;
                }
                else
                {
                    needitemNum.gameObject.SetActive(true);
                    needitemNum.text = "( " + Singleton<StringManager>.me.GetById(StringIndex.Name1195) + " )";
                    // Uses NGUI inline color tags to show the count and target text in green once
                    // the need is met.
                    countShow.text = "[00FF00]" + (indexCount + count - mCurGetItemNum) + "/" + Singleton<UiCardData>.me.__ItemNeedCout + "[-]";
                    _MuBiaoWuPin.text = "[00FF00]" + Singleton<StringManager>.me.GetById(StringIndex.Name1336) + "[-]";
                }
            }
            else
            {
                mitemTips.SetActive(false);
            }

        }

        /// <summary>
        /// Maps quality 1 to 5 to a name color. Any other value returns new Color(), all components
        /// 0.
        /// </summary>
        public Color NameColor(int equipQuality)
        {
            Color carcolor;
            carcolor = new Color();
            switch (equipQuality)
            {
                case 1:
                    carcolor = Color.white;
                    break;
                case 2:
                    carcolor = new Color(36f/255f, 174f/255f, 66f/255f);
                    break;
                case 3:
                    carcolor = new Color(28f / 255f, 85f / 255f, 222f / 255f);
                    break;
                case 4:
                    carcolor = new Color(183f / 255f, 37f / 255f, 170f / 255f);
                    break;
                case 5:
                    carcolor = new Color(234f / 255f, 173f / 255f, 12f / 255f);
                    break;


            }
            return carcolor;
        }

    }

}
