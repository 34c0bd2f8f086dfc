/*
 * Adds no members to Table<UiLoadingTipsData>; TableManager.Init registers that row type as
 * "UiLoadingTips".
 */
using UnityEngine;
using UnityEngine.UI;

public class UiLoadingTipsTable : Table<UiLoadingTipsData>
{
}
