/*
 * Adds no members to Table<VigourData>; TableManager.Init registers that row type as
 * "Diamond2Vigour".
 */
using UnityEngine;
using UnityEngine.UI;

public class VigourTable : Table<VigourData>
{
}
