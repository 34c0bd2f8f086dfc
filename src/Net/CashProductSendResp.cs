namespace Net.Data
{
    /// <summary>
    /// ACK_CASHPRODUCT_SEND: a cash product was delivered; Netcode.ReqURL carries the order mark
    /// ("order_ORDERID_INDEX").
    /// </summary>
    public class CashProductSendResp : NetMsg
    {
    }
}
