/*
 * Full labour record: identity, economy values, a shop, skills, treasure and instance state, logs,
 * and the member and applicant maps. Members is keyed by long, while Applyers is keyed by int. The
 * class has no logic. Every member is an auto-property that stays null or zero until assigned, so
 * each dictionary, array and nested record needs a null check before use.
 */
using System.Collections.Generic;

namespace Net.Data
{
    public class Labour
    {
        public Labour()
        {
        }
        /// <summary>
        /// Int identifier. LabourAdd carries an Id and Name pair of the same types.
        /// </summary>
        public int Id
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        // 招财份数
        public int DailyWorship
        {
            get;
            set;
        }
        // 招财收入
        public int WorshipIncome
        {
            get;
            set;
        }
        // 最大上限
        public int MaxLimit
        {
            get;
            set;
        }
        // 事件日志
        public LabourLog[] Log
        {
            get;
            set;
        }
        // 公会宣言
        public string Claim
        {
            get;
            set;
        }
        //成员列表
        public Dictionary<long, LabourMember> Members
        {
            // Dictionary keys are unique, so each long key holds exactly one LabourMember.
            get;
            set;
        }
        //申请列表
        public Dictionary<int, LabourApplyer> Applyers
        {
            get;
            set;
        }
        // 创建时间
        public long CreateDate
        {
            get;
            set;
        }
        // 公会头像
        public int Icon
        {
            get;
            set;
        }
        // 限制等级
        public int LvlLimit
        {
            get;
            set;
        }
        // 自动审核
        public byte Require
        {
            get;
            set;
        }
        // 铜钱数量
        public long Coin
        {
            get;
            set;
        }
        // 经验值
        public int Exp
        {
            get;
            set;
        }
        // 等级
        public int Level
        {
            get;
            set;
        }
        // 商店
        public Shop Shop
        {
            get;
            set;
        }
        // 工会技能
        public int LabourSkill
        {
            get;
            set;
        }
        // 每日技能培养次数
        public int DailySkillDevTimes
        {
            get;
            set;
        }
        // 工会技能列表
        public Dictionary<int, int> Skills
        {
            // Skills and SkillsExp are separate int-to-int maps, so a key present in one need not
            // appear in the other. LabourSkillOpen carries two maps of the same type, IDs and
            // Exps.
            get;
            set;
        }
        // 工会技能经验列表
        public Dictionary<int, int> SkillsExp
        {
            get;
            set;
        }
        // 宝箱信息
        public LabourTreasure Treasure
        {
            // NetLabourTreasure sends a LabourTreasure of the same type on its own.
            get;
            set;
        }
        // 每日挖宝次数
        public int DailyDigTimes
        {
            get;
            set;
        }
        // 每日挖宝购买次数
        public int DailyDigBuyTimes
        {
            get;
            set;
        }
        // 玩家是否已经开启宝箱
        public bool IsGetTreasure
        {
            get;
            set;
        }
        // 本月工会副本信息
        public LabourInstance Instance
        {
            get;
            set;
        }
        // 工会副本日志
        public LabourLiteInstance InstanceData
        {
            get;
            set;
        }
        //记录公会副本消耗次数
        public int[] TreasureDigLog
        {
            get;
            set;
        }
        //公会副本章节
        public int CurrentChapter
        {
            get;
            set;
        }
        //公会奖励
        public string LabourReward
        {
            get;
            set;
        }
        /// <summary>
        /// Fully qualified as Bit.BitSet because this file has no using directive for Bit.
        /// </summary>
        public Bit.BitSet labourBitSet
        {
            get;
            set;
        }

        /// <summary>
        /// MyExp is a separate int from the labour-wide Exp property above.
        /// </summary>
        public int MyExp
        {
            get;
            set;
        }
    }
}
