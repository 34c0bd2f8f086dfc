//背包数据类型
public enum EBagDataType
{
    /// <summary>
    /// These numbers match server currency ids. Values 22-99 are unused. Max marks the end of the
    /// range.
    /// </summary>
    ItemCurrencyCoin = 1,				// 金币
    ItemCurrencyDiamond = 2,				// 钻石
    ItemCurrencyArenaValue = 3,				// 勋章
    ItemCurrencyLabourCoin = 4,				// 比武币
    ItemCurrencyVipExp = 5,					// VIP 经验
    ItemCurrencyVipGMExp = 6,				// VIP 月经验
    ItemCurrencyExpdValue = 7,				// 徽章
    ItemCurrencySeawayCoin = 8,				// 闯海币
    ItemCurrencyVigour = 9,					// 体力
    ItemCurrencyTeamExp = 10,				// 团队经验
    ItemCurrencySmeltCoin = 11,				// 洗炼符
    ItemCurrencyVIPCoin = 12,				// VIP 充值货币
    ItemCurrencySoulCoin = 13,				// 战魂币
    ItemCurrencyEnchantCoin = 14,			// 附魔符
    ItemCurrencyKofCoin = 15,				// 竞技币
    ItemCurrencyTowerCoin = 16,				// 爬塔币
    ItemCurrencyFortressCoin = 17,			// 要塞币
    ItemCurrencyGlyphCoin = 18,				// 兵符币
    ItemCurrencyGamestoneEnergy = 19,				// 宝石能量
    ItemCurrencyMineCoin = 20,				// 玄晶币
	ItemCurrencyRuinsConvert = 21,			// 异星商人

    /// <summary>
    /// Max is an upper bound, not a currency.
    /// </summary>
    Max = 100,
}
