/*
 * NetMsg carrying an Id and Name pair of the same types as Labour.Id and Labour.Name.
 */
namespace Net.Data
{
    public class LabourAdd : NetMsg
    {
        public LabourAdd()
        {
        }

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
    }
}
