using System;
using System.Collections.Generic;

namespace Net.Data
{
    /// <summary>
    /// Full card state; several arrays are indexed by slot, so the positions in them carry meaning.
    /// </summary>
    public class Card : BaseNetData
    {
        /// <summary>
        /// 卡牌类型 CardType.Hero/ Anial / Helper
        /// </summary>
        public byte Type { get; set; }

        /// <summary>
        /// 装备，0-5装备 6-11时装
        /// </summary>
        public long[] Equips { get; set; }

        /// <summary>
        /// 法宝 Arr_Order为索引其他为 <类型,Id>
        /// </summary>
        public Dictionary<int, long> Artifacts { get; set; }

        /// <summary>
        /// 法宝大师 <类型,Arr_order>
        /// </summary>
        public Dictionary<int, int> ArtifactMasters { get; set; }

        /// <summary>
        /// 绑定 0不绑， 1，2，3 绑定 序号与装备序号对应
        /// </summary>
        public long[] EquipBind { get; set; }

        /// <summary>
        /// 技能 CC类型为0
        /// </summary>
        public int[] Skills { get; set; }

        /// <summary>
        /// 被动技能 来自于成就
        /// </summary>
        public int[] PassSkills { get; set; }

        public int[] PursuitSkills { get; set; }

        public int Quality { get; set; }

        /// <summary>
        /// 羁绊 index:Arr_Order 0-8,key 0基础 1共鸣 2共沉
        /// </summary>
        public List<Dictionary<int, RelationProperty>> Relations { get; set; }

        public int Star { get; set; }

        public int Level { get; set; }

        /// <summary>
        /// 天赋proto 1，2 天赋baby 3，4 天赋mutant 5，6
        /// </summary>
        public int[] Talent { get; set; }

        /// <summary>
        /// 经验
        /// </summary>
        public int Exp { get; set; }

        /// <summary>
        /// 突破值
        /// </summary>
        public int Lp { get; set; }

        public int LpLevel { get; set; }

        /// <summary>
        /// 突破等级
        /// </summary>
        public int Mettle { get; set; }

        public int Cultivation { get; set; }

        public int Knowledge { get; set; }

        public int Fp { get; set; }
        /// <summary>
        /// 卡牌创建时间
        /// </summary>
        public long CreateTime { get; set; }

        /// <summary>
        /// 装备、时装属于该卡牌碎片阶数
        /// </summary>
        public int Step { get; set; }

        /// <summary>
        /// 升星时经验
        /// </summary>
        public int ExpStar { get; set; }
        /// <summary>
        /// CD时间
        /// </summary>
        public long UpStarTime { get; set; }

        /// <summary>
        /// 宠培养（学识）
        /// </summary>
        public CardFoster Foster { get; set; }

        /// <summary>
        /// 升级章节 属性id=1 ：才气;=2：体魄;=3：灵力;=4：速度;=5：心力
        /// </summary>
        public int[] StepEnhanceLevel { get; set; }

        /// <summary>
        /// 符纹大师等级，未解锁为0，解锁为1
        /// </summary>
        public int[] StepEnchantLevel { get; set; }

        public int AptitudesId { get; set; }
        public int AptitudesStep { get; set; }

        /// <summary>
        /// These three flags are lowercase, unlike the other properties, so any serializer name
        /// mapping has to match them exactly.
        /// </summary>
        public bool isbattle { get; set; }
        public bool ishelper { get; set; }
        public bool isanimal { get; set; }

        public long[] Gem { get; set; }

        /// <summary>
        /// 宝石按顺序每个一组套组成
        /// </summary>
        public int[] GemSuit { get; set; }

        /// <summary>
        /// 战斗力信息
        /// </summary>
        public CardPropertyData Fight { get; set; }
    }
    /// <summary>
    /// 卡牌战斗力信息
    /// </summary>
    public class CardPropertyData
    {
        /// <summary>
        /// 属性值
        /// </summary>
        public int[][] Props { get; set; }
    }

    /// <summary>
    /// 摆阵后返回羁绊数据值
    /// </summary>
    public class RelationData : NetMsg
    {
        public int CardId { get; set; }
        /// <summary>
        /// 0基础 1共鸣 2共沉
        /// </summary>
        public int GroupIndex { get; set; }
        public int TargetId { get; set; }
        public RelationProperty Relation { get; set; }
    }

    public class RelationProperty
    {
        public int Type { get; set; }
        public int Value { get; set; }
    }

    public class NewCard : NetMsg
    {
        public Card Card { get; set; }
    }
}
