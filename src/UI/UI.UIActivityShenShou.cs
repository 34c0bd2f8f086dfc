/*
 * Drives a panel that lists trial groups, each with a summary view holding reward icons and a
 * detail view of six stages. Initimp sizes the groups by scanning instance table ids and builds
 * each row. Clicking a group's picture swaps its summary for its details, and clicking a stage
 * opens the instance description or a sweep. The shared field refTimes holds the remaining
 * challenge count; UpdateRefTimes recomputes it, and it gates both entering and sweeping. Buying
 * more attempts goes through a confirmation dialog, then an HTTP request, then a reply that stores
 * the new reset count before the display refreshes.
 */
namespace UI {
    using Client;
    using Client.Data;
    using Common;
    using DataMgr;
    using EnumType;
    using Net;
    using Net.Data;
    using Item = Client.Data.Item;
    using Convert = System.Convert;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using SLG;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class UIActivityShenShou : PanelBase
    {
        private const PanelID id = PanelID.ActivityGodAnimalPanel;
        /// <summary>
        /// Index of the group whose detail view is open; it starts at 0 and is moved by
        /// OnClickHandle.
        /// </summary>
        private int m_Index;
        private int m_buyTimeIndex;
        /// <summary>
        /// Static reward item ids keyed by group index, built once on first use and shared by every
        /// instance of the panel.
        /// </summary>
        private static Dictionary<int, int[]> m_arr;
        private GameObject[] m_MainViews;
        private GameObject[] m_Details;
        private GameObject m_itemPrefab;
        private GameObject m_scrollView;
        private GameObject m_scrollViewGrid;
        /// <summary>
        /// Remaining challenge attempts, shared by all groups; a value of 0 blocks entering or
        /// sweeping a stage and shows the buy button.
        /// </summary>
        private int refTimes;
        public UILabel challageTimesLbl;
        private GameObject BuyChallageTimes;
        private UITexture m_tex;
        private string[] m_TipsTxt = new string[] { Singleton<StringManager>.me.GetById(StringIndex.Name719), Singleton<StringManager>.me.GetById(StringIndex.Name720), Singleton<StringManager>.me.GetById(StringIndex.Name721) };
        /// <summary>
        /// Title sprites are indexed by group number, so this holds one entry per group.
        /// </summary>
        private string[] m_itemTitle = new string[] { "Trial2/JiuWei", "Trial2/DaXu", "Trial2/ShenLong" };

        protected override void Initimp(List<GameObject> prefabs)
        {
            this.m_clostBtn = PanelTools.Find(base.Root, "AnchorTopLeft/ButtonBack");
            this.m_itemPrefab = prefabs[1];
            this.m_tex = PanelTools.Find<UITexture>(base.Root, "Bg");
            Singleton<ResourceManager>.me.SetTexture(this.m_tex, "UiTexUseCode/Trial2/BgTrial", "BgTrial");
            this.m_scrollView = PanelTools.Find(base.Root, "ScrollViewBody/ScrollView");
            this.m_scrollViewGrid = PanelTools.Find(base.Root, "ScrollViewBody/ScrollView/Grid");
            // Counts how many groups exist by walking instance ids three per block of one hundred.
            // After every third id it adds 0x61 to jump to the next block, so 80101, 80102, 80103
            // are followed by 80201. The walk stops at the first id the table lacks.
            int id = 80101;
            int count = 0;
            BattleClient.InstanceData data = Singleton<Table<BattleClient.InstanceData>>.me.GetById(id);
            while (data != null)
            {
                id++;
                count++;
                if ((count % 3) == 0)
                {
                    id += 0x61;
                }
                data = Singleton<Table<BattleClient.InstanceData>>.me.GetById(id);
            }
            // Turns the stage count into a group count; for example, nine found ids give three
            // groups, and any leftover ids in an incomplete block are dropped by integer division.
            count /= 3;
            this.m_MainViews = new GameObject[count];
            this.m_Details = new GameObject[count];
            this.challageTimesLbl = PanelTools.FindChild<UILabel>(base.Root, "CiShu");
            this.BuyChallageTimes = PanelTools.FindChild(base.Root, "GouMaiButton");
            GameObject itemGo = null;
            for (int i = 0; i < count; i++)
            {
                itemGo = PanelTools.AddChild(this.m_scrollViewGrid, this.m_itemPrefab);
                itemGo.name = "ShenShou" + i;
                PanelTools.FindChild<UISprite>(itemGo, "BiaoTi").spriteName = this.m_itemTitle[i];
                UITexture texture = PanelTools.Find<UITexture>(itemGo, "YiJiJieMian/Tu");
                // Swaps texture indices 1 and 2, so group 1 loads resource 0x186a0+3 and group 2
                // loads 0x186a0+2, while group 0 loads 0x186a0+1.
                int texIndex = i;
                if (i == 1)
                {
                    texIndex = 2;
                }
                else if (i == 2)
                {
                    texIndex = 1;
                }
                texture.mainTexture = Resources.Load<Texture2D>("UiTexUseCode/Activity/" + ((0x186a0 + texIndex) + 1));
                this.m_MainViews[i] = PanelTools.FindChild(itemGo, "YiJiJieMian");
                this.m_Details[i] = PanelTools.FindChild(itemGo, "ErJiJieMian");
                this.m_Details[i].SetActive(false);
                // InitItemView reads m_MainViews[i], so it must run after that slot is filled
                // above.
                this.InitItemView(itemGo, i, Game.Ins.mBagItemPrefab);
            }
            // The detail views are hidden a second time here because InitItemView calls SetState
            // and UpdateRefTimes; each group's picture is then wired to OnClickHandle with its
            // group index.
            for (int j = 0; j < this.m_MainViews.Length; j++)
            {
                this.m_Details[j].SetActive(false);
                new TrianBtn(PanelTools.FindChild(this.m_MainViews[j], "Tu"), j, new Action<int, int>(this.OnClickHandle));
            }
            UIEventListener.Get(this.BuyChallageTimes).onClick = new UIEventListener.VoidDelegate(this.OnBuyClickHandle);
            base.SetVisible(false);
        }

        /// <summary>
        /// Fills a group's summary view with its vigour cost and reward icons, then refreshes
        /// counts and shows the summary rather than the details.
        /// </summary>
        private void InitItemView(GameObject go, int index, GameObject mItemPrefab)
        {
            if (m_arr == null)
            {
                m_arr = new Dictionary<int, int[]>();
                m_arr[0] = new int[] { 0x835, 0x836, 0x1389 };
                m_arr[1] = new int[] { 5099, 0x138b };
                m_arr[2] = new int[] { 0x1389, 0x138a, 0x138b };
            }
            PanelTools.FindChild(this.m_MainViews[index], "mask").SetActive(false);
            // The vigour cost comes from the group's first stage: group 0 reads instance 80101 and
            // group 2 reads 80301.
            PanelTools.Find<UILabel>(go, "XinXi/TiLi").text = Singleton<StringManager>.me.GetById(StringIndex.Name70) + Singleton<Table<BattleClient.InstanceData>>.me.GetById(80000 + (100 * (index + 1)) + 1).ConsumeVigour;
            GameObject rewardRoot = PanelTools.FindChild(this.m_MainViews[index], "ScrollViewBody");
            int[] rewardIds = m_arr[index];
            for (int i = 0; i < rewardIds.Length; i++)
            {
                Item item = new Item();
                item.item = Singleton<Table<ItemData>>.me.GetById(rewardIds[i]);
                GameObject rewardGo = PanelTools.AddChild(rewardRoot, mItemPrefab);
                rewardGo.GetComponent<BagItem>().InitShow(item, true, BagItem.BagItemPanelType.Default);
                // Raises the icon's draw depth so it renders above the summary view's own widgets.
                rewardGo.GetComponent<UIWidget>().depth += 4;
                rewardGo.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                // Lays the icons out four per row, 75 apart and 70 per row down: icon 5 sits at x
                // = 55, y = -70.
                rewardGo.transform.localPosition = new Vector3((float) ((((i % 4) * 0x4b) - 20)), (float) ((-(i / 4) * 70)), 0f);
                UIEventListener.Get(rewardGo).onPress = new UIEventListener.BoolDelegate(this.onRewardPressHandle);
            }
            this.UpdateRefTimes(index);
            this.SetState(true, index);
        }

        public void OnBuyClickHandle(GameObject go)
        {
            // buyTimes is the VIP allowance minus purchases already made; for example, an
            // allowance of 3 with 1 reset gives 2 left.
            int relationResetTimes = Singleton<UserData>.me.GetRelationResetTimes(80000);
            int buyTimes = this.GetBuyTimes() - relationResetTimes;
            if (buyTimes > 0)
            {
                SystemRefreshCostData data = Singleton<Table<SystemRefreshCostData>>.me.GetById(1);
                int cost = 0;
                // The price grows with each purchase, and once the resets go past the table's
                // length the last price is reused for every further buy.
                if (relationResetTimes >= data.NeedMoney.Length)
                {
                    cost = data.NeedMoney[data.NeedMoney.Length - 1];
                }
                else
                {
                    cost = data.NeedMoney[relationResetTimes];
                }
                PanelManage.me.ShowCommonTips_3(string.Concat(new object[] { 
                    Singleton<StringManager>.me.GetById(StringIndex.Name722), cost, Singleton<StringManager>.me.GetById(StringIndex.Name723), Singleton<StringManager>.me.GetById(StringIndex.Name724), buyTimes, Singleton<StringManager>.me.GetById(StringIndex.Name725)
                 }), ErrorID.Def, new Action(this.OnOkCallBack), null, true);
            }
            else
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name726), ErrorID.Def);
            }
        }

        /// <summary>
        /// Runs only after the player confirms the dialog; the server reply goes to
        /// OnBuyTimesHandle.
        /// </summary>
        private void OnOkCallBack()
        {
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("animal/buytimes", new MsgCallBackHandler(this.OnBuyTimesHandle), false, new UrlParam[] { UrlParam.GenParams("id", 80101) });
        }

        private void OnBuyTimesHandle(List<MsgData> allData)
        {
            // Only replies carrying the high-instance reset-times message are used; their value
            // replaces the stored reset count under key 80000, which UpdateRefTimes then reads.
            for (int i = 0; i < allData.Count; i++)
            {
                if (allData[i].MsgId == Convert.ToInt32(MsgId.ACK_HIGH_INSTANCE_RESET_TIMES))
                {
                    InstanceResetTime time = MsgJson.JsonDeserializeObject<InstanceResetTime>(allData[i].Data);
                    Singleton<UserData>.me.player.Instance.HighInstanceResetTimes[80000] = time.Value;
                }
            }
            // m_buyTimeIndex chooses which group's shader and stage list get refreshed alongside
            // the shared count.
            this.UpdateRefTimes(this.m_buyTimeIndex);
        }

        public override string GetResPath()
        {
            return "UiActivityMain4.prefab";
        }

        /// <summary>
        /// Scans the VIP table for the row whose Level equals the player's VIP level and returns
        /// its Animal allowance, or 0 when no row matches.
        /// </summary>
        private int GetBuyTimes()
        {
            for (int i = 0; i < Singleton<Table<VipData>>.me.datas.Length; i++)
            {
                VipData data = Singleton<Table<VipData>>.me.datas[i];
                if ((data != null) && (data.Level == Singleton<UserData>.me.player.Vip))
                {
                    return Singleton<Table<VipData>>.me.datas[i].Animal;
                }
            }
            return 0;
        }

        public override PanelID GetPanelID()
        {
            return PanelID.ActivityGodAnimalPanel;
        }

        protected override void onShow()
        {
            base.onShow();
            // Sets the panel depth for the outer scroll view and for each group's nested scroll
            // views, so the clipped lists draw in the right order.
            Singleton<GameUIManager>.me.SetUIPanelDepth(this.m_scrollView);
            PanelManage.me.GetPanel<UiInstanceDesc>(PanelID.InstanceDescPanel).UpdateExtDrop();
            for (int i = 0; i < this.m_MainViews.Length; i++)
            {
                Singleton<GameUIManager>.me.SetUIPanelDepth(PanelTools.FindChild(this.m_MainViews[i], "ScrollViewBody"));
                // Recomputes the attempt count and each group's locked or unlocked display on
                // every show, so changes made while the panel was hidden appear.
                this.UpdateRefTimes(i);
            }
            for (int j = 0; j < this.m_Details.Length; j++)
            {
                Singleton<GameUIManager>.me.SetUIPanelDepth(PanelTools.Find(this.m_Details[j], "ScrollViewBody/ScrollView"));
            }
            Singleton<GuideManager>.me.ActivityTextTips();
            // Stores the selected group as a 1-based index; OnClickHandle writes it the same way.
            DataMgr.DataManager.getActivityData().mFirstIndex = this.m_Index + 1;
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
            // After closing, returns to the gain panel only when this panel was opened from it,
            // meaning a source type is recorded and the current panel id matches the stored one.
            if ((DataMgr.DataManager.getGainData().m_panelType != PanelFromType.Null) && (GameData.m_curPanelId == DataMgr.DataManager.getGainData().m_panelId))
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.GainPanel, GameData.MainSceneName, true);
            }
        }

        /// <summary>
        /// Tints a group's picture grey while its first stage is locked.
        /// </summary>
        private void UpdateIsOpenUi(int index)
        {
            if (this.isOpen(index))
            {
                PanelTools.FindChild<UITexture>(this.m_MainViews[index], "Tu").shader = Game.Ins.NormalShader;
            }
            else
            {
                PanelTools.FindChild<UITexture>(this.m_MainViews[index], "Tu").shader = Game.Ins.GreyShader;
            }
        }

        /// <summary>
        /// A group counts as open when the team level reaches the NeedLevel of its first stage,
        /// 80101 + index*100, so group 1 checks 80201.
        /// </summary>
        private bool isOpen(int m_Index)
        {
            int id = 80101 + (m_Index * 100);
            return (Singleton<UserData>.me.player.TeamLevel >= Singleton<Table<BattleClient.InstanceData>>.me.GetById(id).NeedLevel);
        }

        public void UpdateRefTimes(int index)
        {
            // Attempts left = base god attempts + extra attempts (key 8) − attempts used (key
            // 80000); for example, 5 + 2 − 7 = 0 shows the buy button.
            this.refTimes = (GameData.m_GodTimes + Singleton<UserData>.me.GetRelationExtTimes(8)) - Singleton<UserData>.me.GetRelationRefTimes(80000);
            this.challageTimesLbl.text = Singleton<StringManager>.me.GetById(StringIndex.Name71) + this.refTimes;
            if (this.refTimes == 0)
            {
                this.BuyChallageTimes.SetActive(true);
            }
            else
            {
                this.BuyChallageTimes.SetActive(false);
            }
            // Besides the shared count, refreshes the given group's shader and its six stage
            // slots.
            this.UpdateIsOpenUi(index);
            this.InitPass(index);
        }

        private void OnClickHandle(int id, int b = -1)
        {
            if (!this.isOpen(id))
            {
                PanelManage.me.ShowCommonTips(string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name73), Singleton<Table<BattleClient.InstanceData>>.me.GetById(80101 + (id * 100)).NeedLevel), ErrorID.Def);
            }
            else
            {
                // Returns the previously selected group to its summary view before the new group
                // shows its details, so at most one detail view stays open when groups are
                // clicked.
                this.SetState(true, this.m_Index);
                this.m_Index = id;
                this.SetState(false, id);
                DataMgr.DataManager.getActivityData().mFirstIndex = id + 1;
                this.InitPass(id);
            }
        }

        /// <summary>
        /// Rebuilds the six stage slots of a group's detail view from team level and stored star
        /// counts.
        /// </summary>
        private void InitPass(int index)
        {
            for (int i = 1; i <= 6; i++)
            {
                GameObject passGo = PanelTools.Find(this.m_Details[index], "ScrollViewBody/ScrollView/Grid/UiInsItem/NanDu" + i);
                UISprite sprite = PanelTools.Find<UISprite>(this.m_Details[index], "ScrollViewBody/ScrollView/Grid/UiInsItem/TuJi/Tu" + i);
                GameObject starRoot = PanelTools.FindChild(passGo, "Star");
                GameObject sweepBtn = PanelTools.FindChild(passGo, "Button");
                // Removes both possible handlers first, so a slot that has changed from locked to
                // unlocked, or the reverse, keeps only the handler set below.
                UIEventListener.Get(passGo).onClick -= new UIEventListener.VoidDelegate(this.OnSelectPassHandle);
                UIEventListener.Get(passGo).onClick -= new UIEventListener.VoidDelegate(this.onShowTipPower);
                // Stage key = 80000 + 100*(group+1) + stage; group 1, stage 4 gives 80204.
                int key = 80000 + (100 * (index + 1)) + i;
                BattleClient.InstanceData data = Singleton<Table<BattleClient.InstanceData>>.me.GetById(key);
                UILabel label = PanelTools.Find<UILabel>(passGo, "DengJi");
                if (Singleton<UserData>.me.player.TeamLevel >= data.NeedLevel)
                {
                    label.gameObject.SetActive(false);
                    sprite.atlas = Game.Ins.m_atlasALlPrefab.atlasTrial;
                    UIEventListener.Get(passGo).onClick = new UIEventListener.VoidDelegate(this.OnSelectPassHandle);
                    starRoot.SetActive(true);
                    if (Singleton<UserData>.me.player.Instance.Instances.ContainsKey(key))
                    {
                        // Lights star j only if the stored star count for this stage is at least
                        // j, so a count of 2 shows stars 1 and 2.
                        for (int j = 1; j <= 3; j++)
                        {
                            if (j <= Singleton<UserData>.me.player.Instance.Instances[key])
                            {
                                PanelTools.FindChild(starRoot, j.ToString()).SetActive(true);
                            }
                            else
                            {
                                PanelTools.FindChild(starRoot, j.ToString()).SetActive(false);
                            }
                        }
                        // A sweep button appears only for stages cleared with at least one star;
                        // its handler receives the group and stage numbers.
                        if (Singleton<UserData>.me.player.Instance.Instances[key] > 0)
                        {
                            sweepBtn.SetActive(true);
                            new TrianBtn(sweepBtn, index, i, new Action<int, int>(this.OnSweepInstanceHandle));
                        }
                        else
                        {
                            sweepBtn.SetActive(false);
                        }
                    }
                    else
                    {
                        starRoot.SetActive(false);
                        sweepBtn.SetActive(false);
                    }
                }
                else
                {
                    label.gameObject.SetActive(true);
                    label.color = Utils.getRedColor();
                    label.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name455), data.NeedLevel);
                    sprite.atlas = Game.Ins.m_atlasALlPrefab.atlasTrialGrey;
                    UIEventListener.Get(passGo).onClick = new UIEventListener.VoidDelegate(this.onShowTipPower);
                    starRoot.SetActive(false);
                    sweepBtn.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Sweeps a cleared stage once, after checking VIP rank, vigour and remaining attempts in
        /// that order.
        /// </summary>
        private void OnSweepInstanceHandle(int curPassId, int index)
        {
            int key = 80000 + (100 * (curPassId + 1)) + index;
            if (Singleton<UserData>.me.player.Instance.Instances.ContainsKey(key))
            {
                // VIP below 5 cannot sweep at all, and VIP 5 to 7 can sweep only stages with all
                // three stars. These checks are skipped when the stage has no stored record.
                if (Singleton<UserData>.me.player.Vip < 5)
                {
                    GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name1062), 2);
                    return;
                }
                if ((Singleton<UserData>.me.player.Vip < 8) && (Singleton<UserData>.me.player.Instance.Instances[key] < 3))
                {
                    GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name1063), 2);
                    return;
                }
            }
            // When vigour falls short of the stage cost, the player is sent to the shop for a
            // vigour item if the bag has one, or to the vigour panel otherwise.
            if (Singleton<UserData>.me.player.Vigour.Value >= Singleton<Table<BattleClient.InstanceData>>.me.GetById(key).ConsumeVigour)
            {
                if (this.refTimes == 0)
                {
                    GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name75), 2);
                }
                else
                {
                    // Records the stage as the current instance before the sweep panel opens.
                    DataMgr.DataManager.getInstaceDescData().curretInstanceId = GameData.Ins.currentInsanceId = key;
                    Debuger.Log("id = " + GameData.Ins.currentInsanceId);
                    if (Singleton<UserData>.me.player.Vigour.Value < Singleton<Table<BattleClient.InstanceData>>.me.GetById(DataMgr.DataManager.getInstaceDescData().curretInstanceId).ConsumeVigour)
                    {
                        if (Singleton<BagList>.me.isHaveVigour())
                        {
                            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VigourGoodsBuy, null, true);
                        }
                        else
                        {
                            GameData.Ins.ShowVigourPanel();
                        }
                    }
                    else
                    {
                        GameData.Ins.LoveDialogIndex = 0;
                        GameData.Ins.currentInstanceSweepCount = 1;
                        DataMgr.DataManager.getInstaceDescData().isMultiTImes = false;
                        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.InstanceSweepPanel, null, true);
                        // Subscribes so that OnUpdateReftimesHandle refreshes the attempt count
                        // when the sweep reports back.
                        GlobalEventSet.SubscribeEvent(eEventType.UpdateXiuXingZhiDiEvent, new Subscriber(this.OnUpdateReftimesHandle), -1);
                    }
                }
            }
            else if (Singleton<BagList>.me.isHaveVigour())
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VigourGoodsBuy, null, true);
            }
            else
            {
                GameData.Ins.ShowVigourPanel();
            }
        }

        private bool OnUpdateReftimesHandle(SLG.EventArgs args)
        {
            // Calls removeEvent with a fixed id, then refreshes the count and stage display for
            // the selected group; returning true reports the event as handled.
            GlobalEventSet.me.removeEvent(0x2f);
            this.UpdateRefTimes(this.m_Index);
            return true;
        }

        private void onShowTipPower(GameObject go)
        {
            // Reads the stage number from the sixth character of the slot name, so "NanDu3" gives
            // 3; this works only for single-digit stage numbers.
            int key = 80000 + (100 * (this.m_Index + 1)) + int.Parse(go.name.Substring(5, 1));
            BattleClient.InstanceData data = Singleton<Table<BattleClient.InstanceData>>.me.GetById(key);
            string s = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name73), data.NeedLevel);
            GameData.Ins.ShowTips(s, 2);
        }

        /// <summary>
        /// Entering a stage needs enough vigour for its cost and at least one attempt left.
        /// </summary>
        private void OnSelectPassHandle(GameObject go)
        {
            if (Singleton<UserData>.me.player.Vigour.Value >= Singleton<Table<BattleClient.InstanceData>>.me.GetById(80000 + (100 * (this.m_Index + 1)) + int.Parse(go.name.Substring(5, 1))).ConsumeVigour)
            {
                if (this.refTimes == 0)
                {
                    GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name75), 2);
                }
                else
                {
                    // Hides the activity scene panel and records the group, stage, scene type and
                    // grid type before the instance description panel opens and reads them.
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.ActivityMainScenePanel, null, true);
                    GameData.Ins.SceneTypeEnum = EnumType.SceneTypeEnum.Battle_Result_To_GodAnimal;
                    DataMgr.DataManager.getActivityData().mSecondIndex = int.Parse(go.name.Substring(5, 1));
                    DataMgr.DataManager.getInstaceDescData().curretInstanceId = 80000 + (100 * (this.m_Index + 1)) + DataMgr.DataManager.getActivityData().mSecondIndex;
                    DataMgr.DataManager.getInstaceDescData().UpdateInstanceData();
                    DataMgr.DataManager.getGridData().m_gridType = GridType.GodAnimalGrid;
                    GameData.Ins.mCurrentInstanceType = 0;
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.InstanceDescPanel, null, true);
                }
            }
            else if (Singleton<BagList>.me.isHaveVigour())
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VigourGoodsBuy, null, true);
            }
            else
            {
                GameData.Ins.ShowVigourPanel();
            }
        }

        /// <summary>
        /// true shows the group's summary and hides its details; false does the opposite.
        /// </summary>
        public void SetState(bool b, int index)
        {
            this.m_MainViews[index].SetActive(b);
            this.m_Details[index].SetActive(!b);
        }

        /// <summary>
        /// Pressing an icon shows its tooltip with the quantity the player owns, 0 if the bag has
        /// none, and releasing hides it.
        /// </summary>
        private void onRewardPressHandle(GameObject go, bool b)
        {
            UiItemTips tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
            if (b)
            {
                BagItem component = go.GetComponent<BagItem>();
                Item item = Singleton<UiBagData>.me.GetItemDataById(component.ItemData.item.Id);
                int count = (item != null) ? item.count : 0;
                tips.Display(count, component.ItemData.item, go, 0, 0x28, false);
            }
            else
            {
                tips.Hide();
            }
        }
    }
}
