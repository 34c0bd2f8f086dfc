using UnityEngine;

namespace Client.Data
{
    /// <summary>
    /// Max follows the last real member, so with implicit numbering it equals the count of screens
    /// listed before it (3).
    /// </summary>
    public enum GemType
    {
        Detail,//魔石详细
        Tupo,//魔石突破
        Enhance,//魔石强化
        Max,
    }
}
