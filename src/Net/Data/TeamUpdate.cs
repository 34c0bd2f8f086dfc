/*
 * NetMsg carrying OldTeamLevel and NewTeamLevel plus AddVigour and CurVigour ints.
 */
namespace Net.Data
{ 
	public class TeamUpdate : NetMsg
	{
		public TeamUpdate ()
		{
		}
		public int OldTeamLevel {get;set;}
		public int NewTeamLevel {get;set;}
		public int AddVigour {get;set;}
		public int CurVigour {get;set;}
	}
}
