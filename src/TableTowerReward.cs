/*
 * Specializes the generic Table for TowerReward rows; the constructor adds nothing.
 */
using UnityEngine;


public class TableTowerReward : Table<TowerReward>
{
    public TableTowerReward()
    {

    }
}
