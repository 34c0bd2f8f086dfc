/*
 * Love-system replies: a full Love state refresh, an int State for roll and for note finish, and
 * one house's settle update.
 */
namespace Net.Data
{
    public class LoveRefresh : NetMsg
    {
        public Love Love { get; set; }
    }
    public class LoveRoll : NetMsg
    {
        public int State { get; set; }
    }

    public class LoveNoteFinish : NetMsg
    {
        public int State { get; set; }
    }

    public class LoveSettleTime : NetMsg
    {
        public LoveHouse House { get; set; }
    }
}
