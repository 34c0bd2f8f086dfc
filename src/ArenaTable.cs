using UnityEngine;
using UnityEngine.UI;

//! 副本
public class ArenaTable : Table<ArenaData>
{
}
