using UnityEngine;
using UnityEngine.UI;

//! 副本
public class RoleGroupTable : Table<BattleClient.RoleGroupData>
{
}
