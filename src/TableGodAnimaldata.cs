/*
 * Specializes the generic Table for GodAnimalData rows; the constructor adds nothing.
 */
using UnityEngine;

public class TableGodAnimaldata : Table<GodAnimalData>
{
    public TableGodAnimaldata()
    {
    }
}
