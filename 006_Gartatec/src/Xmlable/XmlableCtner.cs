using System.Collections.Generic;
using System.Xml;

namespace Gartatec.Xmlable
{
    /// <summary>
    /// Carries a list of objects through one serialization, such as shapes copied to the
    /// clipboard or kept as a template.
    /// </summary>
    [Xmlable("XmlableCtner", IsUnique = false)]
    public class XmlableCtner : IXmlable
    {
        private readonly List<IXmlable> _objects = new List<IXmlable>();

        public IList<IXmlable> Objects { get { return _objects; } }

        public void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            xmlEle.FromChildElement(cnt, "objects", _objects);
        }

        public void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            xmlEle.ToChildElement(cnt, "objects", _objects);
        }
    }
}
