/*
 * Declares delegates that end an XmlReader loop and that read or write typed XmlElement
 * attributes, with a nullable result for value types.
 */
using System.Xml;
using System.IO.Compression;

namespace Gartatec.Xmlable
{
	public delegate bool IsReadEnded( XmlReader reader );

	public delegate T XmlGetAttributeRef<T>( XmlElement xmlEle, string name ) where T : class;
	public delegate T? XmlGetAttributeStruct<T>( XmlElement xmlEle, string name ) where T : struct;
	public delegate void XmlSetAttribute<T>( XmlElement xmlEle, string name, T value );
}
