/*
 * Static helpers that turn card numbers into UI sprite paths, localized star text and team power.
 * Quality, talent and star values map to names under cardquality/, Gemstone/, ZiZhi/ and FuBen/.
 * Stars are split into five-star tiers by CardStarLv and CardStarMAxMin, which CardStarView
 * combines to lay out star sprites. GetSelfEmbattleFp sums card power over a lineup through
 * GetTeamFp and the CardList singleton.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 用于处理卡牌相关的工具类
/// </summary>
public class CardUtils 
{
    /// <summary>
    /// 获取职业的icon
    /// </summary>
    /// <param name="profId"></param>
    /// <returns></returns>
    public static string GetProfIconName(int profId)
    {
        string path = "Occupation/" + profId;

        return path;
    }

    /// <summary>
    /// Appends the quality as is, so 3 gives cardquality/kapaipinzhi3; HeadItem passes quality - 1
    /// to show the previous quality's frame.
    /// </summary>
    public static string getQualityBoxName(int quality)
    {
        return "cardquality/kapaipinzhi" +quality;
    }
  
  
    /// <summary>
    /// Item qualities 1 to 4 reuse card frames 1, 2, 4 and 7; any other value returns an empty
    /// string.
    /// </summary>
    public static string getQualityBoxNameForItem(int quality)
    {
        string path = string.Empty;
        switch (quality)
        {
            case 1:
                path = "cardquality/kapaipinzhi1";
                break;
            case 2:
                path = "cardquality/kapaipinzhi2";
                break;
            case 3:
                path = "cardquality/kapaipinzhi4";
                break;
            case 4:
                path = "cardquality/kapaipinzhi7";
                break;
            default:
                break;
        }
        return path;
    }

   
    /// <summary>
    /// Talents 1 to 5 map to frames 4, 7, 7, 11 and 11; other values give an empty string.
    /// </summary>
    public static string getTalentBoxName(int talent)
    {
        string path = string.Empty;

        switch (talent)
        {
            case 1:
                path = "cardquality/kapaipinzhi4";
                break;
            case 2:
                path = "cardquality/kapaipinzhi7";
                break;
            case 3:
                path += "cardquality/kapaipinzhi7";
                break;
            case 4:
                path = "cardquality/kapaipinzhi11";
                break;
            case 5:
                path = "cardquality/kapaipinzhi11";
                break;
            default:
                break;
        }
        return path;
    }

    /// <summary>
    /// 传星级  返回星级文字
    /// </summary>
    /// <param name="starLevel"></param>
    /// <returns></returns>
    public static string CardStarLevelLogic(int starLevel)
    {
        string StarNum=string.Empty;
        int a=0;
        if (starLevel > 10)
        {
            a = starLevel % 5;
            a = a == 0 ? 5 : a;
            StarNum = a + Singleton<StringManager>.me.GetById(StringIndex.Name1216);
        }
        else if (starLevel > 5)
        {
            a= starLevel % 5;
            a = a == 0 ? 5 : a;
            StarNum = a  + Singleton<StringManager>.me.GetById(StringIndex.Name1215);
        }
        else
        {
            StarNum = starLevel + Singleton<StringManager>.me.GetById(StringIndex.Name1214);
        }
        return StarNum;
    }
  
    /// <summary>
    /// 获取星级所在的阶段
    /// </summary>
    public static int CardStarLv(int starLv)
    {
        return Convert.ToInt32(Mathf.Ceil(starLv/ 5f));
    }

    /// <summary>
    /// 星级最小值  星级封顶值
    /// </summary>
    public static int CardStarMAxMin(int starCount)
    {
        return starCount == 0 ? starCount : (starCount - 1) % 5 + 1;
    }

    /// <summary>
    /// 星星显示
    /// </summary>
    /// <param name="starList"></param>
    /// <param name="starCount"></param>
    /// <param name="starParent"></param>
    /// <param name="parentPos"></param>
    /// <param name="pivot"></param>
    public static void CardStarView(List<GameObject> starList, int starCount, GameObject starParent, Vector3 parentPos, int pivot = 1, int spacing = 20)
    {
        // Every star is first shrunk to zero scale at the origin rather than deactivated, so only
        // the ones filled below show.
        for (int i = 0; i < starList.Count; i++)
        {
            starList[i].transform.localScale = Vector3.zero;
            starList[i].SetActive(true);
            starList[i].transform.localPosition = new Vector3(0, 0, 0);
        }

        string _starName=string.Empty;
 
        // Tier 0 and tiers above 3 fall back to the tier 1 sprite.
        switch (CardUtils.CardStarLv(starCount))
        {
            case 1:
                _starName = "FuBen/Xing03";
                break;
            case 2:
                _starName = "FuBen/Yue01";
                break;
            case 3:
                _starName = "FuBen/Yang01";
                break;
            default:
                _starName = "FuBen/Xing03";
                break;
        }
        int _starCount = CardStarMAxMin(starCount);
        for (int i = 0; i < _starCount; i++)
        {
            starList[i].transform.localScale = Vector3.one;
            starList[i].transform.localPosition = new Vector3(spacing * i, 0, 0);
            starList[i].GetComponent<UISprite>().spriteName = _starName;
                
        }
      
        // pivot 0 starts the row at parentPos. Any other value shifts it left by half the row
        // width to centre it; for example, 3 stars at spacing 20 move it 20 units left, putting
        // the stars at -20, 0 and 20.
        if (pivot == 0)
        {
            starParent.transform.localPosition = parentPos;
        }
        else
        {
            starParent.transform.localPosition = new Vector3(parentPos.x - (_starCount - 1) * spacing / 2, parentPos.y, parentPos.z);
        }
    }    

    /// <summary>
    /// 根据品质获取进阶加成文字
    /// </summary>
    public static string JinjieNum(int quality)
    {
        if (quality == 3 || quality == 5 || quality == 8 || quality == 12)
        {
            return "+1";
        }
        else if (quality == 6 || quality == 9 || quality == 13)
        {
            return "+2";
        }
        else if (quality == 10 || quality == 14)
        {
            return "+3";
        }
        else if (quality ==15)
        {
            return "+4";
        }
        else
        {
            return string.Empty;
        }
    }
 
    /// <summary>
    /// 获取品级底座图
    /// </summary>
    /// <param name="qua"></param>
    /// <returns></returns>
    public static string GetQulityToDiName(int qua)
    {
        return "cardquality/Di"+ getDiIndex(qua);
    }

    /// <summary>
    /// Buckets of qualities: up to 2 → 1, 3–7 → 2, 8–12 → 3, 13–17 → 4, 18 and above → 5. Every
    /// integer lands in one bucket.
    /// </summary>
    public static int getDiIndex(int qua)
    { 
        int index = 1;
        if(qua<= 2)
        {
            index = 1;
        }
        else if (qua >= 3 && qua <= 7)
        {
            index = 2;
        }
        else if (qua >= 8 && qua <= 12)
        {
            index = 3;
        }
        else if (qua >= 13 && qua <= 17)
        {
            index = 4;
        }
        else if (qua >= 18)
        {
            index = 5;
        }
        return index;
    }
    
    /// <summary>
    /// 根据品质获取宝石的品质点
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    public static string getGemStoneQualityPoint(int quality)
    {
        int index = GetGemIndex(quality);
        return "Gemstone/"+index;
    }
    /// <summary>
    /// From 3 to 27 the index cycles as (quality − 3) % 5, so 9 gives 1 and 12 gives 4. Qualities 1
    /// and 2 give 0 and 1, and values outside 1–27 give 0.
    /// </summary>
    public static int GetGemIndex(int quality)
    {
        int index = 0;
        switch (quality)
                {
                    case 1:
        case 3:
        case 8:
        case 13:
        case 18:
        case 23:
        index = 0;
          break;
                    case 2:
        case 4:
        case 9:
        case 14:
        case 19:
        case 24:
        index = 1;
                        break;
                    case 5:
        case 10:
        case 15:
        case 20:
        case 25:
           index = 2;
                        break;
                    case 6:
        case 11:
        case 16:
        case 21:
        case 26:
        index = 3;
                        break;
                    case 7:
        case 12:
        case 17:
        case 22:
        case 27:
        index = 4;
                        break;

                    default:
                        break;
                }
        return index;
    }
    /// <summary>
    /// 根据品质获取宝石在背包的特效名称
    /// </summary>
    /// <param name="qua"></param>
    /// <returns></returns>
    public static string GetGemEffectName(int qua)
    {
        return "Gemstone/Eff00" + getDiIndex(qua);
    }

    /// <summary>
    /// Talents 1–4 each have a string; any other value uses talent 4's string.
    /// </summary>
    public static string GetTalentName(int talent)
    {
        string str;
        switch (talent)
        {
            case 1:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name1516);
                break;
            case 2:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name1517);
                break;
            case 3:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name1518);
                break;
            case 4:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name1519);
                break;
            default:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name1519);
                break;
        }
        return str;
    }

    public static string getTalentIconName(int talent)
    {
        return "ZiZhi" + "/" + talent;
    }

    /// <summary>
    /// 输入角色的上阵阵容  返回战力数据
    /// </summary>
    /// <param name="defenseEmbattle"></param>
    /// <returns></returns>
    public static long GetSelfEmbattleFp(Net.Data.EmbattleBase defenseEmbattle)
    {
        long allFp = 0;

        if (defenseEmbattle != null)
        {
            allFp += GetTeamFp(defenseEmbattle.Heros);
            allFp += GetTeamFp(defenseEmbattle.Helps);
            allFp += GetTeamFp(defenseEmbattle.Animals, true);
        }
        return allFp;
    }

    /// <summary>
    /// Reads exactly the first five slots, so a non-null team needs at least five entries. 0 marks
    /// an empty slot, and ids with no card are skipped.
    /// </summary>
    static long GetTeamFp(int[] team, bool isAnimal = false)
    {
        long teamFp = 0;
        if (team != null)
            for (int i = 0; i < 5; i++)
            {
                int _heroID = team[i];
                if (_heroID != 0)
                {
                    Client.Data.Card _card = isAnimal == false ? Singleton<Client.Data.CardList>.me.GetSingleCard(_heroID) : Singleton<Client.Data.CardList>.me.GetSingleGodCard(_heroID);
                    if (_card != null)
                    {
                        teamFp += _card.card.Fp;
                    }
                }
            }
        return teamFp;
    }
}
