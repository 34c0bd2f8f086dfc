/*
 * Three field-only records. LoginInfo holds an int id, a StateCodeInfo with a code and a msg, and
 * a DataInfo of four strings.
 */
using System;

namespace Net.Data
{
	
    [Serializable()] 
	public class LoginInfo
	{
		public int id ; 
		public StateCodeInfo state; 
		public DataInfo data;  
	}

    [Serializable()] 
	public class StateCodeInfo
	{
        public int code; 
		public string msg;  
	}

	public class DataInfo
	{
        public string accountId;  
		public string nickName;  
		public string creator;  
		public string ext; 
	}
}
