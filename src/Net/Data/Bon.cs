using System;

namespace Net.Data
{
	/// <summary>
	/// Bonus entry; Type says which resource it holds.
	/// </summary>
	public class Bon
	{
		public Bon()
		{
		}

        /// <summary>
        /// 0- 金币， 1 - 钻石， 2 - 经验， 3 - 水晶精髓， 4-体力 7 - 声望 
        /// </summary>
        /// <value>The type.</value>
        public int Type{ get; set; }

        /// <summary>
        /// 索引，用于晶澈使用2级索引来算。
        /// </summary>
        /// <value>The index.</value>
        public int Index { get; set; } // 索引，用于晶澈使用2级索引来算。

        /// <summary>
        /// Result 包含 竞技场， 知道时光屋， 竞技场2级索引， 知道时光屋名字
        /// </summary>
        /// <value>The result.</value>
        public int [] Result{ get; set; } // 包含 竞技场， 知道时光屋， 竞技场2级索引， 知道时光屋名字
	}
}
