using UnityEngine;

namespace Client.Data
{
    /// <summary>
    /// None is 0; the other members follow implicitly from 1.
    /// </summary>
    public enum SusType
    {
        None,
        suipianshouji,//碎片收集
        suipianA,//碎片兑换卡片红色N字碎片来的
        cailiaoD,//第二个三角色高级材料来的
        equipRongLian,//第二三个功能特殊
        heroRelifFpG,//金色碎片进入的重生
        heroPreView,//常见的卡片预览
        artifactPrev, //神器预览
    }
}
