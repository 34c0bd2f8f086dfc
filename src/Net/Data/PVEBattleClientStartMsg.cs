/*
 * Start-of-PVE-battle message that bundles the instance id, the server battle data for the lineup,
 * and the drop packs for that instance.
 */
using BattleClient;

namespace Net.Data
{
    public class PVEBattleClientStartMsg : NetMsg
    {
        public int InstanceId { get; set; }
        /// <summary>
        /// 上阵卡牌，比Embattle多携带两个(PVE == 9)的参数
        /// </summary>
        public PVEServerBattleData PveStruct { get; set; }
        /// <summary>
        /// 掉落信息
        /// </summary>
        public BattleDropPacks DropPacks { get; set; }
    }
}
