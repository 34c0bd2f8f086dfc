/*
 * Adds no members; it only names Table<LoveItemData> as its own type.
 */
using UnityEngine;

public class LoveItem:Table<LoveItemData>
{}
