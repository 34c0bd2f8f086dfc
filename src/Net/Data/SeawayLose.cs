/*
 * NetMsg with attacker nick and level plus two int arrays, Content and Lose.
 */
namespace Net.Data
{
	public class SeawayLose : NetMsg
	{
		public SeawayLose ()
		{
		}

		public string AttackerNick{ get; set; }
		public int AttackerLevel{ get; set; }
		public int[] Content{ get; set; }

        public int[] Lose{ get; set; }

	}
}
