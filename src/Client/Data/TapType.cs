//物品的分类
using UnityEngine;

namespace Client.Data
{
    /// <summary>
    /// Implicit values 0 to 9 in declaration order; inserting a member renumbers all later ones.
    /// </summary>
    public enum TapType
    {
        suiPian,//碎片tap
        heroRelife,//英雄重生
        fumoResove,//魂匣熔炼
        equip,//装备tap
        cailiao,//材料tap
        artifact,//神器
        artifactpiect,//神器碎片
        GemPieceResolve,//魔石碎片熔炼
        GemResolve,//魔石精炼
        GemRelife,//魔石的重生
    }
}
