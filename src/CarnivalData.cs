/*
 * Holds a serializable row with a day and a type, a finish id and its target value, a point count,
 * five reward arrays that stay null until set, and a description.
 */
using System;

[Serializable]
public class CarnivalData //狂欢表
{
    public CarnivalData() { }

    public int Id { get; set; }
    public int Day { get; set; }
    public int Type { get; set; }
    public string Icon { get; set; }
    public int FinishId { get; set; }
    public int FinishValue { get; set; }
    public int Point { get; set; }
    public int[] Reward1 { get; set; }
    public int[] Reward2 { get; set; }
    public int[] Reward3 { get; set; }
    public int[] Reward4 { get; set; }
    public int[] Reward5 { get; set; }
    public string Desc { get; set; }
}
