/*
 * Adds no members to Table<FWordData>; TableManager.Init registers that row type as "FWord".
 */
using UnityEngine;
using UnityEngine.UI; 

public class FWordTable : Table<FWordData> 
{
}
