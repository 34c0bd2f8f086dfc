/*
 * Holds one drop entry: a drop id, an instance id, a probability value and a count, all set by the
 * constructor.
 */
namespace Client.Data {
    public class DropItemProb {
        public int instanceId;
        public int dropid;
        public int probs = 0;
        public int count = 0;

        public DropItemProb(int _dropid, int _instanceId, int _probs, int _count) {
            dropid = _dropid;
            instanceId = _instanceId;
            probs = _probs;
            count = _count;
        }
    }
}
