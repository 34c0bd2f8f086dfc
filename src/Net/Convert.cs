// Files that import both System and Net call System.Convert as plain `Convert`; this alias settles
// the clash in System's favour (inside namespace Net, `Convert` still means Net.Convert).
global using Convert = System.Convert;
using Net;
using System;

namespace Net
{
    public class Convert
    {
        /// <summary>
        /// Casts the enum to its underlying integer value, so the result follows the numbering
        /// declared in MsgId.
        /// </summary>
        public static int MsgId2Int(MsgId id)
        {
            return (int)id;
        }
    }
}
