using UnityEngine;

namespace Client.Data
{
    /// <summary>
    /// Implicit values: CardMainType is 0, GemMainType is 1.
    /// </summary>
    public enum ItemType
    {
        CardMainType,//卡片
        GemMainType,//魔石
        Card = 6,//奖励的类型码：卡牌 (Utils.RewardItem case 6)
        EQUIP = 101,//装备 (the shop screens take ItemType 101 as equipment)
    }
}
