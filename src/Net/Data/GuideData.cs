/*
 * Four UInt64 fields, Sequeue, Separate, OpenFunc and ClickFunc, with no logic.
 */
using System;

namespace Net.Data
{
	public class GuideData
	{
		public GuideData ()
		{
		}
		public UInt64 Sequeue{ get; set;}
		public UInt64 Separate{ get; set;}
		public UInt64 OpenFunc{ get; set;}
		public UInt64 ClickFunc{ get; set;}
	}
}
