using System.IO;
using System.Xml;

namespace Gartatec.Xmlable
{
    /// <summary>
    /// Creates the Xmlable objects callers work with through their interfaces.
    /// </summary>
    public static class XmlableFactory
    {
        public static IXmlFormatter CreateXmlFormatter()
        {
            return new XmlFormatter();
        }

        /// <summary>
        /// A context over an in-memory document, for objects that read or write one element
        /// outside a full Serialize or Deserialize run.
        /// </summary>
        public static IXmlContext CreateXmlContext(IXmlFormatter formatter, XmlDocument doc, bool? serializing = null)
        {
            return new XmlContext((XmlFormatter)formatter, doc, serializing);
        }

        public static IXmlZipSubContents CreateXmlZipSubContents()
        {
            return new XmlZipSubContents();
        }

        public static Stream CreateMemoryStream()
        {
            return new MemoryStream();
        }

        /// <summary>
        /// Registers the Xmlable classes of the assembly that holds T.
        /// </summary>
        public static void InitAssemblyXmlalbe<T>()
        {
            XmlFormatter.RegisterAssembly(typeof(T).Assembly);
        }
    }
}
