/*
 * NetMsg carrying one long Id, documented as a time id.
 */
namespace Net.Data
{
    public class Idle : NetMsg
    {
        /// <summary>
        /// TimeId
        /// </summary>
        public long Id { get; set; }
    }
}
