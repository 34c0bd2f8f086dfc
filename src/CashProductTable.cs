/*
 * Adds no members to Table<CashProductData>; TableManager.Init registers that row type as
 * "CashProduct".
 */
using UnityEngine;
using UnityEngine.UI;

public class CashProductTable : Table<CashProductData>
{
}
