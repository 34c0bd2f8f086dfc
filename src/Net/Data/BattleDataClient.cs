/*
 * Pairs a ComboLog string with a BitSet of battle bytes.
 */
using Bit;
namespace Net.Data
{ 
	public class BattleDataClient
	{
		public BattleDataClient ()
		{
		}
		public string ComboLog {set;get;}
		public BitSet BattleBytes {set;get;}
	}
}
