using System.Collections.Generic;
namespace Net.Data
{
    /// <summary>
    /// 查看邮件
    /// </summary>
    public class MailGo : NetMsg
    {
        public int[] Ids { get; set; }
    }

    /// <summary>
    /// Maps from mail id to mail.
    /// </summary>
    public class Mail : NetMsg
    {
        public Dictionary<int, MailData> Mails { get; set; }
    }

    /// <summary>
    /// 新添加邮件
    /// </summary>
    public class MailOne : NetMsg
    {
        public MailData Mail { get; set; }
    }

    /// <summary>
    /// 邮件数据
    /// </summary>
    public class MailData
    {
        public int Id { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 内容 最大 300
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// 0 未读 1已读未领取 2已领取
        /// </summary>
        public int IsRead { get; set; }
        /// <summary>
        /// 发送者 Pid 
        /// </summary>
        public int FromPid { get; set; }
        /// <summary>
        /// 发送者  name
        /// </summary>
        public string FromName { get; set; }
        /// <summary>
        /// 发送者  time
        /// </summary>
        public long SendTime { get; set; }
        /// <summary>
        /// Marks whether the mail carries attachments, held in Items and Values.
        /// </summary>
        public bool IsHaveAdd { get; set; }
        /// <summary>
        /// 附件 物品 key ItemId value 数量
        /// </summary>
        public Dictionary<int, int> Items { get; set; }
        /// <summary>
        /// 附件 zijin 
        /// </summary> 
        public Dictionary<int, int> Values { get; set; }
    }


}
