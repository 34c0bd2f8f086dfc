/*
 * NetMsg with two independent int-to-int maps, IDs and Exps, so a key present in one need not be
 * in the other.
 */
namespace Net.Data
{
    using System.Collections.Generic;

    public class LabourSkillOpen : NetMsg
    {
        public LabourSkillOpen()
        {
        }
        public Dictionary<int, int> IDs
        {
            get;
            set;
        }
        public Dictionary<int, int> Exps
        {
            get;
            set;
        }
    }
}
