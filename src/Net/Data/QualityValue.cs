/*
 * NetMsg of three ints, Id, Value and Value2, matching the shape of LabourSkillChange and VipMsg.
 */
namespace Net.Data
{
    public class QualityValue : NetMsg
    {
        public QualityValue()
        {
        }
        public int Id
        {
            get;
            set;
        }
        public int Value
        {
            get;
            set;
        }
        public int Value2
        {
            get;
            set;
        }
    }
}
