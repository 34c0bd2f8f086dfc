/*
 * Lets the player open a choose-one gift. The panel lists each option of the shared choose data as
 * a GiftSelectItem, stores the option toggled on in Index, and sets how many gifts to use with one
 * and ten step buttons bounded by the count held in the bag. Confirming posts item/itemchoose with
 * the gift id, the chosen option id and the count; MsgBack turns the reply into reward entries in
 * the mail data lists, refreshes the bag panel and switches to the mail reward panel.
 * GiftSelectItem wraps one option cell, reports its index when toggled on and shows tips while
 * pressed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Net;
using Net.Data;
using Client.Data;
using DataMgr;

namespace UI
{
    public class UIItemGiftChoosePanel : PanelBase
    {
        private const PanelID id = PanelID.GiftChoose;

        private GameObject selectItem;
        private GameObject sureBtn;
        private GameObject suboneBtn;
        private GameObject subTenBtn;
        private GameObject addOneBtn;
        private GameObject addTenBtn;
        private GameObject zhezhao;
        private GameObject closeBtn;
        private GameObject ObjParent;
        private UILabel subOneLable;
        private UILabel subTenLable;
        private UILabel addOneLable;
        private UILabel addTenLable;
        private UILabel showLablePre;
        private UILabel showLableAfter;
        private UIScrollView mView;
        /// <summary>
        /// Taken from the shared choose data in onShow; MsgBack reads the gift id from it when
        /// refreshing the bag.
        /// </summary>
        private ChooseGiftData giftData;
        /// <summary>
        /// How many of the gift item the bag holds; upper bound for useCount in OnGetCountHandle,
        /// read again in onShow and after each confirm.
        /// </summary>
        private int countInBag;

        private List<GiftSelectItem> _selcecItems = new List<GiftSelectItem>();
        /// <summary>
        /// Option index reported by a cell's toggle; 1000 means nothing chosen, OnSureHandle
        /// refuses to send while it holds that value, and onHide puts it back.
        /// </summary>
        public int Index = 1000;

        private List<GameObject> _objeList = new List<GameObject>();
        /// <summary>
        /// Number of gifts to use; reset to 1 after each confirm and in onHide.
        /// </summary>
        public int useCount = 1;

        public override string GetResPath()
        {
            return "PanelBase.prefab";
        }
        public override PanelID GetPanelID()
        {
            return PanelID.GiftChoose;
        }
        protected override void Initimp(List<GameObject> prefabs)
        {
            // The option cell prefab is the second loaded prefab, so prefabs needs at least two
            // entries.
            selectItem = prefabs[1];
            sureBtn = PanelTools.Find(Root, "Button");
            mView = PanelTools.Find<UIScrollView>(Root, "JiangLi/Scroll View");
            ObjParent = PanelTools.Find(Root, "JiangLi/Scroll View/Grid");

            suboneBtn = PanelTools.Find(Root, "ShuLiang/JianShao/JianYi");
            subTenBtn = PanelTools.Find(Root, "ShuLiang/JianShao/JianShi");
            addOneBtn = PanelTools.Find(Root, "ShuLiang/ZengJia/JiaYi");
            addTenBtn = PanelTools.Find(Root, "ShuLiang/ZengJia/JiaShi");
            UIEventListener.Get(suboneBtn).onClick = OnGetCountHandle;
            UIEventListener.Get(subTenBtn).onClick = OnGetCountHandle;
            UIEventListener.Get(addOneBtn).onClick = OnGetCountHandle;
            UIEventListener.Get(addTenBtn).onClick = OnGetCountHandle;
            closeBtn = PanelTools.Find(Root, "ButtonBack");
            subOneLable = PanelTools.Find<UILabel>(suboneBtn,"Label");
            subTenLable = PanelTools.Find<UILabel>(subTenBtn, "Label");
            addOneLable = PanelTools.Find<UILabel>(addOneBtn, "Label");
            addTenLable= PanelTools.Find<UILabel>(addTenBtn, "Label");
            showLablePre = PanelTools.Find<UILabel>(Root, "ShuLiang/Shu/Qian");
            showLableAfter = PanelTools.Find<UILabel>(Root, "ShuLiang/Shu/Hou");

            zhezhao = PanelTools.Find(Root, "Bg/ZheZhao");
            UIEventListener.Get(zhezhao).onClick = OnHideHandle;
            UIEventListener.Get(closeBtn).onClick = OnHideHandle;
            UIEventListener.Get(sureBtn).onClick = OnSureHandle;
            // The four step buttons share OnGetCountHandle, which tells them apart by these names:
            // "1" is minus one, "2" minus ten, "3" plus one, "4" plus ten.
            suboneBtn.name = "1";
            subTenBtn.name = "2";
            addOneBtn.name = "3";
            addTenBtn.name = "4";
            SetVisible(false);
        }

        /// <summary>
        /// Closing through the mask or the back button also nulls the shared choose data and
        /// destroys the option cells.
        /// </summary>
        private void OnHideHandle(GameObject go)
        {
            SetVisible(false);
            DataManager.getUiChooseData().SetDataNull();
            ClearGameObject();
        }

        protected override void onShow()
        {
            base.onShow();
            giftData = DataManager.getUiChooseData();
            mDepthCount += 2;
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(Root);
            mDepthCount += 2;
            Singleton<Common.GameUIManager>.me.SetUIPanelDepth(mView.gameObject);
            // This first draw runs before countInBag is read again, so it may show the previous
            // held count; UpdateUI redraws both labels after the read.
            UpdateNumCount();
            // The shared choose data must carry _itemData before the panel is shown, since its
            // item id selects the held count.
            countInBag = Singleton<UiBagData>.me.GetDrugCountById(DataManager.getUiChooseData()._itemData.item.Id);
            UpdateUI();
            
        }

        public void UpdateUI()
        {
            ClearGameObject();
            if (DataManager.getUiChooseData().chooseData != null)
            {
                for (int i = 0; i < DataManager.getUiChooseData().chooseData.ItemGroup.Length; i++)
                {
                    GameObject item = PanelTools.AddChild(ObjParent, selectItem);
                    // Same spacing as the preview: index 0 at x = -210, each further option 130
                    // units to the right.
                    item.transform.localPosition = new Vector3(-210 + i * 130f, 0, 0);
                    Client.Data.Item tempItem = new Client.Data.Item();
                    tempItem.item = Table<ItemData>.me.GetById(DataManager.getUiChooseData().chooseData.ItemGroup[i]);
                    // NumGroup is read at the ItemGroup index, so it must be at least as long as
                    // ItemGroup.
                    tempItem.count = DataManager.getUiChooseData().chooseData.NumGroup[i];
                    {
                        GiftSelectItem gItem = new GiftSelectItem();
                        // GetCout is the callback, so toggling a cell on stores that cell's index
                        // in Index.
                        gItem.Init(item, i, tempItem,GetCout);
                        _objeList.Add(item);
                    }
                }
            }
            mView.contentPivot = _objeList.Count > 4 ? UIWidget.Pivot.Left : UIWidget.Pivot.Center;
            mView.ResetPosition();
            UpdateNumCount();
        }

        public void GetCout(int index)
        {
            Index = index;
        }

        public void ClearGameObject()
        {
            if (_objeList.Count > 0)
            {
                for (int i = 0; i < _objeList.Count; i++)
                {
                    GameObject.Destroy(_objeList[i]);
                }
            }
            _objeList.Clear();
        }

        private void OnGetCountHandle(GameObject go)
        {
            switch (go.name)
            {
                case "1":
                    // Minus one stops at 1 and shows a tip instead of going lower.
                    if (useCount > 1) { useCount -= 1; }
                    else PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name1346), ErrorID.Def);
                    break;
                case "2":
                    // Minus ten falls back to 1 when the result would be zero or less: 15 becomes
                    // 5, 7 becomes 1.
                    if (useCount - 10 > 0)
                    {
                        useCount -= 10;
                    }
                    else
                    {
                        useCount = 1;
                        
                    }
                    break;

                case "3":
                    // Plus one stops at the held count and shows a tip there.
                    if (useCount < countInBag)
                    {
                        useCount += 1;
                    }
                    else
                        PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name1347), ErrorID.Def);
                    break;

                case "4":
                    // Plus ten clamps to the held count and shows a tip once the sum would reach
                    // or pass it: with useCount 3, holding 20 gives 13 and holding 12 gives 12.
                    if (useCount + 10 < countInBag)
                    {
                        useCount += 10;
                    }
                    else
                    {
                        useCount = countInBag;
                        PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name1347), ErrorID.Def);
                    }
                    break;

                default:
                    break;
            }
            UpdateNumCount();
            
        }

        /// <summary>
        /// Shows the chosen count next to the held count.
        /// </summary>
        public void UpdateNumCount()
        {
            showLablePre.text = useCount.ToString();
            showLableAfter.text = countInBag.ToString();
        }

        private void OnSureHandle(GameObject go)
        {
            // A count of 0 is possible because plus ten sets useCount to countInBag, which is 0
            // when the bag holds none.
            if (useCount == 0)
            {
                PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name1348), ErrorID.Def);
                return;
            }
            if (Index == 1000)
            {
                PanelManage.me.ShowCommonTips(StringManager.me.GetById(StringIndex.Name1418), ErrorID.Def);
                return;
            }
            // Sends the gift's item id, the id of the chosen option from ItemGroup[Index] and
            // useCount.
            HttpMgr.me.SendMsg("item/itemchoose", MsgBack, false, UrlParam.GenParams("itemid", DataManager.getUiChooseData()._itemData.item.Id), UrlParam.GenParams("chooseid", DataManager.getUiChooseData().chooseData.ItemGroup[Index]), UrlParam.GenParams("usecount", useCount));
            // The held count is read again and the chosen count reset to 1 right after sending,
            // before MsgBack runs.
            countInBag = Singleton<UiBagData>.me.GetDrugCountById(DataManager.getUiChooseData()._itemData.item.Id);
            useCount = 1;
            UpdateNumCount();
        }

        /// <summary>
        /// Clears the mail item list and the call-reward card list, then turns each reply message
        /// into a reward entry. Item, coin, diamond and soul-coin entries are added only with a
        /// positive change; level/exp, team level, new card and new equipment entries are added
        /// whatever their value.
        /// </summary>
        private void MsgBack(List<MsgData> allData)
        {
            DataManager.getMailData().mItemList.Clear();
            DataManager.getCallRewardData().mCardList.Clear();
            
            for (int i = 0; i < allData.Count; i++)
            {
                int iden = allData[i].MsgId;
                if ( iden == System.Convert.ToInt32(MsgId.ACK_ITEM))
                {
                    Net.Data.Item item = MsgJson.JsonDeserializeObject<Net.Data.Item>(allData[i].Data);
                    if (item.Changed > 0)
                    {
                        Client.Data.Item tempItm = new Client.Data.Item() { count = item.Changed, ShowName = true,item=Table<ItemData>.me.GetById(item.Id)};
                        Utils.AddToArrayList(tempItm, DataManager.getMailData().mItemList);
                    }
                }
                else if ( iden == System.Convert.ToInt32(MsgId.ACK_COIN))
                {
                    BaseNetData bnetData = MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);
                    if (bnetData.Changed > 0)
                    {
                        // Coin is shown as a client item that Utils.CreateClientItem builds from
                        // the gained amount and fixed display arguments.
                        Client.Data.Item tempItem = Utils.CreateClientItem(bnetData.Changed, 100002, StringManager.me.GetById(StringIndex.Name577), "JinBi01", 10000, true, 1);
                        Utils.AddToArrayList(tempItem, DataManager.getMailData().mItemList);
                    }
                }
                else if ( iden == System.Convert.ToInt32(MsgId.ACK_DIAMOND))
                {
                    BaseNetData diamond = MsgJson.JsonDeserializeObject<BaseNetData>(allData[i].Data);
                    if (diamond.Changed>0)
                    {
                        Client.Data.Item tempItem = Utils.CreateClientItem(diamond.Changed, 100001, StringManager.me.GetById(StringIndex.Name578), "ZuanShi01", 10001, true, 1);
                        Utils.AddToArrayList(tempItem, DataManager.getMailData().mItemList);
                    }
                }
                else if ( iden == System.Convert.ToInt32(MsgId.ACK_LEVEL_AND_EXP))
                {
                    CardLevelAndExp levelExp = MsgJson.JsonDeserializeObject<CardLevelAndExp>(allData[i].Data);
                    Client.Data.Item tempItem = Utils.CreateClientItem(levelExp.Changed, 100005, StringManager.me.GetById(StringIndex.Name581), "100001", 10000, true, 1);
                    Utils.AddToArrayList(tempItem, DataManager.getMailData().mItemList);
                }
                else if ( iden == System.Convert.ToInt32(MsgId.ACK_TEAM_LEVEL))
                {
                    // Team level replies are parsed as CardLevelAndExp and added with the same
                    // arguments as the level/exp entry.
                    CardLevelAndExp levelExp = MsgJson.JsonDeserializeObject<CardLevelAndExp>(allData[i].Data);
                    Client.Data.Item tempItem = Utils.CreateClientItem(levelExp.Changed, 100005, StringManager.me.GetById(StringIndex.Name581), "100001", 10000, true, 1);
                    Utils.AddToArrayList(tempItem, DataManager.getMailData().mItemList);
                }
                else if ( iden == System.Convert.ToInt32(MsgId.ACK_NEW_CARD))
                {
                    NewCard newCard = MsgJson.JsonDeserializeObject<NewCard>(allData[i].Data);
                    // A new card is recorded both in the crusade data and in the call-reward card
                    // list cleared at the top.
                    DataManager.getCrusadeData().AddCarditem(newCard);
                    DataManager.getCallRewardData().mCardList.Add(newCard);
                }
                else if ( iden == System.Convert.ToInt32(MsgId.ACK_NEW_EQUIP))
                {
                    NewEquip Equip = MsgJson.JsonDeserializeObject<NewEquip>(allData[i].Data);
                    // New equipment becomes a Client.Data.Equip whose item row is looked up by
                    // EquipId, with count 1.
                    Client.Data.Equip equipTemp = new Client.Data.Equip() { equip = Equip.Equip, item = Table<ItemData>.me.GetById(Equip.Equip.EquipId), count = 1, ShowName = true };
                    Utils.AddToArrayList(equipTemp, DataManager.getMailData().mItemList);
                }
                else if ( iden == System.Convert.ToInt32(MsgId.ACK_SOUL_COIN))
                {
                    Coin gSoulCoin = MsgJson.JsonDeserializeObject<Coin>(allData[i].Data);
                    if (gSoulCoin.Changed > 0)
                    {
                        Client.Data.Item tempItem = Utils.CreateClientItem(gSoulCoin.Changed, 100008, StringManager.me.GetById(StringIndex.Name995), "LingHunShi01", 10000, true, 1);
                        Utils.AddToArrayList(tempItem, DataManager.getMailData().mItemList);
                    }
                }
            }
            // Runs only when the equip-resolve data's _from is 0; the bag refresh after the reward
            // panel update runs in every case.
            if (DataManager.getEquipResolveData()._from == 0)
            {
                UIBag bag = PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel);
                bag.updateItem();
                bag.BagDetails.Hide();
                UiBagData.me.SetFilter(UiBagData.me.listArea.filter);
                bag.RepositionList();
                bag.UpdateUi(false, giftData._itemData.item.Id);

            }
            AudioManager.me.Play("Audios/ui/U_0011", AudioManager.ChannelName.Sound);
            UIMailReward misiion;
            misiion = PanelManage.me.GetPanel <UIMailReward>(PanelID.MailRewardPanel);
            // The reward panel is cleared and rebuilt from the mail item list filled above before
            // it is switched in at the end.
            misiion.ClearUI();
            misiion.UpdateUIList();

            PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).updateItem();
            PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).BagDetails.Hide();
            UiBagData.me.SetFilter(UiBagData.me.listArea.filter);
            PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).RepositionList();
            PanelManage.me.GetPanel<UIBag>(PanelID.BagPanel).UpdateUi(false, giftData._itemData.item.Id);
            SetVisible(false);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.MailRewardPanel);
        }

        /// <summary>
        /// Puts the count back to 1 and clears the choice, so the next opening starts fresh;
        /// countInBag is read again in onShow.
        /// </summary>
        protected override void onHide()
        {
            base.onHide();
            useCount = 1;
            Index = 1000;

        }


    }

    /// <summary>
    /// Plain class, not a component, around one instantiated option cell; Init must run first
    /// because every other member uses the widgets it finds.
    /// </summary>
    public class GiftSelectItem
    {
        private UISprite _Icon;
        private UISprite kuang = null;
        private UISprite Di = null;
        private UILabel _name;
        private UILabel count;
        private UILabel equipLevel;
        private UILabel JianlianLevle;
        private UILabel itemName;
        private UISprite zizi;

        private GameObject ziziRoot;
        private GameObject jinglianKuang;
        private GameObject iconObj;
        public UIToggle uiToggle;
        public int mIndex;
        /// <summary>
        /// Callback from Init that ToggleHanle calls with mIndex; it is null for preview cells, so
        /// calling it there would throw.
        /// </summary>
        private System.Action<int> backAction;
        private Action<int> backAction2;
        private bool IsPreviewf;
        private Client.Data.Item _currentItem;
        private UiItemTips tips;
        private UiHeadTips tipscard;

        public void Init(GameObject obj, int index, Client.Data.Item _item, System.Action<int> ac = null, bool isPre=false)
        {
            _Icon = PanelTools.Find<UISprite>(obj, "Item/Icon");
            kuang = PanelTools.Find<UISprite>(obj, "Item/Quality");
            _name = PanelTools.Find<UILabel>(obj, "XuanZhong/Toggle/Label");
            count = PanelTools.Find<UILabel>(obj, "Item/ShuLiang");
            zizi = PanelTools.Find<UISprite>(obj, "Item/ZiZhi/Num0");
            itemName = PanelTools.Find<UILabel>(obj, "ItemName");
            Di = PanelTools.Find<UISprite>(obj, "Item/Di");
            UIEventListener.Get(obj).onPress = OnItemPress;

            ziziRoot = PanelTools.Find(obj, "Item/ZiZhi");

            uiToggle = PanelTools.Find<UIToggle>(obj,"XuanZhong/Toggle");
            UIEventListener.Get(uiToggle.gameObject).onClick=ToggleHanle;
            ParameterDef.SetItemAtlasAndIcon(_Icon, _item.item.Icon);
            _currentItem = _item;

            backAction = ac;
            IsPreviewf = isPre;
            ziziRoot.SetActive(false);
            mIndex = index;
            UpdateData(_item);
        }

        /// <summary>
        /// Reports only when the click leaves the toggle on, so unchecking a cell does not clear
        /// the owner's Index.
        /// </summary>
        private void ToggleHanle(GameObject go)
        {
            if (uiToggle.value)
            {
                backAction(mIndex);
            }
        }

        public void UpdateData(Client.Data.Item _item)
        {
            // A cell at index 100 starts with its toggle on.
            if (mIndex == 100)
            {
                uiToggle.Set(true);
            }
            _Icon.spriteName = _item.item.Icon;
            itemName.text= _item.item.Name;
            // The item-name label shows only in preview cells; selectable cells show the name on
            // the toggle label.
            itemName.gameObject.SetActive(IsPreviewf ? true : false);
            _name.text = _item.item.Name;
            // Qualities below 10 get a leading zero in the sprite name, e.g. 3 gives
            // "ItemBG03" and 12 gives "ItemBG12".
            Di.spriteName = _item.item.Quality >= 10 ? "itemquality/ItemBG" + _item.item.Quality : "itemquality/ItemBG0" + _item.item.Quality;
            // All cells share toggle group 1, so turning one on turns the others off.
            uiToggle.group = 1;
            count.text = _item.count.ToString();
            kuang.spriteName = CardUtils.getQualityBoxName(_item.item.Quality) ;
            // Items of ItemType 1 also show the talent badge for the card that the hero catalogue
            // data returns for this id.
            if (_item.item.ItemType == 1)
            {
                ziziRoot.SetActive(true);
                Utils.TalentShow(DataMgr.DataManager.getHeroTuJianData().GetShowCard(_item.item.Id), zizi);
            }

        }

        /// <summary>
        /// On press, a card with count 1 shows head tips for its card row; anything else shows item
        /// tips with the quantity held in the player's bag, or 0 when the bag has no entry. On
        /// release both tip panels are hidden.
        /// </summary>
        void OnItemPress(GameObject go, bool boolen)
        {
            Client.Data.Item item = _currentItem;
            tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
            tipscard = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
            if (boolen)
            {
                if (item.IsCard && item.count == 1)
                {
                    CardTableData itemCard = Table<CardTableData>.me.GetById(item.item.Id);
                    tipscard.Display(itemCard, itemCard.Level, go, 120);
                }
                else
                {
                    int itemnum = 0;
                    if (UserData.me.player.Bag.Item.ContainsKey(item.item.Id))
                        itemnum = UserData.me.player.Bag.Item[item.item.Id];
                    tips.Display(itemnum, item.item, go);
                }
            }
            else
            {
                tips.Hide();
                tipscard.Hide();
            }
        }
    }

}
