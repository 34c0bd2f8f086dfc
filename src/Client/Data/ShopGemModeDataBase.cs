/*
 * Base for gem-style shops: it sets the mode to GemStyleMode and adds a second currency, whose
 * balance GetCoin2 returns as a fixed 1000 unless overridden.
 */
using DataMgr;
using Net;
using UI;


namespace Client.Data
{
    /// <summary>
    /// 二级货币商店
    /// </summary>
   public abstract class ShopGemModeDataBase:ShopDataBase
   {
       public CurrencyType currencyType2;
       /// <summary>
       /// 设置商店类型
       /// </summary>
       public override void setShopMode()
       {
           mShopMode = ShopMode.GemStyleMode;
       }

       public virtual long GetCoin2()
       {
           return 1000;
       }
   }
}
