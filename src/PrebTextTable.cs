/*
 * Adds no members; it only names Table<PrebTextTableData> as its own type.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrebTextTable : Table<PrebTextTableData>
{
}
