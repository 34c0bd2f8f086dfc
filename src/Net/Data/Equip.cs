using System;
using System.Collections.Generic;

namespace Net.Data
{
    /// <summary>
    /// One extra attribute; Type selects the kind and Property and Value give the stat.
    /// </summary>
    public class EquipAddAttr
    {
        public byte Type { get; set; }
        public int Property { get; set; }
        public int Value { get; set; }
    }
    public class EquipValue : NetMsg
    {
        public int[] Value { get; set; }
    }

    /// <summary>
    /// Id is an int here, while Bag and EquipDel key equipment by long, so values above int range
    /// will not fit.
    /// </summary>
    public class Equip
    {
        /// <summary>
        /// UUID
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// ItemId
        /// </summary>
        public int EquipId { get; set; }

        public int Level { get; set; }

        public int Star { get; set; }

        /// <summary>
        /// 价值
        /// </summary>
        public int Coin { get; set; }
        /// <summary>
        /// 镶嵌宝石 index：0-2 值：宝石 ID
        /// </summary>
        public Dictionary<int, int> Items { get; set; }
        /// <summary>
        /// 幸运值
        /// </summary>
        public int Lucky { get; set; }
        /// <summary>
        /// 卡牌ID
        /// </summary>
        public int CardId { get; set; }
        /// <summary>
        /// 培养时装的阶数
        /// </summary>
        public int RefineLevel { get; set; }
    }

    /// <summary>
    /// 法宝
    /// </summary>
    public class Artifect
    {
        /// <summary>
        /// 法宝Id
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 物品ID
        /// </summary>
        public int ArtifactId { get; set; }
        /// <summary>
        /// 物品类型
        /// </summary>
        public int ArtifactType { get; set; }

        public int Quality { get; set; }
        /// <summary>
        /// 等级 等级 = level * 100 + lp
        /// </summary>
        public int Level { get; set; }
        /// <summary>
        /// 升星
        /// </summary>
        public int Star { get; set; }
        /// <summary>
        /// 卡牌ID
        /// </summary>
        public int CardId { get; set; }
        /// <summary>
        /// 强化经验
        /// </summary>
        public int Exp { get; set; }
        /// <summary>
        /// 镶嵌灵石
        /// </summary>
        public Dictionary<int, int> Items { get; set; }
        /// <summary>
        /// 开门技能
        /// </summary>
        public int[] Skills { get; set; }
        /// <summary>
        /// 关门技能
        /// </summary>
        public int Skill1 { get; set; }
        public int Skill2 { get; set; }
    }

    public class EquipEnhantMsg : NetMsg
    {
        public EquipEnchant EnchantPreview { get; set; }
    }
    
    /// <summary>
    /// Preview of enchant results; the attributes already include any conversion.
    /// </summary>
    public class EquipEnchant
    {
        /// <summary>
        /// 装备 id
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        /// 属性 包括属性转换后结果
        /// </summary>
        public EquipAddAttr[] EnchantAttr { get; set; }
    }

    public class NewEquip : NetMsg
    {
        public Equip Equip { get; set; }
    }

    /// <summary>
    /// The type name and the Artifact field are spelled as shown, and Artifact is a public field,
    /// not a property.
    /// </summary>
    public class NewAritifact : NetMsg
    {
        public Artifect Artifact;
    }

    /// <summary>
    /// 法宝分解
    /// </summary>
    public class ArtifactResovle : NetMsg
    {
        /// <summary>
        /// 临时ID
        /// </summary>
        public long ArtifactId { get; set; }
    }

    /// <summary>
    /// Result of raising an artifact's stars, including its new skills.
    /// </summary>
    public class NewArtifactUpstar : NetMsg
    {
        public int CardId { get; set; }
        /// <summary>
        /// 临时ID
        /// </summary>
        public long ArtifactId { get; set; }
        /// <summary>
        /// 升级星级数
        /// </summary>
        public int UpStar { get; set; }
        /// <summary>
        /// 开门技能
        /// </summary>
        public int Skill1 { get; set; }
        /// <summary>
        /// 关门技能
        /// </summary>
        public int Skill2 { get; set; }
    }

    /// <summary>
    /// Level uses the same packing as Artifect.Level: 502 means level 5 with lp 2.
    /// </summary>
    public class NewArtifactEnchance : NetMsg
    {
        /// <summary>
        /// 临时ID
        /// </summary>
        public long ArtifactId { get; set; }
        /// <summary>
        /// 经验
        /// </summary>
        public int Exp { get; set; }
        /// <summary>
        /// 等级= level *100+lp
        /// </summary>
        public int Level { get; set; }
    }

    /// <summary>
    /// When Success is false, Equip may still describe the item after the attempt.
    /// </summary>
    public class UpStarEquip : NetMsg
    {
        public bool Success { get; set; }

        public Equip Equip { get; set; }
    }

    /// <summary>
    /// 装备删除
    /// </summary>
    public class EquipDel : NetMsg
    {
        /// <summary>
        /// ids 数组
        /// </summary>
        public long[] Ids { get; set; }
    }

    public class EquipOn : NetMsg
    {
        /// <summary>
        /// 卡牌Id
        /// </summary>
        public int CardId { get; set; }
        /// <summary>
        /// 装备位置
        /// /装备6件,法宝6件  0-5
        /// </summary>
        public int Addr { get; set; }
        /// <summary>
        /// 装备ID
        /// </summary>
        public long EquipId { get; set; }
    }
}
