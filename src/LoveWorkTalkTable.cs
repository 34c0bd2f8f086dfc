/*
 * Adds no members; it only names Table<LoveWorkTalkData> as its own type.
 */
using UnityEngine;
using UnityEngine.UI; 

public class LoveWorkTalkTable : Table<LoveWorkTalkData>
{
}
