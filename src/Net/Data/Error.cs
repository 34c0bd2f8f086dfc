/*
 * Error reply sent as a NetMsg, with integer Id, SubId and Type codes and a Desc text. All four
 * are plain auto-properties with no validation.
 */
using System;

namespace Net.Data
{
    public class Error : NetMsg
    {
        /// <summary>
        /// 错误id，参照客户端并附加新增
        /// </summary>
        public int Id
        {
            get;
            set;
        }

        /// <summary>
        /// 子错误
        /// </summary>
        public int SubId
        {
            get;
            set;
        }

        /// <summary>
        /// 错误类型，参照客户端
        /// </summary>
        public int Type
        {
            get;
            set;
        }

        /// <summary>
        /// 错误描述，如果客户端有弹窗直接显示这个字段，弹窗内容和显示参照客户端
        /// </summary>
        public string Desc
        {
            // Desc is null until it is set, because nothing here gives it a default.
            get;
            set;
        }
    }

}
