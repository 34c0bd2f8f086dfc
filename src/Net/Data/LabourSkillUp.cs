/*
 * NetMsg with two ints, Value and Value2; unlike LabourSkillChange it has no Id.
 */
namespace Net.Data
{
    public class LabourSkillUp : NetMsg
    {
        public LabourSkillUp()
        {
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
