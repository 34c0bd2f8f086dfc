/*
 * NetMsg with three ints, Id, Value and Value2, the same shape as QualityValue and VipMsg.
 */
namespace Net.Data
{
    public class LabourSkillChange : NetMsg
    {
        public LabourSkillChange()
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
