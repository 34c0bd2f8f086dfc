/*
 * Full island record. It extends IslandInfo, so it inherits ID, Type, owner identity and
 * RobReward. It adds a labour link, timing values, rob and defend logs, produce, PvpData, guard
 * values and Embattle data.
 */
namespace Net.Data
{
	public class Island : IslandInfo
	{
		public Island ()
		{
		}

        public long LabourID{ get;set;}

        public byte Filter{get;set;}

        public long TakeTime{get;set;}

        public long LeaveTime{get;set;}

        public int RobBoatTimes{get;set;}

        public int TimePassed{get;set;}

        public SeawayLog[] RobLog{get;set;}

        public SeawayLog[] DefendLog{get;set;}

        /// <summary>
        /// RobContent is a separate array from the inherited RobReward.
        /// </summary>
        public int[] RobContent{get;set;}

        public long ProduceCoin{get;set;}

        public int ProduceDiamond{get;set;}

        public PvpData PVP{ get;set;}
        public int FP{ get;set;}

        public int NextBoatID{ get;set;}

        public int GuardCoin{ get;set;}

        public int GuardDiamond{ get;set;}

        public EmbattleBase Embattle {get;set;}
	}
}
