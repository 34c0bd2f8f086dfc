/*
 * Two small NetMsg types: an instance id with a star count, and a RefId/Value pair.
 */
namespace Net.Data
{
    public class InstanceFinish : NetMsg
    {
        public int InstanceId { get; set; }
        public int Star { get; set; }
    }

    public class InstanceReset : NetMsg
    {
        public int RefId { get; set; }
        public int Value { get; set; }
    }
}
