/*
 * Runs a 14-slot roulette panel in which a highlight effect steps around the slots and stops on
 * the server-chosen result. On show it asks the dial data for panel and slot info, places the
 * highlight on the player's stored roulette index and shows the single and five-roll diamond
 * costs. A roll click records the current slot in lastTemp and sends a roll request. BeginRoll or
 * BeginRollFive then turns the start and target slots into a path (pList), and update walks that
 * path one slot per timer tick, slowing down near the end. When the path ends, a single roll shows
 * rewards at once, while a five roll waits one second and chains the next of its five spins.
 */
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using Client;
using Newtonsoft.Json;
using Net.Data;
using Net;
using DataMgr;
using Item = Client.Data.Item;



namespace UI
{
    public class UIDial : PanelBase
    {
        UILabel labelEndTime;

        UIScrollView scroll;
        UIPanel logPanel;
        UILabel labelLog;
        GameObject effectSmall;
        /// <summary>
        /// Local positions of the slot objects UiBagItem1..N, where index equals slot number minus
        /// one; only the first allCount (14) entries are filled.
        /// </summary>
        Vector3[] vecPos = new Vector3[15];
        /// <summary>
        /// True while a spin animation runs; it blocks roll clicks and the gallery button, and it
        /// drives the stepping in update.
        /// </summary>
        private bool canRoll;
        /// <summary>
        /// Slot index the highlight stood on before the current spin; each path starts one step
        /// after it.
        /// </summary>
        private int lastTemp;

        /// <summary>
        /// Back button and top-bar plus buttons; update disables them on every frame of a spin, and
        /// they are re-enabled when the draw finishes.
        /// </summary>
        private BoxCollider backColiider;
        private BoxCollider coinCollider;
        private BoxCollider diamondCollider;
        private BoxCollider vigourC0llider;

        private const PanelID id = PanelID.DialMain;
        public override PanelID GetPanelID()
        {
            return PanelID.DialMain;
        }

        public override string GetResPath()
        {
            return "UIDial.prefab";
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/Button_Back");
            m_tex = PanelTools.Find<UITexture>(Root, "Bg/BgPic");
            Singleton<ResourceManager>.me.SetTexture(m_tex, "UiTexUseCode/Mission/BgMission", "BgMission");

            labelEndTime = PanelTools.FindChild<UILabel>(Root, "EndTime");

            scroll = PanelTools.Find<UIScrollView>(Root, "XiaoXi/ScrollViewBody/ScrollView");
            logPanel = PanelTools.Find<UIPanel>(Root, "XiaoXi/ScrollViewBody/ScrollView");

            objOneRoll = PanelTools.FindChild(Root, "PuTongXuYuan");
            objFiveRoll = PanelTools.FindChild(Root, "GaoJiXuYuan");
            objFiveRollShow = PanelTools.FindChild(Root, "XuYuanWuCi");

            objMianFei = PanelTools.Find(Root, "PuTongXuYuan/MianFei");
            objNeedDiamond = PanelTools.Find(Root, "PuTongXuYuan/NeedDiamond");
            labelNeedDiamond = PanelTools.Find<UILabel>(Root, "PuTongXuYuan/NeedDiamond");
            labelFiveNeedDiamond = PanelTools.Find<UILabel>(Root, "GaoJiXuYuan/NeedDiamond");

            labelFiveLogs = PanelTools.Find<UILabel>(Root, "XuYuanWuCi/ScrollViewBody/ScrollView/Log");

            // Four star objects under the first slot; SetFirstStar keeps only one of them active.
            for (int i = 0; i < 4; i++)
            {
                objStars[i] = PanelTools.Find(Root, "ZhuanPan/Item1/Star/Star" + (i + 1));
            }

            UIEventListener.Get(PanelTools.Find(Root, "XuYuanWuCi/TiaoGuo")).onClick = FiveSkipClickHandle;
            UIEventListener.Get(objOneRoll).onClick = NormalDialClickHandle;
            UIEventListener.Get(objFiveRoll).onClick = HighDialClickHandle;

            labelLog = PanelTools.Find<UILabel>(Root, "XiaoXi/ScrollViewBody/ScrollView/Log");

            backColiider = PanelTools.Find<BoxCollider>(Root, "AnchorTopLeft/Button_Back");
            coinCollider = PanelTools.Find<BoxCollider>(Root, "UiTopMoney/CoinSprite/JiaSprite");
            diamondCollider = PanelTools.Find<BoxCollider>(Root, "UiTopMoney/DiamoadSprite/JiaSprite");
            vigourC0llider = PanelTools.Find<BoxCollider>(Root, "UiTopMoney/VigourSprite/JiaSprite");


            // _itemGameObjectList index i is slot i+1, the same mapping vecPos and UpdateIconInfo
            // use.
            for (int i = 0; i < allCount; i++)
            {
                vecPos[i] = PanelTools.Find(Root, "ZhuanPan/UiBagItem" + (i + 1)).transform.localPosition;
                _itemGameObjectList.Add(PanelTools.Find(Root, "ZhuanPan/UiBagItem" + (i + 1)));
            }

            effectSmall = PanelTools.Find(Root, "ZhuanPan/small");

            UIEventListener.Get(PanelTools.Find(Root, "ChaKanTuJian")).onClick = OpenTuJianPanel;

            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            mDepthCount++;
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(PanelTools.Find(Root, "XiaoXi/ScrollViewBody/ScrollView"));
            mDepthCount++;
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(PanelTools.Find(Root, "XuYuanWuCi/ScrollViewBody/ScrollView"));
            // Starts with the five-roll log hidden and both roll buttons visible.
            SetShowFivePanel(false);
            UpdateDailyTime();
            // Clears any spin cut off by hiding, so clicks are accepted again.
            canRoll = false;
            UpdateTimePoint();

            DataMgr.DataManager.getDialData().SendPanelOpen();
            DataMgr.DataManager.getDialData().SendRoulItemInfo();
            // The highlight is placed from the locally stored index before any server reply
            // arrives.
            ResetPosition();
            ConfEvent _ConfEvent = DataMgr.DataManager.getNewActivityData().cfDail;
            if (_ConfEvent != null)
            {
				labelNeedDiamond.text = _ConfEvent.NeedDiamond.ToString();
                // The five-roll cost is five times the single cost, e.g. 20 becomes 100.
                labelFiveNeedDiamond.text = (_ConfEvent.NeedDiamond * 5).ToString();
            }
            else {
                Debug.LogWarning("onShow:cfDail is null!");
            }
        }


        void SetShowFivePanel(bool show)
        {
            objFiveRollShow.SetActive(show);
            objOneRoll.SetActive(!show);
            objFiveRoll.SetActive(!show);
        }

        void OpenTuJianPanel(GameObject go)
        {
            // Ignored mid-spin or when the dial config is absent, because the config's CardId is
            // needed below.
            if (canRoll || DataMgr.DataManager.getNewActivityData().cfDail == null)
            {
                return;
            }
            SetVisible(false);
            HeroTuJianData _cardData = DataMgr.DataManager.getHeroTuJianData();
            int _star = DataMgr.DataManager.getNewActivityData().cfDail.CardId;
            _cardData.InitCardData(_star);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.HeroTuJian, null, true);
        }
        /// <summary>
        /// Fills each of the allCount slots from info, which therefore needs at least 14 entries.
        /// RewardType 3 takes its icon and item straight from info. RewardType 2 shows the config
        /// card with IsCard set and count 1, so OnItemPress shows card tips. Other slots at index
        /// 1, 4, 6 and 8 show the config CardId as a plain item. Every remaining slot shows the
        /// first item of its drop entry.
        /// </summary>
        public void UpdateIconInfo(RoulItemInfo[] info)
        {
            for (int i = 0; i < allCount; i++)
            {
                Item _item = new Item();
                if (info[i].RewardType == 3)
                {
                    UISprite _icon = _itemGameObjectList[i].transform.FindChild("ItemIcon").GetComponent<UISprite>();
                    ParameterDef.SetHeadAtlasFromIcon(_icon, info[i].Icon, false);
                    _item = Utils.CreateClientItem(1, info[i].Id, info[i].ItemName, info[i].Icon, info[i].RewardType, true);
                }
                else if (info[i].RewardType == 2)
                {
                    _item.item = Singleton<Table<ItemData>>.me.GetById(DataMgr.DataManager.getNewActivityData().cfDail.CardId);
                    _item.IsCard = true;
                    _item.count = 1;

                }
                else if (i == 1 | i == 4 | i == 6 | i == 8)
                {
                    _item.item = Singleton<Table<ItemData>>.me.GetById(DataMgr.DataManager.getNewActivityData().cfDail.CardId);
                }
                else
                {
                    DropItemData _drop = Singleton<Table<DropItemData>>.me.GetById(info[i].DropId);
                    _item.item = Singleton<Table<ItemData>>.me.GetById(_drop.Items[0]);
                }
                BagItem _bagItem = _itemGameObjectList[i].GetComponent<BagItem>();
                _bagItem.InitShow(_item);
                _bagItem.MyNameLabel.gameObject.SetActive(true);
                _bagItem.MyNameLabel.text = info[i].ItemName;
                // Holding a slot shows its tips, and releasing hides them.
                UIEventListener.Get(_itemGameObjectList[i]).onPress = OnItemPress;
            }
            CardTableData data = Singleton<Table<CardTableData>>.me.GetById(DataMgr.DataManager.getNewActivityData().cfDail.CardId);
            // The star row reflects the Star value of the config card.
            SetFirstStar(data.Star);
        }

        /// <summary>
        /// On press, a card with count 1 gets card tips at its table level, and any other item gets
        /// item tips with the player's bag count (0 when the id is not in the bag). On release,
        /// both tip panels are hidden.
        /// </summary>
        void OnItemPress(GameObject go, bool boolen)
        {
            Item item = go.GetComponent<BagItem>().ItemData;
            tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
            tipscard = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
            if (boolen)
            {
                if (item.IsCard && item.count == 1)
                {
                    var tabCardInfo = Singleton<Table<CardTableData>>.me.GetById(item.item.Id);
                    tipscard.Display(tabCardInfo, tabCardInfo.Level, go, 120);
                }
                else
                {
                    int count = Singleton<UserData>.me.player.Bag.Item.ContainsKey(item.item.Id) ? Singleton<UserData>.me.player.Bag.Item[item.item.Id] : 0;
                    tips.Display(count, item.item, go, 0, 40, true);
                }
            }
            else
            {
                tips.Hide();
                tipscard.Hide();
            }
        }


        /// <summary>
        /// Shows only the star whose number equals starcount; e.g. 3 shows Star3 alone, and a value
        /// outside 1..4 hides all four.
        /// </summary>
        void SetFirstStar(int starcount)
        {
            for (int i = 0; i < 4; i++)
            {
                if (i + 1 == starcount)
                {
                    objStars[i].SetActive(true);
                }
                else
                {
                    objStars[i].SetActive(false);
                }
            }
        }

        protected override void onHide()
        {
            base.onHide();
            canRoll = false;
            // Stops the countdown handler while the panel is hidden.
            Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
        }

        void ResetPosition()
        {
            int temp = Singleton<UserData>.me.player.Event.Roulette.Index;
            SetPosition(temp);
        }


        void SetPosition(int pIndex)
        {
            // Roulette indices are 1-based slot numbers, so slot 1 maps to vecPos[0].
            effectSmall.transform.localPosition = vecPos[pIndex - 1];
        }

        void UpdateTimePoint()
        {
            // Removing before adding keeps repeated shows from stacking duplicate handlers.
            Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
            Game.Ins.UpdateCDTimeDo += UpdateActivityTime;
            Game.Ins.InvokeRepet();
        }

        void UpdateActivityTime()
        {
            // Remaining seconds are the activity end time minus the current server time.
            long restTime = DataMgr.DataManager.getNewActivityData().GetActiviyEndTime(ActivityType.Dial) - Singleton<ServerTime>.me.serverTime;
            labelEndTime.text = Singleton<StringManager>.me.GetById(StringIndex.Name962) + Utils.GetTimeActivity(restTime);
        }

        /// <summary>
        /// Reads the dial data's logs as a ring: first from firstIndex to the end, then from 0 up
        /// to _temp. On a single roll _temp equals firstIndex, so the whole ring is shown. On a
        /// five roll, the last 5 - fiveIndex entries before firstIndex are held back until their
        /// spins have animated. E.g. with firstIndex 7 and fiveIndex 2, _temp is 4, so entries 4 to
        /// 6 stay hidden. Empty entries are skipped.
        /// </summary>
        public void UpdateLogs()
        {
            int _temp = DataMgr.DataManager.getDialData().m_DialType == DialRollType.One ? DataMgr.DataManager.getDialData().firstIndex : DataMgr.DataManager.getDialData().firstIndex - 5 + fiveIndex;
            string str = string.Empty;
            for (int i = DataMgr.DataManager.getDialData().logs.Length, j = DataMgr.DataManager.getDialData().firstIndex; j < i; j++)
            {
                string log = DataMgr.DataManager.getDialData().logs[j];
                if (log.Equals(string.Empty))
                {
                    continue;
                }
                str += j == DataMgr.DataManager.getDialData().firstIndex ? log : "\n" + log;
            }
            for (int i = 0; i < _temp; i++)
            {
                string log = DataMgr.DataManager.getDialData().logs[i];
                if (log.Equals(string.Empty))
                {
                    continue;
                }
                str += "\n" + log;
            }
            labelLog.text = str;

            // After the reset, text taller than the clip panel is dragged to the bottom so that
            // the last lines stay visible.
            scroll.ResetPosition();
            if (labelLog.height > logPanel.height)
            {
                scroll.SetDragAmount(0, 1, false);
            }
        }

        void UpdateFiveShow()
        {
            SetShowFivePanel(true);
            string str = string.Empty;
            // One line is written for each five-roll spin already shown, using the Name1122 prefix
            // format and that spin's Info text.
            for (int i = 0; i < fiveIndex; i++)
            {
                str += string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1122), Utils.ConvertToChinese("0" + (i + 1))) + DataMgr.DataManager.getDialData().m_FiveRoulettes[i].Info;//第一次: 
                str += i == fiveIndex - 1 ? string.Empty : "\n";
            }
            labelFiveLogs.text = str;
        }

        public void UpdateDailyTime()
        {
            // A positive daily count shows the free label, and otherwise the diamond cost is
            // shown.
            if (DataMgr.DataManager.getDialData().GetDailyTime() > 0)
            {
                objMianFei.SetActive(true);
                objNeedDiamond.SetActive(false);
            }
            else
            {
                objMianFei.SetActive(false);
                objNeedDiamond.SetActive(true);
            }
        }

        /// <summary>
        /// Ends a single roll by refreshing the log. If the reward list is empty, only the top-bar
        /// colliders are restored. Otherwise the reward panel is rebuilt, the sound is played and
        /// the view switches to that panel.
        /// </summary>
        public void PlayDrawOver()
        {
            UpdateLogs();
            if (DataMgr.DataManager.getRewardBaseData().mItemList.Count == 0)
            {
                // If there are no rewards, the top-bar colliders turned off during the spin are
                // turned back on here.
                backColiider.enabled = true;
                coinCollider.enabled = true;
                diamondCollider.enabled = true;
                vigourC0llider.enabled = true;
                return;
            }
            UIRewardBase _ui = PanelManage.me.GetPanel<UIRewardBase>(PanelID.RewardBase);
            _ui.ClearUI();
            _ui.UpdateUIList();
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound, false, false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.RewardBase,null, true);
            backColiider.enabled = true;
            coinCollider.enabled = true;
            diamondCollider.enabled = true;
            vigourC0llider.enabled = true;
        }

        void NormalDialClickHandle(GameObject go)
        {
            if (canRoll)
            {
                return;
            }
            // Request type 1 is sent when no daily count is left, and type 2 while a count
            // remains. In both cases the current index is saved first so that the spin path starts
            // from the slot shown now.
            if (DataMgr.DataManager.getDialData().GetDailyTime() <= 0)
            {
                lastTemp = Singleton<UserData>.me.player.Event.Roulette.Index;
                DataMgr.DataManager.getDialData().SendClickRoll(1);
            }
            else
            {
                lastTemp = Singleton<UserData>.me.player.Event.Roulette.Index;
                DataMgr.DataManager.getDialData().SendClickRoll(2);
            }
            
        }

        void HighDialClickHandle(GameObject go)
        {
            if (canRoll)
            {
                return;
            }
            lastTemp = Singleton<UserData>.me.player.Event.Roulette.Index;
            // Type 3 is the five-roll request, and it starts from the current slot in the same
            // way.
            DataMgr.DataManager.getDialData().SendClickRoll(3);
        }

        void FiveSkipClickHandle(GameObject go)
        {
            // Only read by update during a five-roll spin.
            isSkip = true;
        }
        #region 开始滚动
        /// <summary>
        /// Builds the path from lastTemp to the target index. It makes 2 laps when the target is
        /// not behind the start, and 3 laps when it is. Numbers map onto 1..14, with multiples of
        /// 14 becoming 14. E.g. start 3 and target 5 gives i from 4 to 33, which is 30 steps ending
        /// on 33 % 14 = 5. Start 10 and target 2 gives i from 11 to 44, which is 34 steps ending on
        /// 2. With slots 1..14 the path is always at least 28 steps long.
        /// </summary>
        public void BeginRoll()
        {
            int temp = Singleton<UserData>.me.player.Event.Roulette.Index;
            pList.Clear();
            int forLenth = lastTemp <= temp ? 2 : 3;
            for (int i = lastTemp + 1; i <= forLenth * allCount + temp; i++)
            {
                int value = i % allCount == 0 ? allCount : i % allCount;
                pList.Add(value);
            }
            canRoll = true;
            ncountTime = 0;
            countIndex = 0;
            // Phase bounds on countIndex: steps 0 to 19, then up to Count-6, then the last six
            // steps. Since Count is at least 28, Count-6 is never below 20.
            param_1 = new int[] { 0, 20, pList.Count - 6, pList.Count };//取整 总数  6
        }

        /// <summary>
        /// Called once per spin of a five roll. The call with fiveIndex 0 resets the skip flag and
        /// the log and shows the five panel. Later calls first list the spins already done. The
        /// call reached with fiveIndex 5 finishes the sequence.
        /// </summary>
        public void BeginRollFive()
        {
            if (fiveIndex == 0)
            {
                isSkip = false;
                labelFiveLogs.text = string.Empty;
                SetShowFivePanel(true);
            }
            if (fiveIndex > 0)
            {
                UpdateFiveShow();
                UpdateLogs();
            }
            if (fiveIndex >= 5)
            {
                // Reset so the next five roll starts from its first result.
                fiveIndex = 0;
                if (DataMgr.DataManager.getRewardBaseData().mItemList.Count == 0)
                {
                    SetShowFivePanel(false);
                    backColiider.enabled = true;
                    coinCollider.enabled = true;
                    diamondCollider.enabled = true;
                    vigourC0llider.enabled = true;
                    return;
                }
                UIRewardBase _ui = PanelManage.me.GetPanel<UIRewardBase>(PanelID.RewardBase);
                // Gives the reward panel a callback that hides the five-roll view.
                _ui.deleClick = () => { SetShowFivePanel(false); };
                _ui.ClearUI();
                _ui.UpdateUIList();
                SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound, false, false);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.RewardBase, null, true);
                backColiider.enabled = true;
                coinCollider.enabled = true;
                diamondCollider.enabled = true;
                vigourC0llider.enabled = true;
                return;
            }
            // The target comes from the five results in order, and fiveIndex selects the current
            // one.
            int temp = DataMgr.DataManager.getDialData().m_FiveRoulettes[fiveIndex].Index;
            pList.Clear();
            // lastTemp is moved forward to this target once the path is built, so each spin of
            // the five starts from where the previous one stopped.
            int forLenth = lastTemp <= temp ? 2 : 3;
            for (int i = lastTemp + 1; i <= forLenth * allCount + temp; i++)
            {
                int value = i % allCount == 0 ? allCount : i % allCount;
                pList.Add(value);
            }
            lastTemp = temp;
            canRoll = true;
            ncountTime = 0;
            countIndex = 0;
            param_1 = new int[] { 0, 20, pList.Count - 6, pList.Count };//取整 总数  6
            // Advanced only after the path is built, so the next call handles the following
            // result.
            fiveIndex++;
        }

        public override void update()
        {
            base.update();
            if (canRoll)
            {
                // Counts down the delay before the next highlight step.
                ncountTime -= Time.deltaTime;
                backColiider.enabled = false;
                coinCollider.enabled = false;
                diamondCollider.enabled = false;
                vigourC0llider.enabled = false;
                {
                    // A skip during a five roll stops the animation and sets fiveIndex to 5.
                    // BeginRollFive then goes straight to its finishing branch, and the highlight
                    // jumps to the stored index.
                    if (DataMgr.DataManager.getDialData().m_DialType == DialRollType.Five && isSkip)
                    {
                        canRoll = false;
                        canwait = false;
                        fiveIndex = 5;
                        BeginRollFive();
                        ResetPosition();
                        return;
                    }
                }
                if (ncountTime <= 0)
                {
                    // Picks the delay for the current phase: 0.05s for the first 20 steps, 0.1s in
                    // the middle and 0.3s for the last six, which gives the slow-down.
                    for (int i = 0; i < param_1.Length - 1; i++)
                    {
                        if (countIndex >= param_1[i] && countIndex < param_1[i + 1])
                        {
                            ncountTime = param_2[i + 1];
                            break;
                        }
                    }
                    SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0036", AudioManager.ChannelName.Sound, false, false);
                    SetPosition(pList[countIndex]);
                    countIndex++;
                    // Once the path ends, a single roll finishes now, while a five roll waits one
                    // second before the next spin.
                    if (countIndex >= pList.Count)
                    {
                        canRoll = false;
                        if (DataMgr.DataManager.getDialData().m_DialType == DialRollType.One)
                        {
                            PlayDrawOver();
                        }
                        else
                        {
                            canwait = true;
                            param_five_wait = 1f;
                        }
                    }
                }
            }
            // After the one-second pause, BeginRollFive is called again, either for the next spin
            // or for the finish.
            if (canwait)
            {
                if (param_five_wait > 0)
                {
                    param_five_wait -= Time.deltaTime;
                }
                else
                {
                    param_five_wait = 0f;
                    canwait = false;
                    BeginRollFive();
                }
            }
        }
        #endregion

        /// <summary>
        /// Number of slots on the wheel; the path arithmetic and the slot loops depend on it.
        /// </summary>
        int allCount = 14;
        List<int> pList = new List<int>();
        List<GameObject> _itemGameObjectList = new List<GameObject>();
        /// <summary>
        /// Number of five-roll spins already started, from 0 to 5.
        /// </summary>
        int fiveIndex;
        // 一次抽取相关
        GameObject objOneRoll;
        GameObject objFiveRoll;
        GameObject objFiveRollShow;
        GameObject[] objStars = new GameObject[4];
        GameObject objMianFei;
        GameObject objNeedDiamond;
        UILabel labelNeedDiamond;
        UILabel labelFiveNeedDiamond;
        UILabel labelFiveLogs;
        bool isSkip;
        UiItemTips tips;
        UiHeadTips tipscard;
        /// <summary>
        /// Replaced at the start of each spin with the phase bounds.
        /// </summary>
        int[] param_1 = new int[3];
        /// <summary>
        /// Step delays in seconds, read at index phase + 1, so entry 0 is never used.
        /// </summary>
        float[] param_2 = new float[] { 0f, 0.05f, 0.1f, 0.3f };
        //结束倒数时间
        float param_five_wait = 1f;
        //每次运行倒计时 
        float ncountTime;
        //每次运行程度计数 
        int countIndex;
        bool canwait;
        private UITexture m_tex;
    }
}
