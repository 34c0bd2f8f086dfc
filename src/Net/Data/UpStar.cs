/*
 * NetMsg carrying an int Id and an int Value.
 */
namespace Net.Data
{
    public class UpStar : NetMsg
    {
        public int Id { get; set; }
        public int Value { get; set; }
    }
}
