/*
 * Holds a serializable row of an animal id and a level with seven int stat fields, BetterExp among
 * them, and a description string.
 */
using System;

[Serializable]
public class GodAnimalData //珠子属性表
{
    public GodAnimalData() { }

    public int Id { get; set; }
    public int AnimalId { get; set; }
    public int Level { get; set; }
    public int Hp { get; set; }
    public int Ap { get; set; }
    public int Dpp { get; set; }
    public int BetterExp { get; set; }
    public int Dmp { get; set; }
    public int Tp { get; set; }
    public int Dtp { get; set; }
    public string Desc { get; set; }
}
