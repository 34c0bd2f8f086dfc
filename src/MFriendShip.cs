/*
 * Holds a type and a type value as two public fields.
 */
using UnityEngine;
using Client.Data;

public class MFriendShip
{
    public int mType;

    public int mTypeValue;

    public MFriendShip()
    {



    }






}
