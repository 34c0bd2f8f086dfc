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
    // The bag's item types, numbered as ENUM_ITEMTYPE numbers the same items.
    ITEM_TYPE_EXP = 2,                  //经验药 (ENUM_ITEMTYPE.Exp)
    ITEM_TYPE_MATERIALS = 5,            //强化材料 (ENUM_ITEMTYPE.QiangHuaCaiLiao)
    ITEM_TYPE_GIFTPACK = 8,             //礼包 (ENUM_ITEMTYPE.LiBaoItem)
    ITEM_TYPE_CHIP = 9,                 //化神符(装备)碎片 (ENUM_ITEMTYPE.EquipPicec)
    ITEM_TYPE_ARTIFACT_QUALITYSTONE = 10, //进阶道具 (ENUM_ITEMTYPE.JinJieItem)
    ITEM_TYPE_CONSUMABLE_GIFTPACK = 20, //随机礼包 (ENUM_ITEMTYPE.RandomGift)
    ITEM_TYPE_GEMDEBRIS = 27,           //宝石碎片 (ENUM_ITEMTYPE.GemPiece)
    // These three stand in no file: they take free numbers (the gems' after 304), which the
    // item table's ItemType must use.
    ITEM_TYPE_GEMCOMPOSITE = 305,       //宝石合成
    ITEM_TYPE_GEMTURN = 306,            //宝石转换
    ITEM_TYPE_QUALITYSTONE = 46,        //魂石
}
