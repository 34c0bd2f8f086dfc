public enum ItemTypeEnum
{
    /// <summary>
    /// These ids are explicit and sparse, and must match item table types.
    /// </summary>
    ITEM_TYPE_HEROSOUL = 1,//卡魂
    ITEM_TYPE_CARD = ITEM_TYPE_HEROSOUL,
    ITEM_TYPE_CHOOSEGIFT = 21,//选择礼包
    ITEM_ARTIFACT_PIECE = 25,//神器碎片
    ITEM_TYPE_GEM=301,         //元灵属性石
    ITEM_TYPE_GEMSOUL = 302,         //元灵主魂

    ITEM_TYPE_GemPROP=303,         //其他属性
    ITEM_TYPE_GemEnhance=304,         //强化石
    ITEM_TYPE_GEMCOIN = 10101,         //宝石货币
}
