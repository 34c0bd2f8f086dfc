/*
 * Serializable field-only record of player display data.
 */
using System;

namespace Net.Data
{
	
    [Serializable()] 
	public class StateInfo
	{
		public string  ID;
		public int HeadPort;
		public string  Nick;
		public int  Level;
		public int  Vip; 
		public int Frame;
		public long LastLoginTime;
        public override string ToString()
        {
            // Labels are joined without separators, for example "Nick:AHeadPort:3Level:10Vip:1".
            // ID, Frame and LastLoginTime are left out.
            return "Nick:" + Nick + "HeadPort:" + HeadPort + "Level:" + Level + "Vip:" + Vip;
        }
	}
}
