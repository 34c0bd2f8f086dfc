/*
 * LP adds no members; it carries only what BaseNetData defines.
 */
namespace Net.Data
{
    public class LP : BaseNetData
    {
    }
}
