/*
 * Adds no members to Table<BattleClient.FriendshipData>; TableManager.Init registers that row type
 * as "Friendship".
 */
using UnityEngine;
using UnityEngine.UI; 

public class FriendshipTable : Table<BattleClient.FriendshipData>
{
}
