/*
 * This is the enchant chest panel. It shows the current chest's title, box sprite, button icons,
 * prices and a four-slot item strip, and wires its buttons to UIChestManager. onShow fetches the
 * chest manager and calls UpdateData, which UIChestManager also calls when the chest changes while
 * this panel is visible. UpdateData re-reads GetNowChesetData into dataBase before refreshing
 * labels and the strip. Arrow buttons cycle chests, roll buttons delegate to the manager, and the
 * exchange and preview buttons switch panels. Holding a strip slot shows a card or item tooltip.
 */
using System.Collections.Generic;
using Client.Data;
using UnityEngine;
using UI;
using Common;

namespace UI
{
    public class UIEnchantChest : PanelBase
    {
        /// <summary>
        /// These are the strip slots under jilvGrid. They are created once by InitJilv and only
        /// refilled afterwards, so their count tells UpdateData whether to build or to refresh.
        /// </summary>
        public List<GameObject> jilvList = new List<GameObject>();


        private GameObject preBtn;
        private GameObject nextBtn;


        #region new_declare

        private const PanelID id = PanelID.UIEnchantPanel;

        private GameObject duihuanBtn;
        private GameObject PrevieBtn;

        private GameObject oneTimeBtn;
        private GameObject tenTimeBtn;

        private GameObject jilvGrid;
        private GameObject jilvObj;
        private GameObject openOneRed;

        public GameObject jilvScroll;

        private UILabel onePriceLable;
        private UILabel tenPriceLabl;
        private UILabel titleLable;
        private UILabel exchanLable;
        private UILabel rewardViewLable;
        private UILabel tenTipsLable;
        private UILabel shilianCoin;
        private UISprite oneSprite;
        private UISprite duihuanBtnSpr;
        private UISprite rewardViewSpr;
        private UISprite boxSprite;

        private ChestType type;
        public GameObject _btnCLose;
        /// <summary>
        /// This is assigned in onShow. getManger and the arrow handlers read it, so they depend on
        /// the panel having been shown at least once.
        /// </summary>
        private UIChestManager chestManager;
        /// <summary>
        /// This is the current chest's data, replaced by getManger. UpdateInfo, UpdateJiLvData and
        /// the red-point check all read it, so getManger must run before them.
        /// </summary>
        private ChestDataBase dataBase;


        private UIButton mBtn;
        private UiItemTips tips;
        private UiHeadTips tipscard;
        #endregion
        public override string GetResPath()
        {
            return string.Empty;
        }


        public override PanelID GetPanelID()
        {
            return id;
        }

        /// <summary>
        /// prefabs[1] is used as the strip slot template, so the list needs at least two entries.
        /// </summary>
        protected override void Initimp(List<GameObject> prefabs)
        {
            jilvObj = prefabs[1];
            titleLable = PanelTools.Find<UILabel>(Root, "Title/Label");


            duihuanBtn = PanelTools.Find(Root, "JiFenDuiHuan/Button");
            duihuanBtnSpr = PanelTools.Find<UISprite>(duihuanBtn, "Background");
            exchanLable = PanelTools.Find<UILabel>(duihuanBtn, "Label");

            PrevieBtn = PanelTools.Find(Root, "JiangLiYuLan/Button");
            rewardViewSpr = PanelTools.Find<UISprite>(PrevieBtn, "Background");
            rewardViewLable = PanelTools.Find<UILabel>(PrevieBtn, "Label");

            oneTimeBtn = PanelTools.Find(Root, "DaKaiYiCi/Button");
            UIEventListener.Get(oneTimeBtn).onClick = OnButtonRollOne;

            tenTimeBtn = PanelTools.Find(Root, "DaKaiShiCi/Button");
            UIEventListener.Get(tenTimeBtn).onClick = OnButtonRollTen;

            onePriceLable = PanelTools.Find<UILabel>(Root, "DaKaiYiCi/ZuanShi/Count");

            tenTipsLable = PanelTools.Find<UILabel>(Root, "DaKaiShiCi/TiShi/WenZi");
            shilianCoin = PanelTools.Find<UILabel>(Root, "DaKaiShiCi/ZuanShi/Count");

            _btnCLose = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");

            jilvGrid = PanelTools.Find(Root, "YuLan/ScrollViewList/grid");
            jilvScroll = PanelTools.Find(Root, "YuLan/ScrollViewList");

            boxSprite = PanelTools.Find<UISprite>(Root, "BaoXiang/Sprite");

            openOneRed = PanelTools.Find(oneTimeBtn, "RedPoint");


            preBtn = PanelTools.Find(Root, "LeftOrRightBtn/LeftClick");
            nextBtn = PanelTools.Find(Root, "LeftOrRightBtn/RightClick");
            // UpdateInfo sets this UIButton's normalSprite to the same icon as the background
            // sprite, so the button's own normal state matches the swapped icon.
            mBtn = duihuanBtn.GetComponent<UIButton>();


            UIEventListener.Get(preBtn).onClick = PreChangeHandle;
            UIEventListener.Get(nextBtn).onClick = NextChangeHandle;
            UIEventListener.Get(PrevieBtn).onClick = PreViewHandle;
            UIEventListener.Get(duihuanBtn).onClick = ExchangeHandle;


            // The back button is optional. A click is wired only when the node exists.
            if (_btnCLose != null)
                UIEventListener.Get(_btnCLose).onClick = OnCloseBtnClick;


            // Loads the top money bar, adds an instance under Root and attaches TopMoney to it.
            var info = Singleton<ResourcesPoolMgr>.me.GetResource("UIPrefab/TopMoney/UiTopMoney");
            var newInfo = PanelTools.AddChild(Root, info);
            newInfo.AddComponent<TopMoney>();
            SetVisible(false);
        }

        public void UpdateInfo()
        {
            // Both arrows depend on the AttactArtifact unlock, so a player without it can't cycle
            // to another chest from here.
            preBtn.SetActive(Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.AttactArtifact, false));
            nextBtn.SetActive(Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.AttactArtifact, false));
            titleLable.text = dataBase.getChestName();
            boxSprite.spriteName = dataBase.boxName;
            rewardViewSpr.spriteName = dataBase.rewardIcon;
            exchanLable.text = dataBase.exchangeBtnName;
            mBtn.normalSprite = dataBase.exhachangeBtnIcon;
            duihuanBtnSpr.spriteName = dataBase.exhachangeBtnIcon;
            rewardViewLable.text = dataBase.rewardName;
            tenTipsLable.text = dataBase.shilianwenzi;
            shilianCoin.text = dataBase.shilianCoin.ToString();

            // The single-roll price comes as text from GetOnePrice. The ten-roll figure is the
            // numeric shilianCoin converted with ToString.
            onePriceLable.text = dataBase.GetOnePrice();
        }
        public void getManger()
        {
            // The chest data is fetched fresh each time, so a chest switch made through the
            // manager is picked up before the labels are written.
            dataBase = chestManager.GetNowChesetData();
            UpdateInfo();
        }

        #region  button_handle
        private void ExchangeHandle(GameObject go)
        {
            // Depth is assigned to EnchantShop's root and then its scroll view before the switch,
            // so the shop is layered over this panel.
            Singleton<GameUIManager>.me.SetUIPanelDepth(PanelManage.me.GetPanel<UIEnchantShop>(UI.PanelID.EnchantShop).Root);
            Singleton<GameUIManager>.me.SetUIPanelDepth(PanelManage.me.GetPanel<UIEnchantShop>(UI.PanelID.EnchantShop).mView.gameObject);
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EnchantShop);
        }

        private void PreViewHandle(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.EnchantPreview);
        }

        protected override void onShow()
        {
            base.onShow();
            // The manager is taken again on every show rather than cached at init.
            chestManager = DataMgr.DataManager.getChestManager();
            UpdateData();
        }


        public void UpdateData()
        {
            getManger();
            // InitJilv adds four slots, so after the first call the count is at least three. From
            // then on the existing slots are only refilled with the new chest's ids.
            if (jilvList.Count < 3)
            {
                InitJilv();
            }
            else
            {
                UpdateJiLvData();
            }

            Singleton<GameUIManager>.me.SetUIPanelDepth(Root);

            // The red point on the single-roll button is active exactly when dataBase.IsRed()
            // returns false.
            openOneRed.SetActive(!dataBase.IsRed());
            Singleton<GameUIManager>.me.SetUIPanelDepth(jilvScroll);

            
        }
        private void NextChangeHandle(GameObject go)
        {
            chestManager.OpenNext();
        }

        private void PreChangeHandle(GameObject go)
        {
            chestManager.OpenPre();
        }
        private void OnButtonRollOne(GameObject go)
        {
            DataMgr.DataManager.getChestManager().OnRollOne();
        }

        private void OnButtonRollTen(GameObject go)
        {
            DataMgr.DataManager.getChestManager().OnRollTen();
        }
        /// <summary>
        /// After the base close, if the bag panel's root exists and is active, its Bag tab is
        /// selected again.
        /// </summary>
        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);

            if (PanelManage.me.GetPanel<UIBag>(UI.PanelID.BagPanel).Root != null && PanelManage.me.GetPanel<UIBag>(UI.PanelID.BagPanel).Root.activeSelf)
            {
                PanelManage.me.GetPanel<UIBag>(UI.PanelID.BagPanel).InitClick(UIBag.ButtonType.Bag);
            }
        }




        private void InitJilv()
        {
            // The slot count is fixed at four, and UpdateJiLvData indexes getJilvIds()[i] for
            // every slot, so each chest must supply at least four ids.
            for (int i = 0; i < 4; i++)
            {
                GameObject itemObj = PanelTools.AddChild(jilvGrid, jilvObj);
                jilvList.Add(itemObj);
            }
            UpdateJiLvData();
        }

        public void UpdateJiLvData()
        {
            int count = 0;
            for (int i = 0; i < jilvList.Count; i++)
            {
                BagItem item = jilvList[i].GetComponent<BagItem>();
                Client.Data.Item data1 = new Client.Data.Item();
                data1.ShowName = true;
                // getJilvIds() is called once per slot. The id at that position is looked up in
                // the ItemData table.
                data1.item = Singleton<Table<ItemData>>.me.GetById(dataBase.getJilvIds()[i]);
                // A slot whose id has no ItemData is not initialised and gets no press handler,
                // but it is still positioned.
                if (data1.item != null)
                {
                    item.InitShow(data1, true, BagItem.BagItemPanelType.Default);
                    UIEventListener.Get(jilvList[i]).onPress = onTipsPressHandle;
                }
                // Slots are laid out five per row, 80 units apart. Slot 3 goes to x = 10 + 3*80 =
                // 250, y = -10. A sixth slot would start row two at x = 10, y = -90.
                jilvList[i].transform.localPosition = new Vector3(10 + count % 5 * 80, -10 - count / 5 * 80, 0);
                count++;
            }
        }
        /// <summary>
        /// b is true on press and false on release, so the tooltip stays up only while the slot is
        /// held. A single card (IsCard with count 1) shows the head tip. Everything else shows the
        /// item tip.
        /// </summary>
        private void onTipsPressHandle(GameObject go, bool b)
        {
            BagItem itemBag = go.GetComponent<BagItem>();

            if (itemBag.ItemData.IsCard && itemBag.ItemData.count == 1)
            {
                UiHeadTips tips = PanelManage.me.GetPanel<UiHeadTips>(PanelID.HeadTips);
                if (b)
                {
                    CardTableData cardData = Singleton<Table<CardTableData>>.me.GetById(itemBag.ItemData.item.Id);
                    // Level is forced to 1 on the object returned by the card table before it is
                    // displayed.
                    cardData.Level = 1;
                    tips.Display(cardData, cardData.Level, go, 120);
                }
                else
                {
                    tips.Hide();
                }

            }
            else
            {
                UiItemTips tips = PanelManage.me.GetPanel<UiItemTips>(PanelID.ItemTips);
                if (b)
                {
                    // The count shown is the player's own bag quantity for this item id, or 0 if
                    // the bag has no entry.
                    int ItemCount = Singleton<Client.Data.UserData>.me.player.Bag.Item.ContainsKey(itemBag.ItemData.item.Id) ? Singleton<Client.Data.UserData>.me.player.Bag.Item[itemBag.ItemData.item.Id] : 0;
                    tips.Display(ItemCount, itemBag.ItemData.item.Name, itemBag.ItemData.item.NeedLevel, itemBag.ItemData.item.Desc, itemBag.ItemData.item.SellCoin, itemBag.ItemData.item.Icon, itemBag.ItemData.item.ItemType, go, itemBag.ItemData.item.Quality, 0, 40);

                    tips.Display(ItemCount, itemBag.ItemData.item, go, 0, 40, false);
                }
                else
                {
                    tips.Hide();
                }
            }


        }
    }
    #endregion
}
