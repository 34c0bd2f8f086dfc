/*
 * Serializable record of four string fields.
 */
using System;

namespace Net.Data
{
	
    [Serializable()] 
	public class ExtInfo
	{
        public string keysum { get; set; }

        public string state { get; set; }

        public string timestamp { get; set; }

        public string uid { get; set; }

        public override string ToString()
        {
            // Puts all four fields on one line, for example "keysum: a: state:b timestamp:c
            // uid:d". A null field appears as empty text.
            return "keysum: " + keysum + ": state:" + state + " timestamp:" + timestamp + " uid:" + uid;
        }
	}

}
