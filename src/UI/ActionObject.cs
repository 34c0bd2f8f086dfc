/*
 * Holds a single integer id; panel back-callbacks receive one of these as their argument.
 */
namespace UI
{
    public class ActionObject
    {
        public int id;
    }
}
