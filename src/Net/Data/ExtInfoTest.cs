/*
 * Serializable record holding one string field, ext, with no logic.
 */
using System;

namespace Net.Data
{
	
    [Serializable()] 
	public class ExtInfoTest
	{
        public string ext { get; set; }
	}

}
