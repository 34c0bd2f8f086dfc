/*
 * Serializable configuration types for battles. BattleConfig holds a battle type, one on/off flag
 * each for the Hp, Mp, Ap and Sp base bonuses, and a three-element float array. RoleGroupData maps
 * an Id to monster IDs for six positions, plus Animal0 and BossPos. FakeBattleConfigData inherits
 * those fields and adds none.
 */
using UnityEngine;
using BattleInterface;

namespace BattleClient
{
    //战斗基础参数配置，保证战斗的公正性
    [System.Serializable]
    public class BattleConfig
    {
        public BattleType battleType;
        //战斗中基础属性的加成	true加成，false不加成
        public bool Hp;
        public bool Mp;
        public bool Ap;
        public bool Sp;
        public float[] accelerateArray = new float[3];
    }

    //静态配置数据表

    [System.Serializable]
    public class RoleGroupData
    {
        //ID
        public int Id { get; set; }

        //第一号位置怪物
        public int Role0 { get; set; }

        //第二号位置怪物
        public int Role1 { get; set; }

        //第三号位置怪物
        public int Role2 { get; set; }

        //第四号位置怪物
        public int Role3 { get; set; }

        //第五号位置怪物
        public int Role4 { get; set; }

        //第六号位置怪物
        public int Role5 { get; set; }

        //动物
        public int Animal0 { get; set; }

        //Boss位置
        public int BossPos { get; set; }
    }

    [System.Serializable]
    public class FakeBattleConfigData : RoleGroupData
    {

    }
}
