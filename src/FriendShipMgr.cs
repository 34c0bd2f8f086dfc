/*
 * Builds two groups of friendship entries for one card id from a FriendshipData table row and
 * reports whether a group has any open entry. The constructor creates both group lists before
 * filling them, so the lists exist even when the table has no row for the id. FriendShipInit turns
 * each row into three Friend entries per group, and FriendShipIsOpenByGroup scans one group.
 * Friend stores one entry's target fields and works out its open flag from TargetOpen.
 */
using BattleClient;
using System.Collections.Generic;

class Friend
{
    public Friend(int groupindex, int id, string name, int targetId, int targetType, int[] targetValues, int targetOpen)
    {
        GroupIndex = groupindex;
        Id = id;
        Name = name;
        TargetId = targetId;
        TargetType = targetType;
        TargetValues = targetValues;
        TargetOpen = targetOpen;


    }

    public int GroupIndex { get; set; }

    public int Id { get; set; }

    public string Name { get; set; }

    public int TargetId { get; set; }

    public int TargetType { get; set; }

    public int[] TargetValues { get; set; }

    public int TargetOpen { get; set; }

    /// <summary>
    /// Any nonzero TargetOpen counts as open, and only 0 counts as closed.
    /// </summary>
    public bool FriendShipIsOpen { get { return TargetOpen == 0 ? false : true; } }


}
internal class FriendShipManager
{
    private const int friendShipCount = 2;
    public int carID;



    public List<Friend>[] friendList;
    /// <summary>
    /// Two rows match friendShipCount, the number of groups, and each row has four columns.
    /// </summary>
    public bool[,] friendOpen = new bool[friendShipCount, 3 + 1];
    public FriendShipManager(int cardID)
    {
        carID = cardID;
        friendList = new List<Friend>[friendShipCount];
        for (int i = 0; i < friendShipCount; i++)
        {
            friendList[i] = new List<Friend>();
        }


        FriendShipInit();
    }

    /// <summary>
    /// Returns true when at least one entry in the group is open. If the table had no row, the
    /// group is empty and the result is false. GroupIndex must be 0 or 1, or the array index
    /// throws.
    /// </summary>
    public bool FriendShipIsOpenByGroup(int GroupIndex)
    {
        bool isRet = false;

        foreach (var member in friendList[GroupIndex])
        {
            if (member.FriendShipIsOpen) isRet = true;
        }
        return isRet;
    }


    void FriendShipInit()
    {


        // The row is found by the id passed to the constructor. When it is null, both groups stay
        // empty.
        FriendshipData friendData = Singleton<Table<FriendshipData>>.me.GetById(carID);

        if (friendData != null)
        {
            // Clearing first stops a second call from doubling the entries. In each Friend,
            // GroupIndex holds the slot 0 to 2 within its group. Group 0 takes Name1 and the
            // Target1_x fields, and group 1 takes Name2 and the Target2_x fields.
            friendList[0].Clear();
            friendList[0].Add(new Friend(0, friendData.Id, friendData.Name1, friendData.Target1_1Id, friendData.Target1_1Type, friendData.Target1_1Values, friendData.Target1_1Open));
            friendList[0].Add(new Friend(1, friendData.Id, friendData.Name1, friendData.Target1_2Id, friendData.Target1_2Type, friendData.Target1_2Values, friendData.Target1_2Open));
            friendList[0].Add(new Friend(2, friendData.Id, friendData.Name1, friendData.Target1_3Id, friendData.Target1_3Type, friendData.Target1_3Values, friendData.Target1_3Open));

            friendList[1].Clear();
            friendList[1].Add(new Friend(0, friendData.Id, friendData.Name2, friendData.Target2_1Id, friendData.Target2_1Type, friendData.Target2_1Values, friendData.Target2_1Open));
            friendList[1].Add(new Friend(1, friendData.Id, friendData.Name2, friendData.Target2_2Id, friendData.Target2_2Type, friendData.Target2_2Values, friendData.Target2_2Open));
            friendList[1].Add(new Friend(2, friendData.Id, friendData.Name2, friendData.Target2_3Id, friendData.Target2_3Type, friendData.Target2_3Values, friendData.Target2_3Open));
        }

    }



}
