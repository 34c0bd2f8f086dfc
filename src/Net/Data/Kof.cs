/*
 * Record of challenge counters, a KofTop, a Ready flag and a ReadyCards int array.
 */
namespace Net.Data
{
	public class Kof
	{
		public Kof ()
		{
		}

        // 已经购买了X次
        public int BuyTimes{ get; set; }

        // 本日已发起的挑战次数
        public int TodayTimes{ get; set; }

        // 每日额外挑战次数
        public int VipTimes{ get; set; }

        public KofTop Top{ get; set; }

        public bool Ready{get;set;}

        public int [] ReadyCards{get;set;}
    }
}
