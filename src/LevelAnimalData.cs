/*
 * Serializable row pairing an Id with an Exp value.
 */
using System;

[Serializable]
public class LevelAnimalData {

    public int Id { get; set; }
    public int Exp { get; set; }
}
