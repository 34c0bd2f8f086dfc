public enum ECardSkillDataType
{
    /// <summary>
    /// The numbering is not in skill-kind order. Small03 comes after the passive skills, so look
    /// skills up by value, not position.
    /// </summary>
    Attack = 0,         //普通攻击
    Big = 1,            //必杀技
    PassSkill01 = 2,    //被动技1
    Small01 = 3,        //普通技1
    Small02 = 4,        //普通技2
    PassSkill02 = 5,    //被动技2
    PassSkill03 = 6,    //被动技3
    PassSkill04 = 7,    //被动技4
    PassSkill05 = 8,    //被动技5
    PassSkill06 = 9,    //被动技6
    Small03 = 10,        //普通技3
}
