/*
 * Client report of a finished PVE instance: its id and a PVEBattleResultData.
 */
using BattleClient;

namespace Net.Data
{
    public class PVEBattleClientFinishMsg : NetMsg
    {
        public int InstanceId { get; set; }
        public PVEBattleResultData Result { get; set; }
    }

}
