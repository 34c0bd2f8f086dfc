/*
 * A love house holds a long LastSettleTime and a list of seats. Each seat stores a card id, and 0
 * marks an empty seat.
 */
using System.Collections.Generic;

namespace Net.Data
{
    public class LoveHouse
    {
        public long LastSettleTime { get; set; }
        /// <summary>
        /// 入住的卡牌
        /// </summary>
        public List<loveHouseCard> Cards { get; set; }
    }

    public class loveHouseCard
    {
        /// <summary>
        /// 为0时是空位子，否则就是卡牌ID
        /// </summary>
        public int CardId { get; set; }
    }
}
