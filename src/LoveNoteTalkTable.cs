/*
 * Adds no members; it only names Table<LoveNoteTalkData> as its own type.
 */
using UnityEngine;
using UnityEngine.UI; 

public class LoveNoteTalkTable : Table<LoveNoteTalkData> 
{
}
