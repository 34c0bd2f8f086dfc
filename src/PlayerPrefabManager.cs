/*
 * Reads and writes small values in Unity PlayerPrefs under keys built from a PlayerPreName. Most
 * methods append the current user's Uid, Game.Ins.Urlpath and CreateTime to the name and
 * URL-escape the result, so each user and Urlpath combination keeps separate entries. The
 * SetToLocalBool/GetFromLocalBool pair keys on the name alone and is shared across users. Int
 * arrays go through PlayerPrefsX, ints and bools through PlayerPrefs, with bools stored as 1 or 0.
 */
using UnityEngine;
using Client.Data;

public class PlayerPrefabManager : Singleton<PlayerPrefabManager>
{
    /// <summary>
    /// Each method assigns this key before using it, so no value carries over between calls.
    /// </summary>
    string str;

    #region God Selected Key
    public string mGridGodAnimalSelectId = "GridGodAnimalSelectId";
    #endregion

    #region  存储int[]
    public void SetToLocalIntArray(PlayerPreName preName, int[] intArray)
    {
        // For example, a name whose text is X with Uid 42, Urlpath /s1 and CreateTime 100 gives
        // the escaped form of "X42/s1100". The getter must build the identical string to find the
        // entry.
        str = WWW.EscapeURL(preName + Singleton<UserData>.me.player.User.Uid + Game.Ins.Urlpath + Singleton<UserData>.me.player.User.CreateTime);
        PlayerPrefsX.SetIntArray(str, intArray);
    }
    public int[] GetFromLocalIntArray(PlayerPreName preName, int size)
    {
        str = WWW.EscapeURL(preName + Singleton<UserData>.me.player.User.Uid + Game.Ins.Urlpath + Singleton<UserData>.me.player.User.CreateTime);

        // Reads only what the two-argument setter wrote, because the overloads with an extra
        // string segment build a different key.
        return PlayerPrefsX.GetIntArray(str, 0, size);
    }

    public void SetToLocalIntArray(PlayerPreName preName, string str, int[] intArray)
    {
        // The str parameter shadows the field, so the extra segment goes right after the name and
        // the escaped key is written back to the parameter, leaving the field untouched.
        str = WWW.EscapeURL(preName + str + Singleton<UserData>.me.player.User.Uid + Game.Ins.Urlpath + Singleton<UserData>.me.player.User.CreateTime);
        PlayerPrefsX.SetIntArray(str, intArray);
    }
    public int[] GetFromLocalIntArray(PlayerPreName preName, string str, int size)
    {
        str = WWW.EscapeURL(preName + str + Singleton<UserData>.me.player.User.Uid + Game.Ins.Urlpath + Singleton<UserData>.me.player.User.CreateTime);
        return PlayerPrefsX.GetIntArray(str, 0, size);
    }

    #endregion

    #region 存储int

    public void SetToLocalInt(PlayerPreName preName, int index)
    {

        str = WWW.EscapeURL(preName + Singleton<UserData>.me.player.User.Uid + Game.Ins.Urlpath + Singleton<UserData>.me.player.User.CreateTime);

        PlayerPrefs.SetInt(str, index);
    }

    public int GetFromLocalInt(PlayerPreName preName, int index)
    {
        str = WWW.EscapeURL(preName + Singleton<UserData>.me.player.User.Uid + Game.Ins.Urlpath + Singleton<UserData>.me.player.User.CreateTime);

        // Here index is the fallback PlayerPrefs returns when no entry exists under this key.
        return PlayerPrefs.GetInt(str, index);
    }

    #endregion

    #region  存储bool

    public void SetToLocalBool(PlayerPreName preName, bool b)
    {
        int nIndex = b ? 1 : 0;
        // Only the enum name forms the key, so the value is shared by every user on the device.
        str = WWW.EscapeURL(preName.ToString());
        PlayerPrefs.SetInt(str, nIndex);
    }

    public bool GetFromLocalBool(PlayerPreName preName, bool bDefault)
    {
        int nDefault = bDefault ? 1 : 0;
        str = WWW.EscapeURL(preName.ToString());
        int nIndex = PlayerPrefs.GetInt(str, nDefault);
        // Any stored value other than 1 reads as false.
        return nIndex == 1 ? true : false;
    }

    public void SetToLocalBoolNomal(PlayerPreName preName, bool b)
    {
        int nIndex = b ? 1 : 0;

        str = WWW.EscapeURL(preName + Singleton<UserData>.me.player.User.Uid + Game.Ins.Urlpath + Singleton<UserData>.me.player.User.CreateTime);
        PlayerPrefs.SetInt(str, nIndex);

    }

    public bool GetFromLocalBoolNormal(PlayerPreName preName, bool bDefault)
    {
        int nDefault = bDefault ? 1 : 0;
        str = WWW.EscapeURL(preName + Singleton<UserData>.me.player.User.Uid + Game.Ins.Urlpath + Singleton<UserData>.me.player.User.CreateTime);
        int nIndex = PlayerPrefs.GetInt(str, nDefault);
        return nIndex == 1 ? true : false;

    }
    #endregion

    #region

    public bool HasKey(PlayerPreName preName)
    {
        str = WWW.EscapeURL(preName + Singleton<UserData>.me.player.User.Uid + Game.Ins.Urlpath + Singleton<UserData>.me.player.User.CreateTime);

        // Checks only the user-scoped key form, so it does not see entries written by
        // SetToLocalBool.
        if (PlayerPrefs.HasKey(str))
            return true;
        return false;
    }

    #endregion
}
