/*
 * NetMsg with RefId and Value as public fields, not properties.
 */
namespace Net.Data
{
    public class RefTimesChange : NetMsg
    {
        public int RefId;
        public int Value;
    }
}
