/*
 * NetMsg payload of four integers, DailyTimes, Value, Glory and AddType, with no behavior of its
 * own.
 */
namespace Net.Data
{
	public class ArenaOnLineBattleStartBack:NetMsg
	{
		public ArenaOnLineBattleStartBack ()
		{
		}
		public int DailyTimes{ get; set;}
		public int Value{ get; set;}
		public int Glory{ get; set;}
        public int AddType{ get; set;}
	}
}
