using System.Xml;

namespace Gartatec.Xmlable
{
    /// <summary>
    /// State for one save or load run, as objects see it while they read or write themselves.
    /// </summary>
    public interface IXmlContext
    {
        IXmlFormatter Formatter { get; }

        XmlElement CreateElement(string name);

        void InitXmlIdObj(XmlElement ele, IXmlable graph);

        IXmlable FromXml(XmlElement xmlEle, bool delayed);
        XmlElement ToXml(IXmlable xmlable, bool? lazy = null);
    }
}
