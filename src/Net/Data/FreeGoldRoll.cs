/*
 * Same shape as FreeDiamondRoll: a long CDTime and an int Times, sent as a NetMsg.
 */
namespace Net.Data
{
    public class FreeGoldRoll : NetMsg
    {
        public FreeGoldRoll()
        {
        }
        public long CDTime
        {
            get;
            set;
        }
        public int Times
        {
            get;
            set;
        }
    }
}
