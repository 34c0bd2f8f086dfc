using UnityEngine;
using UnityEngine.UI;

//! 天赋
public class TalentTreeTable : Table<TalentTreeData>
{
}
