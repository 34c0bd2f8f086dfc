/*
 * Exchange shop for the current chest. It lists the chest data's item ids in a three-column grid,
 * shows the player's balances, and opens the buy panel for a clicked item. UpdateList destroys old
 * entries and reads the title, description and ids from GetNowChesetData. It then builds one
 * EnchantShopItem per id through AddItem, and UIChestManager calls it when the chest changes.
 * Artifact chests price items in GloryCoin plus a second cost from ArtifactShopData. Other chests
 * use EnchantCoin. onShow registers UpdateMyCoin as the chest data's acBack.
 */
using System.Collections.Generic;
using UnityEngine;
using Net;
using UI;
using DataMgr;
using Client.Data;
using Common;

namespace UI
{
    public class UIEnchantShop : PanelBase
    {
        #region new_declare
        private const PanelID id = PanelID.EnchantShop;

        private GameObject shopItem;
        private GameObject _btnCLose;
        private GameObject scroll;
        private GameObject viewGrid;
        /// <summary>
        /// This is the grid position of the next entry. UpdateList resets it to 0.
        /// </summary>
        private int itemIndex = 0;

        private UILabel myCoin;

        private UILabel shopTitle;

        public UIScrollView mView;
        public UISprite rewardItem1;
        public UISprite rewardItem2;
        public UILabel myCoin2;
        public UILabel shopDes;
        /// <summary>
        /// This is the number of entries added by the last UpdateList.
        /// </summary>
        int datasCount = 0;

        /// <summary>
        /// These are the live entries that ClearList destroys.
        /// </summary>
        private List<EnchantShopItem> Items = new List<EnchantShopItem>();

        #endregion
        public override string GetResPath()
        {
            return string.Empty;
        }

        public override PanelID GetPanelID()
        {
            return id;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            shopItem = prefabs[1];
            rewardItem1 = PanelTools.Find<UISprite>(Root, "Amount/Enchant");
            rewardItem2 = PanelTools.Find<UISprite>(Root, "Amount/Enchant2");
            myCoin = PanelTools.Find<UILabel>(Root, "Amount/Number");
            myCoin2 = PanelTools.Find<UILabel>(Root, "Amount/Number2");
            _btnCLose = PanelTools.Find(Root, "AnchorTopLeft/ButtonBack");
            mView = PanelTools.Find<UIScrollView>(Root, "Scroll View");
            viewGrid = PanelTools.Find(Root, "Scroll View/grid");
            shopTitle = PanelTools.Find<UILabel>(Root, "Title/Label");
            shopDes = PanelTools.Find<UILabel>(Root, "Label");



            if (_btnCLose != null)
                UIEventListener.Get(_btnCLose).onClick = OnCloseBtnClick;


            // These calls run at load, so the chest manager's current type must already be
            // registered when this panel is initialised.
            UpdateMyCoin();
            UpdateList();
            Singleton<GameUIManager>.me.SetTopPanelDepth(mView.gameObject,0);
            SetVisible(false);

        }

        protected override void onShow()
        {
            base.onShow();
            Singleton<GameUIManager>.me.SetTopPanelDepth(Root,0);
            UpdateMyCoin();
            // The chest data's acBack is replaced on every show with this panel's UpdateMyCoin.
            DataManager.getChestManager().GetNowChesetData().acBack = UpdateMyCoin;
            UpdateList();
            Singleton<GameUIManager>.me.SetTopPanelDepth(mView.gameObject,0);
        }

        /// <summary>
        /// 更新商店界面
        /// </summary>
        public void UpdateList()
        {
            ClearList();
            mView.ResetPosition();
            itemIndex = 0;
            datasCount = 0;
            shopTitle.text = DataMgr.DataManager.getChestManager().GetNowChesetData().shopName;
            shopDes.text = DataMgr.DataManager.getChestManager().GetNowChesetData().shopDes;
            for (int i = 0; i < DataMgr.DataManager.getChestManager().GetNowChesetData().getData().Count; i++)
            {
                AddItem(DataMgr.DataManager.getChestManager().GetNowChesetData().getData()[i], i);
                datasCount++;
            }

            // Scrolling is enabled only above nine entries, which is three full rows. With 9
            // entries it is disabled. With 10 it is enabled.
            mView.enabled = DataMgr.DataManager.getChestManager().GetNowChesetData().getData().Count > 9 ? true : false;
        }
        /// <summary>
        /// Sorts ascending by the Quality of each row's ItemId in the ItemData table. Rows of equal
        /// quality have no defined relative order.
        /// </summary>
        public static int CompareByArtifact(ArtifactShopData x, ArtifactShopData y)
        {
            int ret = Singleton<Table<ItemData>>.me.GetById(x.ItemId).Quality.CompareTo
                (
                    Singleton<Table<ItemData>>.me.GetById(y.ItemId).Quality);
            return ret;
        }
        #region PopSet

        /// <summary>
        /// 加别的物品
        /// </summary>
        private void AddItem(int id, int indexCout)
        {


            // Entries are laid out three per row, 270 units apart and 160 units down. itemIndex 4
            // goes to x = -20 + 1*270 = 250, y = 10 - 1*160 = -150.
            GameObject itemObj = PanelTools.AddChild(viewGrid, shopItem);
            UIEventListener.Get(itemObj).onClick = OnItemClick;
            EnchantShopItem Item = itemObj.GetComponent<EnchantShopItem>();
            itemObj.transform.localPosition = new Vector3(-20 + itemIndex % 3 * 270, 10 - itemIndex / 3 * 160, 0);

            ItemData data = Singleton<Table<ItemData>>.me.GetById(id);

            ParameterDef.SetItemAtlasAndIcon(Item.ItemIcon, data.Icon, false);
            // m_BgQuality is indexed by Quality - 1, so item qualities are expected to start at 1.
            Item.Di.spriteName = GameData.m_BgQuality[data.Quality - 1];
            Item.BgBox.spriteName = CardUtils.getQualityBoxName(data.Quality);
            Item.MoneyIcon.spriteName = DataManager.getChestManager().GetNowChesetData().shopTitleIcon1;
            Item.nameLabel.text = data.Name;
            Item.numsLabel.gameObject.SetActive(false);
            // The suipian and talent markers appear only for artifact chests and only when
            // ItemType is not 26.
            Item.suipian.gameObject.SetActive(DataManager.getChestManager().GetNowChesetData().isArtifact && data.ItemType != 26);
            Item.talent.gameObject.SetActive(DataManager.getChestManager().GetNowChesetData().isArtifact && data.ItemType!=26);
            // m_SellNum is GloryCoin for artifact chests and EnchantCoin otherwise. ValueLabel
            // shows the same figure.
            Item.m_SellNum = DataManager.getChestManager().GetNowChesetData().isArtifact ? Singleton<Table<ItemValueData>>.me.GetById(id).GloryCoin : Singleton<Table<ItemValueData>>.me.GetById(id).EnchantCoin;

            if (Item.talent.gameObject.activeSelf)
            {
                // The artifact row id is the item id divided by 10 with integer division, so item
                // id 12345 reads artifact row 1234.
                Item.talent.spriteName = Utils.ArtifactTalent(Singleton<Table<ArtifactTableData>>.me.GetById(data.Id / 10).Quality);

            }

            // OnItemClick later runs int.Parse on this text, so it must stay a plain integer.
            Item.ValueLabel.text = DataManager.getChestManager().GetNowChesetData().isArtifact ? Singleton<Table<ItemValueData>>.me.GetById(id).GloryCoin.ToString():Singleton<Table<ItemValueData>>.me.GetById(id).EnchantCoin.ToString();
            Item.mItemData = data;
            Items.Add(Item);
            Item.enchnatId = id;
            itemIndex++;

            if (DataMgr.DataManager.getChestManager().GetNowChesetData().isArtifact)
            {
                Item.ValueLabe2.gameObject.SetActive(true);
                Item.MoneyIcon2.gameObject.SetActive(true);
                // The whole ArtifactShopData table is copied and sorted by quality for each entry.
                // The row is then picked at the entry's position in the chest's data list. That
                // list must follow the same order and be no longer than the table, or the index
                // throws.
                ArtifactShopData[] artifactShopData = Singleton<Table<ArtifactShopData>>.me.datas;
                //顺序敲定 
                List<ArtifactShopData> newArtifact = new List<ArtifactShopData>();
                for (int i = 0; i < artifactShopData.Length; i++)
                {
                    newArtifact.Add(artifactShopData[i]);
                }
                newArtifact.Sort(CompareByArtifact);
                // A NeedItemId of -1 means the row has no second cost, so the second icon and
                // label are hidden.
                if (newArtifact[indexCout].NeedItemId != -1)
                {
                    ItemData dan = Singleton<Table<ItemData>>.me.GetById(newArtifact[indexCout].NeedItemId);
                    Item.MoneyIcon2.spriteName = dan.Icon;
                    Item.ValueLabe2.text = newArtifact[indexCout].NeedItemNum.ToString();
                }
                else
                {
                    Item.ValueLabe2.gameObject.SetActive(false);
                    Item.MoneyIcon2.gameObject.SetActive(false);
                }
            }
            else
            {
                Item.ValueLabe2.gameObject.SetActive(false);
                Item.MoneyIcon2.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// 更新货币
        /// </summary>
        public void UpdateMyCoin()
        {
            Singleton<GameUIManager>.me.SetUIPanelDepth(mView.gameObject);
            ChestDataBase data = DataManager.getChestManager().GetNowChesetData();
            myCoin.text = data.getMyCoin().ToString();
            rewardItem1.spriteName = data.shopTitleIcon1;
            if (data.isArtifact)
            {
                myCoin2.gameObject.SetActive(true);
                rewardItem2.gameObject.SetActive(true);
                ArtifactShopData[] artifactShopData = Singleton<Table<ArtifactShopData>>.me.datas;
                for (int i = 0; i < artifactShopData.Length; i++)
                {
                    if (artifactShopData[i] != null)
                    {
                        if (artifactShopData[i].NeedItemId != -1)
                        {
                            ItemData itemdata = Singleton<Table<ItemData>>.me.GetById(artifactShopData[i].NeedItemId);
                            rewardItem2.spriteName = itemdata.Icon;
                            myCoin2.text = Singleton<Client.Data.UiBagData>.me.GetDrugCountById(itemdata.Id).ToString();
                            return;
                        }
                    }

                }
            }
            myCoin2.gameObject.SetActive(false);
            rewardItem2.gameObject.SetActive(false);
        }

        /// <summary>
        /// 购买道具
        /// </summary>
        /// <param name="go"></param>
        private void OnItemClick(GameObject go)
        {

            EnchantShopItem selectItem = go.GetComponent<EnchantShopItem>();
            // The buy data is passed through the UiShopBuyData singleton that the buy panel reads.
            // type is set to 10, and pos is set to the entry's item id.
            Singleton<Client.Data.UiShopBuyData>.me.m_itemData = selectItem.mItemData;
            Singleton<Client.Data.UiShopBuyData>.me.mId = selectItem.mItemData.Id;
            Singleton<Client.Data.UiShopBuyData>.me.type = 10;
            Singleton<Client.Data.UiShopBuyData>.me.pos = selectItem.enchnatId;
            Singleton<Client.Data.UiShopBuyData>.me.iconName = selectItem.ItemIcon.spriteName;
            Singleton<Client.Data.UiShopBuyData>.me.name = selectItem.mItemData.Name;
            // The price is read back from the label text that AddItem wrote.
            Singleton<Client.Data.UiShopBuyData>.me.value = int.Parse(selectItem.ValueLabel.text);
            Singleton<Client.Data.UiShopBuyData>.me.nums = 0;
            Singleton<Client.Data.UiShopBuyData>.me.moneyIconName = selectItem.MoneyIcon.spriteName;
            Singleton<Client.Data.UiShopBuyData>.me.desc = selectItem.mItemData.Desc;
            // This text is made from two string-table entries placed around m_SellNum.
            Singleton<Client.Data.UiShopBuyData>.me.buyCount = Singleton<StringManager>.me.GetById(StringIndex.Name42) + selectItem.m_SellNum + Singleton<StringManager>.me.GetById(StringIndex.Name43);
            Singleton<Client.Data.UiShopBuyData>.me.KuangQuality = CardUtils.getQualityBoxName(selectItem.mItemData.Quality);
            Singleton<Client.Data.UiShopBuyData>.me.DiQuality = selectItem.Di.spriteName;

            // haveCount uses the bag entry's count if the item is in the bag. Otherwise it uses a
            // single string-table entry.
            if (Singleton<Client.Data.UiBagData>.me.GetItemDataById(selectItem.mItemData.Id) != null)
            {
                Singleton<Client.Data.UiShopBuyData>.me.haveCount = Singleton<StringManager>.me.GetById(StringIndex.Name44) + Singleton<Client.Data.UiBagData>.me.GetItemDataById(selectItem.mItemData.Id).count + Singleton<StringManager>.me.GetById(StringIndex.Name43);
            }
            else
            {
                Singleton<Client.Data.UiShopBuyData>.me.haveCount = Singleton<StringManager>.me.GetById(StringIndex.Name90);
            }

            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChestBuyPanel);
            // Top depth is assigned to the buy panel's root after the switch, so it draws above
            // this shop.
            Singleton<GameUIManager>.me.SetTopPanelDepth(PanelManage.me.GetPanel<UIChestBuyPanel>(PanelID.ChestBuyPanel).Root,0);
        }


        private void ClearList()
        {

            if (Items.Count > 0)
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    // DestroyImmediate removes entries from the grid at once, before UpdateList
                    // adds new ones to it.
                    Object.DestroyImmediate(Items[i].gameObject);
                }
            }
            Items.Clear();
        }
        #endregion
        protected override void OnCloseBtnClick(GameObject go)
        {
            base.OnCloseBtnClick(go);
        }
    }
}
