/*
 * Specializes the generic Table for GemRewardData rows; the constructor adds nothing.
 */
using UnityEngine;

 
public class GemRewardTable : Table<GemRewardData>
{
    public GemRewardTable()
    { }
}
