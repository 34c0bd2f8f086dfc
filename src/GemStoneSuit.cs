using UnityEngine;
using System;

/// <summary>
/// Config record for a gem set bonus: the parallel arrays PropertiesType, ValueType and
/// GemSuitValue are read together, one entry per bonus property.
/// </summary>
[Serializable]
public class GemStoneSuit
{
    /// <summary>
    ///     id
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    ///     name
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    ///     suit type
    /// </summary>
    public int SuitType { get; set; }

    /// <summary>
    ///     suit id
    /// </summary>
    public int SuitId { get; set; }

    /// <summary>
    ///     group
    /// </summary>
    public int[] GemstoneGroup { get; set; }

    /// <summary>
    ///     num
    /// </summary>
    public int NeedNumber { get; set; }

    /// <summary>
    ///     properties type
    /// </summary>
    public int[] PropertiesType { get; set; }
    /// <summary>
    ///     value type
    /// </summary>
    public int[] ValueType{ get; set; }
    /// <summary>
    ///     value
    /// </summary>
    public int[] GemSuitValue{ get; set; }

    /// <summary>
    ///描述
    /// </summary>
    public string Desc { get; set; }


}

/// <summary>
/// Config record for the stat a gem upgrade adds, with PropertyArray holding extra per-entry values
/// beside the single PropertyValue.
/// </summary>
[Serializable]
public class GemEnhanceProperData
{
    /// <summary>
    ///     id
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    ///     type
    /// </summary>
    public int PropertyType { get; set; }

    /// <summary>
    ///     value
    /// </summary>
    public int PropertyValue { get; set; }

    /// <summary>
    ///     array
    /// </summary>
    public int[] PropertyArray { get; set; }

}
/// <summary>
/// Config record for the cost of one gem upgrade step, looked up by Quality and Level and paying
/// two items, each an id with its count.
/// </summary>
[Serializable]
public class GemEnhanceCostData
{
    /// <summary>
    ///     id
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    ///     quality
    /// </summary>
    public int Quality { get; set; }

    /// <summary>
    ///     level
    /// </summary>
    public int Level{ get; set; }

    /// <summary>
    ///     id
    /// </summary>
    public int Item1 { get; set; }

    /// <summary>
    ///     num
    /// </summary>
    public int Item1Number { get; set; }
    /// <summary>
    ///     id
    /// </summary>
    public int Item2 { get; set; }

    /// <summary>
    ///     num
    /// </summary>
    public int Item2Number { get; set; }

}
