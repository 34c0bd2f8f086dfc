/*
 * Account identity record with string Uid and Nick, a long Pid, and Sex, HeadPort and Frame as
 * ints. It also holds two long times, one for creation and one for the last nick change.
 */
using System;

namespace Net.Data
{
    public class User
    {
        public string Uid
        {
            get;
            set;
        }

        /// <summary>
        /// 唯一ID，F5为0，服务器区分第几区 pid = id * 1000 + sid,
        /// </summary>
        public long Pid
        {
            // Pid is long here, but PvpData, TopData and ExpdEnemyCards declare Pid as int, so
            // copying a value between them needs an explicit cast.
            get;
            set;
        }

        /// <summary>
        /// 0 女 1 男
        /// </summary>
        public int Sex
        {
            get;
            set;
        }

        public string Nick
        {
            get;
            set;
        }

        /// <summary>
        /// Range:1~5,6
        /// </summary>
        public int HeadPort
        {
            get;
            set;
        }

        public int Frame
        {
            get;
            set;
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public long CreateTime
        {
            get;
            set;
        }

        /// <summary>
        /// 名字最后修改时间
        /// </summary>
        public long NickLastChangeTime
        {
            get;
            set;
        }
    }

}
