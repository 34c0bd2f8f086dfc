/*
 * NetMsg carrying one string Nick and nothing else.
 */
namespace Net.Data
{
    public class RandNick : NetMsg
    {
        public RandNick()
        {
        }

        public string Nick
        {
            get;
            set;
        }
    }
}
