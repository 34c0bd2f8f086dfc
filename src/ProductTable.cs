/*
 * Adds no members to Table<ProductData>; TableManager.Init registers that row type as "Product".
 */
using UnityEngine;
using UnityEngine.UI;

public class ProductTable : Table<ProductData>
{
}
