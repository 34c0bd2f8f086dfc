/*
 * Holds a serializable row with a Daily int, six item arrays numbered one to six and a
 * RewardParam; the arrays stay null until assigned.
 */
using System;

[Serializable]
public class LimitData //限时促销表
{
    public LimitData() { }

    public int Id { get; set; }
    public int Daily { get; set; }
    public int[] Item1 { get; set; }
    public int[] Item2 { get; set; }
    public int[] Item3 { get; set; }
    public int[] Item4 { get; set; }
    public int[] Item5 { get; set; }
    public int[] Item6 { get; set; }
    public int RewardParam { get; set; }
}
