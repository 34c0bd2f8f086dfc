/*
 * Serializable row holding Id, Exp and four more integers for vigour and for card and animal level
 * limits.
 */
using System;

[Serializable]
public class LevelData {

    public int Id { get; set; }
    public int Exp { get; set; }
    public int Vigour_Max { get; set; }
    public int Vigour_Rec { get; set; }
    public int CardLvl_Max { get; set; }
    public int AnimalLvl_Max { get; set; }
}
