/*
 * Compression levels 0 to 9. Named aliases share numbers: None and Level0 are both 0, BestSpeed
 * and Level1 are 1, Default and Level6 are 6, and BestCompression and Level9 are 9. Either name of
 * a pair gives the same level.
 */
namespace Ionic.Zlib
{
    /// <summary>
    /// The compression level to be used when compressing data.
    /// </summary>
    public enum CompressionLevel
    {
        None = 0,
        Level0 = 0,
        BestSpeed = 1,
        Level1 = 1,
        Level2 = 2,
        Level3 = 3,
        Level4 = 4,
        Level5 = 5,
        Default = 6,
        Level6 = 6,
        Level7 = 7,
        Level8 = 8,
        BestCompression = 9,
        Level9 = 9,
    }
}
