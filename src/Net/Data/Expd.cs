using System;
using System.Collections.Generic;
using Bit;

namespace Net.Data
{
    /// <summary>
    /// 龙门演武
    /// </summary>
    public class Expd
    {
        /// <summary>
        /// 存储玩家的进度
        /// </summary>
        public int Progress { get; set; }
        /// <summary>
        /// 记录玩家卡牌HP MP
        /// </summary>
        public Dictionary<int, ExpdCardsInfo> CardsInfo { get; set; }

        /// <summary>
        /// 远程对手的阵容 ExpdCards数据结构
        /// </summary>
        public PvpData[] EnemyCards { get; set; }
        /// <summary>
        /// 远程对手HPMP信息
        /// </summary>
        public Dictionary<int, ExpdCardsInfo>[] EnemyCardsInfo { get; set; }


        /// <summary>
        /// 上阵信息
        /// </summary>
        public EmbattleBase Embattle { get; set; }
        /// <summary>
        /// 困难模式
        /// </summary>
        public bool HardMode { get; set; }
        /// <summary>
        /// 1:签到，第一次进入龙门演武副本的时候，存储1。对应客户端CheckInMode
        /// </summary>
        public byte Sign { get; set; }

        /// <summary>
        /// 演武奖励，5个BIT
        /// </summary>
        public string ExpdReward { get; set; }

        public BitSet expdBitSet { get; set; }

        /// <summary>
        /// 胜利次数
        /// </summary>
        public int WinCount { get; set; }
    }

    /// <summary>
    /// Saved combat state for each card, carried between stages.
    /// </summary>
    public class ExpdCardsInfo
    {
        public int Hp { get; set; }
        public int Mp { get; set; }
        public int MaxHp { get; set; }
    }

    /// <summary>
    /// 龙门演武 远程对手的信息
    /// </summary>
    public class ExpdEnemyCards
    {
        /// <summary>
        /// 基础信息
        /// </summary>
        public int Pid { get; set; }
        public int Head { get; set; }
        public int Frame { get; set; }
        public int Sex { get; set; }
        public string Nick { get; set; }
        public int TeamLevel { get; set; }
        /// <summary>
        /// labour desc using in love
        /// </summary>
        public string Labour { get; set; }

        public Card[] Cards { get; set; }
    }

    public class ExpdResetmsg : NetMsg
    {
        public Expd Expd { get; set; }
    }
}
