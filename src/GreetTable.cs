/*
 * Adds no members to Table<GreetData>; TableManager.Init registers that row type as "Greet".
 */
using UnityEngine;

public class GreetTable : Table<GreetData>
{
}
