/*
 * NetMsg carrying a single int Value and no other state.
 */
namespace Net.Data
{
    public class LabourExp : NetMsg
    {
        public LabourExp()
        {
        }
        public int Value
        {
            get;
            set;
        }
    }
}
