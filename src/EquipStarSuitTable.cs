using UnityEngine;
using UnityEngine.UI;

//! 新装备属性套装
public class EquipStarSuitTable : Table<EquipStarSuitData>
{
}
