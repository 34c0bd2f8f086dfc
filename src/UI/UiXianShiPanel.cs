/*
 * Drives a limited-time offer panel made of six fixed reward slots, a countdown to the activity
 * end and a countdown to the next daily refresh. Initimp binds the slots once. onShow subscribes
 * UpdateTime to the game's shared CD tick, starts the repeating timer and refreshes the list from
 * the new-activity data. UpdateList copies as many offers as the data holds into the slots and
 * hides the rest. LimitItem shows one offer with its remaining purchase count out of maxTimes, and
 * on click it stores that offer as buyData before switching to the buy panel.
 */
using Client.Data;
using DataMgr;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace UI
{
    public class UiXianShiPanel : PanelBase
    {
        const PanelID id = PanelID.XianShiPanel;
        /// <summary>
        /// There are exactly six slots, matching the UiXianShiRewardItem1 to 6 children that
        /// Initimp looks up. UpdateList never shows more than six offers.
        /// </summary>
        LimitItem[] mItems = new LimitItem[6];
        private UILabel overTime;
        private UILabel shuaXinTime;
        private GameObject limitItem;
        private GameObject mGrid;
        private GameObject mScrollView;
        /// <summary>
        /// Seconds left until the activity ends, recomputed on every tick. onHide reads this value
        /// to decide whether to send the idle request.
        /// </summary>
        private long times = 0;

        public UiXianShiPanel() : base()
        {
        }

        public override PanelID GetPanelID()
        {
            return PanelID.XianShiPanel;
        }

        public override string GetResPath()
        {
            return string.Empty;
        }
        protected override void Initimp(System.Collections.Generic.List<UnityEngine.GameObject> prefabs)
        {
            m_clostBtn = PanelTools.Find(Root, "CloseButton");

            mGrid = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid");

            limitItem = prefabs[1];

            overTime = PanelTools.Find<UILabel>(Root, "HuoDongJieShu/Date");

            shuaXinTime = PanelTools.Find<UILabel>(Root, "ShuaXinLiBao/Time");

            mScrollView = PanelTools.Find(Root, "ScrollViewBody/ScrollView");

            // Child names are 1-based, so slot i binds UiXianShiRewardItem(i+1).
            for (int i = 0; i < 6; i++)
            {
                mItems[i] = new LimitItem();
                mItems[i].Init(PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid/UiXianShiRewardItem" + (i + 1)));
            }

            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            
            Common.GameUIManager.me.SetUIPanelDepth(mScrollView);

            // Removing before adding keeps a single subscription when the panel is shown more than
            // once. Delegate removal matches by target and method, so a new delegate instance
            // still removes the earlier one.
            Game.Ins.UpdateCDTimeDo -= new Game.UpdateCD(UpdateTime);
            Game.Ins.UpdateCDTimeDo += new Game.UpdateCD(UpdateTime);
            Game.Ins.InvokeRepet();
            UpdateList();
        }

        public void UpdateList()
        {
            // The data is checked and rebuilt for the current xianShiDay before items is read, so
            // the slots show that day's offers.
            DataManager.getNewActivityData().CheckXianShiData();

            DataManager.getNewActivityData().UpdateItemsData(DataManager.getNewActivityData().xianShiDay);

            // Offers beyond the sixth are ignored. With 4 items, slots 0 to 3 are filled and slots
            // 4 and 5 are hidden.
            for (int i = 0; i < 6; i++)
            {
                if (i < DataManager.getNewActivityData().items.Count)
                {
                    mItems[i].SetActiveObj(true);
                    mItems[i].UpdateShow(DataManager.getNewActivityData().items[i]);
                }
                else
                {
                    mItems[i].SetActiveObj(false);
                }
            }
        }

        private void UpdateTime()
        {
            // End time is OpenTime plus EndTime[0] hours, and the current server time is
            // subtracted from it. For example, EndTime[0]=72, OpenTime=1000 and serverTime=100000
            // give 259200+1000-100000 = 160200 seconds.
            times = DataManager.getNewActivityData().activityIds[109].mData.EndTime[0] * 3600 + UserData.me.player.OpenTime - ServerTime.me.serverTime;

            if (times > 0)
            {
                overTime.text = Utils.GetTimeActivity(times);

                // The remainder within a day is the refresh countdown, so 160200 % 86400 = 73800
                // seconds. When the remainder is exactly 0, the refresh label keeps its previous
                // text.
                long time = times % (24 * 60 * 60);

                if (time > 0)
                {
                    // Substring(2) drops the first two characters of the formatted time string.
                    shuaXinTime.text = Utils.GetTimeActivity(time).Substring(2);
                }
            }
            else
            {
                // Once the time has run out, both labels show zero and the handler unsubscribes
                // itself, so later ticks stop touching this panel.
                overTime.text = Utils.GetTimeActivity(0);
                shuaXinTime.text = Utils.GetTimeActivity(0).Substring(2);

                Game.Ins.UpdateCDTimeDo -= new Game.UpdateCD(UpdateTime);
            }
        }

        protected override void onHide()
        {
            base.onHide();

            // The idle request is sent only when the countdown has gone below zero. A value of
            // exactly 0 sends nothing.
            if (times < 0)
            {
                SingletonMonoBehaviourNoCreate<Net.HttpMgr>.me.SendMsg("idle", LoginBack);
            }

            // Unsubscribing on hide stops the shared tick from writing to the labels of a hidden
            // panel.
            Game.Ins.UpdateCDTimeDo -= new Game.UpdateCD(UpdateTime);
        }

        private void LoginBack(List<Net.MsgData> jsonList)
        {
            
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);

            // Closing this panel also closes the ActionPanel.
            PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).Close();
        }
    }


    /// <summary>
    /// Holds one offer slot. Init must run before UpdateShow or SetActiveObj, because both use the
    /// child objects it finds.
    /// </summary>
    public class LimitItem
    {
        private GameObject obj;

        private BagItem bagitem;

        private GameObject buyBtn;

        private UILabel nowSell;
        private UILabel shouldSell;
        private UILabel times;

        private LimitItemData mData;

        private GameObject sellTag;

        public LimitItem()
        {
            
        }

        public void Init(GameObject obj)
        {
            this.obj = obj;

            bagitem = PanelTools.Find<BagItem>(obj, "UiBagItem");
            nowSell = PanelTools.Find<UILabel>(obj, "JiaGe/XianJia");
            shouldSell = PanelTools.Find<UILabel>(obj, "JiaGe/YuanJia");
            times = PanelTools.Find<UILabel>(obj, "XianGouCiShu/CiShu");

            sellTag = PanelTools.Find(obj, "SellTag");
        }

        public void UpdateShow(LimitItemData data)
        {
            // The click handler is reassigned on each refresh. It reads mData, which is set just
            // below.
            UIEventListener.Get(obj).onClick = OnBtnCLick;
            // The sold tag is cleared here and is turned on again only when purchases reach
            // maxTimes.
            sellTag.SetActive(false);

            mData = data;

            bagitem.InitShow(data.item, true, BagItem.BagItemPanelType.Default);

            nowSell.text = string.Format(StringManager.me.GetById(StringIndex.Name871), data.nowSell);
            shouldSell.text = string.Format(StringManager.me.GetById(StringIndex.Name872), data.shouldSell);

            // The remaining count is maxTimes minus the purchases stored under
            // LimitItemCount[offer Id][item Id]. A null map, a missing offer or a missing item all
            // count as nothing bought, so the label shows full, for example 3/3. With 2 of 3
            // bought it shows 1/3. At 3 or more it shows 0/3 and the sold tag.
            if (UserData.me.player.Event.LimitItemCount == null)
            {
                times.text = data.maxTimes + "/" + data.maxTimes;
            }
            else
            {
                if (UserData.me.player.Event.LimitItemCount.ContainsKey(data.Id))
                {
                    if (UserData.me.player.Event.LimitItemCount[data.Id].ContainsKey(data.item.item.Id))
                    {
                        if (data.maxTimes - UserData.me.player.Event.LimitItemCount[data.Id][data.item.item.Id] <= 0)
                        {
                            times.text = "0/" + data.maxTimes;
                            sellTag.SetActive(true);
                        }
                        else
                        {
                            times.text = data.maxTimes - UserData.me.player.Event.LimitItemCount[data.Id][data.item.item.Id] + "/" + data.maxTimes;
                        }
                    }
                    else
                    {
                        times.text = data.maxTimes + "/" + data.maxTimes;
                    }
                }
                else
                {
                    times.text = data.maxTimes + "/" + data.maxTimes;
                }
            }
        }

        public void SetActiveObj(bool boolen)
        {
            obj.SetActive(boolen);
        }

        private void OnBtnCLick(GameObject go)
        {
            // The buy panel reads the chosen offer from the shared buyData field, so buyData must
            // be set before the switch.
            DataManager.getNewActivityData().buyData = mData;

            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.XianShiBuyPanel);
        }
    }
}
