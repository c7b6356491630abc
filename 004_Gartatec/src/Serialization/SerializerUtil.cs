using System.IO;
using System.Xml;
using Gartatec.Xmlable;

namespace Gartatec.Serialization
{
  public static class SerializerUtil
  {
    /// <summary>
    /// Serializes the object as XML into the stream.
    /// </summary>
    /// <param name="graph"></param>
    /// <param name="stream"></param>
    public static void Serialize(Gartatec.Xmlable.IXmlable graph, Stream stream)
    {
      // Builds the whole document in memory before writing; stream position and ownership stay
      // with the caller.
      IXmlFormatter formatter = XmlableFactory.CreateXmlFormatter();
      XmlDocument doc = new XmlDocument();
      formatter.Serialize(doc, graph);
      doc.Save(stream);
    }

    /// <summary>
    /// Serializes the object as XML into the file at path.
    /// </summary>
    /// <param name="graph">The object to serialize.</param>
    /// <param name="path">The file path.</param>
    public static void Serialize(Gartatec.Xmlable.IXmlable graph, string path)
    {
      // FileMode.Create truncates an existing file, so a failed write can leave a partial file.
      using (FileStream stream = File.Open(path, FileMode.Create))
      {
        Serialize(graph, stream);
      }
    }

    /// <summary>
    /// Deserializes an object from the XML in the stream.
    /// </summary>
    /// <param name="stream"></param>
    /// <returns></returns>
    public static IXmlable Deserialize(Stream stream)
    {
      IXmlFormatter formatter = XmlableFactory.CreateXmlFormatter();
      XmlDocument doc = new XmlDocument();
      // A null resolver stops the loader fetching external DTDs or entities named in the XML.
      doc.XmlResolver = null;
      doc.Load(stream);

      return formatter.Deserialize(doc);
    }

    /// <summary>
    /// Deserializes an object from the XML file at path.
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static IXmlable Deserialize(string path)
    {
      // The file is closed after deserializing; the result does not depend on the stream.
      using (FileStream stream = File.OpenRead(path))
      {
        return Deserialize(stream);
      }
    }
  }
}
