/*
 * NetMsg mapping byte keys to IslandInfo summaries, so it can hold at most 256 distinct keys.
 */
using System.Collections.Generic;

namespace Net.Data
{
	public class IslandMapMsg : NetMsg
	{
		public IslandMapMsg ()
		{
		}

        public Dictionary<byte,IslandInfo> Island{get;set;}
	}
}
