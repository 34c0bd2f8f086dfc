/*
 * One item cell in a shop grid, bound by position to an entry of the item list of the shop now
 * shown. Init stores that position and hooks the click; UpdateShowIcon calls UpdateChangeData,
 * which reads the entry and its item table row again, then sets the icon, quality frame, price,
 * friend or discount tag, stock, and held and needed counts. Clicking a cell that isn't sold out
 * registers it with the shop data manager as the item to buy and opens a buy panel chosen by shop
 * mode and manager state.
 */
using UnityEngine;
using Net.Data;
using Client.Data;
using Client;
using UI;
using DataMgr;
using Card = Client.Data.Card;
public class UiShopItem3 : MonoBehaviour
{
    public UISprite sprCureencyType;
    public UILabel lblPrice;
    public UISprite sprKuang;
    public UISprite sprIcon;
    public GameObject objDebris;
    public UISprite sprDi;
    public UILabel lblNum;
    public UISprite lblZhiZi;
    public UnityEngine.GameObject objCollect;
    public UnityEngine.GameObject objSellOver;
    public UILabel lblName;
    public UILabel lblDiscount;
    //special
    public GameObject lblFriend;
    public UILabel lblHave;
    public UILabel lblNeed;
    public GameObject xiegang;
    private int index;
    public bool isEquip;
    public string decs;
    public int itemid;
    //对应数据+
    public int currncy;
    private int count;
    public ItemData _itemData;
    public Net.Data.ShopItem shopItem;
    void getShopItemData()
    {
        // index must have been set by Init; the entry is read again on every update, so stock and
        // price follow the latest shop data.
        shopItem = DataManager.getShopDataManager().GetNowShowShopDataBase().getShopData().Items[index];
        itemid = shopItem.Id;
        _itemData = Singleton<Table<ItemData>>.me.GetById(shopItem.Id);
        currncy = shopItem.Currency;
        count = shopItem.Num;
        isEquip = _itemData.ItemType == (int)ENUM_ITEMTYPE.Equip;
        decs = _itemData.Desc;
    }

    public void UpdateShowIcon()
    {
        lblFriend.SetActive(false);
        lblDiscount.transform.parent.gameObject.SetActive(false);
        objCollect.SetActive(false);
        lblZhiZi.gameObject.SetActive(false);


        UpdateChangeData();
        // The friend tag takes the place of the discount label; only one of them is shown.
        if (Singleton<SingletonShopItem>.me.IsFriend(itemid))
        {
            lblFriend.SetActive(true);
        }
        else
        {
            if (shopItem.Specials != 0)
            {
                lblDiscount.transform.parent.gameObject.SetActive(true);
                lblDiscount.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name897),shopItem.Specials);
            }
        }
        
        // Item type 1 is handled as a card throughout: image atlas, talent sprite, collecting flag
        // and the needed count.
        bool isItemImage = _itemData.ItemType == 1;
        ParameterDef.SetItemAtlasAndIcon(sprIcon, _itemData.Icon, isItemImage);
        // Quality maps to a one-based index into the background list.
        sprDi.spriteName = GameData.m_BgQuality[GameData.GetQulaityInt(_itemData.Quality) - 1];
        sprKuang.spriteName = CardUtils.getQualityBoxName(_itemData.Quality);
        sprCureencyType.spriteName = Utils.getCurrencyIconName(shopItem.Currency);
        lblPrice.text = shopItem.Money.ToString();
        objDebris.SetActive(_itemData.ItemType == (int)ENUM_ITEMTYPE.EquipPicec || _itemData.ItemType == 302);
        if (_itemData.ItemType == 1)
        {
            lblZhiZi.gameObject.SetActive(true);
            CardTableData _cardTableData = Singleton<Table<CardTableData>>.me.GetById(shopItem.Id);
            if (_cardTableData != null)
            {
                // Only the first talent entry picks the sprite.
                lblZhiZi.spriteName = "ZiZhi/" + _cardTableData.Talent[0];
                lblZhiZi.MakePixelPerfectAsProportion(0.2f);
                objCollect.SetActive(Singleton<SingletonShopItem>.me.IsCollecting(itemid));
            }
        }
        lblName.text = _itemData.Name;
    }
    public void UpdateChangeData()
    {
        getShopItemData();
        objSellOver.SetActive(false);

        // A stock of zero or less shows 0 and the sold-out mark, which also makes clicks do
        // nothing.
        if (count <= 0)
        {
            lblNum.text = "0";
            objSellOver.SetActive(true);
        }
        else
        {
            lblNum.text = shopItem.Num.ToString();
        }
        lblHave.transform.parent.gameObject.SetActive(true);
        lblHave.text = Singleton<UiBagData>.me.GetDrugCountById(_itemData.Id).ToString();


        if (_itemData.ItemType == 1)
        {
            xiegang.SetActive(true);
            Card card = Singleton<CardList>.me.GetSingleCard(itemid);
            // For a card not yet owned, the needed count sums the first Star entries of its star
            // table. Example: Star 3 with entries 10, 20, 50 gives 80.
            if (card == null)
            {
                CardStarData star = Singleton<Table<CardStarData>>.me.GetById(itemid);
                int needCardCount = Singleton<Table<CardTableData>>.me.GetById(itemid).Star;
                int picesnum = 0;
                for (int i = 0; i < needCardCount; i++)
                {
                    picesnum += star.Star[i];
                }
                lblNeed.text = picesnum.ToString();
            }
            else
            {
                CardStarData star = Singleton<Table<CardStarData>>.me.GetById(itemid);
                // For an owned card, the count is the entry for its current star, or 0 once the
                // star is past the table.
                if (card.card.Star >= star.Star.Length)
                {
                    lblNeed.text = "0";
                }
                else
                {
                    lblNeed.text = Singleton<Table<CardStarData>>.me.GetById(itemid).Star[card.card.Star].ToString();
                }
            }
        }
        else
        {
            xiegang.SetActive(false);
            lblNeed.text = string.Empty;
        }
    }
    public void Init(int i)
    {
        index = i;
        UIEventListener.Get(gameObject).onClick = OnItemClick;
    }

    void OnItemClick(GameObject go)
    {
        // Sold-out cells take no clicks.
        if (objSellOver.activeSelf)
        {
            return;
        }
        DataManager.getShopDataManager().SetBuyItem(this);
        ShopMode nowMode=DataManager.getShopDataManager().GetNowShowShopDataBase().mShopMode;
        // OriginalMode opens the buy panel; other modes open the gem buy panel when the manager's
        // state is 0, otherwise the same buy panel.
        if (nowMode == ShopMode.OriginalMode)
        {
             //此是[装备，道具商店] 购买界面详情面板
             Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.NewShopBuyPanel);
        }
        else
        {
            //此是神秘商店
            if (DataManager.getShopDataManager().state==0)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GemModeShopBuy);
            }
            else
            {//此是抢劫商店
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.NewShopBuyPanel);
            }
        }
    }

    public int getIndex()
    {
        return index;
    }

    public void SetActive(bool isActive)
    {
        gameObject.SetActive(isActive);
    }
}
