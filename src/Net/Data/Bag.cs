using System.Collections.Generic;

namespace Net.Data
{
    /// <summary>
    /// Inventory; plain items are stacked by item id, while equipment, artifacts and gems are
    /// stored per unique long id.
    /// </summary>
    public class Bag
    {
        /// <summary>
        /// 物品 k物品Id v数量
        /// </summary>
        public Dictionary<int, int> Item { get; set; }
        /// <summary>
        /// 装备 k uuid Id
        /// </summary>
        public Dictionary<long, Equip> Equip { get; set; }
        /// <summary>
        /// 法宝 Key uuid 
        /// </summary>
        public Dictionary<long, Artifect> Artifact { get; set; }
        /// <summary>
        /// 宝石 key uuid
        /// </summary>
        public Dictionary<long, GemStone> Gem { get; set; }
    }
}
