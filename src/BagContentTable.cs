/*
 * Specializes the generic Table for BagContentData rows; the constructor adds nothing.
 */
using UnityEngine;


 
public class BagContentTable : Table<BagContentData>
{
    public BagContentTable()
    { }
}
