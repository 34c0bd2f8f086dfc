/*
 * Holds a serializable row with a quality and three int arrays for refinement base, refinement
 * coin and smelt points.
 */
using System;

[Serializable]
public class EquipmentRefinement  //装备精炼表
{
    public EquipmentRefinement() { }

    public int Id { get; set; }
    public int Quality { get; set; }
    public int[] RefinementBase { get; set; }
    public int[] RefinementCoin { get; set; }
    public int[] SmeltPoint { get; set; }
}
