namespace Ionic.Zlib
{
    /// <summary>
    /// Default is 0, so an unset strategy uses normal string matching; HuffmanOnly skips matching.
    /// </summary>
    public enum CompressionStrategy
    {
        /// <summary>
        ///  The default strategy is probably the best for normal data.
        /// </summary>
        Default,

        /// <summary>
        ///  The Filtered strategy is intended to be used most effectively with 
        ///  data produced by a filter or predictor.  By this definition, filtered
        ///  data consists mostly of small values with a somewhat random
        ///  distribution. 
        /// </summary>
        Filtered,

        /// <summary>
        ///  Using HuffmanOnly will force the compressor to do Huffman encoding only,
        ///  with no string matching.
        /// </summary>
        HuffmanOnly,
    }

}
