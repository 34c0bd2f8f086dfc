//引导界面的类型
using UnityEngine;

namespace Client.Data
{
    /// <summary>
    /// None is placed last, not first, so it holds the highest implicit value (9) and
    /// default(MasterGrowthType) is CardEnchant.
    /// </summary>
    public enum MasterGrowthType
    {
        //卡片
        CardEnchant,//附魔
        CardEnhance,//强化
        CardCultivate,//培养(觉醒)
        //装备强化
        EquipStrength,//装备强化
        EquipUpStar,//装备升级
        /// <summary>
        /// 神器强化
        /// </summary>
        ArtifactStrength,
        /// <summary>
        /// 神器升星
        /// </summary>
        ArtifactUpStar,
        /// <summary>
        /// 魔石强化
        /// </summary>
        GemEnhance,
        /// <summary>
        /// 魔石突破
        /// </summary>
        GemBreak,
        None,
    }
}
