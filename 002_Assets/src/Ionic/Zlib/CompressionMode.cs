/*
 * Stream direction: Compress is 0, Decompress is 1.
 */
namespace Ionic.Zlib
{
    /// <summary>
    /// Whether a stream compresses or decompresses.
    /// </summary>
    public enum CompressionMode
    {
        Compress = 0,
        Decompress = 1,
    }
}
