/*
 * NetMsg carrying an Id and a Value, both ints.
 */
namespace Net.Data
{
    public class QuestState : NetMsg
    {
        public int Id { get; set; }
        public int Value { get; set; }
    }
}
