/*
 * Specializes the generic Table for TowerStepReward rows; the constructor adds nothing.
 */
using UnityEngine;

public class TowerStepRewardTable : Table<TowerStepReward>
{
    public TowerStepRewardTable()
    {
    }
}
