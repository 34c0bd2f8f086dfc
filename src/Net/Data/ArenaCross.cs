/*
 * Message wrapper carrying one whole CrossArena state object in ArenaData.
 */
namespace Net.Data
{
    public class ArenaCross : NetMsg
    {
        /// <summary>
        /// 保存所有的数据
        /// </summary>
        public CrossArena ArenaData { get; set; }
    }
}
