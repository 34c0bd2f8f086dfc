using System.Collections.Generic;
namespace Net.Data
{
    /// <summary>
    /// 学识
    /// 共12项 
    /// 食 数值0～基础经验，历史经验
    /// 睡 数值0～基础经验，历史经验
    /// 炼 数值0～基础经验，历史经验
    /// 品 数值0～最大品性
    /// 赏 数值0～最大品性
    /// 游 数值0～基础经验，历史经验
    /// 书 数值0～基础经验，历史经验
    /// 听 数值0～基础经验，历史经验
    /// 铸 数值0～基础经验，历史经验
    /// 鉴 数值0～最大品性
    /// 寻 数值0～基础经验，历史经验
    /// 停 数值0～最大品性
    /// </summary>
    public class CardFoster
    {
        /// <summary>
        /// Unsigned value, unlike the other counters.
        /// </summary>
        public uint BreakStep { get; set; }
        /// <summary>
        /// 学识等级
        /// </summary>
        public int Level { get; set; }
        /// <summary>
        /// 当前经验
        /// </summary>
        public int[] Value { get; set; }

        /// <summary>
        /// Holds pending values that are kept apart from Value.
        /// </summary>
        public int[] TempValue { get; set; }
        /// <summary>
        /// 历史经验 给消耗道具用
        /// </summary>
        public int[] Times { get; set; }
        /// <summary>
        /// 羁绊
        /// </summary>
        public int FosterSuitLevel { get; set; }
        public int Item { get; set; }

        public int Coin { get; set; }
        public int Diamond { get; set; }
    }
    /// <summary>
    /// 培养同道消耗物品
    /// </summary>
    public class FostValues
    {
        public Netcode NetCode;
        /// <summary>
        /// 培养卡牌ID
        /// </summary>
        public int Id;
        /// <summary>
        /// 12个属性值
        /// </summary>
        public int[] Values;
    }
    /// <summary>
    /// Preview of the currency and items that would be returned.
    /// </summary>
    public class RelifePrevie
    {
        public Netcode NetCode;

        public Dictionary<int, int> Currency { get; set; }

        public Dictionary<int, int> Items { get; set; }
    }
}
