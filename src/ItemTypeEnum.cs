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

    // The rest are named by UiBagData's bag tabs. Where the code compares ItemType with a number
    // (9 marks a fragment) or the shipped Item table has the row (2 EXP Potion, 5 Refining Stone),
    // that number is used; the others are numbers no item type uses yet.
    ITEM_TYPE_EXP = 2,                 //经验物品
    ITEM_TYPE_MATERIALS = 5,           //强化材料
    ITEM_TYPE_CHIP = 9,                //碎片
    ITEM_TYPE_QUALITYSTONE = 11,       //进阶石
    ITEM_TYPE_GIFTPACK = 20,           //礼包
    ITEM_TYPE_CONSUMABLE_GIFTPACK = 22,
    ITEM_TYPE_GIFTPACK_INDEX = 23,
    ITEM_TYPE_ARTIFACT_CHIP = ITEM_ARTIFACT_PIECE,
    ITEM_TYPE_ARTIFACT_QUALITYSTONE = 27,
    ITEM_TYPE_GEMDEBRIS = 305,         //宝石碎片
    ITEM_TYPE_GEMCOMPOSITE = 306,
    ITEM_TYPE_GEMTURN = 307,
}
