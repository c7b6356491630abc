using System.Xml;

namespace Gartatec.Xmlable
{
    /// <summary>
    /// State for one save or load run, as objects see it while they read or write themselves.
    /// </summary>
    public interface IXmlContext
    {
        IXmlFormatter Formatter { get; }
        bool? IsSerializing { get; }
        bool IsFlat { get; }

        XmlElement CreateElement(string name);

        IXmlable Load();
        void Load(IXmlable xmlable);
        void Save(IXmlable xmlable);

        void InitXmlIdObj(string xmlName, string xmlId, IXmlable graph);
        void InitXmlIdObj(XmlElement ele, IXmlable graph);

        IXmlable FromXml(XmlElement xmlEle, bool delayed);
        XmlElement ToXml(IXmlable xmlable, bool? lazy = null);
    }
}
