using System;

#region 坑道

//坑道Config
[Serializable]
public class MineCaveConfigData
{
    /// <summary>
    ///     初始ID
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    ///     坑道品质
    /// </summary>
    public int CaveQuality { get; set; }

    /// <summary>
    ///     坑道名称
    /// </summary>
    public string CaveName { get; set; }

    /// <summary>
    ///     坑道数量
    /// </summary>
    public int CaveCount { get; set; }

    /// <summary>
    ///     内围矿洞ID（内圈）
    /// </summary>
    public int[] MineId { get; set; }

    /// <summary>
    ///     坑道区域（内外圈）
    /// </summary>
    public int CaveRegion { get; set; }

    /// <summary>
    ///     突破可获得金币
    /// </summary>
    public int CaveBonus { get; set; }
}

//坑道等级
[Serializable]
public class MineCaveLevelData
{
    /// <summary>
    ///     初始数据ID
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    ///     坑道升级所需经验  
    /// </summary>
    public int CaveExp { get; set; }

    /// <summary>
    ///     每小时矿工产生的金币
    /// </summary>
    public int CoinNum { get; set; }

    /// <summary>
    ///     解锁开采需要消耗的坑道币
    /// </summary>
    public int CaveMoneyNum { get; set; }
}

//矿点
[Serializable]
public class MineConfigData
{
    /// <summary>
    ///     初始数据ID
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    ///     矿点名称
    /// </summary>
    public string MineName { get; set; }

    /// <summary>
    ///     矿点品质
    /// </summary>
    public int MineQuality { get; set; }

    /// <summary>
    ///     胜利后奖励的金币
    /// </summary>
    public int WinRewadCoin { get; set; }

    /// <summary>
    ///     胜利后奖励的坑道币
    /// </summary>
    public int WinRewadCaveMoney { get; set; }

    /// <summary>
    ///     领取奖励后金币产出
    /// </summary>
    public int CoinOutput { get; set; }

    /// <summary>
    ///     领取奖励后坑道币产出
    /// </summary>
    public int CaveMoney { get; set; }

    /// <summary>
    ///     领取奖励后产出道具ID
    /// </summary>
    public int DropItem { get; set; }

    /// <summary>
    ///     副本ID
    /// </summary>
    public int InstanceId { get; set; }

    /// <summary>
    ///     领取奖励后产出道具数量
    /// </summary>
    public int[] RewardShow { get; set; }
}

//偶发事件
[Serializable]
public class MineEventData
{
    /// <summary>
    ///     初始数据ID
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    ///     事件描述
    /// </summary>
    public string EventDes { get; set; }

    /// <summary>
    ///     权重值
    /// </summary>
    public int Weight { get; set; }

    /// <summary>
    ///     类型
    /// </summary>
    public int Group { get; set; }
}

#endregion
