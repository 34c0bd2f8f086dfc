/*
 * Component holding one shop entry's widgets (icon, frame, name, price, count, fragment and
 * sell-tag objects) along with its item data, list index, currency type and selling values; it
 * defines no behavior.
 */
using Client.Data;
using UnityEngine;
using Client;
using UI;

public class ShopItem : UiCommon
{
    public UISprite ItemIcon;
    public UISprite BgBox;
    public UILabel nameLabel;
    public UISprite MoneyIcon;
    public UILabel ValueLabel;
    public UILabel numsLabel;
    public UISprite Di;
    public GameObject suiPian;
    public GameObject mSellTag;
    [HideInInspector]
    public ItemData mItemData;      //物品数据
    public int index;               //商店现实list中的索引
    public int type;                //1代表金币 2代表钻石

    public Item ItemData;           //商店中的物品
    public int Quality;
    public int m_SellNum;
    public int smeltId;
}
