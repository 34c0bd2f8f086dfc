/*
 * Adds no members to Table<Vigour2CoinData>; TableManager.Init registers that row type as
 * "Diamond2Coin".
 */
using UnityEngine;
using UnityEngine.UI;

public class Vigour2CoinTable : Table<Vigour2CoinData>
{
}
