/*
 * Holds the inspector-assigned widgets and per-entry values for one enchant shop entry; it
 * declares only fields, which other code fills and reads.
 */
using UnityEngine;
using Client.Data;

public class EnchantShopItem : UiCommon {

    public UISprite ItemIcon;
    public GameObject price2;
    public UISprite BgBox;

   
    public UILabel nameLabel;
    public UISprite MoneyIcon;
    public UISprite MoneyIcon2;
    public UILabel ValueLabel;
    public UILabel ValueLabe2;
    public UILabel numsLabel;
    public UISprite Di;

    /// <summary>
    /// HideInInspector keeps mItemData public to code but hides it in the Unity inspector.
    /// </summary>
    [HideInInspector]
    public ItemData mItemData;

    public int index;
    public int type;
    public Client.Data.Item ItemData;
    public int Quality;
    public int m_SellNum;

    public int enchnatId;

    public UISprite talent;
    public GameObject suipian;
}
