/*
 * Three consecutive explicit values starting at ZLIB; default zero names none of them.
 */
namespace Ionic.Zlib
{
    internal enum ZlibStreamFlavor
    {
        ZLIB = 1950,
        DEFLATE = 1951,
        GZIP = 1952
    }

}
