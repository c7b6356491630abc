/*
 * Declares how an object reads and writes itself through an XmlElement and context.
 */
using System.Xml;

namespace Gartatec.Xmlable
{
	public interface IXmlable
	{
		void FromXml( XmlElement xmlEle, IXmlContext cnt );
		void ToXml( XmlElement xmlEle, IXmlContext cnt );
	}
}
