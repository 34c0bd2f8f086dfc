/*
 * Shows three fixed login-day milestones, each with a required day count, an experience amount and
 * images taken from parallel arrays by milestone index 0 to 2. On first show it fills _conData
 * with those indices and builds three LoginVipRewardItem rows; later shows only refresh them.
 * UpdateList sorts the indices so unclaimed milestones come first, passes milestone _conData[i] to
 * row i and refreshes the action panel's red point. Rows call back into SetCallBack, UpdateList
 * and ClosePanel, and presses on a row's reward icon land in OnItemPress.
 */
using UnityEngine;
using System.Collections.Generic;
using Client;
using Client.Data;
using Common;
using System;
using LitJson;
using Net;


namespace UI
{
    public class UILoginVip : PanelBase
    {
        public PanelID id = PanelID.LoginVipActivity;

        GameObject rewardItem;
        UIGrid mGrid;
        GameObject mScrollView;
        private UiItemTips tips;
        private UiHeadTips tipscard;
        private List<LoginVipRewardItem> itemList = new List<LoginVipRewardItem>();
        /// <summary>
        /// rowObjects[i] is the prefab instance behind itemList[i]; OnItemPress uses it to find
        /// which row was pressed.
        /// </summary>
        private List<GameObject> rowObjects = new List<GameObject>();
        private List<Net.Data.ConsumGift> conData = new List<Net.Data.ConsumGift>();
        /// <summary>
        /// Milestone indices 0, 1 and 2; after sorting, entry i is the milestone shown in row i.
        /// </summary>
        public List<int> _conData = new List<int>();

        /// <summary>
        /// Milestone i needs loginDays[i] login days and shows rewardExp[i]; e.g. index 1 needs 15
        /// days and shows 700.
        /// </summary>
        public int[] loginDays = new int[] { 7, 15, 30 };
        public int[] rewardExp = new int[] { 240, 700, 1000 };
        public string[] sptStrings = new string[] { "VipItem001", "VipItem002", "VipItem003" };
        public string[] diBanStrings = new string[] { "VipDiBan", "VipDiBan02", "VipDiBan" };
        private Dictionary<int, int> daysToVipDic = new Dictionary<int, int>();

        public UILoginVip()
        {
        }

        public override string GetResPath()
        {
            return "UiLoginVip.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            PanelTools.Find<UILabel>(Root, "MiaoShu").text = DataMgr.DataManager.getNewActivityData().activityIds[(int)ActivityType.LoginVip].mData.Desc;
            m_clostBtn = PanelTools.Find(Root, "CloseButton");
            Debuger.Log(prefabs.Count + "~~~~" + prefabs[0]);
            rewardItem = prefabs[1];
            mGrid = PanelTools.Find<UIGrid>(Root, "ScrollViewBody/ScrollView/Grid");
            mScrollView = PanelTools.Find(Root, "ScrollViewBody/ScrollView");
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            Game.Ins.InvokeRepet();
            Singleton<GameUIManager>.me.SetUIPanelDepth(mScrollView);
            // Indices are added once and rows built once; later shows just refresh the existing
            // rows.
            if(_conData.Count == 0)
            {
                AddToDictionary();
            }
            if(itemList.Count == 0)
            {
                CreatList();
            }
            else
            {
                UpdateList();
            }
        }

        private void AddToDictionary()
        {
            for(int i = 0; i < 3; i++)
            {
                _conData.Add(i);
            }
           
        }

        void CreatList()
        {
            // Three rows, matching the three entries of each milestone array.
            for (int i = 0; i < 3;i++ )
            {
                GameObject ob = PanelTools.AddChild(mGrid.gameObject, rewardItem);
                LoginVipRewardItem mc = new LoginVipRewardItem();

                itemList.Add(mc);
                rowObjects.Add(ob);
                mc.Init(ob, OnItemPress);
              
            }
            // Rows are filled before the scroll view and grid reset their layout.
            UpdateList();
            mScrollView.GetComponent<UIScrollView>().ResetPosition();
            mGrid.Reposition();
        }

        public void SetCallBack()
        {
            DataMgr.DataManager.getNewActivityData().SetCallBack(UpdateList);
        }
        public void UpdateList()
        {
            _conData.Sort(CompareByLoginVip);
            for (int i = 0; i < 3; i++)
            {
                // Each row gets the milestone index, its day count, experience and icon, and
                // derives its own state and dayId from them.
                itemList[i].UpdateRewardData(_conData[i], loginDays[_conData[i]], rewardExp[_conData[i]], sptStrings[_conData[i]], diBanStrings[i]);
            }
            // Once the rows are redrawn, the action panel's LoginVip red point is updated.
            PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).UpdateSingleRedPoint(ActivityType.LoginVip) ;
        }

        /// <summary>
        /// Milestones whose bit index + 2 is set in DailyLoginRewardBit sort after those without
        /// it, and within a group by index; with only index 0 claimed the order becomes 1, 2, 0.
        /// </summary>
        public static int CompareByLoginVip(int x, int y)
        {
            if (getBitValue(x + 2,(int)Singleton<UserData>.me.player.Event.DailyLoginRewardBit) && !getBitValue(y + 2, (int)Singleton<UserData>.me.player.Event.DailyLoginRewardBit))
                return 1;
            else if (!getBitValue(x + 2, (int)Singleton<UserData>.me.player.Event.DailyLoginRewardBit) && getBitValue(y + 2, (int)Singleton<UserData>.me.player.Event.DailyLoginRewardBit))
                return -1;
            else if(getBitValue(x + 2, (int)Singleton<UserData>.me.player.Event.DailyLoginRewardBit) && getBitValue(y + 2, (int)Singleton<UserData>.me.player.Event.DailyLoginRewardBit))
                return (x+2).CompareTo(y+2);
            else
                return (x+2).CompareTo(y+2);
        }
        //判断 奖励领取状态
        public static bool getBitValue(int index, int curVal)
        {
            // Example: index 3 gives mask 8; curVal 12 (binary 1100) has that bit, so the result
            // is true.
            int AimBit = 1 << index;
            return (AimBit & curVal) == 0 ? false : true;
        }
        public void ClosePanel()
        {
            Game.Ins.RestPanel();
            SetVisible(false);
            PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).Close();
        }
        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
            PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).Close();
        }

        protected override void onHide()
        {
            // Scroll position resets before the base hide, so the list starts at the top on the
            // next show.
            mScrollView.GetComponent<UIScrollView>().ResetPosition();
            base.onHide();
            if (tips != null)
            {
                tips.Hide();
            }
            if (tipscard != null)
            {
                tipscard.Hide();
            }
        }
        /// <summary>
        /// 钻石物品详细信息按钮按下响应事件
        /// </summary>
        /// <param name="go"></param>
        /// <param name="boolen"></param>
        void OnItemPress(GameObject go, bool boolen)
        {
            // Builds the tip item from the experience of the milestone shown in the pressed row.
            int expIndex = 0;
            for (int i = 0; i < rowObjects.Count; i++)
            {
                // The pressed object is matched to its row by transform ancestry; if nothing
                // matches, expIndex stays 0 and the first milestone's amount is used.
                if (go != null && go.transform.IsChildOf(rowObjects[i].transform))
                {
                    expIndex = _conData[i];
                    break;
                }
            }
            // rewardExp is read from the panel PanelManage returns for LoginVipActivity rather
            // than from this instance's field.
            Client.Data.Item item = Utils.CreateClientItem
                (PanelManage.me.GetPanel<UILoginVip>(PanelID.LoginVipActivity).rewardExp[expIndex], 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001", 10000, true);
            Utils.AddToArrayList(item, DataMgr.DataManager.getMailData().mItemList);//添加元宝到邮件参数列表中
            // tips is stored so onHide can hide it.
            tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
        }
    }
}
