/*
 * Holds a serializable row with an icon string, property, target and value ints, a NeedStar
 * requirement, a description and a ValueType int.
 */
using System;

[Serializable]
public class QCTBuffData //奇聪屋增益表
{
    public QCTBuffData() { }

    public int Id { get; set; }
    public string Icon { get; set; }
    public int Property { get; set; }
    public int Target { get; set; }
    public int Value { get; set; }
    public int NeedStar { get; set; }
    public string Desc { get; set; }
    public int ValueType { get; set; }
}
