/*
 * Compressor strategy codes 0 to 2: Default, Filtered and HuffmanOnly.
 */
namespace Ionic.Zlib
{
    /// <summary>
    /// The strategy used by the compressor.
    /// </summary>
    public enum CompressionStrategy
    {
        Default = 0,
        Filtered = 1,
        HuffmanOnly = 2,
    }
}
