using UnityEngine;
using UnityEngine.UI;

//! 副本
public class MonsterGroupTable : Table<BattleClient.MonsterGroupData>
{
}
