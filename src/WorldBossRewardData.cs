/*
 * Holds a serializable row like TowerReward, but with a SoulCoin amount in place of Coin,
 * alongside its level bounds and Item and ItemCount arrays.
 */
using System;

[Serializable]
public class WorldBossRewardData     //世界boss奖励表
{
    public WorldBossRewardData() { }

    public int Id { get; set; }
    public int LevelTop { get; set; }
    public int LevelBottom { get; set; }
    public int[] Item { get; set; }
    public int[] ItemCount { get; set; }
    public int SoulCoin { get; set; }
}
