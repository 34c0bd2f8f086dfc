/*
 * Holds two settable integer counts, a current number and a total number.
 */
#pragma warning disable 1591 
namespace Client.Data {
public class SoulStone
{
	public SoulStone()
	{
	}
	public int CurrentNum
	{
		get;
		set;
	}
	public int TotalNum
	{
		get;
		set;
	}
}
}
