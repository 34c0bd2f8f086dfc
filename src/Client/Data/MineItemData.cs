/*
 * Plain value record of six int fields, all zero when default-constructed.
 */
using UnityEngine;

namespace Client.Data
{
    public struct MineItemData
    {
        public int fp;
        public int state;
        public int pid;
        public int nameIndex;
        public int MineralResources;
        public int level;
    }
}
