namespace Ionic.Zlib
{
    /// <summary>
    /// Selects whether a stream compresses or decompresses; Compress is 0 and the default.
    /// </summary>
    public enum CompressionMode
    {
        /// <summary>
        /// Used to specify that the stream should compress the data.
        /// </summary>
        Compress,

        /// <summary>
        /// Used to specify that the stream should decompress the data.
        /// </summary>
        Decompress,
    }

}
