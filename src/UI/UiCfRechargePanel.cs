/*
 * Builds the recharge activity's reward list and keeps each row's claim state up to date. On the
 * first show it creates one row per reward entry from the activity data. Later shows, and the
 * callback registered before a claim request, re-sort the entries and rebind every row. Each row
 * compares the player's counter with the entry's threshold and a claimed bit to choose one of
 * three states: claimable, claimed or in progress. The countdown label follows the game's CD-timer
 * event, which is subscribed in onShow and removed in onHide or when time runs out.
 * CFTotalLoginAcItem is the same row logic for the total-login counter and its own panel.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
using DataMgr;
using Net;
using Net.Data;
using Item = Client.Data.Item;

namespace UI {
    /// <summary>
    /// Same layout and state logic as CFCallChargeDiamondRewardItem, but it reads CnfTotalLogin,
    /// formats its condition text from a template and talks to the UiCfLoginTotal panel instead of
    /// this one.
    /// </summary>
    public class CFTotalLoginAcItem {

        private UILabel TiaoJian;
        private UILabel program;

        private GameObject btn;
        private UIButton btnState;
        private UILabel btnName;
        private UISlider programSlider;
        /// <summary>
        /// 1 = reached and unclaimed, 2 = already claimed, 3 = not reached yet; OnBtnClick acts on
        /// the value set by the last UpdateState, so UpdateState must run before the button is
        /// usable.
        /// </summary>
        private int state;
        private ConsumGift mData;
        private BagItem[] items = new BagItem[5];
        /// <summary>
        /// c is the shared press handler for all five reward slots; it gets true on press and false
        /// on release, which the panel uses to show and hide tips.
        /// </summary>
        public void Init(GameObject obj,UIEventListener.BoolDelegate c)
        {
            for (int i = 0; i < 5; i++) {
                items[i] = PanelTools.Find<BagItem>(obj,"Reward/UiBagItem"+(i+1));
                UIEventListener.Get(items[i].gameObject).onPress = c;
            }
            TiaoJian = PanelTools.Find<UILabel>(obj, "MingCheng");
            program = PanelTools.Find<UILabel>(obj, "JinDu/Shu");
            btn = PanelTools.Find(obj, "Button");
            btnName = PanelTools.Find<UILabel>(btn, "Label");
            btnState = btn.GetComponent<UIButton>();
            programSlider = PanelTools.Find<UISlider>(obj, "JinDu");
            UIEventListener.Get(btn).onClick = OnBtnClick;
        }

        public void UpdateRewardData(ConsumGift data)
        {
            mData = data;
            for (int i = 0; i < 5; i++) {
                // All slots are hidden first, so a row rebound to an entry with fewer rewards does
                // not keep slots from its previous entry.
                items[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < data.Reward.Length; i++) {
                // UpdateShow shows the slot, or hides it when its reward resolves to null.
                UpdateShow(i, Utils.RewardItem(data.Reward[i]));
            }
            // The Name1389 text is a format string that receives the entry's threshold.
            TiaoJian.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1389),mData.Count);
            UpdateState();
        }

        public void UpdateState()
        {
            program.text = Singleton<UserData>.me.player.Event.CnfTotalLogin.Count + "/" + mData.Count;
            // Example: counter 3, threshold 5 gives state 3 with the slider at 0.6; counter 5
            // gives state 1, or state 2 if Utils.getBitValue finds this entry's Id set in the
            // counter's Bit value.
            if (Singleton<UserData>.me.player.Event.CnfTotalLogin.Count >= mData.Count) {
                state = 1;
                if (Utils.getBitValue(mData.Id, (int)Singleton<UserData>.me.player.Event.CnfTotalLogin.Bit)) {
                    state = 2;
                }
            }
            else {
                state = 3;
            }
            // Both widgets are hidden before the switch, so only one of button and slider is
            // visible for any state.
            programSlider.gameObject.SetActive(false);
            btn.gameObject.SetActive(false);
            switch (state) {
                case 1:
                    btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name859);
                    btnState.normalSprite = "Button14";
                    btn.gameObject.SetActive(true);
                    break;
                case 2:
                    btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name858);
                    btnState.normalSprite = "ButtonHui";
                    btn.gameObject.SetActive(true);
                    break;
                case 3:
                    programSlider.gameObject.SetActive(true);
                    programSlider.value = (float)Singleton<UserData>.me.player.Event.CnfTotalLogin.Count/(float)mData.Count;
                    break;
            }
        }

        private void UpdateShow(int i, Item itemData)
        {
            if (itemData != null) {
                items[i].gameObject.SetActive(true);
                items[i].InitShow(itemData, true, BagItem.BagItemPanelType.Default);
            }
            else {
                items[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// State 2 is a disabled "claimed" button, so clicks do nothing there.
        /// </summary>
        private void OnBtnClick(GameObject go)
        {
            switch (state) {
                case 1:
                    // The panel's refresh callback is registered before the request is sent, so it
                    // is already in place when the claim reply is processed.
                    PanelManage.me.GetPanel<UiCfLoginTotal>(PanelID.cfTotalLogin).SetCallBack();
                    // The claim request carries the entry Id as seqid; DataManager's MsgBack
                    // handles the reply.
                    HttpMgr.me.SendMsg("event/cfgtotallogin", DataManager.getNewActivityData().MsgBack, false, UrlParam.GenParams("seqid", mData.Id));
                    break;
                case 2:
                    break;
                case 3:
                    // 跳转到充值面板
                    PanelManage.me.GetPanel<UiCfLoginTotal>(PanelID.cfTotalLogin).ClosePanel();
                    PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).OnShowCall(null);
                    break;
            }
        }
    }

    public class UiCfRechargePanel : PanelBase {

        private const PanelID id = PanelID.CfRechargePanel;
        private GameObject rewardItem;
        private UIGrid mGrid;
        private GameObject mScrollView;
        private UILabel cdTime;
        private UiItemTips tips;
        private UiHeadTips tipscard;
        /// <summary>
        /// Parallel to conData: row i displays conData[i]. Both are filled together only in
        /// CreatList, so UpdateList needs at least as many rows as entries.
        /// </summary>
        private List<CFCallChargeDiamondRewardItem> itemList = new List<CFCallChargeDiamondRewardItem>();
        private List<ConsumGift> conData = new List<ConsumGift>();
        public override string GetResPath()
        {
            return "UiDiamondCallReward.prefab";
        }
        //基类的抽象方法，申明面板的ID
        public override PanelID GetPanelID()
        {
            return PanelID.CfRechargePanel;
        }
        //初始化面板
        //第一个参数是资源预设
        protected override void Initimp(List<GameObject> prefabs)
        {
            // Title and description both come from the activity slot indexed by
            // ActivityType.CfRecharge.
            var label = PanelTools.Find<UILabel>(Root, "Bg /Label");
            label.text = DataManager.getNewActivityData().activityIds[(int)ActivityType.CfRecharge].mData.Name;
            //描述
            PanelTools.Find<UILabel>(Root, "MiaoShu").text = DataManager.getNewActivityData().activityIds[(int)ActivityType.CfRecharge].mData.Desc;

            cdTime = PanelTools.Find<UILabel>(Root,"Time");
            m_clostBtn = PanelTools.Find(Root, "CloseButton");
            // Needs at least two prefabs: prefabs[0] is only logged, and prefabs[1] is the row
            // template cloned for each reward.
            Debuger.Log(prefabs.Count + "~~~~" + prefabs[0]);
            rewardItem = prefabs[1];
            mGrid = PanelTools.Find<UIGrid>(Root, "ScrollViewBody/ScrollView/Grid");
            mScrollView = PanelTools.Find(Root, "ScrollViewBody/ScrollView");
            SetVisible(false);
        }
        //重写的OnShow的方法
        protected override void onShow()
        {
            base.onShow();
           
            // Removing before adding keeps repeated shows from stacking duplicate
            // UpdateActivityTime subscriptions.
            Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
            Game.Ins.UpdateCDTimeDo += UpdateActivityTime;
            Game.Ins.InvokeRepet();
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(mScrollView);
            //添加Item
            if (itemList.Count == 0)
            {
                CreatList();
            }
            else
            {
                UpdateList();
            }
            
        }
        //创建奖励列表的Item
        private void CreatList()
        {
            // Entries are taken in the collection's enumeration order, which is why UpdateList
            // sorts conData before binding.
            foreach (var carData in DataManager.getNewActivityData().cfRecharge.Reward) {
                var item = PanelTools.AddChild(mGrid.gameObject, rewardItem);
                CFCallChargeDiamondRewardItem itemScript=new CFCallChargeDiamondRewardItem();
                itemList.Add(itemScript);
                itemScript.Init(item, OnItemPress);
                conData.Add(carData.Value);
            }
            // Rows are filled before the grid repositions, and the scroll view is then reset to
            // its start position.
            UpdateList();
            mGrid.Reposition();
            mScrollView.GetComponent<UIScrollView>().ResetPosition();
        }
        
        
        //监听更新
        public void SetCallBack()
        {
            // Registers UpdateList with the activity data so the rows refresh after a claim reply.
            DataManager.getNewActivityData().SetCallBack(UpdateList);
        }
        /// <summary>
        /// 关闭面板
        /// </summary>
        public void ClosePanel()
        {
            // Closing this panel also closes the action panel that hosts it.
            Game.Ins.RestPanel();
            SetVisible(false);
            PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).Close();
        }
        private void UpdateList()
        {
            //排序
            conData.Sort(Utils.CompareByCFRechargeDia);
           
            for (int i = 0; i < conData.Count;i++) {
                itemList[i].UpdateRewardData(conData[i]);
            }
            //更新红点数据
            PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).UpdateSingleRedPoint(ActivityType.CfRecharge);
        }
        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
            PanelManage.me.GetPanel<UiActionPanel>(PanelID.ActionPanel).Close();
        }
        //重写的隐藏提示面板信息
        protected override void onHide()
        {
            base.onHide();
            // The tip panels are cached only on the first press, so they are hidden only if they
            // have been fetched.
            Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
            if (tips != null) {
                tips.Hide();
            }
            if (tipscard != null) {
                tipscard.Hide();
            }
        }

        //按下查看显示提示
        private void OnItemPress(GameObject go, bool boolen)
        {
            // On press a tip is shown for the pressed slot's item; on release both tip panels are
            // hidden.
            Item item = go.GetComponent<BagItem>().ItemData;
            tips =PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
            tipscard = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
            if (boolen) {
                // A single card gets the card tip, built from its card table row and level;
                // everything else gets the item tip.
                if (item.IsCard && item.count == 1) {
                    //添加卡牌Tips的显示，我所需要的数据，我的卡片数据，消耗的量，星星数量；
                    CardTableData itemCard = Singleton<Table<CardTableData>>.me.GetById(item.item.Id);
                    tipscard.Display(itemCard, itemCard.Level, go, 120);
                    return;
                }
                // The owned count comes from the player's bag and is 0 when the item Id is not in
                // it.
                int haveValue = (Singleton<UserData>.me.player.Bag.Item.ContainsKey(item.item.Id) ? Singleton<UserData>.me.player.Bag.Item[item.item.Id] : 0);
                tips.Display(haveValue, item.item, go, 0, 40,false);
            }
            else {
                tips.Hide();
                tipscard.Hide();
            }
        }


        private void UpdateActivityTime()
        {                   
            // Remaining time is endTime minus the server time; once it is 0 or less, the label is
            // written one last time and the handler unsubscribes itself so ticking stops.
            var time = DataManager.getNewActivityData().activityIds[(int)ActivityType.CfRecharge].endTime - Singleton<ServerTime>.me.serverTime;
            if (time > 0) {
                cdTime.text = Utils.GetTimeActivity(time);
            }
            else {
                cdTime.text = Utils.GetTimeActivity(time);
                Game.Ins.UpdateCDTimeDo -= UpdateActivityTime;
            }
        }
    }

    /// <summary>
    /// 每个单元，显示每个条件以及各个奖励，还有按钮的状态，
    /// </summary>
    public class CFCallChargeDiamondRewardItem {
        
        private UILabel TiaoJian;
        private UILabel program;

        private GameObject btn;
        private UIButton btnState;
        private UILabel btnName;
        private UISlider programSlider;
        private int state;
        private ConsumGift mData;
        private BagItem[] items = new BagItem[5];
        public void Init(GameObject obj,UIEventListener.BoolDelegate c)
        {
            for (int i = 0; i < 5; i++) {
                items[i] = PanelTools.Find<BagItem>(obj,"Reward/UiBagItem"+(i+1));
                UIEventListener.Get(items[i].gameObject).onPress = c;
            }
            TiaoJian = PanelTools.Find<UILabel>(obj, "MingCheng");
            program = PanelTools.Find<UILabel>(obj, "JinDu/Shu");
            btn = PanelTools.Find(obj, "Button");
            btnName = PanelTools.Find<UILabel>(btn, "Label");
            btnState = btn.GetComponent<UIButton>();
            programSlider = PanelTools.Find<UISlider>(obj, "JinDu");
            UIEventListener.Get(btn).onClick = OnBtnClick;
        }
        
        public void UpdateRewardData(ConsumGift data)
        {
            mData = data;
            for (int i = 0; i < 5; i++) {
                items[i].gameObject.SetActive(false);
            }
            // As in the login row, a slot whose reward resolved to null stays hidden.
            for (int i = 0; i < data.Reward.Length; i++) {
                UpdateShow(i, Utils.RewardItem(data.Reward[i]));
            }
            // Unlike the login row, this condition text is built by appending the threshold to the
            // Name960 string.
            TiaoJian.text = Singleton<StringManager>.me.GetById(StringIndex.Name960) + mData.Count;
            UpdateState();
        }
        public void UpdateState()
        {
            program.text = Singleton<UserData>.me.player.Event.CnfRecharge.Count + "/" + mData.Count;
            if (Singleton<UserData>.me.player.Event.CnfRecharge.Count >= mData.Count) {
                state = 1;
                if (Utils.getBitValue(mData.Id, (int)Singleton<UserData>.me.player.Event.CnfRecharge.Bit)) {
                    state = 2;
                }
            }
            else {
                state = 3;
            }
            programSlider.gameObject.SetActive(false);
            btn.gameObject.SetActive(false);
            switch (state) {
                case 1:
                    btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name859);
                    btnState.normalSprite = "Button14";
                    btn.gameObject.SetActive(true);
                    break;
                case 2:
                    btnName.text = Singleton<StringManager>.me.GetById(StringIndex.Name858);
                    btnState.normalSprite = "ButtonHui";
                    btn.gameObject.SetActive(true);
                    break;
                case 3:
                    programSlider.gameObject.SetActive(true);
                    programSlider.value = (float)Singleton<UserData>.me.player.Event.CnfRecharge.Count/(float)mData.Count;
                    break;
            }
        }

        private void UpdateShow(int i, Item itemData)
        {
            if (itemData != null) {
                items[i].gameObject.SetActive(true);
                items[i].InitShow(itemData, true, BagItem.BagItemPanelType.Default);
            }
            else {
                items[i].gameObject.SetActive(false);
            }
        }

       

        private void OnBtnClick(GameObject go)
        {
            switch (state) {
                case 1:
                    // Same claim flow as the login row, but it refreshes and closes the recharge
                    // panel and sends the recharge claim request.
                    PanelManage.me.GetPanel<UiCfRechargePanel>(PanelID.CfRechargePanel).SetCallBack();
                    HttpMgr.me.SendMsg("event/cfgrecharge", DataManager.getNewActivityData().MsgBack, false, UrlParam.GenParams("seqid", mData.Id));
                    break;
                case 2:
                    break;
                case 3:
                    // 跳转到充值面板
                    PanelManage.me.GetPanel<UiCfRechargePanel>(PanelID.CfRechargePanel).ClosePanel();
                    PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).OnShowCall(null);
                    break;
            }
        }
    }
}
