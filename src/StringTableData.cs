/*
 * Holds a serializable row of an id, a Name, a string value and its translation.
 */
using System;

[Serializable]
public class StringTableData //表达表     实现kv
{
    public StringTableData() { }

    public int Id { get; set; }
    public string Name { get; set; }
    public string StrValue { get; set; }
    public string StrValueTranslate { get; set; }
}
