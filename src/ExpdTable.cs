/*
 * Specializes the generic Table for ExpdData rows; the constructor adds nothing.
 */
using UnityEngine;

public class ExpdTable : Table<ExpdData>
{
    public ExpdTable()
    {
    }
}
