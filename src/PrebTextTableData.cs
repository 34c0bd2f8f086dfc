/*
 * Holds a serializable row of an id, a string value and a translated string, both null until set.
 */
using System;

[Serializable]
public class PrebTextTableData //预制体文字表
{
    public PrebTextTableData() { }

    public int Id { get; set; }
    public string StrValue { get; set; }
    public string StrValueTranslate { get; set; }
}
