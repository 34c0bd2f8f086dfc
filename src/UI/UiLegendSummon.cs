/*
 * Runs the summoning event panel by showing reward tiers, a twelve-slot reward wheel, the token
 * count and luck, and the coin, diamond and vigour totals. onShow rebuilds the tier rows and wheel
 * slots, queries the token count and re-enables the draw buttons. A draw button checks the count
 * parsed from summonNum, sends the draw request and locks both buttons. onBuyHandle then maps each
 * returned message to a wheel slot, queues the sorted slots in rewardIndex and starts the first
 * spin through turn. update advances the highlight frame by frame, chains spins from the queue and
 * finally calls ShowTurnRewards, which fills the shared mail and card reward lists and switches to
 * the mail reward panel.
 */
using UnityEngine;
using UI;
using System.Collections.Generic;
using Common;
using Net.Data;
using Net;
using Client.Data;
using DataMgr;
using Newtonsoft.Json;
using Client;
using Card = Net.Data.Card;

namespace UI
{
    /// <summary>
    /// Panel for the summoning event: draws tokens through the server, then animates a twelve-slot
    /// wheel once per returned reward before showing the results.
    /// </summary>
    public class UiLegendSummon : PanelBase
    {
        #region 传奇召唤
        //奖励条
        public GameObject rewardTimesScroll;
        /// <summary>
        /// Parent of the LegendBoxItem rows; UpdateRewardsUI stacks them by hand using this grid's
        /// cellHeight.
        /// </summary>
        public GameObject rewardTimesGrid;

        //显示“还剩多少次超级唤醒”
        public UILabel rewardTimesLabel;

        //转转盘
        public GameObject turnItemList;

        /// <summary>
        /// Tracks every tier row created by UpdateRewardsUI so ClearRewardItems can destroy them
        /// before the next rebuild.
        /// </summary>
        public List<GameObject> itemArr;

        /// <summary>
        /// Prefab for one tier row, taken from prefabs[1] in Initimp.
        /// </summary>
        public GameObject legendBoxItem;

        //传奇召唤背包LegendRewardsItem
        public GameObject legendRewardsItem;

        //传奇召唤按钮
        public GameObject buy1;
        /// <summary>
        /// The ten-draw button; while a spin runs, both buttons are disabled and their click
        /// handlers are set to null.
        /// </summary>
        public GameObject buy10;

        //传奇召唤幸运值和次数
        public UILabel summonNum;
        /// <summary>
        /// Shows the luck value from the last ACK_SUPERCAST_ITEMCOUNT reply.
        /// </summary>
        public UILabel luckNum;

        //点击召唤符不足时租赁的UiShopBuy
        public GameObject uiShopBuy;
        /// <summary>
        /// Opens uiShopBuy directly with a count of 1.
        /// </summary>
        public GameObject shopBuyBtn;
        /// <summary>
        /// The LegendSummonShopBuy component on uiShopBuy; its summonNum label is also written by
        /// onCheckHandle.
        /// </summary>
        public LegendSummonShopBuy shopBuyItem;

        //更新文本
        private UILabel coinTxt;
        /// <summary>
        /// Top-bar totals, rewritten by updateNum on every frame.
        /// </summary>
        private UILabel diamondTxt;
        private UILabel vigourTxt;

        /// <summary>
        /// Tweens that updateNum restarts when the main UI data flags a coin or vigour change.
        /// </summary>
        private UITweener _cointxt;
        private UITweener _vigourtxt;
        private UITweener _diamondtxt;

        /// <summary>
        /// Confirmation dialog shown when tokens are short; OK closes it and opens uiShopBuy, while
        /// the back button only closes it.
        /// </summary>
        private GameObject tip;
        private GameObject ok;
        private GameObject cancel;

        /// <summary>
        /// Receives the event's month/day range from ShowLeftTime.
        /// </summary>
        private UILabel timeLabel;

        #endregion

        /// <summary>
        /// Returned by GetPanelID.
        /// </summary>
        private PanelID id = PanelID.LegendSummon;

        #region 传奇召唤
        /// <summary>
        /// The twelve wheel slot objects; list index equals slot index, the value that setSelect,
        /// setFinal and rewardIndex all use.
        /// </summary>
        public List<GameObject> turnItemArr;

        /// <summary>
        /// Step counter of the current spin; the highlighted slot is turnIndex % 12.
        /// </summary>
        private int turnIndex;
        /// <summary>
        /// Step count at which the current spin stops; the spin lands on slot (turnCounts - 1) %
        /// 12.
        /// </summary>
        private int turnCounts;

        /// <summary>
        /// While true, update refreshes only the top-bar numbers and skips the wheel animation.
        /// </summary>
        public bool stopTurn = true;

        /// <summary>
        /// Frames since the last turn call; a step happens only when this is divisible by 4 on fast
        /// steps or by 25 on slow steps.
        /// </summary>
        private int timeCount;

        /// <summary>
        /// Slot the current spin lands on; the next spin's target is offset from it.
        /// </summary>
        private int oldReward = -1;

        /// <summary>
        /// Frames waited after a stop before the next queued spin starts; turn resets it to 0.
        /// </summary>
        private int delayCount;

        /// <summary>
        /// Frames counted after the last queued spin stops; reset only in onBuyHandle, so it stays
        /// 0 through intermediate stops.
        /// </summary>
        private int firstDelayCount;

        /// <summary>
        /// Set when a draw's spin sequence starts and cleared once results are shown, so the
        /// end-of-sequence branch runs only once.
        /// </summary>
        private bool isFirstTurn;

        /// <summary>
        /// Queue of wheel slots still to spin to; the head is removed each time a spin starts.
        /// </summary>
        public List<int> rewardIndex;

        /// <summary>
        /// Raw messages from the last draw reply, kept until the wheel finishes so ShowTurnRewards
        /// can read them.
        /// </summary>
        private List<MsgData> TurnRewardDatas;

        #endregion

        #region 面板通用属性

        /// <summary>
        /// Identifies this panel to the panel manager.
        /// </summary>
        public override PanelID GetPanelID()
        {
            return id;
        }

        /// <summary>
        /// Prefab path for the panel's root.
        /// </summary>
        public override string GetResPath()
        {
            return "UiLegendSummon.prefab";
        }

        #endregion

        #region 面板初始化

        /// <summary>
        /// Needs prefabs to hold at least three entries, since indexes 1 and 2 are read, and must
        /// run before onShow, which uses the lists and labels created here.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            rewardIndex = new List<int>();

            //奖励条
            legendBoxItem = prefabs[1];

            //传奇召唤背包LegendRewardsItem
            legendRewardsItem = prefabs[2];

            // Starting empty means the first ClearRewardItems and ClearTurnItems calls have
            // nothing to destroy.
            itemArr = new List<GameObject>();
            turnItemArr = new List<GameObject>();

            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");

            //奖励条
            rewardTimesScroll = PanelTools.Find(Root, "scrollView");
            rewardTimesGrid = PanelTools.Find(Root, "scrollView/Grid");

            rewardTimesLabel = PanelTools.Find<UILabel>(Root, "scrollNumBg/num");

            summonNum = PanelTools.Find<UILabel>(Root, "buyBtn/num");

            shopBuyBtn = PanelTools.Find(Root, "buyBtn/click");
            // The token "buy" button opens the shop popup without first going through the tip
            // dialog.
            UIEventListener.Get(shopBuyBtn).onClick = onShowShopBuy;

            luckNum = PanelTools.Find<UILabel>(Root, "luckLabel/num");

            buy1 = PanelTools.Find(Root, "buy1Btn");
            buy10 = PanelTools.Find(Root, "buy10Btn");

            turnItemList = PanelTools.Find(Root, "ItemList");

            // The same handler pairs are set to null in DrawOnce and Draw10Times and reassigned in
            // update and ResetTurnTabel.
            UIEventListener.Get(buy1).onClick = DrawOnce;
            UIEventListener.Get(buy10).onClick = Draw10Times;

            uiShopBuy = PanelTools.Find(Root, "UiShopBuy");
            // The shop popup is found once here and then toggled with SetActive.
            shopBuyItem = uiShopBuy.GetComponent<LegendSummonShopBuy>();

            timeLabel = PanelTools.Find<UILabel>(Root, "AnchorTop/CountDown/countdownLabel");

            coinTxt = PanelTools.Find<UILabel>(Root, "AnchorTop/TopArea/CoinSprite/BgSprite/Label");
            diamondTxt = PanelTools.Find<UILabel>(Root, "AnchorTop/TopArea/DiamoadSprite/BgSprite/Label");
            vigourTxt = PanelTools.Find<UILabel>(Root, "AnchorTop/TopArea/VigourSprite/BgSprite/Label");

            // Each label is expected to carry a UITweener; updateNum calls these without null
            // checks.
            _cointxt = coinTxt.GetComponent<UITweener>();
            _vigourtxt = vigourTxt.GetComponent<UITweener>();
            _diamondtxt = diamondTxt.GetComponent<UITweener>();

            UIEventListener.Get(PanelTools.Find(Root, "AnchorTop/TopArea/CoinSprite/JiaSprite")).onClick = ShowDiamondtoCoin;
            UIEventListener.Get(PanelTools.Find(Root, "AnchorTop/TopArea/VigourSprite/JiaSprite")).onClick = ShowDiamondtoVigour;
            UIEventListener.Get(PanelTools.Find(Root, "AnchorTop/TopArea/DiamoadSprite/JiaSprite")).onClick = ShowDiamondChongzhi;

            // The tip reuses the diamond-to-vigour dialog's layout under this panel.
            tip = PanelTools.Find(Root, "UiDiamondToVigour");
            cancel = PanelTools.Find(Root, "UiDiamondToVigour/ButtonBack");
            ok = PanelTools.Find(Root, "UiDiamondToVigour/Button1");
            UIEventListener.Get(cancel).onClick = OnCancel;
            UIEventListener.Get(ok).onClick = OnOk;

            // Starts hidden; only DrawOnce and Draw10Times show it, when tokens are short.
            tip.SetActive(false);
        }

        /// <summary>
        /// shopBuyItem was already given the draw size by DrawOnce or Draw10Times before the tip
        /// appeared, so the popup opens with that setting.
        /// </summary>
        void OnOk(GameObject go)
        {
            tip.SetActive(false);
            uiShopBuy.SetActive(true);
        }

        void OnCancel(GameObject go)
        {
            tip.SetActive(false);
        }



        /// <summary>
        /// Switches to the coin exchange panel; the looked-up panel instance is not used
        /// afterwards.
        /// </summary>
        private void ShowDiamondtoCoin(GameObject go)
        {
            UiDiamondToCoin c = PanelManage.me.GetPanel<UiDiamondToCoin>(PanelID.ChangeToCoin);
            if (c != null)
            {
            }
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChangeToCoin);
        }


        public void ShowLeftTime(ActivitySingleData _d)
        {
            // OpenTime must hold "start~end", with both halves parseable by Convert.ToDateTime;
            // without a '~', time[1] throws IndexOutOfRangeException.
            string[] time = _d.OpenTime.Split('~');
            System.DateTime startime = System.Convert.ToDateTime(time[0]);
            System.DateTime endtime = System.Convert.ToDateTime(time[1]);
            // Only month and day are shown, so a range printed as 3/1-3/7 carries no year or time
            // of day.
            timeLabel.text = string.Format("{0}/{1}-{2}/{3}", startime.Month, startime.Day, endtime.Month, endtime.Day);
        }


        private void ShowDiamondtoVigour(GameObject go)
        {
            GameData.Ins.ShowVigourPanel();
        }

        /// <summary>
        /// Hides this panel, then opens the VIP panel; the flag passed to SetisInDetails is true
        /// unless the clicked object's name contains "Vip", and the plus sprite here is named
        /// JiaSprite.
        /// </summary>
        private void ShowDiamondChongzhi(GameObject go)
        {
            SetVisible(false);
            PanelManage.me.GetPanel<UiVip>(PanelID.VipPanel).SetisInDetails(!go.name.Contains("Vip"));
            PanelManage.me.BackPrevPanelIDDel(PanelID.ActivitySaintSeiya);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VipPanel);
        }


        void onShowShopBuy(GameObject go)
        {
            // Opens the shop popup for a single-token purchase.
            uiShopBuy.SetActive(true);
            shopBuyItem.init(1);
        }

        /// <summary>
        /// 刷新ui
        /// </summary>
        public void UpdateUI()
        {
            // Sets the depth of the scroll view, shop popup and tip before the tier rows and wheel
            // slots are rebuilt.
            Singleton<GameUIManager>.me.SetUIPanelDepth(rewardTimesScroll);
            Singleton<GameUIManager>.me.SetUIPanelDepth(uiShopBuy);
            Singleton<GameUIManager>.me.SetUIPanelDepth(tip);

            UpdateRewardsUI();
            UpdateTurnTable();
        }

        /// <summary>
        /// 刷新抽奖奖励
        /// </summary>
        public void UpdateRewardsUI()
        {
            // Only the first activity of type Other whose Id equals LegendSummonID is used; if
            // none matches, no rows are built and timeLabel keeps its old text.
            List<ActivitySingleData> ActivityArr = DataManager.getAllActivityData().GetDataByAllActvityType(AllActivityType.Other);
            float cellheight = rewardTimesGrid.GetComponent<UIGrid>().cellHeight;
            // Clearing first matters because this method is also handed as the refresh callback
            // after every draw; without it, rows would pile up.
            ClearRewardItems();
            for (int i = 0; i < ActivityArr.Count; i++)
            {
                string id = ActivityArr[i].Id;
                if (id == UiAllActivity.LegendSummonID)
                {
                    //显示活动时间
                    ShowLeftTime(ActivityArr[i]);
                    ActivityRewardData[] taskArr = ActivityArr[i].Tasks;
                    for (int j = 0; j < taskArr.Length; j++)
                    {
                        GameObject go = PanelTools.AddChild(rewardTimesGrid, legendBoxItem);
                        // Rows sit one cellHeight apart going down; with cellHeight 100, row j = 2
                        // is placed at y = -200.
                        go.transform.localPosition = new Vector3(0, -j * cellheight);
                        LegendBoxItem boxItem = go.GetComponent<LegendBoxItem>();
                        boxItem.Id = taskArr[j].Id;
                        ActivityData ad = DataManager.getAllActivityData().GetActivityTableData(id, taskArr[j].Id);
                        boxItem.init(taskArr[j], ad);
                        // Recorded so the next ClearRewardItems destroys it.
                        itemArr.Add(go);
                    }
                    break;
                }
            }

            // Scrolls back to the top after the rows are rebuilt.
            rewardTimesScroll.GetComponent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// 刷新背包转盘奖励 0-1、2-3、5-7、11-10、9-8、6-4
        /// </summary>
        public void UpdateTurnTable()
        {
            // Destroys the previous twelve slots so turnItemArr again holds exactly twelve
            // entries, indexed by slot.
            ClearTurnItems();
            // Twelve screen positions around the wheel's border; order below maps wheel slot i to
            // a position so slots run clockwise: top row left to right, down the right side,
            // bottom row right to left, up the left side.
            Vector3[] posArr = {
                                   new Vector3(-427, 163, 0),
                                   new Vector3(-197, 163, 0),
                                   new Vector3(61, 163, 0),
                                   new Vector3(292, 163, 0),

                                   new Vector3(-427, 27, 00),
                                   new Vector3(292, 27, 0),

                                   new Vector3(-427, -109, 0),
                                   new Vector3(292, -109, 0),

                                   new Vector3(-427, -247, 0),
                                   new Vector3(-197, -247, 0),
                                   new Vector3(61, -247, 0),
                                   new Vector3(292, -247, 0),
                               };

            // Slot i goes to posArr[order[i]]; for example, slot 4 maps to posArr[5], which is
            // (292, 27) on the right side.
            int[] order = { 0, 1, 2, 3, 5, 7, 11, 10, 9, 8, 6, 4 }; //设置物体顺序

            // Slot i shows idarr[i], numArr[i], typeArr[i]; these must stay aligned with orderArr
            // in onBuyHandle, which maps server rewards back to slot indices.
            int[] idarr = { 1059, 1059, 10012, 202, 9005, 1060, -1, 1000001, 10012, 1058, -1, 10013 };  //Id
            // The amount each slot shows; onBuyHandle tells slots 2 and 8 apart by these amounts,
            // 6 and 1.
            int[] numArr = { 1, 1, 6, 1, 10, 10, 99999, 1, 1, 10, 299999, 1 };
            string[] typeArr = { "卡牌", "碎片", "道具", "道具", "道具", "碎片", "金币", "道具", "道具", "碎片", "金币", "道具" }; //类型

            // The loop count of 12 must match the lengths of posArr, order, idarr, numArr and
            // typeArr.
            for (int i = 0; i < 12; i++)
            {
                GameObject go = PanelTools.AddChild(turnItemList, legendRewardsItem);
                go.transform.localPosition = posArr[order[i]];
                LegendRewardsItem rewardsItem = go.GetComponent<LegendRewardsItem>();
                // Slots 1, 2, 7 and 8 pass true as the last init argument; all others pass false.
                if (i == 1 || i == 2 || i == 7 || i == 8)
                {
                    rewardsItem.init(idarr[i], numArr[i], typeArr[i], true);
                }
                else
                {
                    rewardsItem.init(idarr[i], numArr[i], typeArr[i], false);
                }
                if (i == 0)
                {
                    // Slot 0 gets setUnusual; it is also the slot onBuyHandle sends every card
                    // reward to.
                    rewardsItem.setUnusual();
                }
                // Added in slot order, so turnItemArr[i] is slot i.
                turnItemArr.Add(go);
            }
        }

        /// <summary>
        /// 转盘
        /// </summary>
        /// <param name="_turnIndex">转开始位置</param>
        /// <param name="_turnCounts">转到几号位置</param>
        public void turn(int _turnIndex = 0, int _turnCounts = 0)
        {
            // Guards against a spin being started before UpdateTurnTable has created the slots.
            if (turnItemArr.Count <= 0)
            {
                return;
            }

            // Resets timeCount so the first step of the new spin happens on the very next frame,
            // since 0 % 4 == 0.
            turnIndex = _turnIndex;
            turnCounts = _turnCounts;
            stopTurn = false;
            timeCount = 0;
            // Zeroing delayCount lets update mark the landing slot when this spin stops.
            delayCount = 0;

            // Recovers the slot index the wheel lands on: onBuyHandle passes slot + 13 + 12, so
            // for slot 5, turnCounts is 30 and oldReward is 5.
            oldReward = turnCounts - 13 - 12;

        }

        private void setSelect(int index)
        {
            // The tick sound plays even when index matches no slot.
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/turn", AudioManager.ChannelName.Sound);
            for (int i = 0; i < turnItemArr.Count; i++)
            {
                if (i == index)
                {
                    // Only the slot at the given index plays its highlight action; the loop
                    // touches nothing else.
                    turnItemArr[i].GetComponent<LegendRewardsItem>().playAction();
                }
            }
        }

        //重置抽到的次数
        private void resetTurnNum()
        {
            // Zeroes every slot's hit count before a new draw starts.
            for (int i = 0; i < turnItemArr.Count; i++)
            {
                turnItemArr[i].GetComponent<LegendRewardsItem>().setCount(0);
            }
        }

        private void setFinal(int index)
        {
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/turn", AudioManager.ChannelName.Sound);
            for (int i = 0; i < turnItemArr.Count; i++)
            {
                if (i == index)
                {
                    // Marks only the landing slot as final.
                    turnItemArr[i].GetComponent<LegendRewardsItem>().setFinal(true);
                }
            }
        }

        private void clearSelectAndFinal()
        {
            for (int i = 0; i < turnItemArr.Count; i++)
            {
                // Clears both final and select marks on every slot before a new spin sequence.
                turnItemArr[i].GetComponent<LegendRewardsItem>().setFinal(false);
                turnItemArr[i].GetComponent<LegendRewardsItem>().setSelect(false);
            }
        }


        void updateNum()
        {
            // Runs every frame from update, so the top-bar totals follow the player data even
            // while the wheel is stopped.
            coinTxt.text = Singleton<UserData>.me.player.Coin.ToString();
            diamondTxt.text = Singleton<UserData>.me.player.Diamond.ToString();
            vigourTxt.text = Singleton<UserData>.me.player.Vigour.Value.ToString() + "/" + Singleton<UserData>.me.player.Vigour.MaxValue;

            if (DataManager.getUiMainData().IfCoinSure)
            {
                _cointxt.ResetToBeginning();
                _diamondtxt.ResetToBeginning();
                _cointxt.PlayForward();
                _diamondtxt.PlayForward();
                // The flag is cleared right after the tweens restart, so each change plays the
                // coin and diamond tweens once.
                DataManager.getUiMainData().IfCoinSure = false;
            }

            if (DataManager.getUiMainData().IfVigourSure)
            {
                _vigourtxt.ResetToBeginning();
                _diamondtxt.ResetToBeginning();
                _vigourtxt.PlayForward();
                _diamondtxt.PlayForward();

                // Vigour changes also restart the diamond tween, then clear their own flag.
                DataManager.getUiMainData().IfVigourSure = false;
            }
        }
        

        /// <summary>
        /// Wheel animation runs one step per frame: the highlight advances every 4 frames for two
        /// full laps (turnIndex 0 to 23), then every 25 frames over the last four steps before
        /// turnCounts.
        /// </summary>
        public override void update()
        {
            base.update();
            // The top-bar refresh runs before the stopTurn check, so it continues while the wheel
            // is idle.
            updateNum();

            if (stopTurn)
            {
                return;
            }

            // Steps 0 to 23 are the fast phase; starting from 0, it takes 96 frames.
            if (turnIndex < 24)
            {
                if (timeCount % 4 == 0)
                {
                    setSelect(turnIndex % 12);
                    turnIndex++;
                }
            }
            else if (turnIndex <= 36)
            {
                // Between 24 and 36, steps stay at 4 frames apiece until four steps remain before
                // turnCounts. For turnCounts 30, fast steps run through 25.
                if (turnIndex < turnCounts - 4)
                {
                    if (timeCount % 4 == 0)
                    {
                        setSelect(turnIndex % 12);
                        turnIndex++;
                    }
                }
                else
                {
                    // The last four steps each wait for the next multiple of 25 frames, which
                    // slows the highlight before it lands.
                    if (timeCount % 25 == 0 && turnIndex < turnCounts)
                    {
                        setSelect(turnIndex % 12);
                        turnIndex++;
                    }
                }

                // When the wheel stops, the final slot is marked once; the next queued reward then
                // starts after 16 frames, and the results panel opens 50 frames after the last
                // reward.
                if (turnIndex >= turnCounts)
                {
                    if (delayCount == 0 && firstDelayCount == 0)
                    {
                        // Example: turnCounts 30 marks slot 29 % 12 = 5. The check runs only while
                        // both delay counters are 0, so the mark is set once per stop.
                        setFinal((turnCounts - 1) % 12);
                    }
                    if (rewardIndex.Count > 0)
                    {
                        // After turn resets the counters, the return skips timeCount++, so the
                        // next spin's first step happens on the next frame.
                        if (delayCount > 15)
                        {
                            if (oldReward == rewardIndex[0])
                            {
                                // Moving turnIndex back 24 keeps it within the 24 to 36 range, so
                                // later spins repeat only the slow final approach. The stop target
                                // shifts by the gap between the new and the previous slot;
                                // rewardIndex is sorted, so that gap is never negative.
                                turn(turnIndex - 12 - 12, turnCounts);
                            }
                            else
                            {
                                // Example: after landing on slot 5 at turnIndex 30, next slot 8
                                // calls turn(6, 33). Steps then run fast from 6 to 28, slowly from
                                // 29 to 32, and land on 32 % 12 = 8. An equal slot instead gives
                                // turn(6, 30), which makes one extra lap back to slot 5.
                                turn(turnIndex - 12 - 12, turnCounts + rewardIndex[0] - oldReward);
                            }

                            // Removing the head after starting the spin keeps oldReward and the
                            // queue in step.
                            rewardIndex.RemoveAt(0);
                            return;
                        }
                        delayCount++;
                    }
                    else if (isFirstTurn)
                    {
                        // Only after every queued reward has landed: stop the wheel, show the
                        // rewards and turn the draw buttons back on.
                        if (firstDelayCount >= 50)
                        {
                            // Stopping the wheel before showing results keeps update from
                            // re-entering this branch.
                            stopTurn = true;
                            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound);
                            ShowTurnRewards();
                            isFirstTurn = false;
                            buy1.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
                            buy1.GetComponent<UIButton>().enabled = true;
                            buy10.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
                            buy10.GetComponent<UIButton>().enabled = true;

                            UIEventListener.Get(buy1).onClick = DrawOnce;
                            UIEventListener.Get(buy10).onClick = Draw10Times;
                        }
                        // Counts frames while the last landing stays on screen.
                        firstDelayCount++;
                    }
                }
            }

            // Advances the frame clock that the 4- and 25-frame step checks read.
            timeCount++;
        }

        #endregion

        #region 点击功能

        //增加传奇召唤次数
        private void addSuperCastItemNum(int _num)
        {
            // Posts a count to add tokens; the reply goes through onCheckHandle, the same handler
            // as the plain token query.
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("/actv/supercast/castitem/add", onCheckHandle, false, UrlParam.GenParams("count", _num));
        }

        //检查召唤符信息
        public void checkSuperCastItemNum()
        {
            // Asks for the current token count, luck and play count; onCheckHandle updates the
            // labels from the reply.
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("actv/supercast/castitem", onCheckHandle, false);
        }

        /// <summary>
        /// 当请求召唤符个数返回时
        /// </summary>
        private void onCheckHandle(List<MsgData> listData)
        {
            // Messages with other ids are ignored; if several count messages arrive, the last one
            // sets the labels.
            for (int i = 0; i < listData.Count; i++)
            {
                int msgId = listData[i].MsgId;
                // Message 411 carries the token count, luck and draw count; summonNum's text is
                // later parsed back to check whether a draw is affordable.
                if (msgId == (int)MsgId.ACK_SUPERCAST_ITEMCOUNT)
                {
                    SuperCastItemNum data = MsgJson.JsonDeserializeObject<SuperCastItemNum>(listData[i].Data);
                    // Appending string.Empty turns the numbers into label text; DrawOnce and
                    // Draw10Times later int.Parse this text.
                    summonNum.text = data.Count + string.Empty;
                    luckNum.text = data.Luck + string.Empty;
                    rewardTimesLabel.text = data.PlayTimes + string.Empty;
                    // The shop popup's label gets the same count with a "Counts" prefix.
                    shopBuyItem.summonNum.text = "Counts" + summonNum.text;
                }
            }
        }

        /// <summary>
        /// 当抽取一次点击时
        /// </summary>
        public void DrawOnce(GameObject go)
        {
            // Empty label text counts as 0 tokens; text that is not a number makes int.Parse
            // throw.
            int num = 0;
            if (summonNum.text != string.Empty)
            {
                num = int.Parse(summonNum.text);
            }
            // Fewer than one token shows the tip instead of sending the request.
            if (num - 1 < 0)
            {
                // The shop popup is prepared with the draw size of 1 before the tip appears, so OK
                // opens it ready for that purchase.
                shopBuyItem.init(1);
                tip.SetActive(true);
                return;
            }
            // The buttons are locked right after sending, not when the reply arrives, so a double
            // click cannot send two draws.
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("/actv/supercast", onBuyHandle, false, UrlParam.GenParams("count", 1));

            // Buttons and click handlers stay off until update re-enables them after the wheel
            // finishes, which blocks a second draw during the spin.
            buy1.GetComponent<UIButton>().enabled = false;
            buy1.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            buy10.GetComponent<UIButton>().enabled = false;
            buy10.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            UIEventListener.Get(buy1).onClick = null;
            UIEventListener.Get(buy10).onClick = null;
            // Each slot's hit count starts again from 0 for this draw.
            resetTurnNum();
        }

        /// <summary>
        /// 当连续抽十次点击时
        /// </summary>
        public void Draw10Times(GameObject go)
        {
            // Works the same as DrawOnce with a draw size of 10; for example, 7 tokens gives 7 -
            // 10 < 0, so the tip is shown with the shop set for 10.
            int num = 0;

            if (summonNum.text != string.Empty)
            {
                num = int.Parse(summonNum.text);
            }
            if (num - 10 < 0)
            {
                shopBuyItem.init(10);
                tip.SetActive(true);
                return;
            }
            // Every reply message is handled by onBuyHandle, which starts the wheel.
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("/actv/supercast", onBuyHandle, false, UrlParam.GenParams("count", 10));

            buy10.GetComponent<UIButton>().enabled = false;
            buy10.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            buy1.GetComponent<UIButton>().enabled = false;
            buy1.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            UIEventListener.Get(buy1).onClick = null;
            UIEventListener.Get(buy10).onClick = null;
            resetTurnNum();
        }

        /// <summary>
        /// 抽取结束后，把结果显示出来
        /// </summary>
        public void ShowTurnRewards()
        {
            // Does nothing before the first draw reply, while TurnRewardDatas is still null.
            if (TurnRewardDatas != null)
            {
                // Both lists are shared through DataManager and are cleared here, so only this
                // draw's rewards are shown.
                DataManager.getMailData().mItemList.Clear();
                DataManager.getCallRewardData().mCardList.Clear();
                for (int i = 0; i < TurnRewardDatas.Count; i++)
                {
                    int msgId = TurnRewardDatas[i].MsgId;
                    if (msgId == (int)MsgId.ACK_ITEM)
                    {
                        Net.Data.Item rewardItem = MsgJson.JsonDeserializeObject<Net.Data.Item>(TurnRewardDatas[i].Data);

                        // Each item message adds a client item whose count is the reply's Changed
                        // value and whose data comes from the item table by Id.
                        Utils.AddToArrayList(new Client.Data.Item { ShowName = true,  count = rewardItem.Changed, item = Singleton<Table<ItemData>>.me.GetById(rewardItem.Id) }, DataManager.getMailData().mItemList);
                    }
                    else if (msgId == (int)MsgId.ACK_CARD_TRANSFORM)
                    {
                        BaseNetData info = MsgJson.JsonDeserializeObject<BaseNetData>(TurnRewardDatas[i].Data);
                        // Marks the first already-listed item with the same Id as a card and adds
                        // a NewCard carrying that item's count; this relies on the item message
                        // appearing earlier in the list, and nothing is added when no item
                        // matches.
                        for (int j = 0; j < DataManager.getMailData().mItemList.Count; j++)
                        {
                            if (DataManager.getMailData().mItemList[j].item.Id == info.Id)
                            {
                                DataManager.getMailData().mItemList[j].IsCard = true;
                                NewCard itemCard = new NewCard();
                                itemCard.Card = new Card();
                                itemCard.Card.Id = info.Id;
                                itemCard.Card.Changed = DataManager.getMailData().mItemList[j].count;
                                DataManager.getCallRewardData().mCardList.Add(itemCard);
                                break;
                            }
                        }
                    }
                    else if (msgId == (int)MsgId.ACK_NEW_CARD)
                    {
                        NewCard card = MsgJson.JsonDeserializeObject<NewCard>(TurnRewardDatas[i].Data);
                        // A new card is added to the crusade data and also to the reward card list
                        // shown by the mail panel.
                        DataManager.getCrusadeData().AddCarditem(card, true);
                        DataManager.getCallRewardData().mCardList.Add(card);
                    }
                    else if (msgId == (int)MsgId.ACK_COIN)
                    {
                        BaseNetData coin = MsgJson.JsonDeserializeObject<BaseNetData>(TurnRewardDatas[i].Data);
                        // A coin reward becomes one client item built by Utils.CreateClientItem,
                        // with the reply's Changed value as its amount.
                        Client.Data.Item coinItem = Utils.CreateClientItem(coin.Changed, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000, true);

                        Utils.AddToArrayList(coinItem, DataManager.getMailData().mItemList);
                    }
                }

                //所有东西添加完毕后刷新mailReward界面
                UIMailReward mailPanel = PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel);
                // The mail panel is cleared and its list rebuilt from the shared lists before
                // switching to it.
                mailPanel.ClearUI();
                mailPanel.UpdateUIList();
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel);
            }
        }

        /// <summary>
        /// 当请求抽奖信息返回时
        /// </summary>
        public void onBuyHandle(List<MsgData> listData)
        {
            TurnRewardDatas = listData;
            // Counts messages per MsgId; the counts are only logged.
            Dictionary<int, int> dic = new Dictionary<int, int>();
            // Slot 0 is -1 here because cards (105, 25) go to slot 0 directly; -1 also appears at
            // coin slots 6 and 10, so IndexOf never picks them for items.
            int[] orderArr = { -1, 1059, 10012, 202, 9005, 1060, -1, 1000001, 10012, 1058, -1, 10013 };  //Id顺序
            // Clearing drops any slots left over from an earlier draw before this reply's slots
            // are queued.
            rewardIndex.Clear();
            for (int i = 0; i < listData.Count; i++)
            {
                int key = listData[i].MsgId;
                int value = 0;
                if (!dic.TryGetValue(key, out value))
                {
                    value = 0;
                }
                value++;
                dic[key] = value;
                // Each message id is handled by its own branch and adds at most one slot; unknown
                // ids add none.
                if (key == 18)
                {
                   
                    //道具
                    Net.Data.Item rewardItem = MsgJson.JsonDeserializeObject<Net.Data.Item>(listData[i].Data);

                    // IndexOf returns the first slot whose Id matches, which is why 10012, present
                    // at slots 2 and 8, is handled separately below.
                    int index = System.Array.IndexOf(orderArr, rewardItem.Id);
                    //处理重复的10012
                    if (rewardItem.Id == 10012)
                    {
                        // Slot 2 shows 6 and slot 8 shows 1, so the amount picks the slot; any
                        // other amount of 10012 queues nothing.
                        if (rewardItem.Changed == 6)
                        {
                            // Matches numArr[2] = 6 in UpdateTurnTable.
                            rewardIndex.Add(2);
                        }
                        else if (rewardItem.Changed == 1)
                        {
                            // Matches numArr[8] = 1 in UpdateTurnTable.
                            rewardIndex.Add(8);
                        }
                    }
                    else
                    {
                        // For example, Id 9005 sits at orderArr[4], so slot 4 is queued.
                        rewardIndex.Add(index);
                    }
                }
                else if (key == 105)
                {
                    // Card rewards from both the 105 and the 25 branch go to slot 0.
                    rewardIndex.Add(0);
                    //卡牌
                }
                else if (key == 25)
                {
                    //fuka
                    rewardIndex.Add(0);
                }
                else if (key == 7)
                {
                    //金币
                    BaseNetData coin = MsgJson.JsonDeserializeObject<BaseNetData>(listData[i].Data);
                    // Coin rewards are told apart only by amount: 99999 goes to slot 6 and 299999
                    // to slot 10; other amounts add no slot.
                    if (coin.Changed == 99999)
                    {
                        // Matches numArr[6] = 99999.
                        rewardIndex.Add(6);
                    }
                    else if (coin.Changed == 299999)
                    {
                        // Matches numArr[10] = 299999.
                        rewardIndex.Add(10);
                    }
                }
            }
            // Sorting the slots ascending lets every later spin move forward from the previous
            // stop.
            rewardIndex.Sort();
            // Logs the queued slots and the per-id message counts; they have no effect on the
            // spin.
            for (int i = 0; i < rewardIndex.Count; i++)
            {
                Debug.LogWarning("rewardIndex     ====      " + rewardIndex[i]);
            }
            foreach (var t in dic)
            {
                Debuger.LogWarning("key is " + t.Key + " value is " + t.Value);
            }

            // Example: queued slots [2, 6, 8] start turn(0, 27), which lands on 26 % 12 = 2 and
            // leaves [6, 8] for update to chain.
            if (rewardIndex.Count > 0)
            {
                clearSelectAndFinal();
                // Setting isFirstTurn and zeroing firstDelayCount arm the one-time end branch in
                // update.
                isFirstTurn = true;
                firstDelayCount = 0;
                // 13 + 12 adds two full laps before the target slot, and update stops on (count -
                // 1) % 12 = slot.
                turn(0, rewardIndex[0] + 13 + 12);
                rewardIndex.RemoveAt(0);
            }
            else
            {
                // With no slot to spin to, the buttons are unlocked and results are shown at once,
                // without animation.
                ResetTurnTabel();
                ShowTurnRewards();
            }

            //获取剩余召唤次数
            checkSuperCastItemNum();

            //刷新奖励信息
            DataManager.getAllActivityData().GetSingleActivityById(UiAllActivity.LegendSummonID, UpdateRewardsUI);
        }

        #endregion

        /// <summary>
        /// Destroys every tier row and empties the tracking list.
        /// </summary>
        private void ClearRewardItems()
        {
            for (int i = 0; i < itemArr.Count; i++)
            {
                GameObject go = itemArr[i];
                GameObject.Destroy(go);
            }
            itemArr.Clear();
        }

        /// <summary>
        /// Destroys every wheel slot; until UpdateTurnTable runs again, turn returns early because
        /// the list is empty.
        /// </summary>
        private void ClearTurnItems()
        {
            for (int i = 0; i < turnItemArr.Count; i++)
            {
                GameObject go = turnItemArr[i];
                GameObject.Destroy(go);
            }
            turnItemArr.Clear();
        }

        /// <summary>
        /// Unlocks both draw buttons, restores their handlers and stops the wheel; onShow calls it
        /// so a reopened panel is never left locked.
        /// </summary>
        private void ResetTurnTabel()
        {
            buy1.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            buy1.GetComponent<UIButton>().enabled = true;
            buy10.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            buy10.GetComponent<UIButton>().enabled = true;
            UIEventListener.Get(buy1).onClick = DrawOnce;
            UIEventListener.Get(buy10).onClick = Draw10Times;

            stopTurn = true;
        }

        /// <summary>
        /// Rebuilds everything on each show, so wheel slots created during an earlier visit are
        /// replaced.
        /// </summary>
        protected override void onShow()
        {
            base.onShow();

            UpdateUI();
            // The token count comes back asynchronously; until the reply arrives, the labels keep
            // their previous text.
            checkSuperCastItemNum();
            // Resets the shop popup to a single-token purchase.
            shopBuyItem.init(1);
            ResetTurnTabel();
        }
    }
}
