/*
 * Builds the current and next tier of an equipment star set bonus for a card. GetMinLevel takes
 * the lowest star tier among the main panel's four equip slots, with empty slots counting as 0.
 * SetCardData stores that tier and fills label prefixes and values from the card's
 * EquipStarSuitData row. GetString maps attribute type codes 1–13 to StringManager entries.
 */
using System;
using System.Collections.Generic;
using Client.Data;
using DataMgr;
public class UIEquipStarMasterData
{

    /// <summary>
    /// Set by SetCardData and read by GetCount, so GetCount fails on a null row if it runs before a
    /// successful lookup.
    /// </summary>
    private EquipStarSuitData equipSuitData;
    public int currentLevel;
    private int count;
    private int equipCount;
    /// <summary>
    /// These four arrays are indexed by attribute position and sized 3, so AttrType may hold at
    /// most 3 entries.
    /// </summary>
    public string[] propertyStr = new string[3];
    public string[] nextLevelStr = new string[3];
    public int[] currentValus = new int[3];
    public int[] nextValues = new int[3];
    /// <summary>
    /// Scratch list rebuilt by each GetMinLevel call; afterwards it holds the four tiers in
    /// ascending order.
    /// </summary>
    public List<int> levelList = new List<int>();

    public UIEquipStarMasterData()
    {

    }

    public void SetCardData(Card card)
    {
        // The tier is computed first and is stored even when the suit row turns out to be missing.
        currentLevel = GetMinLevel();
        // The row is keyed by the card's Id; if it is null, the string and value arrays keep their
        // previous contents.
        equipSuitData = Singleton<Table<EquipStarSuitData>>.me.GetById(card.card.Id);
        if(equipSuitData != null)
        {
            for(int i = 0;i < equipSuitData.AttrType.Length;i ++)
            {
                propertyStr[i] = GetString(equipSuitData.AttrType[i]) + "：";
                nextLevelStr[i] = GetString(equipSuitData.AttrType[i]) + "：";
                // At tier 2 this reads StarValue2[i] for the current value and StarValue3[i] for
                // the next. At tier 0 the current value comes from GetCount's fresh zero array,
                // and at tier 6 the next tier, 7, does too.
                currentValus[i] = GetCount(currentLevel)[i];
                nextValues[i] = GetCount(currentLevel + 1)[i];
            }
        }
    }

    public int GetMinLevel()
    {
        levelList.Clear();
        for (int i = 0; i < 4; i++)
        {
			Equip equip = Singleton<UiCardData>.me.mainPanel.equips[i];
            if (equip != null)
            {
                // Star / 10 gives the tier, so Star 47 gives 4, the same scale used for the star
                // sprites in the resolve list.
                levelList.Add(equip.equip.Star / 10);
            }else
            {
                levelList.Add(0);
            }
        }
        // Sorting ascending puts the minimum first: slots at tiers 3, 0 (empty), 5 and 2 give 0.
        levelList.Sort();
        return levelList[0];
    }

    public int[] GetCount(int index)
    {
        // This zero array is returned for indices outside 1–6. In range, the table's own array
        // reference is returned instead.
        int[] values = new int[3];
        switch (index)
        {
            case 1:
                values = equipSuitData.StarValue1;
                break;
            case 2:
                values = equipSuitData.StarValue2;
                break;
            case 3:
                values = equipSuitData.StarValue3;
                break;
            case 4:
                values = equipSuitData.StarValue4;
                break;
            case 5:
                values = equipSuitData.StarValue5;
                break;
            case 6:
                values = equipSuitData.StarValue6;
                break;
            default:
                break;
        }
        return values;
    }

    string GetString(int index)
    {
        // Codes outside 1–13 fall through to default and return string.Empty.
        string str = string.Empty;
        switch (index)
        {
            case 1:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name109);
                break;
            case 2:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name110);
                break;
            case 3:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name111);
                break;
            case 4:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name197);
                break;
            case 5:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name113);
                break;
            case 6:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name114);
                break;
            case 7:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name115);
                break;
            case 8:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name116);
                break;
            case 9:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name117);
                break;
            case 10:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name118);
                break;
            case 11:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name119);
                break;
            case 12:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name120);
                break;
            case 13:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name198);
                break;
            default:
                break;
        }
        return str;
    }

}
