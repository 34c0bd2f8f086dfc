using UnityEngine;
using UnityEngine.UI;

//! 副本、
public class InstanceTable : Table<BattleClient.InstanceData>
{
}
