using Net;
using Net.Data;

namespace Client.Data
{
    /// <summary>
    /// VIP screen state and the ways a purchase is started. Paying goes through the channel SDK,
    /// which reports the result; nothing here grants the product.
    /// </summary>
    public class UiVipData
    {
        private const int MAX_VIP_LEVEL = 15;

        /// <summary>
        /// The VIP screen has been shown once, so its product list can be refreshed.
        /// </summary>
        public bool isHadShow;
        /// <summary>
        /// VIP level whose gift the screen opens on; -1 when none is pending.
        /// </summary>
        public int vipReward = -1;
        public PayFropPanel payFrom = PayFropPanel.None;
        /// <summary>
        /// Product the sign-in screen asked to buy (with payFrom SignPanel).
        /// </summary>
        public int payTypeFromSign;
        public bool isFromSign;

        public void Init()
        {
            isHadShow = false;
            vipReward = -1;
            payFrom = PayFropPanel.None;
            payTypeFromSign = 0;
            isFromSign = false;
        }

        /// <summary>
        /// The VIP table row of a level.
        /// </summary>
        public VipData GetByLevel(int level)
        {
            return Singleton<Table<VipData>>.me.GetByStrId(level, "Level");
        }

        /// <summary>
        /// True while a VIP level the player has reached still has its gift unclaimed.
        /// </summary>
        public bool VipRedPoint()
        {
            Player player = Singleton<UserData>.me.player;
            for (int level = 1; level <= player.Vip && level <= MAX_VIP_LEVEL; level++)
            {
                if (!Utils.getGuideCommonValue(level, (int)player.Event.VipGift))
                {
                    return true;
                }
            }
            return false;
        }

        public void PayForProduct(ProductData product)
        {
            Singleton<U8SDKMgr>.me.StartZhi(product);
        }

        public void PayForProduct(CashProductData product)
        {
            Singleton<U8SDKMgr>.me.StartZhi(product);
        }

        /// <summary>
        /// Card payment (MOL channels): the channel and what the player typed go to the server as
        /// an order request.
        /// </summary>
        public void PayForMOLD(string channel, string cardNo, string cardPin)
        {
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg(ReqURL.ORDER_REQUEST, null, false,
                UrlParam.GenParams("type", channel),
                UrlParam.GenParams("no", cardNo),
                UrlParam.GenParams("pin", cardPin));
        }

        /// <summary>
        /// MyCard payment: asks the server for an order.
        /// </summary>
        public void SendMyCardOrderToServer()
        {
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg(ReqURL.ORDER_REQUEST, null, false,
                UrlParam.GenParams("type", "mycard"));
        }
    }
}
