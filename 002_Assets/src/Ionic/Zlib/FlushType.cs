namespace Ionic.Zlib
{
    /// <summary>
    /// The flush setting to be used during a call to DeflateStream.Write().
    /// </summary>
    /// <remarks>
    /// Not available in this release of DotNetZip.
    /// </remarks>
    public enum  FlushType
    {
        /// <summary>
        /// Signals the end of the compression/decompression loop.
        /// </summary>
        None = 0,
        /// <summary>
        /// Not implemented.
        /// </summary>
        Partial,
        /// <summary>
        /// Not implemented.
        /// </summary>
        Sync,
        /// <summary>
        /// Not implemented.
        /// </summary>
        Full,
        /// <summary>
        /// Signals the natural end of the deflate/inflate stream. 
        /// </summary>
        Finish,
    }

}
