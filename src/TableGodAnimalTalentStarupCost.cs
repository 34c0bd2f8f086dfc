/*
 * Specializes the generic Table for GodAnimalStarupCost rows; the constructor adds nothing.
 */
using UnityEngine;

public class TableGodAnimalTalentStarupCost : Table<GodAnimalStarupCost>
{
    public TableGodAnimalTalentStarupCost()
    {
    }
}
