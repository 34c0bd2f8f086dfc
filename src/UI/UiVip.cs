/*
 * Drives the VIP panel, which has two views that ShowDetails toggles between: a scrolling list of
 * purchasable products under a VIP experience header, and a per-level detail page with that
 * level's description and a buyable daily package of up to five rewards. Initimp wires the widgets
 * once, and onShow rebuilds the product rows from the ProductData table before flipping the view.
 * Other panels choose the level the detail page opens on by setting flags (SetVipTishi,
 * SetSaoDang, SetGetGod, SetisInDetails), which ShowDetails reads and then clears. Buying the
 * package posts an HTTP request, and MsgBack turns the reply into reward entries for the mail
 * reward panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Client;
using Client.Data;
using Common;
using Net;

namespace UI
{
    public class UiVip : PanelBase
    {
        private const PanelID id = PanelID.VipPanel;

        #region GameObject

        /// <summary>
        /// Root of the product list view; ShowDetails shows it exactly when pDetails is hidden.
        /// </summary>
        private GameObject pScrollBody;
        private GameObject pDetails;
        private GameObject pGridParent;
        private GameObject pScrollView;
        private GameObject pScrollViewDetail;
        /// <summary>
        /// Row template taken from prefabs[1] in Initimp; UpdateScrollView clones it once per
        /// ProductData row.
        /// </summary>
        private GameObject pProductItem;

        private UILabel pVipTexNow;
        private UILabel pDiamondNeed;
        private UILabel pJinDutext;
        private UILabel BackPowertext;
        /// <summary>
        /// Filled with (VipExp + VipGMExp) divided by the next level's VipExp in UpdateVipUi.
        /// </summary>
        private UIProgressBar pProgress;

        //详细界面
        private GameObject preBtn;
        private GameObject nexBtn;
        private UILabel pCurrentLevel;
        private UILabel pLastLevel;
        private UILabel pNextLevel;
        private UILabel pDesc;

        //每日礼包
        private UILabel mVipLiBao;         //礼包的级数
        private UILabel mVipLiBaoYuanJia;  //礼包的原价
        private GameObject jieShao;                   //礼包介绍背景的引用
        private GameObject yuanJia;
        private GameObject buyVipRewardBtn;//买按钮
        private GameObject needDiaLab;
        /// <summary>
        /// True while the detail page is showing. ShowDetails reads it to decide which way to flip,
        /// so setting it false beforehand makes the next ShowDetails open the details.
        /// </summary>
        private bool isInDetails;
        /// <summary>
        /// Filled in Initimp from Grid/UiBagItem1 to UiBagItem5; UpdateRewardShow hides the slots
        /// beyond the number of valid rewards.
        /// </summary>
        private BagItem[] rewardItem = new BagItem[5];//详情每日礼包5个奖励的引用

        //月卡
        private GameObject objMyCard;

        //详情奖励
        private GameObject vipRewardScroll;
        /// <summary>
        /// Cleared by UpdateVipReward and appended to by RewardItem, so index i feeds reward slot i
        /// in UpdateRewardShow.
        /// </summary>
        private List<Client.Data.Item> rewardItemsData = new List<Client.Data.Item>();

        //终生卡
        UiCapacityModel capModel;
        UiCapacityModel capModel1;
        #endregion

        //商品数据
        private List<ProductItem> pProList = new List<ProductItem>();
        /// <summary>
        /// _payList and pProList are filled side by side in UpdateScrollView (the row object and
        /// its ProductItem) and emptied together in ClearGameobje.
        /// </summary>
        public List<GameObject> _payList = new List<GameObject>();

        private UIScrollView mView;
        /// <summary>
        /// isTishi and isVIpTishi are both set by SetVipTishi but consumed separately: ShowDetails
        /// clears isVIpTishi after picking a level, while SetBuyButoonState clears isTishi after
        /// its first use.
        /// </summary>
        private bool isTishi;
        /// <summary>
        /// One-shot flags that ShowDetails reads and resets when it opens the detail page.
        /// </summary>
        private bool isSaoDang;
        private bool isGetGod;
        public  bool isVIpTishi;

        /// <summary>
        /// ChangeDetails steps this by one; UpdateDeatailsUi hides the previous button at 0 and the
        /// next button at 15, which keeps button stepping inside that range.
        /// </summary>
        public int detailsCurrentLevel;//详情当前显示的vip等级

        /// <summary>
        /// Set in UpdateRewardData from the diamond balance at refresh time; OnBuyVipRewardClick
        /// checks this cached value instead of re-reading the balance.
        /// </summary>
        private bool isHaveDiam;
        /// <summary>
        /// Both tip panels are fetched on each press in OnItemPress and kept here so
        /// OnCloseBtnClick can hide whichever one is open.
        /// </summary>
        private UiItemTips tips;
        private UiHeadTips tipscard;

        public override string GetResPath()
        {
            return "UiVipMain.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.VipPanel;
        }

        private UITexture m_tex;
        /// <summary>
        /// Runs once when the panel is built: it resolves every widget by path under Root, hooks
        /// the button and reward-slot handlers, and ends hidden through SetVisible(false), leaving
        /// the showing to onShow.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            vipRewardScroll = PanelTools.Find(Root, "Detail/LiBao/DaoJu/ScrollView");
            // prefabs[1] is the product row template, so the list must hold at least two prefabs.
            pProductItem = prefabs[1];
            m_tex = PanelTools.Find<UITexture>(Root, "BackGround");
            Singleton<ResourceManager>.me.SetTexture(m_tex, "UiTexUseCode/Card/Bg1", "Bg1");
            m_clostBtn = PanelTools.FindChild(Root, "Close");
            pScrollBody = PanelTools.FindChild(Root, "ScrollViewBody");
            pDetails = PanelTools.FindChild(Root, "Detail");
            pGridParent = PanelTools.Find(Root, "ScrollViewBody/ScrollView/Grid");
            pScrollView = PanelTools.Find(Root, "ScrollViewBody/ScrollView");

            pVipTexNow = PanelTools.Find<UILabel>(Root, "DangQianVip/VipDengJi");
            pDiamondNeed = PanelTools.Find<UILabel>(Root, "Jinyan/ZuanShiShuLiang");
            pJinDutext = PanelTools.Find<UILabel>(Root, "Jinyan/JinYanTiao/Shu");
            BackPowertext = PanelTools.Find<UILabel>(Root, "Button/Label");
            mVipLiBao = PanelTools.Find<UILabel>(Root, "Detail/LiBao/JieShao/VipDengJi");
            mVipLiBaoYuanJia = PanelTools.Find<UILabel>(Root, "Detail/LiBao/YuanJiaZuanShi/Label");
            jieShao = PanelTools.Find(Root, "Detail/LiBao/JieShao");
            yuanJia = PanelTools.Find(Root, "Detail/LiBao/YuanJiaZuanShi");
            pProgress = PanelTools.Find<UIProgressBar>(Root, "Jinyan/JinYanTiao");
            preBtn = PanelTools.FindChild(pDetails, "ShangYiGe");
            nexBtn = PanelTools.FindChild(pDetails, "XiaYiGe");
            pCurrentLevel = PanelTools.FindChild<UILabel>(pDetails, "DanQian");
            pLastLevel = PanelTools.Find<UILabel>(pDetails, "ShangYiGe/LastLevel");
            pNextLevel = PanelTools.Find<UILabel>(pDetails, "XiaYiGe/NextLevel");
            pDesc = PanelTools.Find<UILabel>(pDetails, "Container/MiaoShu");
            capModel = PanelTools.Find<UiCapacityModel>(Root, "ScrollViewBody/3DModel");
            capModel1 = PanelTools.Find<UiCapacityModel>(Root, "ScrollViewBody/3DModel1");

            pScrollViewDetail = PanelTools.Find(pDetails, "Container");

            mView = PanelTools.Find<UIScrollView>(pDetails, "Container");

            // Slot i is found at Grid/UiBagItem(i+1), so the prefab needs UiBagItem1 to
            // UiBagItem5. Each slot gets OnItemPress for press-and-hold tips.
            for (int i = 0; i < rewardItem.Length; i++)
            {
                rewardItem[i] = PanelTools.Find<BagItem>(vipRewardScroll, "/Grid/UiBagItem" + (i + 1));

                UIEventListener.Get(rewardItem[i].gameObject).onPress = OnItemPress;

            }

            buyVipRewardBtn = PanelTools.Find(Root, "Detail/LiBao/BuyButton");
            needDiaLab = PanelTools.Find(Root, "Detail/LiBao/ZuanShi");
            UIEventListener.Get(buyVipRewardBtn).onClick = OnBuyVipRewardClick;
            // Both arrows share ChangeDetails, which tells them apart by GameObject name.
            UIEventListener.Get(preBtn).onClick = ChangeDetails;
            UIEventListener.Get(nexBtn).onClick = ChangeDetails;

            objMyCard = PanelTools.Find(Root, "ScrollViewBody/QiTaFangShi");

            UIEventListener.Get(objMyCard).onClick = MyCardOrderClick;

            // The bottom button toggles between the list and detail views through ShowDetails.
            UIEventListener.Get(PanelTools.FindChild(Root, "Button")).onClick = ShowDetails;

            UIEventListener.Get(PanelTools.Find(Root, "JiFenShangCheng")).onClick = OnOpenJiFenShop;
            SetVisible(false);
           
        }

        /// <summary>
        /// Hides this panel before switching so that only the point shop panel stays shown.
        /// </summary>
        void OnOpenJiFenShop(GameObject go)
        {
            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ShopPointPanel);
        }

        private void MyCardOrderClick(GameObject go)
        {
            DataMgr.DataManager.getVipData().SendMyCardOrderToServer();
        }

        /// <summary>
        /// Rebuilds the product rows, raises the depth of both scroll views and re-enables the grid
        /// so the new rows get laid out. It then calls ShowDetails, which flips the current view:
        /// with isInDetails false the detail page opens, and with it true the product list shows.
        /// </summary>
        protected override void onShow()
        {
            base.onShow();

            UpdateScrollView();
            mDepthCount++;
            Singleton<GameUIManager>.me.SetUIPanelDepth(pScrollView);
            Singleton<GameUIManager>.me.SetUIPanelDepth(pScrollViewDetail);
            pGridParent.GetComponent<UIGrid>().enabled = true;
            objMyCard.SetActive(false);
            ShowDetails(null);
        }

        /// <summary>
        /// The compound assignment updates detailsCurrentLevel before the call, so the field and
        /// the displayed page stay in step; for example, level 4 with ShangYiGe pressed shows level
        /// 3.
        /// </summary>
        private void ChangeDetails(GameObject go)
        {
            if (go.name.Equals("ShangYiGe"))
            {
                UpdateDeatailsUi(detailsCurrentLevel -= 1);
            }
            else
            {
                UpdateDeatailsUi(detailsCurrentLevel += 1);
            }
        }

        /// <summary>
        /// 设置VIP提升界面的显示
        /// </summary>
        /// <param name="b"></param>
        public void SetVipTishi(bool b)
        {
            isVIpTishi = b;
            isTishi = b;
        }

        public void SetSaoDang(bool b)
        {
            isSaoDang = b;
        }

        public void SetGetGod(bool b)
        {
            isGetGod = b;
        }

        public void SetisInDetails(bool b)
        {
            isInDetails = b;
        }

        /// <summary>
        /// 显示详情商城界面
        /// </summary>
        /// <param name="go"></param>
        public void ShowDetails(GameObject go)
        {
            // Toggles the views on isInDetails. The go argument is not used, which is why onShow
            // can pass null.
            if (isInDetails)
            {
                // Leaving details: show the list, scroll it back to its start and set the button
                // label to Name270.
                BackPowertext.text = Singleton<StringManager>.me.GetById(StringIndex.Name270);
                pScrollBody.SetActive(true);
                pScrollView.GetComponent<UIScrollView>().ResetPosition();
                pDetails.SetActive(false);
                isInDetails = false;
            
            }
            else
            {
                BackPowertext.text = Singleton<StringManager>.me.GetById(StringIndex.Name271);
                pScrollBody.SetActive(false);
                pDetails.SetActive(true);
                isInDetails = true;

                // Upgrade-prompt route: level 2 when opened for SaoDang, 3 when the quest data
                // marks a task origin, otherwise the level above the player's. The flag is cleared
                // so later toggles show the player's own level.
                if (isVIpTishi)
                {
                    if (isSaoDang)
                    {
                        detailsCurrentLevel = 2;
                        isSaoDang = false;
                    }
                    else if (DataMgr.DataManager.getQuestData().isFromTask)
                    {
                        detailsCurrentLevel = 3;
                    }
                    else
                    {
                        detailsCurrentLevel = Singleton<UserData>.me.player.Vip + 1; //Vip提升
                    }

                    // Vip + 1 reaches 16 for a player already at 15, so the level is clamped to
                    // 15, the top level the detail page has.
                    if (detailsCurrentLevel >= 15)
                    {
                        detailsCurrentLevel = 15;
                    }
                    isVIpTishi = false;
                }
                else
                {
                    detailsCurrentLevel = Singleton<UserData>.me.player.Vip;
                }
                // isGetGod overrides every choice above and is consumed here.
                if (isGetGod)
                {
                    detailsCurrentLevel = 15;
                    isGetGod = false;
                }
                // A pending vipReward other than -1 wins over all earlier choices. It is reset to
                // -1 after use, so it applies to one opening only.
                detailsCurrentLevel = DataMgr.DataManager.getVipData().vipReward == -1 ? detailsCurrentLevel : DataMgr.DataManager.getVipData().vipReward;
                UpdateDeatailsUi(detailsCurrentLevel);
                DataMgr.DataManager.getVipData().vipReward = -1;
            }
            // The header is refreshed on both branches.
            UpdateVipUi();
        }

        /// <summary>
        /// 更新VIP提示界面的信息
        /// </summary>
        public void UpdateVipUi()
        {
            // Shows progress toward the next level, whose VipLevelData row holds the VipExp needed
            // to reach it; VipExp and VipGMExp both count.
            int nowVipLevel = Singleton<UserData>.me.player.Vip;
            pVipTexNow.text = "VIP" + nowVipLevel.ToString();
            // At 15 there is no next level, so the whole experience group is hidden.
            if (nowVipLevel == 15)
            {
                pDiamondNeed.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                pDiamondNeed.transform.parent.gameObject.SetActive(true);
                var d = Singleton<Table<VipLevelData>>.me.GetById(nowVipLevel + 1);
                // Remaining is the next row's VipExp minus both experience values. Example: row
                // VipExp 1000, VipExp 600 and VipGMExp 100 give 300 remaining, the text 700/1000
                // and a bar value of 0.7.
                pDiamondNeed.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name272), d.VipExp - Singleton<UserData>.me.player.VipExp - Singleton<UserData>.me.player.VipGMExp, Singleton<UserData>.me.player.Vip + 1);
                pJinDutext.text = Singleton<UserData>.me.player.VipExp + Singleton<UserData>.me.player.VipGMExp + "/" + d.VipExp;
                pProgress.value = (float)(Singleton<UserData>.me.player.VipExp + Singleton<UserData>.me.player.VipGMExp) / (float)d.VipExp;
            }
        }

        /// <summary>
        /// 详情商城界面和礼包信息
        /// </summary>
        /// <param name="VipLevel"></param>
        public void UpdateDeatailsUi(int VipLevel)
        {
            // Resets the detail scroll, fills in the title and description for the level, sets the
            // arrows for the ends of the 0 to 15 range, then reloads the package through
            // UpdateVipReward. GetByLevel is expected to return a row for every level passed here.
            mView.ResetPosition();
            pCurrentLevel.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name886), VipLevel);
            pDesc.text = DataMgr.DataManager.getVipData().GetByLevel(VipLevel).Desc;


            // At 0 only the next arrow shows and pLastLevel keeps its old text, because its button
            // is hidden; at 15 the same holds for the next arrow.
            if (VipLevel == 0)
            {
                pNextLevel.text = "VIP" + (VipLevel + 1).ToString();
                preBtn.SetActive(false);
                nexBtn.SetActive(true);
            }
            else if (VipLevel == 15)
            {
                pLastLevel.text = "VIP" + (VipLevel - 1).ToString();
                preBtn.SetActive(true);

                nexBtn.SetActive(false);
            }
            else
            {
                pLastLevel.text = "VIP" + (VipLevel - 1).ToString();
                pNextLevel.text = "VIP" + (VipLevel + 1).ToString();
                preBtn.SetActive(true);

                nexBtn.SetActive(true);
            }
            UpdateVipReward(VipLevel);
        }

        /// <summary>
        /// After ResetDelegete on each slot, OnItemPress is registered again so tips keep working
        /// on refreshed slots.
        /// </summary>
        private void CheckItemOnPress()
        {
            for (int i = 0; i < rewardItem.Length; i++)
            {
                rewardItem[i].ResetDelegete();

                UIEventListener.Get(rewardItem[i].gameObject).onPress = OnItemPress;
            }
        }

        private void UpdateVipReward(int vipLevel)
        {
            // rewardItemsData is cleared first because RewardItem only appends. A missing table
            // row hides all slots and every purchase widget.
            Singleton<GameUIManager>.me.SetUIPanelDepth(vipRewardScroll);
            VipLevelData data = Singleton<Table<VipLevelData>>.me.GetById(vipLevel);
            rewardItemsData.Clear();

            if (data != null)
            {
                CheckItemOnPress();
                SetBtnState(vipLevel);

                UpdateRewardData(data);
                UpdateRewardShow(rewardItemsData.Count);
            }
            else
            {
                UpdateRewardShow(0);

                buyVipRewardBtn.SetActive(false);
                needDiaLab.SetActive(false);
                jieShao.SetActive(false);
                yuanJia.SetActive(false);
            }
        }

        /// <summary>
        /// Each update re-applies the button sprite and label for the displayed level, so changes
        /// in the player's VipGift value reach the button while the panel stays open.
        /// </summary>
        public override void update()
        {
            base.update();
            SetBtnState(detailsCurrentLevel);
        }

        private void SetBtnState(int vipLevel)
        {
            // When Utils.getGuideCommonValue is true for this level and VipGift value, the button
            // gets ButtonHui and the label Name861, and OnBuyVipRewardClick sends nothing;
            // otherwise it gets Button04 and Name42.
            int num = (int)Singleton<UserData>.me.player.Event.VipGift;
            buyVipRewardBtn.GetComponent<UIButton>().normalSprite = (!Utils.getGuideCommonValue(vipLevel, num)) ? "Button04" : "ButtonHui";
            buyVipRewardBtn.transform.FindChild("Label").GetComponent<UILabel>().text = ((!Utils.getGuideCommonValue(vipLevel, num)) ? Singleton<StringManager>.me.GetById(StringIndex.Name42) : Singleton<StringManager>.me.GetById(StringIndex.Name861));
        }

        /// <summary>
        /// Feeds the five reward columns through RewardItem, which appends only valid entries. With
        /// none, the package group is hidden; otherwise it shows V plus the row Id, the Cost as the
        /// original price and NeedDiamond as the price.
        /// </summary>
        private void UpdateRewardData(VipLevelData vipdata)
        {
            isHaveDiam = false;
            RewardItem(vipdata.Reward1);
            RewardItem(vipdata.Reward2);
            RewardItem(vipdata.Reward3);
            RewardItem(vipdata.Reward4);
            RewardItem(vipdata.Reward5);

            if (rewardItemsData.Count == 0)
            {
                mVipLiBao.transform.parent.gameObject.SetActive(false);
                mVipLiBaoYuanJia.transform.parent.gameObject.SetActive(false);
                needDiaLab.transform.parent.gameObject.SetActive(false);
                buyVipRewardBtn.SetActive(false);
                needDiaLab.SetActive(false);
            }
            else
            {
                mVipLiBao.transform.parent.gameObject.SetActive(true);
                mVipLiBaoYuanJia.transform.parent.gameObject.SetActive(true);
                needDiaLab.transform.parent.gameObject.SetActive(true);
                mVipLiBao.text = "V" + vipdata.Id;
                mVipLiBaoYuanJia.text = vipdata.Cost.ToString();
                buyVipRewardBtn.SetActive(true);
                // Runs only when the level has rewards, so isTishi stays set until such a level is
                // shown.
                SetBuyButoonState();
                needDiaLab.SetActive(true);
                needDiaLab.transform.FindChild("Label").GetComponent<UILabel>().text = vipdata.NeedDiamond.ToString();
                // The balance counts when it covers the price, including equality: NeedDiamond 300
                // with Diamond 300 sets isHaveDiam.
                if (vipdata.NeedDiamond <= Singleton<UserData>.me.player.Diamond)
                {
                    isHaveDiam = true;
                }
            }
        }

        private void UpdateRewardShow(int datacount)
        {
            // Slot i shows rewardItemsData[i] while i < datacount. RewardItem adds at most five
            // entries, so datacount never exceeds the slot count.
            for (int i = 0; i < 5; i++)
            {
                if (i < datacount)
                {
                    rewardItem[i].gameObject.SetActive(true);
                    rewardItem[i].InitShow(rewardItemsData[i]);
                }
                else
                {
                    rewardItem[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Reads a reward triple as [0] kind, [1] item or card id and [2] amount, so the array
        /// needs at least three entries. An amount of 0 or a kind of -1 skips the entry. Kinds 0,
        /// 1, 2, 3, 8, 10 and 11 become fixed currency items carrying the amount; 6 is a card, 7 a
        /// table item with the amount, and 9 a table item with count -1. Unknown kinds give null
        /// and are not stored.
        /// </summary>
        private Client.Data.Item RewardItem(int[] _reward)
        {
            if (_reward[2] == 0 || _reward[0] == -1)
            {
                return null;
            }

            Client.Data.Item data = null;
            switch (_reward[0])
            {
                case 0:
                    data = Utils.CreateClientItem(_reward[2], 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000, true);
                    break;
                case 1:
                    data = Utils.CreateClientItem(_reward[2], 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true);
                    break;
                case 2:
                    data = Utils.CreateClientItem(_reward[2], 100000, Singleton<StringManager>.me.GetById(StringIndex.Name586), "JingJiChangJiFen01", 10000, true);
                    break;
                case 3:
                    data = Utils.CreateClientItem(_reward[2], 100004, Singleton<StringManager>.me.GetById(StringIndex.Name587), "GongHuiBi01", 10000, true);
                    break;
                case 6:
                    data = new Client.Data.Item();
                    // Card ids above 100000 get a bare ItemData with that id and Quality 4 instead
                    // of a table lookup. The card count is fixed at 1 whatever [2] holds, as long
                    // as it is nonzero.
                    if (_reward[1] > 100000)
                    {
                        data.item = new ItemData();
                        data.item.Id = _reward[1];
                        data.item.Quality = 4;
                    }
                    else
                    {
                        data.item = Singleton<Table<ItemData>>.me.GetById(_reward[1]);
                    }
                    data.count = 1;
                    data.IsCard = true;
                    data.ShowName = true;

                    break;
                case 9:
                    data = new Client.Data.Item();
                    data.item = Singleton<Table<ItemData>>.me.GetById(_reward[1]);
                    data.count = -1;
                    data.ShowName = true;

                    break;
                case 7:
                    data = new Client.Data.Item();
                    data.item = Singleton<Table<ItemData>>.me.GetById(_reward[1]);
                    data.count = _reward[2];
                    data.ShowName = true;
                    break;
                case 8:
                    data = Utils.CreateClientItem(_reward[2], 100005, Singleton<StringManager>.me.GetById(StringIndex.Name588), "ZhanZhengJiFen01", 10000, false);
                    break;
                case 10:
                    data = Utils.CreateClientItem(_reward[2], 100007, Singleton<StringManager>.me.GetById(StringIndex.Name583), "HangHaiBi01", 10000, false);
                    break;
                case 11:
                    data = Utils.CreateClientItem(_reward[2], 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001", 10000, true);
                    break;
                default:
                    data = null;
                    break;
            }
            // Only non-null results are appended, which keeps the slot indexes dense.
            if (data != null)
            {
                rewardItemsData.Add(data);
            }

            return data;
        }

        /// <summary>
        /// A press shows a tip and a release hides both tip panels. An entry marked as a card with
        /// count 1 opens the card tip from CardTableData by its item id; anything else opens the
        /// item tip with the player's bag count, or 0 when the bag lacks the id.
        /// </summary>
        private void OnItemPress(GameObject go, bool boolen)
        {
            Client.Data.Item data = go.GetComponent<BagItem>().ItemData;
            tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
            tipscard = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
            if (boolen)
            {
                if (data.IsCard && data.count == 1)
                {
                    var t = Singleton<Table<CardTableData>>.me.GetById(data.item.Id);
                    tipscard.Display(t, t.Level, go, 120);
                }
                else
                {
                    int num = Singleton<UserData>.me.player.Bag.Item.ContainsKey(data.item.Id) ? Singleton<UserData>.me.player.Bag.Item[data.item.Id] : 0;
                    tips.Display(num, data.item, go, 0, 40, false);
                }
            }
            else
            {
                tips.Hide();
                tipscard.Hide();
            }

        }
        public void SetBuyButoonState()
        {
            // With isTishi set, a one-shot stricter rule greys the button when the shown level is
            // at or above the player's Vip (Vip 3 at level 3: 4 > 3 gives ButtonHui); otherwise
            // only levels above Vip are greyed.
            if (isTishi)
            {
                buyVipRewardBtn.GetComponent<UIButton>().normalSprite = (detailsCurrentLevel + 1 > Singleton<UserData>.me.player.Vip ? "ButtonHui" : "Button04");
                isTishi = false;
            }
            else
            {
                buyVipRewardBtn.GetComponent<UIButton>().normalSprite = (detailsCurrentLevel > Singleton<UserData>.me.player.Vip ? "ButtonHui" : "Button04");
            }
        }

        private void SetBtnState()
        {
        }

        private void OnBuyVipRewardClick(GameObject go)
        {
            // The checks run in order: a level above the player's Vip shows Name862, too few
            // diamonds (the cached isHaveDiam) shows Name863, and a true getGuideCommonValue
            // returns silently. Only then does the request go out with vippkgid set to
            // detailsCurrentLevel and MsgBack as the reply handler.
            if (detailsCurrentLevel > Singleton<UserData>.me.player.Vip)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name862), ErrorID.Def);
                return;
            }
            if (!isHaveDiam)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name863), ErrorID.Def);
                return;
            }
            if (Utils.getGuideCommonValue(detailsCurrentLevel, (int)Singleton<UserData>.me.player.Event.VipGift))
            {
                return;
            }
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("event/vippackage", MsgBack, false, UrlParam.GenParams("vippkgid", detailsCurrentLevel));
        }

        /// <summary>
        /// Rebuilds the reward lists from the server reply: each message is deserialised by its id
        /// and turned into entries in the mail data's mItemList, and new cards are also recorded in
        /// the crusade data and mCardList.
        /// </summary>
        private void MsgBack(List<Net.MsgData> listData)
        {
            // The lists are cleared first so the reward panel shows only this purchase.
            DataMgr.DataManager.getMailData().mItemList.Clear();
            DataMgr.DataManager.getMailData().mItemList.Clear();
            DataMgr.DataManager.getCallRewardData().mCardList.Clear();
            for (int i = 0; i < listData.Count; i++)
            {
                int MsgId = listData[i].MsgId;
                if (MsgId == Convert.ToInt32(Net.MsgId.ACK_ITEM))
                {
                    var resultD = Net.MsgJson.JsonDeserializeObject<Net.Data.Item>(listData[i].Data);
                    Client.Data.Item itemData = new Client.Data.Item();
                    itemData.count = resultD.Changed;
                    itemData.ShowName = true;
                    itemData.item = Singleton<Table<ItemData>>.me.GetById(resultD.Id);
                    Utils.AddToArrayList(itemData, DataMgr.DataManager.getMailData().mItemList);
                }
                else if (MsgId == Convert.ToInt32(Net.MsgId.ACK_NEW_EQUIP))
                {
                    var resultD = Net.MsgJson.JsonDeserializeObject<Net.Data.NewEquip>(listData[i].Data);
                    Client.Data.Equip equipItem = new Client.Data.Equip();
                    equipItem.equip = resultD.Equip;
                    equipItem.item = Singleton<Table<ItemData>>.me.GetById(resultD.Equip.EquipId);
                    equipItem.count = 1;
                    equipItem.ShowName = true;
                    Utils.AddToArrayList(equipItem, DataMgr.DataManager.getMailData().mItemList);
                }
                else if (MsgId == Convert.ToInt32(Net.MsgId.ACK_NEW_CARD))
                {
                    var result = Net.MsgJson.JsonDeserializeObject<Net.Data.NewCard>(listData[i].Data);

                    DataMgr.DataManager.getCrusadeData().AddCarditem(result, true);

                    DataMgr.DataManager.getCallRewardData().mCardList.Add(result);
                }
                else if (MsgId == Convert.ToInt32(Net.MsgId.ACK_COIN))
                {
                    var resultD = Net.MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(listData[i].Data);
                    var goldItem = Utils.CreateClientItem(resultD.Changed, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000, true);
                    Utils.AddToArrayList(goldItem, DataMgr.DataManager.getMailData().mItemList);
                }
                else if (MsgId == Convert.ToInt32(Net.MsgId.ACK_DIAMOND))
                {
                    var resultD = Net.MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(listData[i].Data);
                    // Diamond messages without a positive change add no entry.
                    if (resultD.Changed > 0)
                    {
                        var diamondItem = Utils.CreateClientItem(resultD.Changed, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true);
                        Utils.AddToArrayList(diamondItem, DataMgr.DataManager.getMailData().mItemList);
                    }
                }
                else if (MsgId == Convert.ToInt32(Net.MsgId.ACK_CARD_TRANSFORM))
                {
                    var resultD = Net.MsgJson.JsonDeserializeObject<Net.Data.BaseNetData>(listData[i].Data);
                    // A card transform marks the first mItemList entry with the same id as a card
                    // and adds a matching NewCard to mCardList, using that entry's count. It can
                    // only find entries added by messages handled earlier in this same loop.
                    for (int j = 0; j < DataMgr.DataManager.getMailData().mItemList.Count; j++) //找到M卡商品item的标示
                    {
                        if (DataMgr.DataManager.getMailData().mItemList[j].item.Id == resultD.Id)
                        {
                            DataMgr.DataManager.getMailData().mItemList[j].IsCard = true;
                            //for tishi.
                            Net.Data.NewCard newCard = new Net.Data.NewCard();
                            newCard.Card = new Net.Data.Card();
                            newCard.Card.Id = resultD.Id;
                            newCard.Card.Changed = DataMgr.DataManager.getMailData().mItemList[j].count;
                            DataMgr.DataManager.getCallRewardData().mCardList.Add(newCard);
                            break;
                        }
                    }
                }
            }
            // After all messages: play the sound, rebuild the reward panel, switch to it alone,
            // and refresh this panel's buy button for the shown level.
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound, false, false);
            UIMailReward rewardui = PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel);
            rewardui.ClearUI();
            rewardui.UpdateUIList();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel);
            SetBtnState(detailsCurrentLevel);
        }

        private void onBackFun(ActionObject aobj)
        {
            PanelManage.me.GetPanel<UiAccquireTalk>(PanelID.AccquireTalkPanel).m_actionBackFun = null;
        }

        public void ClearGameobje()
        {
            // Destroys the product rows immediately so UpdateScrollView can rebuild the grid in
            // the same call; null entries are skipped. Both row lists are emptied together so they
            // stay parallel.
            foreach (var go in _payList)
            {
                if (go != null)
                {
                    UnityEngine.Object.DestroyImmediate(go);
                }
            }
            _payList.Clear();
            pProList.Clear();
        }

        private void UpdateScrollView()
        {
            // Sets isHadShow, clears the old rows, then creates one row per ProductData in Sort
            // order, each wired to OnClickHandle, and finishes with RefreshProductUi.
            DataMgr.DataManager.getVipData().isHadShow = true;
            ClearGameobje();
            List<ProductData> listDatas = Singleton<Table<ProductData>>.me.GetAllDataList();
            ProductShowSort(listDatas);                                          // show the list in right order 
            for (int i = 0; i < listDatas.Count; i++)
            {
                ProductData data = listDatas[i];

                GameObject _pro = PanelTools.AddChild(pGridParent, pProductItem);

                ProductItem Pitem = _pro.GetComponent<ProductItem>();

                // capModel and capModel1 receive each row's effect textures in turn, so after the
                // loop they hold those of the last row.
                capModel.SetTexture(Pitem.effectTex);
                capModel1.SetTexture(Pitem.effectTex1);


                Pitem.UpdateUi(data);
                pProList.Add(Pitem);
                _payList.Add(_pro);

                UIEventListener.Get(_pro).onClick = OnClickHandle;
            }

            RefreshProductUi();
        }

        /// <summary>
        /// 对服务器下发的不同商品进行初步排序
        /// </summary>
        /// <param name="listDatas"></param>
        public void ProductShowSort(List<ProductData> listDatas)            // show the list in right order 
        {
            // Exchange sort into ascending Sort, in place: each position i takes the smallest
            // remaining value. Example: Sort values 3, 1, 2 become 1, 3, 2 after i = 0 and 1, 2, 3
            // after i = 1. Ties can change order, since 2a, 2b, 1 becomes 1, 2b, 2a.
            for (int i = 0; i < listDatas.Count - 1; i++)
            {
                for (int j = i + 1; j < listDatas.Count; j++)
                {
                    if (listDatas[i].Sort > listDatas[j].Sort)
                    {
                        var tempData = listDatas[j];

                        listDatas[j] = listDatas[i];
                        listDatas[i] = tempData;
                    }
                }
            }
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            // In the qiancengta scene, closing only hides this panel and shows the main scene
            // again, leaving the pay state and tips as they are. Elsewhere the base close runs,
            // open tips are hidden, and the pay-origin fields and the sign, single-pay and task
            // flags are reset.
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "qiancengta")
            {
                Game.Ins.SetMainSceneShow(true);
                SetVisible(false);
            }
            else
            {
                base.OnCloseBtnClick(go);
                if (tips != null)
                {
                    tips.Hide();
                }

                if (tipscard != null)
                {
                    tipscard.Hide();
                }
                DataMgr.DataManager.getVipData().payFrom = PayFropPanel.None;
                DataMgr.DataManager.getVipData().payTypeFromSign = 0;
                if (DataMgr.DataManager.getVipData().isFromSign || DataMgr.DataManager.getNewActivityData().isFromSinglePay || DataMgr.DataManager.getQuestData().isFromTask)
                {
                    DataMgr.DataManager.getVipData().isFromSign = false;
                    DataMgr.DataManager.getNewActivityData().isFromSinglePay = false;
                    DataMgr.DataManager.getQuestData().isFromTask = false;
                }
            }
        }

        private void OnClickHandle(GameObject go)
        {
            Debug.Log("OnClickHandle:" + "name(" + go.name + ")_" + Time.realtimeSinceStartup);
            // The row's scale is reset to one on click. Month and lifetime card products leave
            // this panel for the routine recharge activity, opening the lifetime card when
            // ProductType is 6 and the month card otherwise; all other products go to
            // PayForProduct.
            go.transform.localScale = Vector3.one;
            ProductData data = go.GetComponent<ProductItem>().m_data;
            if (ParameterDef.IsMonthCardByBuyProduct(data) )
            {
                //月卡和终身卡
                Game.Ins.BackJumpInitNull();
                SetVisible(false);
                PanelManage.me.BackPrevPanelIDDel(PanelID.ActivitySaintSeiya);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.RoutineRechargeActivity);
                                
                string rechargeTypeId = (data.ProductType == 6) ? UiAllActivity.LifeTimeCardID : UiAllActivity.MonthCardID;
                DataMgr.DataManager.getAllActivityData().OpenActivityPanel(rechargeTypeId);
                return;
            }
            Debuger.Log("{\"Address\":\"" + GameData.m_Ext + "\"}");
            DataMgr.DataManager.getVipData().PayForProduct(data);
        }

        public void RefreshProductUi()
        {
            // Redraws every product row, then the VIP header.
            for (int i = 0; i < pProList.Count; i++)
            {
                pProList[i].RefreshUi();
            }
            UpdateVipUi();
        }

    }

}
