/*
 * Pairs an integer message id with a string payload; both properties stay settable.
 */
namespace Net
{
    public class MsgData
    {
        public MsgData(int msgId, string data)
        {
            this.MsgId = msgId;
            this.Data = data;
        }
        public int MsgId { get; set; }
        public string Data { get; set; }
    }
}
