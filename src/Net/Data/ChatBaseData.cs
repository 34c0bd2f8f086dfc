/*
 * NetMsg carrying a ChatList array of ChatData entries. Each entry exposes public fields for
 * sender identity, Timestamp, Content and type.
 */
namespace Net.Data
{
	public class ChatBaseData:NetMsg
	{
		public ChatData [] ChatList;
		public ChatBaseData ()
		{
		}
	}
	
	public class ChatData
	{
		public long ID;
		public long PID;
		public int Sex;
		public string Nick;
		public int HeadPort;
		public int TeamLevel;
		public int Vip;
		public byte Professtion;
		public long Timestamp;
		public string Content;
		public int Frame;
		public int type;
	}
}
