/*
 * Stores a symbol either as a file reference or as inline text, depending on IsContentFile. ToXml
 * writes the isFile flag, then either registers the file through the context under a "Symbols"
 * folder as an image or writes the text directly. FromXml reads the flag first and maps a file
 * attribute back to its unzipped path.
 */
using System.Xml;

namespace Gartatec.Xmlable
{
    /// <summary>
    /// A symbol drawn for a product or a markup: a file (zipped with the document) or inline
    /// content. Two symbols with the same content are equal.
    /// </summary>
    [Xmlable("IconSymbol", IsUnique = true)]
    public class IconSymbol : IXmlable
    {
        public IconSymbol()
        {
        }

        public IconSymbol(string content, bool isContentFile)
        {
            Content = content;
            IsContentFile = isContentFile;
        }

        public string Content { get; set; }
        public bool IsContentFile { get; set; }

        public void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            // A missing isFile attribute reads as false, so the content is taken as inline text.
            IsContentFile = xmlEle.GetBoolAttribute("isFile", false);
            Content = IsContentFile ? xmlEle.GetUnzippedPathFromAttribute(cnt, "content", XmlZip.DefUnzipPathResolver)
                                    : xmlEle.GetAttribute("content");
        }

        public void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            XmlToolkit.SetAttribute(xmlEle, "isFile", IsContentFile, false);
            if (IsContentFile)
                xmlEle.SetReferencedFileAttribute(cnt, "content", Content, "Symbols", null, RefFileType.Image);
            else
                XmlToolkit.SetAttribute(xmlEle, "content", Content);
        }

        public override bool Equals(object obj)
        {
            IconSymbol rhs = obj as IconSymbol;
            // Compares the flag and the content with ordinal string equality, so "a.png" as a file
            // and "a.png" as inline text are not equal.
            return rhs != null && rhs.IsContentFile == IsContentFile && rhs.Content == Content;
        }

        public override int GetHashCode()
        {
            // A null Content hashes as an empty string, so the hash is always defined and equal
            // symbols give equal hashes.
            return (Content ?? string.Empty).GetHashCode() ^ IsContentFile.GetHashCode();
        }
    }
}
