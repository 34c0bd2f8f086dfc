/*
 * Skill point state: an int Value, a long LastReTime and a buy count. SkillPointChange wraps one
 * SkillPoint so it can be sent as a NetMsg.
 */
namespace Net.Data
{
    public class SkillPointChange : NetMsg
    {
        public SkillPoint SkillPoint { get; set; }
    }

    public class SkillPoint
    {
        public int Value
        {
            get;
            set;
        }

        public long LastReTime
        {
            get;
            set;
        }

        /// <summary>
        /// 购买次数
        /// </summary>
        public int BuyTimes { get; set; }
    }
}
