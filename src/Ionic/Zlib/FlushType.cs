/*
 * Five flush modes numbered 0 to 4, None being the default.
 */
namespace Ionic.Zlib
{
    public enum FlushType
    {
        None,
        Partial,
        Sync,
        Full,
        Finish
    } ;

}
