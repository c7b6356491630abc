namespace Gartatec.Xmlable
{
    /// <summary>
    /// Zip compression levels; the values are those of Ionic.Zlib.CompressionLevel, which XmlZip
    /// casts them to.
    /// </summary>
    public enum CompressionRank
    {
        None = 0,
        NoCompression = 0,
        BestSpeed = 1,
        Default = 6,
    }
}
