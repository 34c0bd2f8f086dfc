/*
 * Drives a panel with three reward chests (Tong, Yin, Jin) whose unlock thresholds come from the
 * StarPrizeData row of one chapter id. The constructor caches each chest's Close/Open/Opened child
 * objects and the tips widgets. Init must run next: it loads the row, sets the progress bar and
 * chest positions, binds handlers and calls UpdateShow. Pressing a closed chest shows its reward
 * list, and clicking an open chest posts a claim to the server. The reply handler fills the shared
 * mail reward lists, stores the new claim state and redraws the chests. checkGetReward answers,
 * for any chapter, whether a reached tier is still unclaimed.
 */
using System;
using System.Collections.Generic;
using DataMgr;
using UnityEngine;
using System.Linq;
using Client.Data;
using Net;
using Net.Data;
using Client;

namespace UI
{
    /// <summary>
    /// Holds no component of its own; every widget is found under the Root object passed to the
    /// constructor.
    /// </summary>
    internal class UiStarRewards
    {
        /// <summary>
        /// The numeric values match the child indices used for the Tong, Yin and Jin arrays, so
        /// index 0 is the Close object, 1 Open and 2 Opened.
        /// </summary>
        private enum BoxStatus
        {
            Close = 0,
            Open = 1, 
            Opened = 2,
        }

        private GameObject JinBiShu;             // 金币数
        private GameObject BaoShiShu;            // 宝石数
        private GameObject WuPin;                // 物品图标
        private GameObject WuPinCount;           // 物品数
        private GameObject JinDu;                // 进度条
        private GameObject BaoXiangButton;       // 宝箱按钮
        /// <summary>
        /// Keyed by the jin, yin and tong strings below; UpdateShow rebuilds all three entries on
        /// every call.
        /// </summary>
        private Dictionary<string, BoxStatus> boxStatus = new Dictionary<string, BoxStatus>();
        private int mItemID;
        /// <summary>
        /// The length of each chest's state array, one slot per Close/Open/Opened child.
        /// </summary>
        const int childCount = 3;                // 排版个数
        private List<Client.Data.Item> boxItems=new List<Client.Data.Item >();

        private GameObject BaoXiangTips;         // 打开界面获得東西的物品
        private GameObject StarRewardPanel;      // 父对象

        /// <summary>
        /// Index 0 is the closed chest, 1 the claimable chest and 2 the already claimed chest.
        /// </summary>
        private GameObject[] Tong;               // 铜箱子的object
        private GameObject[] Yin;                // 银箱子的object
        private GameObject[] Jin;                // 金箱子的object
        private GameObject Root;                 // 当前脚本的根物体

        private GameObject BaoXiangButtonEffect; // 可领取粒子效果
        private string jin = "Jin";
        private string yin = "Yin";
        private string tong = "Tong";
        private GameObject m_gBoxClose;          // 宝箱的关闭状态物体
        private GameObject m_gBoxOpen;           // 宝箱的开启状态物体
        int starCount;                           // 当前评星个数
        int StarTotalCount;                      // 评星总数

        /// <summary>
        /// Set by OnOpenClick and read later by OnBagOverFlowHandle, so it still holds the clicked
        /// tier's threshold if sending is delayed behind the bag prompt.
        /// </summary>
        private int OpenCont;                    // 开启按钮对应的箱子的个数
        /// <summary>
        /// Chest roots in the order Tong, Yin, Jin, which is the same order as the indices 0 to 2
        /// of the StarPrizeData arrays used in Init.
        /// </summary>
        private List<GameObject> goArr;          // 将所有对象添加到列表中

        StarPrizeData starPrizeData;             // 当前评星次数对应的数据

        public UiStarRewards(GameObject Root)
        {
            this.Root = Root;
            {
                Tong = new GameObject[childCount];
                Yin = new GameObject[childCount];
                Jin = new GameObject[childCount];
            }
            goArr = new List<GameObject>();
            {
                // Close before Open
                string[] childs = { "Close", "Open" ,"Opened"};
                // The panel root is cached here, but each chest's children are looked up again by
                // full path.
                StarRewardPanel = PanelTools.Find(Root, "AnchorBottomRight/StarReward");
                for (int i = 0; i < childCount; i++)
                {
                    // FindChild uses childs[i], so slot i of each array holds the child named
                    // Close, Open or Opened.
                    Tong[i] = PanelTools.Find(Root, "AnchorBottomRight/StarReward/Tong").transform.FindChild(childs[i]).gameObject;
                    Yin[i] = PanelTools.Find(Root, "AnchorBottomRight/StarReward/Yin").transform.FindChild(childs[i]).gameObject;
                    Jin[i] = PanelTools.Find(Root, "AnchorBottomRight/StarReward/Jin").transform.FindChild(childs[i]).gameObject;
                }
                goArr.Add(PanelTools.Find(Root, "AnchorBottomRight/StarReward/Tong"));
                goArr.Add(PanelTools.Find(Root, "AnchorBottomRight/StarReward/Yin"));
                goArr.Add(PanelTools.Find(Root, "AnchorBottomRight/StarReward/Jin"));
            }

            BaoXiangTips = PanelTools.FindChild(Root, "BaoXiangTips1");
            JinBiShu = PanelTools.Find(Root, "BaoXiangTips1/CoinItem/JinBiShu");
            BaoShiShu = PanelTools.Find(Root, "BaoXiangTips1/DiamondItem/BaoShiShu");
            WuPin = PanelTools.Find(Root, "BaoXiangTips1/ItemItem/WuPinTuBiao");
            WuPinCount = PanelTools.Find(Root, "BaoXiangTips1/ItemItem/WuPinShu");
            JinDu = PanelTools.Find(Root, "AnchorBottomRight/StarReward/JinDu");
            BaoXiangButton = PanelTools.Find(Root, "AnchorBottomRight/StarReward/BaoXiangButton");
            BaoXiangButtonEffect = PanelTools.Find(Root, "AnchorBottomRight/StarReward/BaoXiangButton/Guan/Effect");
            {
                m_gBoxOpen = PanelTools.FindChild(BaoXiangButton, "Kai");
                m_gBoxClose = PanelTools.FindChild(BaoXiangButton, "Guan");
            }

            // The reward tips are hidden until a chest shows them.
            BaoXiangTips.SetActive(false);
        }

        /// <summary>
        /// 副本进度条根据副本id初始化
        /// </summary>
        /// <param name="mItemID">副本Id</param>
        /// <param name="StarRewardPanelOpenStatus">是否默认打开</param>
        public void Init(int mItemID,bool StarRewardPanelOpenStatus=true)
        {
            this.mItemID = mItemID;
            // Every later read of StarCount, Coin, Diamond, ItemId and ItemCount goes through this
            // row, so the id must exist in the table.
            starPrizeData = Singleton<Table<StarPrizeData>>.me.GetById(mItemID);          
            PanelTools.Find<UILabel>(Root, "AnchorBottomRight/StarReward/Tong/Label").text = starPrizeData.StarCount[0];
            PanelTools.Find<UILabel>(Root, "AnchorBottomRight/StarReward/Yin/Label").text = starPrizeData.StarCount[1];
            PanelTools.Find<UILabel>(Root, "AnchorBottomRight/StarReward/Jin/Label").text = starPrizeData.StarCount[2];

            // The Jin threshold is treated as the total, so a full bar means every tier is
            // reached.
            StarTotalCount = int.Parse(starPrizeData.StarCount[2]);
            // The indexer throws if the star rewards data has no entry for this id. Otherwise the
            // chapter's star list is summed, for example 3+3+2+3 gives 11.
            starCount = DataManager.getStarRewardsData().startCount[mItemID].Sum();

            // The slider is updated whether or not the panel is active, so it is current when the
            // panel appears.
            JinDu.GetComponent<UISlider>().value = (float)starCount / StarTotalCount;

            // Each chest is placed at (i+1)/3 of the bar sprite width, scaled by the bar's x scale
            // and raised 25 units. The division is on ints, so a width of 300 gives offsets of
            // 100, 200 and 300, and a width of 100 gives 33, 66 and 100.
            float lbPosX;
            for (int i = 0; i < goArr.Count; i++)
            {
                lbPosX = (float)int.Parse(starPrizeData.StarCount[i]) / StarTotalCount;
                goArr[i].transform.localPosition 
                    = JinDu.transform.localPosition + 
                        new Vector3(JinDu.GetComponentInChildren<UISprite>().width * (i + 1) / 3*JinDu.transform.localScale.x,
                            25.0f, 
                            0
                        );
            }

            // The handlers are assigned with = rather than +=, so calling Init again replaces them
            // instead of adding duplicates.
            EventBuinding(Root);
            // This runs after starCount and starPrizeData are set, because UpdateShow reads both.
            UpdateShow();
        }

        // 设置按钮事件
        private void EventBuinding(GameObject Root)
        {
            // Only the closed objects get a press handler, which shows a preview. Only the open
            // objects get a click handler. Claimed chests get neither.
            UIEventListener.Get(Tong[0]).onPress = OnCloseButtonPress;
            UIEventListener.Get(Yin[0]).onPress = OnCloseButtonPress;
            UIEventListener.Get(Jin[0]).onPress = OnCloseButtonPress;

            UIEventListener.Get(Tong[1]).onClick = OnOpenClick;
            UIEventListener.Get(Yin[1]).onClick = OnOpenClick;
            UIEventListener.Get(Jin[1]).onClick = OnOpenClick;
        }

        // 开启箱子事件
        private void OnOpenClick(GameObject go)
        {
            // The chest is identified by its parent's name, and the threshold for that tier
            // becomes the star value sent with the claim. A name not listed here sends nothing.
            OpenCont = 0;
            switch (go.transform.parent.name)
            {
                case "Tong":
                    OpenCont = int.Parse(starPrizeData.StarCount[0]);
                    GetRewards(go);
                    // The chest is switched to its opened look by UpdateShow once the server
                    // confirms the claim.
                    break;
                case "Yin":
                    OpenCont = int.Parse(starPrizeData.StarCount[1]);
                    GetRewards(go);
                    break;
                case "Jin":
                    OpenCont = int.Parse(starPrizeData.StarCount[2]);
                    GetRewards(go);
                    break;
                default:
                    Debuger.Log("error");
                    break;
            }
        }

        // 界面左下方按下之后的提示信息
        private void OnCloseButtonPress(GameObject go, bool state)
        {
            // The panel is fetched before the switch, so it is used even when the parent name
            // matches no tier.
            UiInstanceBoxTips tips = PanelManage.me.GetPanel<UiInstanceBoxTips>(PanelID.InstanceBoxTips);
            // Clearing first keeps the list to the single tier that was pressed; an unknown name
            // leaves it empty.
            boxItems.Clear();
            switch (go.transform.parent.name)
            {
                case "Tong":
                    UpdateList(int.Parse(starPrizeData.Coin[0]), int.Parse(starPrizeData.Diamond[0]), int.Parse(starPrizeData.ItemId[0]), int.Parse(starPrizeData.ItemCount[0]));
                    break;
                case "Yin":

                    UpdateList(int.Parse(starPrizeData.Coin[1]), int.Parse(starPrizeData.Diamond[1]), int.Parse(starPrizeData.ItemId[1]), int.Parse(starPrizeData.ItemCount[1]));
                    break;
                case "Jin":
                    UpdateList(int.Parse(starPrizeData.Coin[2]), int.Parse(starPrizeData.Diamond[2]), int.Parse(starPrizeData.ItemId[2]), int.Parse(starPrizeData.ItemCount[2]));
                    break;
                default:
                    break;
            }
            // The press-down event fills the tips from boxItems and the release hides them, so the
            // preview lasts only while the chest is held.
            if (state)
                tips.UpdateUIList(boxItems);
            else
                tips.SetVisible(false);
        }
      
        /// <summary>
        /// Adds nothing for any amount or id of zero, so a tier with only coins shows one entry.
        /// Coins and diamonds are built through Utils.CreateClientItem, while the item is looked up
        /// in the item table with its count.
        /// </summary>
        private void UpdateList(int coin, int diamond, int itemid, int itemcount)
        {
            if (coin != 0)
            {                
                boxItems.Add(Utils.CreateClientItem(coin, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000, true, 1));
            }
            if (diamond != 0)
            {          
                boxItems.Add(Utils.CreateClientItem(diamond, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true, 1));
            }
            if (itemid != 0)
            {
                Client.Data.Item item1 = new Client.Data.Item();
                item1.item = Singleton<Table<ItemData>>.me.GetById(itemid);
                item1.count = itemcount;
                item1.ShowName = true;
                boxItems.Add(item1);
            }
        }

        // 界面左下方按下之后的提示信息
        private void OnPressShow(int Coin, int diamond, int itemID, int itemCount)
        {
            // All three rows are hidden first, and then only the nonzero ones are shown and
            // stacked.
            JinBiShu.transform.parent.gameObject.SetActive(false);
            BaoShiShu.transform.parent.gameObject.SetActive(false);
            WuPin.transform.parent.gameObject.SetActive(false);
            // Each shown row moves down 30 units: the first is at y 80, the second at 50 and the
            // third at 20. With zero coins, the diamond row takes the top slot.
            int showChildCount = 0;
            if (Coin != 0)
            {
                showChildCount++;
                JinBiShu.transform.parent.gameObject.SetActive(true);
                JinBiShu.transform.parent.localPosition = new Vector3(38, 110 - 30 * showChildCount, 0);
                JinBiShu.GetComponent<UILabel>().text = Coin.ToString();
            }
            if (diamond != 0)
            {
                showChildCount++;
                BaoShiShu.transform.parent.localPosition = new Vector3(38, 110 - 30 * showChildCount, 0);
                BaoShiShu.transform.parent.gameObject.SetActive(true);
                BaoShiShu.GetComponent<UILabel>().text = diamond.ToString();
            }
            if (itemID != 0)
            {
                showChildCount++;
                WuPin.transform.parent.gameObject.SetActive(true);
                WuPin.transform.parent.localPosition = new Vector3(38, 110 - 30 * showChildCount, 0);
                ParameterDef.SetItemAtlasAndIcon(WuPin.GetComponent<UISprite>(), Singleton<Table<ItemData>>.me.GetById(itemID).Icon);
                // The count label sits under the same ItemItem parent, so it shows and hides with
                // that row.
                WuPinCount.GetComponent<UILabel>().text = "X " + itemCount.ToString();
            }

        }

        // 显示
        private void SetVisable(GameObject go, bool flag)
        {
            go.SetActive(flag);
        }

        // 将进度条，箱子，宝箱按钮，按照真实状态显示
        private void UpdateShow()
        {
            // 默认是关闭状态
            boxStatus[tong] = BoxStatus.Close;
            // All three start as Close. The branches below raise a chest only when its threshold
            // is reached.
            boxStatus[jin] = BoxStatus.Close;
            boxStatus[yin] = BoxStatus.Close;

            // If this chapter has no claim record, the state stays 0 and that value is passed to
            // every tier test.
            int state = 0;
            if (Singleton<UserData>.me.player.Instance.StarPrize.ContainsKey(mItemID))
            {
                state = Singleton<UserData>.me.player.Instance.StarPrize[mItemID];
            }
            // The highest reached threshold is tested first. With thresholds 6, 12 and 18 and 13
            // stars, the second branch runs: Jin stays Close, while Yin and Tong become Open or
            // Opened.
            if (starCount >= int.Parse(starPrizeData.StarCount[2]))
            {
                // 打开
                if (Utils.getGuideCommonValue(3, state))
                {
                    boxStatus[jin] = BoxStatus.Opened;
                }
                else
                    boxStatus[jin] = BoxStatus.Open;
                if (Utils.getGuideCommonValue(2, state))
                {
                    boxStatus[yin] = BoxStatus.Opened;
                }
                else
                {
                    boxStatus[yin] = BoxStatus.Open;
                }
                if (Utils.getGuideCommonValue(1, state))
                {
                    boxStatus[tong] = BoxStatus.Opened;
                }
                else
                {
                    boxStatus[tong] = BoxStatus.Open;
                }
            }
            else if (starCount >= int.Parse(starPrizeData.StarCount[1]))
            {
                if (Utils.getGuideCommonValue(2, state))
                {
                    boxStatus[yin] = BoxStatus.Opened;
                }
                else
                {
                    boxStatus[yin] = BoxStatus.Open;
                }
                if (Utils.getGuideCommonValue(1, state))
                {
                    boxStatus[tong] = BoxStatus.Opened;
                }
                else
                {
                    boxStatus[tong] = BoxStatus.Open;
                }
            }
            else if (starCount >= int.Parse(starPrizeData.StarCount[0]))
            {
                if (Utils.getGuideCommonValue(1, state))
                {
                    boxStatus[tong] = BoxStatus.Opened;
                }
                else
                {
                    boxStatus[tong] = BoxStatus.Open;
                }
            }
            // Each switch shows exactly one of a chest's three objects and hides the other two.
            switch (boxStatus[tong])
            {
                case BoxStatus.Close:
                    SetVisable(Tong[0], true);
                    SetVisable(Tong[1], false);
                    SetVisable(Tong[2], false);
                    break;
                case BoxStatus.Open:
                    SetVisable(Tong[0], false);
                    SetVisable(Tong[1], true);
                    SetVisable(Tong[2], false);
                    break;
                case BoxStatus.Opened:
                    SetVisable(Tong[0], false);
                    SetVisable(Tong[1], false);
                    SetVisable(Tong[2], true);
                    break;
            }
            switch (boxStatus[yin])
            {
                case BoxStatus.Close:
                    SetVisable(Yin[0], true);
                    SetVisable(Yin[1], false);
                    SetVisable(Yin[2], false);
                    break;
                case BoxStatus.Open:
                    SetVisable(Yin[0], false);
                    SetVisable(Yin[1], true);
                    SetVisable(Yin[2], false);
                    break;
                case BoxStatus.Opened:
                    SetVisable(Yin[0], false);
                    SetVisable(Yin[1], false);
                    SetVisable(Yin[2], true);
                    break;
            }
            switch (boxStatus[jin])
            {
                case BoxStatus.Close:
                    SetVisable(Jin[0], true);
                    SetVisable(Jin[1], false);
                    SetVisable(Jin[2], false);
                    break;
                case BoxStatus.Open:
                    SetVisable(Jin[0], false);
                    SetVisable(Jin[1], true);
                    SetVisable(Jin[2], false);
                    break;
                case BoxStatus.Opened:
                    SetVisable(Jin[0], false);
                    SetVisable(Jin[1], false);
                    SetVisable(Jin[2], true);
                    break;
            }
            // The fourth child of the button shows progress as stars over total, for example
            // 13/18.
            BaoXiangButton.transform.GetChild(3).GetComponent<UILabel>().text = starCount + "/" + StarTotalCount;
        }

        /// <summary>
        /// Works only from the chapter id and player data and touches no panel field, so it can be
        /// called without Init. It returns true when a reached tier has not yet been claimed.
        /// </summary>
        public bool checkGetReward(int chapterId)
        {
            int state = 0;
            if (Singleton<UserData>.me.player.Instance.StarPrize.ContainsKey(chapterId))
            {
                state = Singleton<UserData>.me.player.Instance.StarPrize[chapterId];
            }
            StarPrizeData prizeData = Singleton<Table<StarPrizeData>>.me.GetById(chapterId);
            // A chapter without a prize row can never have a reward to claim.
            if (prizeData == null) return false;
            // This local shadows the field, so the check never changes the star count the panel
            // shows.
            int starCount = 0;
            InstanceChapterData chapterData = Singleton<Table<InstanceChapterData>>.me.GetById(chapterId);
            // The loop bound is inclusive: Start 101 and End 105 check five instance ids.
            // Instances the player has no record for add nothing.
            for (int i = 0; i <= chapterData.End - chapterData.Start; i++)
            {
                if (Singleton<UserData>.me.player.Instance.Instances.ContainsKey(chapterData.Start + i))
                {
                    starCount += Singleton<UserData>.me.player.Instance.Instances[chapterData.Start + i];
                }
            }
            // With no stars, no tier can be reached, even if a threshold in the table were zero.
            if (starCount == 0) return false;
            // This uses the same tier order as UpdateShow. Within the reached branch, any
            // unclaimed tier at or below it returns true.
            if (starCount >= int.Parse(prizeData.StarCount[2]))
            {
                if (!Utils.getGuideCommonValue(3, state))
                {
                    return true;
                }
                if (!Utils.getGuideCommonValue(2, state))
                {
                    return true;
                }
                if (!Utils.getGuideCommonValue(1, state))
                {
                    return true;
                }
            }
            else if (starCount >= int.Parse(prizeData.StarCount[1]))
            {
                if (!Utils.getGuideCommonValue(2, state))
                {
                    return true;
                }
                if (!Utils.getGuideCommonValue(1, state))
                {
                    return true;
                }
            }
            else if (starCount >= int.Parse(prizeData.StarCount[0]))
            {
                if (!Utils.getGuideCommonValue(1, state))
                {
                    return true;
                }
            }
            return false;
        }

        private void GetRewards(GameObject go)
        {
            // OnBagOverFlowHandle is passed as a callback. When OpenBagOverflow returns false, the
            // request is sent at once.
            if (!PanelManage.me.OpenBagOverflow(OnBagOverFlowHandle))
                OnBagOverFlowHandle();
        }

        void OnBagOverFlowHandle()
        {
            // Sends the chapter id as cid and the clicked tier's threshold as star. The reply goes
            // to OnGetStarRewardsHandler.
            HttpMgr.me.SendMsg("instance/prize", OnGetStarRewardsHandler, false,
                UrlParam.GenParams("cid", mItemID),
                UrlParam.GenParams("star", OpenCont));
        }

        /// <summary>
        /// 抽取星级奖励数据到邮箱数据集
        /// </summary>
        /// <param name="allData"></param>
        public void OnGetStarRewardsHandler(List<MsgData> allData)
        {
            // Both shared lists are cleared first, so the reward panel shows only what this reply
            // grants.
            DataManager.getMailData().mItemList.Clear();
            DataManager.getCallRewardData().mCardList.Clear();
            // Each message is handled by its MsgId, and ids that match no branch are ignored.
            // Several messages of one kind each add their own entry.
            int id;
            for (int i = 0; i < allData.Count; i++)
            {
                id = allData[i].MsgId;
                if (id == Convert.ToInt32(MsgId.ACK_CARNIVAL))
                {
                    CarnivalMsg tempResult = MsgJson.JsonDeserializeObject<CarnivalMsg>(allData[i].Data);
                    Singleton<UserData>.me.player.Event.Carnivals = tempResult.Carnivals;
                }
                else if (id == Convert.ToInt32(MsgId.ACK_ITEM))
                {
                    Net.Data.Item ackItem = MsgJson.JsonDeserializeObject<Net.Data.Item>(allData[i].Data);
                    Client.Data.Item clientItem = new Client.Data.Item();
                    clientItem.count = ackItem.Changed;
                    clientItem.ShowName = true;
                    clientItem.item = Singleton<Table<ItemData>>.me.GetById(ackItem.Id);

                    Utils.AddToArrayList(clientItem, DataManager.getMailData().mItemList, false);
                }
                else if (id == Convert.ToInt32(MsgId.ACK_COIN))
                {
                    // Coins are added whatever Changed holds, while diamonds below are added only
                    // when Changed is positive.
                    BaseNetData ackItem = MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);

                    Client.Data.Item clientItem = Utils.CreateClientItem(ackItem.Changed, 100002, Singleton<StringManager>.me.GetById(StringIndex.Name577), "JinBi01", 10000, true, 1);
                    Utils.AddToArrayList(clientItem, DataManager.getMailData().mItemList, false);
                }
                else if (id == Convert.ToInt32(MsgId.ACK_DIAMOND))
                {
                    BaseNetData ackItem = MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);
                    if (ackItem.Changed > 0)
                    {
                        Client.Data.Item clientItem = Utils.CreateClientItem(ackItem.Changed, 100001, Singleton<StringManager>.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true, 1);
                        Utils.AddToArrayList(clientItem, DataManager.getMailData().mItemList, false);
                    }
                }
                else if (id == Convert.ToInt32(MsgId.ACK_VIGOUR))
                {
                    VigourChange ackItem = MsgJson.JsonDeserializeObject<VigourChange>(allData[i].Data);

                    Client.Data.Item clientItem = Utils.CreateClientItem(ackItem.Changed, 100010, Singleton<StringManager>.me.GetById(StringIndex.Name582), "TiLi01");
                    Utils.AddToArrayList(clientItem, DataManager.getMailData().mItemList, false);
                }
                else if (id == Convert.ToInt32(MsgId.ACK_LEVEL_AND_EXP))
                {
                    CardLevelAndExp tempResult = MsgJson.JsonDeserializeObject<CardLevelAndExp>(allData[i].Data);
                    Client.Data.Item clientItem = Utils.CreateClientItem(tempResult.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001");
                    Utils.AddToArrayList(clientItem, DataManager.getMailData().mItemList, false);
                }
                else if (id == Convert.ToInt32(MsgId.ACK_TEAM_LEVEL))
                {
                    // Team level changes produce the same item as card level and experience
                    // changes.
                    CardLevelAndExp tempResult = MsgJson.JsonDeserializeObject<CardLevelAndExp>(allData[i].Data);
                    Client.Data.Item clientItem = Utils.CreateClientItem(tempResult.Changed, 100005, Singleton<StringManager>.me.GetById(StringIndex.Name581), "100001");
                    Utils.AddToArrayList(clientItem, DataManager.getMailData().mItemList, false);
                }
                else if (id == Convert.ToInt32(MsgId.ACK_NEW_CARD))
                {
                    Net.Data.NewCard tempResult = MsgJson.JsonDeserializeObject<Net.Data.NewCard>(allData[i].Data);
                    // A new card is stored in the crusade data and also added to the card list
                    // shown with the rewards.
                    DataManager.getCrusadeData().AddCarditem(tempResult, true);
                    DataManager.getCallRewardData().mCardList.Add(tempResult);
                }
                else if (id == Convert.ToInt32(MsgId.ACK_STAR_PRIZE))
                {
                    InstanceStarMsg tempResult = MsgJson.JsonDeserializeObject<InstanceStarMsg>(allData[i].Data);
                    // This overwrites the claim state for the chapter, so the UpdateShow call
                    // after the loop shows the claimed chest as Opened.
                    Singleton<UserData>.me.player.Instance.StarPrize[tempResult.Id] = tempResult.Value;
                }
                else if (id == Convert.ToInt32(MsgId.ACK_NEW_EQUIP))
                {
                    NewEquip tempResult = MsgJson.JsonDeserializeObject<NewEquip>(allData[i].Data);
                    Utils.AddToArrayList(new Client.Data.Equip()
                    {
                        equip = tempResult.Equip,
                        item = Singleton<Table<ItemData>>.me.GetById(tempResult.Equip.EquipId),
                        count = 1,
                        ShowName = true,
                    }, DataManager.getMailData().mItemList, false);
                }
            }
            // Runs after the loop so every state update in the reply, including the star prize, is
            // applied before redrawing.
            UpdateShow();
            AudioManager.me.Play("Audios/ui/U_0011");
            // The reward panel is cleared and rebuilt from the mail item list before it is
            // switched in, so it shows the lists just filled.
            UIMailReward data = PanelManage.me.GetPanel<UIMailReward>(PanelID.MailRewardPanel);
            data.ClearUI();
            data.UpdateUIList();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel);
        }
    }
}

// UIStarRewardsData 形参对象
namespace Client.Data
{
    /// <summary>
    /// Shared data holder; Init sums the startCount list stored under a chapter id to get that
    /// chapter's star count.
    /// </summary>
    public class UiStarRewardsData
    {
        public List<Net.Data.NetMsg> myListItem = new List<Net.Data.NetMsg>();
        public GameObject pRewardItem;
        public Dictionary<int, List<int>> startCount = new Dictionary<int, List<int>>();     
    }
}
// 形参对象
namespace UI
{
    /// <summary>
    /// Plain data holder for one result, with coin and experience amounts, a type value and a list
    /// of dropped items.
    /// </summary>
    public class SweepSingle
    {
        public int coinCount;
        public int expCount;
        public int addType;
        public List<Client.Data.Item> Dropitems;
    }
}
