/*
 * Stamina state with Value, MaxValue, a long LastReTime and a buy count. VigourChange sends a
 * Vigour together with a signed Changed delta.
 */
namespace Net.Data
{
    public class VigourChange : NetMsg
    {
        public Vigour Vigour { get; set; }
        /// <summary>
        /// >0增加，0或者可以不写，<0 减少
        /// </summary>
        public int Changed { get; set; }
    }

    public class Vigour
    {
        /// <summary>
        /// Value is a plain auto-property; nothing here clamps it to MaxValue.
        /// </summary>
        public int Value
        {
            get;
            set;
        }

        public int MaxValue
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
        /// 体力购买次数
        /// </summary>
        public int BuyTimes { get; set; }
    }
}
