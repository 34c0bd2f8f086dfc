using System;
using System.Collections.Generic;

namespace Net.Data
{
    /// <summary>
    /// Whole player state sent at login; sub-objects may be absent until their feature is used.
    /// </summary>
    public class Player
    {
        public string Uid { get; set; }
        public string Sid { get; set; }
        public string Version { get; set; }
        public string PushId { get; set; }
        /// <summary>
        /// user信息
        /// </summary>
        public User User { get; set; }
        /// <summary>
        /// 体力信息
        /// </summary>
        public Vigour Vigour { get; set; }
        /// <summary>
        /// 技能点信息
        /// </summary>
        public SkillPoint SkillPoint { get; set; }
        /// <summary>
        /// 金钱
        /// </summary>
        public long Coin { get; set; }
        /// <summary>
        /// 竞技币
        /// </summary>
        public int GemCoin { get; set; }
        /// <summary>
        /// 竞技令
        /// </summary>
        public int GemToken { get; set; }
        /// <summary>
        /// 荣耀币
        /// </summary>
        public int GloryCoin { get; set; }
        /// <summary>
        /// 钻石
        /// </summary>
        public int Diamond { get; set; }
        /// <summary>
        /// 史艳文币
        /// </summary>
        public int SoulCoin { get; set; }
        /// <summary>
        /// 符文货币
        /// </summary>
        public int EnchantCoin { get; set; }
        /// <summary>
        /// HistoryFp
        /// </summary>
        public int HistoryFp { get; set; }
        
        /// <summary>
        /// Vip
        /// </summary>
        public int Vip { get; set; }
        
        /// <summary>
        /// VIP EXP
        /// </summary>
        public int VipExp { get; set; }

        /// <summary>
        /// GM VIP EXP
        /// </summary>
        public int VipGMExp { get; set; }
        
        /// <summary>
        /// 战队经验
        /// </summary>
        public int TeamExp { get; set; }
        
        /// <summary>
        /// 战队等级
        /// </summary>
        public int TeamLevel { get; set; }

        /// <summary>
        /// 战队上一等级 update后如果显示升级就用
        /// </summary>
        public int TeamPreLevel { get; set; }

        /// <summary>
        /// 好友
        /// </summary>
        public Dictionary<string, Friend> Friends { get; set; }
        /// <summary>
        /// 进度
        /// </summary>
        public Instance Instance { get; set; }
        /// <summary>
        /// 成就
        /// </summary>
        public Quest Quest { get; set; }
        /// <summary>
        /// 背包
        /// </summary>
        public Bag Bag { get; set; }

        public long LastLoginTime { get; set; }
        
        /// <summary>
        /// 卡牌
        /// </summary>
        public Dictionary<int, Card> Cards { get; set; }
        public DailyTimes DailyTimes { get; set; }
        public DailyCDS DailyCDS { get; set; }
        /// <summary>
        /// 布阵信息
        /// </summary>
        public EmbattleBase Embattle { get; set; }
        /// <summary>
        /// 商店
        /// </summary>
        public Shop Shop { get; set; }
        /// <summary>
        /// shop soul
        /// </summary>
        public Shop SoulShop { get; set; }
        /// <summary>
        /// vip
        /// </summary>
        public Shop VIPShop { get; set; }

        /// <summary>
        /// 服务器时间
        /// </summary>
        public long ServerTime { get; set; }

        /// <summary>
        /// 爱慕系统
        /// </summary>
        public Love Love { get; set; }
        public Labour Labour { get; set; }

        /// <summary>
        /// 好友邮箱
        /// </summary>
        public Mail Mail { get; set; }

        /// <summary>
        /// 龙门演武
        /// </summary>
        public Expd Expd { get; set; }

        /// <summary>
        /// 角斗场信息
        /// </summary>
        public Arena Arena { get; set; }

        /// <summary>
        /// 跨服竞技场信息
        /// </summary>
        public CrossArena CrossArena { get; set; }

        /// <summary>
        /// 荣誉商店
        /// </summary>
        public Shop GloryShop { get; set; }

        /// <summary>
        /// 龙门演武商店
        /// </summary>
        public Shop ExpdShop { get; set; }

        /// <summary>
        /// 龙门演武积分
        /// </summary>
        public int ExpdScore { get; set; }

        /// <summary>
        /// VIP特权
        /// </summary>
        public Privilege Privilege { get; set; }

        /// <summary>
        /// 新手引导数据
        /// </summary>
        public GuideData Guide { get; set; }

        /// <summary>
        /// 活动
        /// </summary>
        public Event Event { get; set; }

        /// <summary>
        /// 其他数据
        /// </summary>
        public Other Other { get; set; }

        /// <summary>
        /// 战斗数据 
        /// </summary>
        public OneTime OneTime { get; set; }
        /// <summary>
        /// 商品
        /// </summary>
        public Dictionary<int, int> Product { get; set; }

        /// <summary>
        /// 角斗士离线战斗db
        /// </summary>
        public BattleDataClient Battle { get; set; }

        /// <summary>
        /// 三战两胜
        /// </summary>
        public Kof Kof { get; set; }
        /// <summary>
        /// 成就系统   
        /// </summary>
        public Achievement Achievements { get; set; }

        /// <summary>
        /// 奇门遁甲
        /// </summary>
        public Seaway Seaway { get; set; }

        /// <summary>
        /// Lowercase property name; it has to match the JSON key as written.
        /// </summary>
        public PlayerMine playMine { get; set; }
        /// <summary>
        /// 拓展时间戳字段
        /// </summary>
        public Ext Ext { get; set; }

        /// <summary>
        /// 开服时间
        /// </summary>
        public int OpenTime { get; set; }

        /// <summary>
        /// 振灵塔
        /// </summary>
        public Tower Tower { get; set; }

        /// <summary>
        /// 熔铸币
        /// </summary>
        public long SmeltCoin { get; set; }

        /// <summary>
        /// 熔铸商店
        /// </summary>
        public Shop SmeltShop { get; set; }
        /// <summary>
        /// 无双争霸赛
        /// </summary>
        public PeakLevel Peak { get; set; }

        /// <summary>
        /// 平台vip贡献值
        /// </summary>
        public int AnimalTraining { get; set; }

		/// <summary>
        /// vip副本积分
        /// </summary>
        public int VipCoin { get; set; }

        /// <summary>
        /// VIP次数数据
        /// </summary>
        public Dictionary<int, int> VIPMallCount { get; set; }
        
        /// <summary>
        /// 史艳文币
        /// </summary>
        public int KofCoin { get; set; }

        /// <summary>
        /// 振灵诀
        /// </summary>
        public int TowerCoin { get; set; }

        /// <summary>
        /// 史艳文币商店
        /// </summary>
        public Shop KofShop { get; set; }


        /// <summary>
        /// 振灵塔商店
        /// </summary>
        public Shop TowerShop { get; set; }

        /// <summary>
        /// 神将修炼商店
        /// </summary>
        public Shop GemShop { get; set; }
    }

}
