/*
 * Empty NetMsg subclass; Friend carries only what NetMsg itself defines.
 */
namespace Net.Data
{
    public class Friend : NetMsg
    {
    }
}
