/*
 * Privilege data with one member, a MonthCard.
 */
namespace Net.Data
{
    public class Privilege
    {
        public MonthCard MonthCard { get; set; }
    }
    
}
