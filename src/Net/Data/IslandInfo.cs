/*
 * Base island summary holding owner identity, Type and a RobReward array. Island extends it, and
 * IslandMapMsg sends it keyed by byte.
 */
using System;

namespace Net.Data
{
	public class IslandInfo
	{
		public IslandInfo ()
		{
		}

        public int ID{get;set;}

        public byte Type{ get;set;}

        public long PID{ get;set;}

        public int HeadPort{get;set;}

        public int Frame{ get;set;}

        public int TeamLevel{ get;set;}

        public string Nick{get;set;}

        public string Labour{ get;set;}

        public int[] RobReward{get;set;}
	}
}
