/*
 * Holds a serializable row of display strings grouped into A, B and C icon and description fields,
 * where only A and B carry a card description, plus an IsOpen flag that defaults to false.
 */
using System;

[Serializable]
public class ComboData //连企表
{
    public ComboData() {}

    public int Id { get; set; }
    public string Icon { get; set; }
    public string Name { get; set; }
    public string AIcon { get; set; }
    public string ADesc { get; set; }
    public string ACardDesc { get; set; }
    public string BIcon { get; set; }
    public string BDesc { get; set; }
    public string BCardDesc { get; set; }
    public string CIcon { get; set; }
    public string CDesc { get; set; }
    public bool IsOpen { get; set; }
}
