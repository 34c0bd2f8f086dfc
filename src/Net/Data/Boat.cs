/*
 * Plain data record for one boat. It holds owner identity (PID, Nick, HeadPort, Frame, TeamLevel),
 * a labour link, sailing and state values, reward arrays, battle logs and PvpData. It has no
 * logic, and BoatMsg, BoatPvpMsg, BoatsMsg and SeawayShipDefendmsg carry it.
 */
namespace Net.Data
{
	public class Boat
	{
		public Boat ()
		{
		}

        public long PID{get;set;}

        public string Nick{get;set;}

        public int HeadPort{ get;set;}

        public int Frame{ get;set;}

        public int TeamLevel{get;set;}

        public long LabourID{ get;set;}

        public string Labour{get;set;}

        public int RollTimes{get;set;}

        public long SailTime{get;set;}

        public byte Quality{get;set;}

        /// <summary>
        /// BoatBuff compares by Type and Value only, so two buffs that differ only in Times count
        /// as equal.
        /// </summary>
        public BoatBuff Buff{get;set;}

        public byte Seaway{ get;set;}

        public long GuardPID{ get;set;}

        public byte State{ get;set;}

        /// <summary>
        /// 0 - diamond, 1 - Coin, 2 - fp , labourcoin(0 - 100)
        /// </summary>
        /// <value>The content.</value>
        public int[] Content{get;set;}

        /// <summary>
        /// // 0 - diamond, 1 - Coin, 2 - fp , labourcoin
        /// </summary>
        /// <value>The content.</value>
        public int[] Left{get;set;}

        public byte Position{get;set;}

        public BoatLog[] Log{get;set;}

        public byte RobTimes{get;set;}

        public PvpData PVP{get;set;}

        public int FP{get;set;}

        public long[] RobbedBy{ get;set;}

        public bool IsAppointment{ get; set;}
	}
}
