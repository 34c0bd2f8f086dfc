/*
 * Holds a serializable row for one animal and star with three grow arrays, normal, better and
 * best, each placed beside a matching exp int.
 */
using System;

[Serializable]
public class GodAnimalStarupCost
{
    public GodAnimalStarupCost() { }

    public int Id { get; set; }
    public int AnimalId { get; set; }
    public int Star { get; set; }
    public int[] NormalGrow { get; set; }
    public int NormalExp { get; set; }
    public int[] BetterGrow { get; set; }
    public int BetterExp { get; set; }
    public int[] BestGrow { get; set; }
    public int BestExp { get; set; }
}
