/*
 * Builds a tabbed activity panel with five tab buttons and seven UiCommon sections, plus two row
 * helpers for its reward lists. Initimp finds the tabs and sections, registers every section in
 * commons and builds both reward lists once. onShow always opens the first tab and refreshes the
 * red point. OnTabClick hides every section, highlights the clicked tab and shows the sections
 * that tab uses, chosen by the button's name. PMRewardItem renders one rank-band reward row and
 * marks the band that holds the player's position, while ZLRewardItem renders one threshold reward
 * with a claim button whose state comes from HistoryFp and the claimed map.
 */
using Client.Data;
using DataMgr;
using Net;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class ZhanLiBiPinPanel : PanelBase
    {

        /// <summary>
        /// The five tab buttons, indexed in the same order as tabBtnName.
        /// </summary>
        GameObject[] tabBtn = new GameObject[5];
        /// <summary>
        /// Every section is registered here so OnTabClick can hide all of them before showing the
        /// chosen ones. A section left out of this array would stay visible across tab switches.
        /// </summary>
        UiCommon[] commons = new UiCommon[7];
        UiZhanLiPaiMing huoDongPaiHang = null;
        UiZhanLiMyPaiMing myPaiMing = null;
        UiZhanLiPaiMingReward fpRewards = null;
        /// <summary>
        /// This field is public so that ZLRewardItem can reach it through PanelManage and call
        /// CallBackDo before sending a claim.
        /// </summary>
        public UiZhanLiReward myFpRewards =null;
        UiZhanLiDaoJiShi activityTime = null;
        UiZhanLiHeroJieShao heroShow = null;
        UiZhanLiRule rule = null;

        private GameObject fpRewardItem = null;
        private GameObject paiMingRewardItem = null;
        private GameObject paiMingItem = null;
        private GameObject redPoint = null;

        /// <summary>
        /// Each string is both the child path under BiaoQian and the go.name that OnTabClick
        /// switches on. Renaming a tab object therefore means updating both uses.
        /// </summary>
        string[] tabBtnName = new string[] { "HuoDongPaiMing", "PaiMingJiangLi", "ZhanLiJiangLi", "YingXiongJieShao", "HuoDongShuoMing" };
        const PanelID id = PanelID.ZhanLiBiPin;
        private UITexture m_tex;

        public ZhanLiBiPinPanel() : base()
        {
        }

        public override PanelID GetPanelID()
        {
            return PanelID.ZhanLiBiPin;
        }
        public override string GetResPath()
        {
            return string.Empty;
        }
        protected override void Initimp(System.Collections.Generic.List<UnityEngine.GameObject> prefabs)
        {
            paiMingItem = prefabs[1];
            paiMingRewardItem = prefabs[2];
            fpRewardItem = prefabs[3];

            m_tex = PanelTools.Find<UITexture>(Root, "Bg/Texture");
            ResourceManager.me.SetTexture(m_tex, "UiTexUseCode/Card/Bg1", "Bg1");

            m_clostBtn = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");

            for (int i = 0; i < 5; i++)
            {
                tabBtn[i] = PanelTools.Find(Root, "BiaoQian/" + tabBtnName[i]);

                UIEventListener.Get(tabBtn[i]).onClick = OnTabClick;
            }

            huoDongPaiHang = PanelTools.Find<UiZhanLiPaiMing>(Root, "HuoDongPaiMing");
            myPaiMing = PanelTools.Find<UiZhanLiMyPaiMing>(Root, "WoDePaiMing");
            fpRewards = PanelTools.Find<UiZhanLiPaiMingReward>(Root, "PaiMingJiangLi");
            myFpRewards = PanelTools.Find<UiZhanLiReward>(Root, "ZhanLiJiangLi");
            redPoint = PanelTools.Find(Root, "BiaoQian/ZhanLiJiangLi/RedPoint");
            heroShow = PanelTools.Find<UiZhanLiHeroJieShao>(Root, "YingXiongJieShao");
            rule = PanelTools.Find<UiZhanLiRule>(Root, "HuoDongGuiZe");
            activityTime = PanelTools.Find<UiZhanLiDaoJiShi>(Root, "DaoJiShi");

            commons[0] = huoDongPaiHang;
            commons[1] = myPaiMing;
            commons[2] = fpRewards;
            commons[3] = heroShow;
            commons[4] = rule;
            commons[5] = activityTime;
            commons[6] = myFpRewards;

            // Both lists are built once, right after the panel is hidden. CreatList appends rows
            // and items each time it runs, so calling it a second time would add duplicate rows.
            SetVisible(false);

            fpRewards.CreatList();
            myFpRewards.CreatList();
        }

        protected override void onShow()
        {
            base.onShow();
            // Every show resets to the first tab, so the last selected tab is not remembered.
            OnTabClick(tabBtn[0]);
            UpdateRedPoint();
        }

        public void UpdateRedPoint()
        {
            // The red point reflects only the ForcsRewards activity check.
            redPoint.SetActive(DataManager.getNewActivityData().CheckRedPoint(ActivityType.ForcsRewards));
        }

        private void OnTabClick(GameObject go)
        {
            // All seven sections are hidden first, so the switch below only has to list what each
            // tab shows.
            for(int i=0;i<commons.Length;i++)
            {
                commons[i].Hide();
            }

            for (int i = 0; i < 5; i++)
            {
                if (tabBtn[i] == go)
                {
                    SetTabState(tabBtn[i], true);
                }
                else
                {
                    SetTabState(tabBtn[i], false);
                }
            }

            // The two ranking tabs also show the countdown and the player's own rank.
            // ZhanLiJiangLi adds only the countdown, and the last two tabs each show a single
            // section. A name not listed here leaves every section hidden.
            switch (go.name)
            {
                case "HuoDongPaiMing":
                    huoDongPaiHang.Show();
                    activityTime.Show();
                    myPaiMing.Show();
                    break;
                case "PaiMingJiangLi":
                    fpRewards.Show();
                    activityTime.Show();
                    myPaiMing.Show();
                    break;
                case "ZhanLiJiangLi":
                    myFpRewards.Show();
                    activityTime.Show();
                    break;
                case "YingXiongJieShao":
                    heroShow.Show();
                    break;
                case "HuoDongShuoMing":
                    rule.Show();
                    break;
            }
        }

        private void SetTabState(GameObject _tab, bool state)
        {
            // Each tab has a XuanZhong child for the selected look and a Hui child for the
            // unselected look. Exactly one of the two is visible at a time.
            PanelTools.FindChild(_tab, "XuanZhong").SetActive(state);
            PanelTools.FindChild(_tab, "Hui").SetActive(!state);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);

            // The countdown is hidden explicitly on close, and its Hide also removes the tick
            // subscription.
            activityTime.Hide();
        }

        protected override void onHide()
        {
            base.onHide();

            // nowShow is cleared before the main panel recomputes its red points, so that
            // recompute sees no activity panel as open.
            DataManager.getNewActivityData().nowShow = PanelID.Null;

            PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).RefreshRedPoint();
        }
    }

    /// <summary>
    /// Holds one rank-band reward row. Init must run before UpdateRewardData, and UpdateRewardData
    /// must run before UpdateTab, because UpdateTab reads m_Data.
    /// </summary>
    public class PMRewardItem
    {
        BagItem[] items = new BagItem[5];
        GameObject firstNum;
        GameObject secondNum;
        GameObject thirdNum;
        UILabel paiming;
        UILabel TiaoJian;
        UILabel program;
        GameObject btn;
        GameObject nowCanGet;

        EventFpData m_Data;
        /// <summary>
        /// The same press delegate c is given to all five reward slots, so the owner can show tips
        /// for whichever item is held.
        /// </summary>
        public void Init(GameObject obj, UIEventListener.BoolDelegate c)
        {
            for (int i = 0; i < 5; i++)
            {
                items[i] = PanelTools.Find<BagItem>(obj, "ScrollViewBody/ScrollView/Grid/UiBagItem" + (i + 1));

                UIEventListener.Get(items[i].gameObject).onPress = c;
            }

            firstNum = PanelTools.Find(obj, "MingCiPic/Yi");
            secondNum = PanelTools.Find(obj, "MingCiPic/Er");
            thirdNum = PanelTools.Find(obj, "MingCiPic/San");
            paiming = PanelTools.Find<UILabel>(obj, "MingCi");

            nowCanGet = PanelTools.Find(obj, "DangQian");
        }

        public void UpdateTab()
        {
            // mPos is the player's position, and the band from StartPoint to EndPoint is
            // inclusive. For example, mPos 7 lights the band from 4 to 10. An mPos of -1 matches
            // no band that starts at 1 or above.
            int pos = DataManager.getNewActivityData().mPos;

            if (pos >= m_Data.StartPoint && pos <= m_Data.EndPoint)
            {
                nowCanGet.SetActive(true);
            }
            else
            {
                nowCanGet.SetActive(false);
            }
        }

        public void UpdateRewardData(EventFpData data)
        {
            m_Data = data;

            // Each reward has a fixed slot. A null result from Utils.RewardItem hides that slot.
            UpdateShow(0, Utils.RewardItem(data.Reward1));
            UpdateShow(1, Utils.RewardItem(data.Reward2));
            UpdateShow(2, Utils.RewardItem(data.Reward3));
            UpdateShow(3, Utils.RewardItem(data.Reward4));
            UpdateShow(4, Utils.RewardItem(data.Reward5));


            firstNum.SetActive(false);
            secondNum.SetActive(false);
            thirdNum.SetActive(false);

            paiming.gameObject.SetActive(false);
            // Bands covering only position 1, 2 or 3 use the medal pictures. Other single
            // positions use the Name875 format with one number, and ranges use Name876 with the
            // start and end, for example 4 and 10.
            if (data.StartPoint == data.EndPoint && data.StartPoint == 1)
            {
                firstNum.SetActive(true);
            }
            else if (data.StartPoint == data.EndPoint && data.StartPoint == 2)
            {
                secondNum.SetActive(true);
            }
            else if (data.StartPoint == data.EndPoint && data.StartPoint == 3)
            {
                thirdNum.SetActive(true);
            }
            else if(data.StartPoint == data.EndPoint)
            {
                paiming.gameObject.SetActive(true);
                paiming.text = string.Format(StringManager.me.GetById(StringIndex.Name875), data.StartPoint);
            }
            else
            {
                paiming.gameObject.SetActive(true);
                paiming.text = string.Format(StringManager.me.GetById(StringIndex.Name876), data.StartPoint, data.EndPoint);
            }
        }

        private void UpdateShow(int i, Item itemData)
        {
            if (itemData != null)
            {
                items[i].gameObject.SetActive(true);
                items[i].InitShow(itemData, true, BagItem.BagItemPanelType.Default);
            }
            else
            {
                items[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Holds one threshold reward row whose button claims the reward through event/gainfp, sending
    /// the row's id.
    /// </summary>
    public class ZLRewardItem
    {
        BagItem[] items = new BagItem[5];
        UILabel TiaoJian;
        UILabel program;
        GameObject btn;
        UILabel btnName;
        UIButton btnState;

        /// <summary>
        /// The button state is 1 when the reward can be claimed, 2 when the threshold is not
        /// reached and 3 when the reward is already claimed. OnBtnClick sends a request only in
        /// state 1.
        /// </summary>
        int state = 0;
        int id = 0;

        EventFpData m_Data;

        public void Init(GameObject obj, UIEventListener.BoolDelegate c)
        {
            for (int i = 0; i < 5; i++)
            {
                items[i] = PanelTools.Find<BagItem>(obj, "RewardScrollViewBody/ScrollView/Grid/UiBagItem" + (i + 1));

                UIEventListener.Get(items[i].gameObject).onPress = c;
            }

            TiaoJian = PanelTools.Find<UILabel>(obj, "MingCheng");
            btn = PanelTools.Find(obj, "Button");

            btnName = PanelTools.FindChild<UILabel>(btn, "Label");

            btnState = btn.GetComponent<UIButton>();

            UIEventListener.Get(btn).onClick = OnBtnClick;
        }

        public void UpdateRewardData(EventFpData data)
        {
            id = data.Id;
            m_Data = data;

            UpdateShow(0, Utils.RewardItem(data.Reward1));
            UpdateShow(1, Utils.RewardItem(data.Reward2));
            UpdateShow(2, Utils.RewardItem(data.Reward3));
            UpdateShow(3, Utils.RewardItem(data.Reward4));
            UpdateShow(4, Utils.RewardItem(data.Reward5));

            TiaoJian.text = string.Format(StringManager.me.GetById(StringIndex.Name874), data.StartPoint);

            Debuger.Log(UserData.me.player.HistoryFp + "/" + data.StartPoint);
            SetClickHandle();
        }

        private void SetClickHandle()
        {
            // A HistoryFp at or above StartPoint makes the reward claimable. For example,
            // HistoryFp 5000 against StartPoint 4000 gives state 1, and if FPRewards[Id] is 1 the
            // state becomes 3 with the grey button. A HistoryFp below the threshold gives state 2.
            if (UserData.me.player.HistoryFp >= m_Data.StartPoint)
            {
                btnState.normalSprite = "Button14";
                btnName.text = StringManager.me.GetById(StringIndex.Name859);
                state = 1;

                // If the FPRewards map is null, the row stays in state 1 and an error is logged.
                if (UserData.me.player.Event.FPRewards != null)
                {

                    if (UserData.me.player.Event.FPRewards.ContainsKey(m_Data.Id) && UserData.me.player.Event.FPRewards[m_Data.Id] == 1)
                    {
                        state = 3;

                        btnState.normalSprite = "ButtonHui";
                        btnName.text = StringManager.me.GetById(StringIndex.Name858);
                    }
                }
                else
                {
                    Debuger.LogError("Client.Data.UserData.me.player.Event.FPRewards==null");
                }
            }
            else
            {
                btnState.normalSprite = "Button13";
                btnName.text = StringManager.me.GetById(StringIndex.Name866);
                state = 2;
            }
        }

        private void UpdateShow(int i, Item itemData)
        {
            if (itemData != null)
            {
                items[i].gameObject.SetActive(true);
                items[i].InitShow(itemData, true, BagItem.BagItemPanelType.Default);
            }
            else
            {
                items[i].gameObject.SetActive(false);
            }
        }

        private void OnBtnClick(GameObject go)
        {
            switch (state)
            {
                case 1:
                    // The reply goes to MsgBack on the new-activity data, not to this row. This
                    // row's button state changes only when UpdateRewardData runs SetClickHandle
                    // again.
                    PanelManage.me.GetPanel<ZhanLiBiPinPanel>(PanelID.ZhanLiBiPin).myFpRewards.CallBackDo();

                    HttpMgr.me.SendMsg("event/gainfp", DataManager.getNewActivityData().MsgBack, false,
                           UrlParam.GenParams("id", id));
                    break;
                case 2:

                    break;
                case 3:
                    break;
            }
        }
    }
}
