/*
 * Achievement data with no logic: frames as an int-to-long map, and used frames kept two ways.
 */
using System.Collections.Generic;
using Bit;

namespace Net.Data
{
    /// <summary>
    /// 成就数据
    /// </summary>
    public class Achievement
    {
        /// <summary>
        /// 拥有的头像
        /// </summary>
        public Dictionary<int, long> Frames { get; set; }
        public string UsedFrames { get; set; }
        /// <summary>
        /// UsedFramesBit is set separately; nothing here derives it from UsedFrames.
        /// </summary>
        public BitSet UsedFramesBit { get; set; }
    }
}
