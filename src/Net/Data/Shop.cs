namespace Net.Data
{
    /// <summary>
    /// Pushes a whole shop snapshot to the client.
    /// </summary>
    public class ShopMsg : NetMsg
    {
        public Shop Shop { get; set; }
    }
    /// <summary>
    /// Derives from Netcode, not NetMsg, unlike the other shop messages.
    /// </summary>
    public class HighShopMsg : Netcode
    {
        public long Id { get; set; }
    }

    /// <summary>
    /// Shop snapshot; the two refresh counters track manual refreshes and page refreshes
    /// separately.
    /// </summary>
    public class Shop
    {
        /// <summary>
        /// 商店物品
        /// </summary>
        public ShopItem[] Items { get; set; }
        /// <summary>
        /// 最后刷新时间
        /// </summary>
        public long LastRefTime { get; set; }
        /// <summary>
        /// 刷新次数
        /// </summary>
        public int RefNum { get; set; }
        /// <summary>
        /// 翻页刷新次数
        /// </summary>
        public int PagerRefNum { get; set; }
    }

    public class RefreshHeropShop
    {
    }
    /// <summary>
    /// Despite the summary, Currency holds the currency kind the price is paid in, and Money holds
    /// the amount.
    /// </summary>
    public class ShopItem
    {
        /// <summary>
        /// 商品ID
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 商品数量
        /// </summary>
        public int Num { get; set; }
        /// <summary>
        /// 商品类型
        /// </summary>
        public byte Currency { get; set; }
        /// <summary>
        /// 花费
        /// </summary>
        public int Money { get; set; }
        /// <summary>
        /// 是否使用了特惠，0否，大于0的数字：折扣数字，跟进类型客户端表现
        /// </summary>
        public int Specials { get; set; }
    }
}
