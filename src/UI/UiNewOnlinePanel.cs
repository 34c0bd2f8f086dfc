/*
 * Panel for the online-time reward roulette. On show it builds one BagItem per reward entry once.
 * It fills them in the shuffled order from NewOnlineData.mArray, skipping entries whose flag in
 * OnlineReward.Bit is set, and makes the matching Spine slots transparent. The claim button sends
 * "pay" 0 when the step is free, or asks for diamond confirmation and sends "pay" 1. The clear-CD
 * button confirms and sends "pay" 2. OnRewardFinesh turns the server messages into reward items,
 * then plays the Spine animation. When the animation ends it shows a particle effect, and one
 * second later it refreshes the panel and opens the mail reward panel.
 */
using Client.Data;
using Net;
using Net.Data;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class UiNewOnlinePanel : PanelBase
    {
        private UnityEngine.GameObject objItemPre;//奖励单个物品
        private UnityEngine.GameObject objItemParent;// 物品父对象
        private UILabel lblCDTime;//cd时间
        private UnityEngine.GameObject objBten;//领取按钮
        private UnityEngine.GameObject objBtnClearCD;//无cd领取按钮
        private UISprite sprBtn;
        private SpineAnimaConTroller spineControll;
        private GameObject effect;
        private Renderer shader;
        List<BagItem> bagItems = new List<BagItem>();//创建的单个物品
        /// <summary>
        /// Cleared when a claim starts and restored by resCanClick, run through Game.Ins.InvokeFun
        /// with a delay of 1 or 4. While it is false, clicks on claim, clear-CD and close are
        /// ignored.
        /// </summary>
        private bool canClick = true;
        /// <summary>
        /// Spine slot names indexed by display position in HideBall, so the roulette shows at most
        /// eight entries.
        /// </summary>
        string[] slotName = new string[] {"Online-rewards-21","Online-rewards-22", "Online-rewards-23",
        "Online-rewards-24","Online-rewards-25","Online-rewards-26","Online-rewards-27","Online-rewards-28" };
        /// <summary>
        /// Texture names indexed by display position, chosen in AnimationEndDo through getIndex.
        /// </summary>
        string[] texname = new string[] { "Online-rewards-07", "Online-rewards-08", "Online-rewards-09",
        "Online-rewards-10","Online-rewards-11","Online-rewards-12","Online-rewards-13","Online-rewards-14"};

        private const PanelID id = PanelID.NewOnLine;

        public override PanelID GetPanelID()
        {
            return PanelID.NewOnLine;
        }

        public override string GetResPath()
        {
            return string.Empty;
        }

        protected override void Initimp(List<UnityEngine.GameObject> prefabs)
        {
            // The item template comes from the second prefab, so the list must hold at least two.
            objItemPre = prefabs[1];
            objItemParent = PanelTools.Find(Root, "Items");
            m_clostBtn = PanelTools.Find(Root, "CloseButton");
            lblCDTime = PanelTools.Find<UILabel>(Root, "DaoJiShi");
            objBten = PanelTools.Find(Root, "Button");
            sprBtn = PanelTools.Find<UISprite>(Root, "Button/Background");
            UIEventListener.Get(objBten).onClick = OnBeginClick;
            spineControll = PanelTools.Find<SpineAnimaConTroller>(Root, "SpineOnReward/New SkeletonAnimation");
            effect = PanelTools.Find(Root, "UI_Effect_ZaiXianJiangLi");
            // Renderer of the particle system whose material texture is swapped to show the reward
            // that was won.
            shader = PanelTools.Find(Root, "UI_Effect_ZaiXianJiangLi/UI_Effect_ZaiXianJiangLi/UI_Effect_ZaiXianJiangLi/ZaiXianJiangLi_XiaoQiu1").GetComponent<ParticleSystem>().GetComponent<Renderer>();
            objBtnClearCD = PanelTools.Find(Root, "Button1");
            // The effect stays off and the panel hidden until onShow.
            effect.SetActive(false);
            SetVisible(false);
        }
        
        protected override void OnCloseBtnClick(GameObject go)
        {
            if (canClick)
             SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            effect.SetActive(false);
            canClick = true;
            // UpdateUi must run before HideBall because CreateItemList's first run creates the
            // mArray that HideBall reads.
            UpdateUi();
            HideBall();
        }

        private void AnimationEndDo()
        {
            Debuger.Log("播放动画结束");
            OnlineReward mOnlineInfo = DataMgr.DataManager.getNewOnlineData().getOnLineInfo();

            // Position-1 is taken as an entry index and converted to a display position. For
            // example, Position 3 gives entry 2; if mArray[5].index is 2, then texname[5] is
            // loaded.
            shader.material.mainTexture = Resources.Load<Texture>("UiTexUseCode/Activity/"+ texname[DataMgr.DataManager.getNewOnlineData().getIndex(mOnlineInfo.Position-1)]);
            effect.SetActive(false);

            // Turning the object off then on re-enables the effect from an inactive state even if
            // it was already showing.
            effect.SetActive(true); //播放粒子特效
            // Playeffect runs after a delay of 1 passed to InvokeFun.
            Game.Ins.InvokeFun(Playeffect, 1);
        }

        void Playeffect()
        {
            effect.SetActive(false);
            // Refreshes the balls and items so they reflect the updated progress flags. It then
            // lists the items gathered in the mail data by OnRewardFinesh.
            HideBall();
            UpdateUi();
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound, false, false);
            //领取成功的提示
            UIMailReward mailReward = PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel);
            mailReward.ClearUI();
            mailReward.UpdateUIList();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel, null, true);
        }

        private void UpdateCDTimes()
        {
            // Runs on every Game UpdateCDTimeDo tick while subscribed. A positive value shows the
            // remaining time and keeps ticking. A value of 0 or -1 shows zero and unsubscribes.
            long sec = DataMgr.DataManager.getNewOnlineData().getCDTime();

            if (sec > 0)
            {
                lblCDTime.text = Utils.GetTimeDiffFormatString(sec);
                return;
            }

            lblCDTime.text = Utils.GetTimeDiffFormatString(0);

            // Removing a new delegate instance works because C# delegate equality compares the
            // target and the method.
            Game.Ins.UpdateCDTimeDo -= new Game.UpdateCD(UpdateCDTimes);

            // Only an elapsed timer (0) re-evaluates the buttons. A -1 for missing data or a
            // negative step leaves them as they are.
            if (sec >= 0)
            {
                ChangeBtnState(DataMgr.DataManager.getNewOnlineData().IsOpenOnLineReward());
            }
        }

        void UpdateUi()
        {
            // CreateItemList must precede UpdateItemList, which indexes bagItems and mArray.
            CreateItemList();
            UpdateItemList();

            // When every step is used, the panel shows a fixed string, hides both buttons, drops
            // the claim handler and closes itself.
            if (DataMgr.DataManager.getNewOnlineData().IsCloseBtn())
            {
                lblCDTime.gameObject.SetActive(true);
                objBten.SetActive(false);
                objBtnClearCD.SetActive(false);
                lblCDTime.text = Singleton<StringManager>.me.GetById(StringIndex.Name1085);
                UIEventListener.Get(objBten).onClick = null;

                SetVisible(false);
            }
            else
            {
                objBten.SetActive(true);
                ChangeBtnState(DataMgr.DataManager.getNewOnlineData().IsOpenOnLineReward());
            }
        }

        private void ChangeBtnState(bool isopen)
        {
            // The countdown label is visible only while the reward is not yet claimable.
            lblCDTime.gameObject.SetActive(!isopen);

            if (isopen)
            {
                objBten.SetActive(true);
                objBtnClearCD.SetActive(false);
                UIEventListener.Get(objBten).onClick = OnBeginClick;
            }
            else
            {
                objBten.SetActive(false);
                objBtnClearCD.SetActive(true);

                // Removing before adding keeps a single subscription when this runs repeatedly.
                Game.Ins.UpdateCDTimeDo -= new Game.UpdateCD(UpdateCDTimes);
                Game.Ins.UpdateCDTimeDo += new Game.UpdateCD(UpdateCDTimes);
                Game.Ins.InvokeRepet();

                UIEventListener.Get(objBtnClearCD).onClick = OnEliminateCDClick;
            }
        }

        private void OnEliminateCDClick(GameObject go)//无CD的领取按钮事件
        {

            if (!canClick) return;
            // The confirmation appears only while steps remain. Its text shows the combined cost
            // of rows 24 and 25, and EliminateCD runs on confirm.
            if (!DataMgr.DataManager.getNewOnlineData().IsMaxTime())//最大领次数
            {
                PanelManage.me.ShowCommonTips_3(string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1109)
                 , DataMgr.DataManager.getNewOnlineData().getEliminateNeedDia()),
                    ErrorID.Def, EliminateCD, null);
            }

        }

        private void EliminateCD()
        {
            // Checked again at confirm time. A shortfall shows the Name17 tip. Otherwise it sends
            // "pay" 2 and blocks clicks until the delay of 4.
            if (DataMgr.DataManager.getNewOnlineData().getEliminateNeedDia() > Singleton<Client.Data.UserData>.me.player.Diamond)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name17),
                      ErrorID.Def);
            }
            else if (canClick)
            {
                canClick = false;
                HttpMgr.me.SendMsg("event/onlinereward", OnRewardFinesh, false, Net.UrlParam.GenParams("pay", 2));
                Game.Ins.InvokeFun(resCanClick, 4);
            }
        }

        protected override void onHide()
        {
            base.onHide();
            // Stops the countdown so ticks no longer update the hidden panel.
            Game.Ins.UpdateCDTimeDo -= new Game.UpdateCD(UpdateCDTimes);
        }

        private void OnBeginClick(UnityEngine.GameObject go)
        {
            if (!canClick) return;
            if (!DataMgr.DataManager.getNewOnlineData().IsMaxTime() && canClick)
            {
                SystemRefreshCostData mRefreshCosts = Singleton<Table<SystemRefreshCostData>>.me.GetById(24);
                  // Clicks are blocked right away and re-enabled after a delay of 1 in both
                  // branches. A free step is claimed directly. A paid step shows the cost and the
                  // next VIP level, and UseDiamondRoll runs on confirm.
                  canClick = false;
                if (DataMgr.DataManager.getNewOnlineData().getNeedDiamond() == 0)
                {
                    HttpMgr.me.SendMsg("event/onlinereward", OnRewardFinesh, false, Net.UrlParam.GenParams("pay", 0));
                }else
                {
                  
                    PanelManage.me.ShowCommonTips_OnlineReward(string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1086)
                        , DataMgr.DataManager.getNewOnlineData().getNeedDiamond(), DataMgr.DataManager.getNewOnlineData().getNextVipLevel()),
                           ErrorID.Def, UseDiamondRoll, null);
                }

                    Game.Ins.InvokeFun(resCanClick, 1);

            }
      
        }

        private void resCanClick()
        {
            canClick = true;
        }

        /// <summary>
        /// 钻石不足  跳转到充值界面
        /// </summary>
        private void OpenChongZhiPanel()
        {
            // Hides this panel and opens the VIP panel in its details mode.
            SetVisible(false);
            PanelManage.me.GetPanel<UiVip>(PanelID.VipPanel).SetisInDetails(true);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VipPanel, null, true);
        }

        private void UseDiamondRoll()//钻石消耗
        {
            // Rechecked at confirm time because the diamond balance may have changed since the
            // prompt.
            if (DataMgr.DataManager.getNewOnlineData().getNeedDiamond() > Singleton<Client.Data.UserData>.me.player.Diamond)
            {
                PanelManage.me.ShowCommonTips(Singleton<StringManager>.me.GetById(StringIndex.Name17),
                      ErrorID.Def);
                return;
            }
            canClick = false;
            Game.Ins.InvokeFun(resCanClick,4); 
            HttpMgr.me.SendMsg("event/onlinereward", OnRewardFinesh, false, Net.UrlParam.GenParams("pay", 1));
        }

        private void OnRewardFinesh(List<MsgData> allData)
        {


            // Both lists are cleared first so the reward display shows only what this claim
            // returned.
            DataMgr.DataManager.getMailData().mItemList.Clear();
            DataMgr.DataManager.getCallRewardData().mCardList.Clear();

            // Each server message is matched by MsgId, and every branch ends with continue.
            // Messages with other ids are ignored.
            for (int i = 0; i < allData.Count; i++)
            {
                int msgid = allData[i].MsgId;
                if (msgid == Convert.ToInt32(MsgId.ACK_CARNIVAL))//活动消息
                {
                    CarnivalMsg mCarnival = MsgJson.JsonDeserializeObject<CarnivalMsg>(allData[i].Data);
                    Singleton<Client.Data.UserData>.me.player.Event.Carnivals = mCarnival.Carnivals;
                    continue;
                }
                if (msgid == Convert.ToInt32(MsgId.ACK_ITEM))//道具消息
                {
                    Net.Data.Item mItem = MsgJson.JsonDeserializeObject<Net.Data.Item>(allData[i].Data);//拿到道具

                    Client.Data.Item mClientItem = new Client.Data.Item();
                    // The item's Changed amount becomes the displayed count.
                    mClientItem.count = mItem.Changed;
                    mClientItem.ShowName = true;
                    mClientItem.item = Singleton<Table<ItemData>>.me.GetById(mItem.Id);

                    Utils.AddToArrayList(mClientItem, DataMgr.DataManager.getMailData().mItemList,false);//放到奖励列表里

                    continue;
                }
                if (msgid == Convert.ToInt32(MsgId.ACK_COIN))//铜币消息
                {
                    BaseNetData mAddCoin = MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);

                    Client.Data.Item mClientItem = Utils.CreateClientItem(mAddCoin.Changed, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000, true, 1);

                    Utils.AddToArrayList(mClientItem, DataMgr.DataManager.getMailData().mItemList,false);

                    continue;
                }
                if (msgid == Convert.ToInt32(MsgId.ACK_DIAMOND))//钻石消息
                {
                    BaseNetData mAddDiamond = MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);//钻石变化量
                    // A diamond change of zero or less is not listed as a reward.
                    if (mAddDiamond.Changed > 0)
                    {
                        Client.Data.Item mClientItem = Utils.CreateClientItem(mAddDiamond.Changed, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true, 1);

                        Utils.AddToArrayList(mClientItem, DataMgr.DataManager.getMailData().mItemList,false);
                    }
                    continue;
                }
                if (msgid == Convert.ToInt32(MsgId.ACK_VIGOUR))//体力消息
                {
                    VigourChange mVigourChange = MsgJson.JsonDeserializeObject<VigourChange>(allData[i].Data);//体力
                    Client.Data.Item mClientItem = Utils.CreateClientItem(mVigourChange.Changed, 100010, Singleton<StringManager>.me.GetById(StringIndex.Name582), "TiLi01", 10000, true, 1);
                    Utils.AddToArrayList(mClientItem, DataMgr.DataManager.getMailData().mItemList,false);
                    continue;
                }
                if (msgid == Convert.ToInt32(MsgId.ACK_LEVEL_AND_EXP))//个人经验值
                {
                    CardLevelAndExp mTeamExp = MsgJson.JsonDeserializeObject<CardLevelAndExp>(allData[i].Data);//个人经验值
                    Client.Data.Item mClientItem = Utils.CreateClientItem(mTeamExp.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001", 10000, true, 1);
                    Utils.AddToArrayList(mClientItem, DataMgr.DataManager.getMailData().mItemList,false);
                    continue;
                }
                // Team experience is shown with the same item shape as personal experience.
                if (msgid == Convert.ToInt32(MsgId.ACK_TEAM_LEVEL))//团队经验值
                {
                    CardLevelAndExp mTeamExp = MsgJson.JsonDeserializeObject<CardLevelAndExp>(allData[i].Data);//团队经验值
                    Client.Data.Item mClientItem = Utils.CreateClientItem(mTeamExp.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001", 10000, true, 1);
                    Utils.AddToArrayList(mClientItem, DataMgr.DataManager.getMailData().mItemList,false);
                    continue;
                }
                if (msgid == Convert.ToInt32(MsgId.ACK_GEMCOIN))//招募点
                {
                    BaseNetData mAddGem = MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);//招募点
                    if (mAddGem.Changed > 0)
                    {
                        Client.Data.Item mClientItem = Utils.CreateClientItem(mAddGem.Changed, 100101, Singleton<StringManager>.me.GetById(StringIndex.Name1506), "ZhanBu20", 10101, true, 1);
                        Utils.AddToArrayList(mClientItem, DataMgr.DataManager.getMailData().mItemList,false);
                    }
                    continue;
                }
                if (msgid == Convert.ToInt32(MsgId.ACK_GEMTOKEN))//精英招募点
                {
                    BaseNetData mAddGemToken = MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);//精英招募点
                    if (mAddGemToken.Changed > 0)
                    {
                        Client.Data.Item mClientItem = Utils.CreateClientItem(mAddGemToken.Changed, 100102, Singleton<StringManager>.me.GetById(StringIndex.Name1551), "21", 10101, true, 1);
                        Utils.AddToArrayList(mClientItem, DataMgr.DataManager.getMailData().mItemList,false);
                    }
                    continue;
                }
                if (msgid == Convert.ToInt32(MsgId.ACK_NEW_CARD))//名将卡
                {
                    NewCard mNewCard = MsgJson.JsonDeserializeObject<NewCard>(allData[i].Data);//名将卡

                    // Cards go to the crusade data and the card reward list, not to the mail item
                    // list.
                    DataMgr.DataManager.getCrusadeData().AddCarditem(mNewCard, true);

                    DataMgr.DataManager.getCallRewardData().mCardList.Add(mNewCard);
                    continue;
                }
                if (msgid == Convert.ToInt32(MsgId.ACK_NEW_EQUIP))//装备
                {
                    NewEquip mEquip = MsgJson.JsonDeserializeObject<NewEquip>(allData[i].Data);//装备
                  
                    // An Equip instance carries the equipment record and always shows a count of
                    // 1.
                    Client.Data.Item mClientItem = new Client.Data.Equip();
                    ((Client.Data.Equip)mClientItem).equip = mEquip.Equip;
                    mClientItem.item = Singleton<Table<ItemData>>.me.GetById(mEquip.Equip.EquipId);
                    mClientItem.count = 1;
                    mClientItem.ShowName = true;

                    Utils.AddToArrayList(mClientItem, DataMgr.DataManager.getMailData().mItemList,false);
                    continue;
                }
            }

                // The animation starts only after every message is processed. AnimationEndDo
                // continues the sequence.
                spineControll.PlaySpineAniamtion(AnimationEndDo);
        }

        /// <summary>
        /// 创建物品列表
        /// </summary>
        private void CreateItemList()
        {
            // Items are built once per panel instance. Because getRangeArray is called only here,
            // the shuffled order stays fixed for later shows.
            if (bagItems.Count != 0)
            { //不为空
                return;
            }
            DataMgr.DataManager.getNewOnlineData().getRangeArray();
            OnlineRoulette[] itemArray = DataMgr.DataManager.getNewOnlineData().getItemsInfo();
            int roolCount = itemArray.Length;

            
            for (int i = 0; i < roolCount; i++)
            {

                GameObject obj = PanelTools.AddChild(objItemParent, objItemPre);
                BagItem item = obj.GetComponent<BagItem>();
                bagItems.Add(item);

                // Three columns: entry 4 sits in column 1, row 1, at (-15 + 94, -117) = (79,
                // -117).
                item.transform.localPosition = new Vector3(-15 + 94 * (i % 3), -(117 * (i / 3)), 0);
                item.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                // Pressing shows a tip and releasing hides it.
                UIEventListener.Get(obj).onPress = Onpress;
            }
        }

        private void Onpress(GameObject go,bool boolen)
        {
            Client.Data.Item value = go.GetComponent<BagItem>().ItemData;
            UiItemTips mItemTips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
            UiHeadTips mHeadTips = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
            if (boolen)
            {
                // A single card shows the hero tip. Anything else shows the item tip with the
                // player's bag count, or 0 when the item is not in the bag.
                if (value.IsCard && value.count == 1)
                {

                    CardTableData cardDate = Singleton<Table<CardTableData>>.me.GetById(value.item.Id);
                    mHeadTips.Display(cardDate, cardDate.Level,go, 120);

                }
                else
                {
                    int num = Singleton<Client.Data.UserData>.me.player.Bag.Item.ContainsKey(value.item.Id) ? Singleton<Client.Data.UserData>.me.player.Bag.Item[value.item.Id] : 0;
                    mItemTips.Display(num, value.item, go, 0, 40);
                }
            }
            else
            {
                mItemTips.Hide();
                mHeadTips.Hide();
            }
        }

        /// <summary>
        /// 通过OnlineRoulette转化为Client.Data.Item
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private Client.Data.Item GetItem(OnlineRoulette data)
        {
            Debuger.Log(data.RewardType + "////" + data.RewardId);
            Client.Data.Item mItem;
            // Maps RewardType to a display item. Type 9 shows a count of -1. An unknown type or a
            // missing ItemData row falls back to a zero-count item built like the experience
            // reward.
            switch (data.RewardType)
            {
                case 0://铜币
                    mItem = Utils.CreateClientItem(data.RewardNum, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000, true, 1);
                    break;
                case 1://钻石
                    mItem = Utils.CreateClientItem(data.RewardNum, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true, 1);
                    break;
                case 2://竞技场积分
                    mItem = Utils.CreateClientItem(data.RewardNum, 100000, Singleton<StringManager>.me.GetById(StringIndex.Name586), "JingJiChangJiFen01", 10000, true, 1);
                    break;
                case 3://工会贡献值
                    mItem = Utils.CreateClientItem(data.RewardNum, 100004, Singleton<StringManager>.me.GetById(StringIndex.Name587), "GongHuiBi01", 10000, true, 1);
                    break;
                case 6://英雄卡牌
                    mItem = new Client.Data.Item();
                    mItem.item = Singleton<Table<ItemData>>.me.GetById(data.RewardId);
                    mItem.count = 1;
                    mItem.IsCard = true;
                    mItem.ShowName = true;
                    break;
                case 9:
                    mItem = new Client.Data.Item();
                    mItem.item = Singleton<Table<ItemData>>.me.GetById(data.RewardId);
                    mItem.count = -1;
                    mItem.ShowName = true;
                    break;
                case 7://道具
                    mItem = new Client.Data.Item();
                    mItem.item = Singleton<Table<ItemData>>.me.GetById(data.RewardId);
                    mItem.count = data.RewardNum;
                    mItem.ShowName = true;
                    break;
                case 8://军团战积分
                    mItem = Utils.CreateClientItem(data.RewardNum, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name588), "ZhanZhengJiFen01", 10000, true, 1);
                    break;
                case 10://航海币
                    mItem = Utils.CreateClientItem(data.RewardNum, 100007, Singleton<StringManager>.me.GetById(StringIndex.Name583), "HangHaiBi01", 10000, true, 1);
                    break;
                case 11://玩家经验值
                    mItem = Utils.CreateClientItem(data.RewardNum, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001", 10000, true, 1);
                    break;
                default:
                    mItem = null;  
                    break;
            }

            if (mItem == null || mItem.item == null)
            {
                // 未知奖励物品
                mItem = Utils.CreateClientItem(0, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001", 10000, true, 1);
            }
            return mItem; //返回道具结构
        }

        /// <summary>
        /// 更新物品列表
        /// </summary>
        private void UpdateItemList()
        {
            OnlineRoulette[] itemArray = DataMgr.DataManager.getNewOnlineData().getItemsInfo();
            int roolCount = itemArray.Length;

            OnlineReward mOnlineInfo = DataMgr.DataManager.getNewOnlineData().getOnLineInfo();

            int removeCount = 0;

            List<Client.Data.NewOnlineData.ArrayInt> mArrary= DataMgr.DataManager.getNewOnlineData().mArray;

            // Display positions whose flag for index+1 is set are skipped, and later items shift
            // left by removeCount. For example, with eight entries and positions 2 and 5 flagged,
            // position 3 fills bagItems[2], position 7 fills bagItems[5], and bagItems[6] and [7]
            // are hidden.
            for (int i = 0; i < roolCount; i++)
            {
                // Everything is shown first so items hidden on an earlier refresh can reappear.
                bagItems[i].gameObject.SetActive(true);

                if (Utils.getGuideCommonValue((byte)(mArrary[i].index + 1), mOnlineInfo.Bit))
                {
                    removeCount++;
                }
                else
                {
                    bagItems[i- removeCount].InitShow(GetItem(itemArray[mArrary[i].index]), true);
                }
            }
            if (removeCount > 0)
            {
                for (int i = roolCount - removeCount; i < roolCount; i++)
                {
                    bagItems[i].gameObject.SetActive(false);
                }
            }
        }
            /// <summary>
            /// 隐藏小球
            /// </summary>
            /// <returns></returns>
            public void HideBall()
        {
            OnlineRoulette[] itemArray = DataMgr.DataManager.getNewOnlineData().getItemsInfo();

            int roolCount = itemArray.Length;

            OnlineReward mOnlineInfo = DataMgr.DataManager.getNewOnlineData().getOnLineInfo();

            List<Client.Data.NewOnlineData.ArrayInt> mArrary = DataMgr.DataManager.getNewOnlineData().mArray;

            // Unlike the item list, balls are not compacted: slot i is made transparent whenever
            // display position i is flagged.
            for (int i = 0; i < roolCount; i++)
            {
                if (Utils.getGuideCommonValue((byte)(mArrary[i].index+1), mOnlineInfo.Bit))
                {
                    spineControll.HiheBall(slotName[i],true);
                   
                }else
                {
                    spineControll.HiheBall(slotName[i], false);
                }
            }
        }
    }
}
