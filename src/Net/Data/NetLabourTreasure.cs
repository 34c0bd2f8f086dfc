/*
 * NetMsg carrying one LabourTreasure, the same type as Labour.Treasure.
 */
using Net.Data;
namespace Net.Data
{
    public class NetLabourTreasure : NetMsg
    {
        public NetLabourTreasure()
        {
        }
        public LabourTreasure Treasure
        {
            get;
            set;
        }
    }
}
