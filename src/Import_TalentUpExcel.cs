using UnityEngine;

/// <summary>
/// The placeholders that description text may contain. Position i in this array is filled from
/// index i of the matching value array, so reordering it changes which value lands where.
/// </summary>
public class Def_ReplaceStr
{
    /// <summary>
    /// ReplaceStr后面是替换为的数值
    /// </summary>
    public static string[] s_ReplaceStr = 
    {
        "[1]",
        "[2]",
        "[3]"
    };

}

/// <summary>
/// Talent upgrade row. Desc may contain the [1] to [3] placeholders, which GetNewDesc fills from
/// DescValue.
/// </summary>
[System.Serializable]
public class TalentUpData
{

	/// <summary>
	/// @brief ID
	/// </summary>
	public int Id { get; set;}

	/// <summary>
	/// @brief 天赋名称
	/// </summary>
	public string Name { get; set;}

	/// <summary>
	/// @brief 技能图标
	/// </summary>
	public int Icon { get; set;}

	/// <summary>
	/// @brief 矿石ID
	/// </summary>
	public int Item { get; set;}

	/// <summary>
	/// @brief 矿石数量
	/// </summary>
	public int Num { get; set;}

	/// <summary>
	/// @brief 需求技能ID
	/// </summary>
	public int SkillId { get; set;}

	/// <summary>
	/// @brief 增益目标
	/// </summary>
	public int Target { get; set;}

	/// <summary>
	/// @brief 属性增加1
	/// </summary>
	public int Arr1 { get; set;}

	/// <summary>
	/// @brief 属性增加1数值
	/// </summary>
	public int Value1 { get; set;}

	/// <summary>
	/// @brief 属性增加2
	/// </summary>
	public int Arr2 { get; set;}

	/// <summary>
	/// @brief 属性增加2数值
	/// </summary>
	public int Value2 { get; set;}

	/// <summary>
	/// @brief 描述
	/// </summary>
	public string Desc { get; set;}

	/// <summary>
	/// @brief 描述数值数组
	/// </summary>
	public string[] DescValue { get; set;}

    /// <summary>
    /// Fills the placeholders in Desc. For example, "+[1] attack, [2] turns" with DescValue
    /// {"50","2"} gives "+50 attack, 2 turns".
    /// </summary>
    public string GetNewDesc()
    {
        // Desc must not be null, because Contains is called on it.
        string NewDesc = Desc;
        string[] StrArr = Def_ReplaceStr.s_ReplaceStr;
        for (int i = 0; i < StrArr.Length; i++)
        {
            // DescValue is indexed only for placeholders that actually appear, so a Desc using
            // only [1] needs just one value. A Desc using [3] needs at least three values, or the
            // lookup throws IndexOutOfRangeException.
            if (NewDesc.Contains(StrArr[i]))
            {
                // Replace swaps every occurrence, so a repeated placeholder gets the same value
                // each time.
                NewDesc = NewDesc.Replace(StrArr[i], DescValue[i]);
            }
        }
        return NewDesc;
    }
}
