/*
 * Two serializable records with no logic. ChannelInfo holds ID, Name, Address, State, MinAPKVer,
 * APKAddress and IsPay. MarkInfo holds Desc, APKAddress and IsForce, so both types expose an
 * APKAddress string.
 */
using System;

namespace Net.Data
{

    [Serializable()] 
	public class ChannelInfo
	{
        public ChannelInfo()
        {
        }

        public string ID { get; set; }

        public string Name { get; set; }

        public string Address { get; set; }

        public int State { get; set; }

        public int MinAPKVer { get; set; }

        public string APKAddress { get; set; }

        public bool IsPay { get; set; }
	}
	
    [Serializable()] 
	public class MarkInfo
	{
        public MarkInfo()
        {
        }


        public string Desc { get; set; }

        public string APKAddress { get; set; }

        public bool IsForce { get; set; }
	}
	
      
}
