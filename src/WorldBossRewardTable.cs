using UnityEngine;
using UnityEngine.UI;

//! 锦绣山河
public class WorldBossRewardTable : Table<WorldBossRewardData>
{
}
