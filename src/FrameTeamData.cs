/*
 * Holds a serializable row with name and figure strings, a finish condition, a time value, two
 * property and value pairs kept as separate numbered fields rather than arrays, and a description.
 */
using System;

[Serializable]
public class FrameTeamData      //结界阵表
{

    public FrameTeamData() { }

    public int Id { get; set; }
    public string FrameName { get; set; }
    public string FrameFigure { get; set; }
    public int Type { get; set; }
    public int FinishId { get; set; }
    public int FinishValue { get; set; }
    public int Time { get; set; }
    public int Property1 { get; set; }
    public int Value1 { get; set; }
    public int Property2 { get; set; }
    public int Value2 { get; set; }
    public string Desc { get; set; }
}
