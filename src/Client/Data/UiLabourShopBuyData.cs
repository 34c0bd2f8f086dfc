/*
 * Two singleton holders carry one selected shop item from a shop page to its buy popup. For the
 * guild shop, UiLabourShop fills UiLabourShopBuyData when a cell is clicked, then opens the popup,
 * and UiLabourShopBuy reads the data in onShow, so each accepted click overwrites the previous
 * item.
 */
namespace Client.Data
{
    using UI;
    using UnityEngine;

    /// <summary>
    /// 军团购买商品
    /// </summary>
    public class UiLabourShopBuyData : Singleton<UiLabourShopBuyData>
    {
        public int mId;
        /// <summary>
        /// Slot index of the clicked cell; the buy popup sends it to the server as "addr".
        /// </summary>
        public int pos;
        public int type;
        public string name;
        public string iconName;
        public string moneyIconName;
        public int value;
        public string desc;
        /// <summary>
        /// Finished display text, already joined from localized strings, so the popup copies it to
        /// its label unchanged.
        /// </summary>
        public string haveCount;
        public string buyCount;
        public int nums;
        public UIButton sureBtn;
        public ItemData m_itemData;
        public string KuangQuality;
        public string DiQuality;
    }

    /// <summary>
    /// 公会商店
    /// </summary>
    public class UIGreatShopBuyData : Singleton<UIGreatShopBuyData>
    {
        public int mId;
        public int pos;
        public int type;
        public string name;
        public string iconName;
        public string moneyIconName;
        public int value;
        public string desc;
        public string haveCount;
        public string buyCount;
        public int nums;
        public UIButton sureBtn;
        public string DiQuality;
        public ItemData m_itemData;
        public string KuangQuality;
    }
}
