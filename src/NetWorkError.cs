#region MessageType Code (2012)
/// <summary>
/// Server reply codes. The values are part of the wire format, so existing numbers must not change.
/// </summary>
public class NetWorkError
{
    public enum error
    {
        ACK_DEF = 0,  //请求正常应答
        ACK_ERROR = 1,  //请求错误应答
        ACK_LOGIN = 2,  //玩家数据
        ACK_USER=3,     //玩家信息
        ACK_CHAT_WHISPER = 4,  //私聊
        ACK_WORLD_CHAT = 5,  //世界聊天
        ACK_INSTANCE = 6,  //副本
        ACK_COIN = 7,  //金币
        ACK_LEVELANDEXP = 8, //等级经验
        ACK_DIAMOND = 9,  //钻石
        ACK_VIGOUR = 10,  //体力
        ACK_MAILS = 11,   //邮件
        ACK_READ_MAIL = 12,  //已读邮件
        ACK_DEL_MAIL = 13,   //删除邮件
        ACK_GET_QUEST = 14,  //获得任务
        ACK_FINISH_QUEST = 15,  //完成任务
        ACK_CARDS = 16,  //英雄和英雄碎片
        ACK_QUEST_STATE = 17,  //任务状态
        ACK_ITEM = 18,         //物品
        ACK_STAR = 19,   //星数
        ACK_CARD_STAR = 20,  //卡牌星数
        ACK_CARD = 21  //卡牌
    }
}
#endregion
