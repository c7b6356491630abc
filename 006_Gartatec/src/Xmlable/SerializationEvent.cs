using System;
using System.Xml;

namespace Gartatec.Xmlable
{
    /// <summary>
    /// Raised by the formatter after one object has been written to, or read from, its element.
    /// </summary>
    public class SerializationEvent : EventArgs
    {
        public SerializationEvent(XmlElement element, IXmlable graph)
        {
            Element = element;
            Graph = graph;
        }

        public XmlElement Element { get; private set; }
        public IXmlable Graph { get; private set; }
    }
}
