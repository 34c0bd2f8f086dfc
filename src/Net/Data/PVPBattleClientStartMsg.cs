/*
 * NetMsg pairing PVPServerBattleData, a BattleClient type, with a PVPBattleResultData result.
 */
using BattleClient;

namespace Net.Data
{
    public class PVPBattleClientStartMsg: NetMsg
    {
        public PVPBattleClientStartMsg() 
        {
        }
        public PVPServerBattleData PvpStruct{ get; set;}

		public PVPBattleResultData Result{ get; set; }
    }
}
