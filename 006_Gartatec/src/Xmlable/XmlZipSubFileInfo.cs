using System.IO;

namespace Gartatec.Xmlable
{
    /// <summary>
    /// One extra zip entry: either a file on disk (FilePath) or a stream (FileStream).
    /// NeedCleanUp streams and files are disposed or deleted once the zip has been saved.
    /// </summary>
    public class XmlZipSubFileInfo
    {
        public string Entry { get; set; }
        public bool ForceEntry { get; set; }
        public string FilePath { get; set; }
        public Stream FileStream { get; set; }
        public bool NeedCleanUp { get; set; }
        public bool IsContent { get; set; } = true;
        public string ContentComment { get; set; }
        public CompressionRank? CompressRank { get; set; }
    }
}
