/*
 * Holds one notice's data: a nick, a level, a notice type and two integer arrays.
 */
using UnityEngine;
namespace Client
{
    public class NoticeMessage
    {
        public NoticeMessage()
        {
            this.Nick = null;
            this.Level = 0;
        }

        public string Nick;
        public int Level;
        public UI.NoticeType type;
        public int[] gifts;
        public int[] lose;
    }
}
