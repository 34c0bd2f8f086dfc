/*
 * Preview reply with a Netcode field, a gloryCoin amount and an int-to-int Items map.
 */
using System.Collections.Generic;

namespace Net.Data
{
    public class ArtifactPreview : NetMsg
    {
        public Netcode NetCode;
        public int gloryCoin { get; set; }

        public Dictionary<int, int> Items { get; set; }
    }
}
