/*
 * Adds no members; it only names Table<LoveLevelData> as its own type.
 */
using UnityEngine;

public class LoveLevel:Table<LoveLevelData>
{}
