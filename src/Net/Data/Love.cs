using System;
using System.Collections.Generic;

namespace Net.Data
{
    /// <summary>
    /// Love task; State moves from 0 (initial) to 1 (started) to 2 (done).
    /// </summary>
    public class LoveTask
    {
        /// <summary>
        /// 事件卡牌ID
        /// </summary>
        public int CardId { get; set; }
        /// <summary>
        /// 事件好感物品的group类型默认为0
        /// </summary>
        public int GroupId { get; set; }
        /// <summary>
        /// 任务ID
        /// </summary>
        public int TaskId { get; set; }
        /// <summary>
        /// 星级
        /// </summary>
        public int Star { get; set; }
        /// <summary>
        /// 任务状态0初始化，1开始，2完成
        /// </summary>
        public byte State { get; set; }
        /// <summary>
        /// 好感类型0默认，1为任务升级
        /// </summary>
        public byte Type { get; set; }
        /// <summary>
        /// 图标类型0急，非0普通
        /// </summary>
        public byte IconType { get; set; }
    }

    /// <summary>
    /// Affection system state; the three houses share the LoveHouse shape.
    /// </summary>
    public class Love
    {
        /// <summary>
        /// 芳心
        /// </summary>
        public int Glamour { get; set; }
        /// <summary>
        /// 心力
        /// </summary>
        public int Power { get; set; }
        /// <summary>
        /// 三种房屋里的便利贴 key为cardId ,
        /// </summary>
        public Dictionary<int, List<int>> Notes { get; set; }
        /// <summary>
        /// 上次刷新时间
        /// </summary>
        public long LastRefTime { get; set; }
        /// <summary>
        /// 当天刷新次数
        /// </summary>
        public int DayRefTimes { get; set; }
        /// <summary>
        /// 咖啡房
        /// </summary>
        public LoveHouse CoffeeHouse { get; set; }
        /// <summary>
        /// 黄金房
        /// </summary>
        public LoveHouse GoldHouse { get; set; }
        /// <summary>
        /// 宝石房
        /// </summary>
        public LoveHouse GemHouse { get; set; }
        /// <summary>
        /// 打扫次数
        /// </summary>
        public int RollTimes { get; set; }

        /// <summary>
        /// 任务列表
        /// </summary>
        public Dictionary<int, LoveTask> Tasks { get; set; }
    }
}
