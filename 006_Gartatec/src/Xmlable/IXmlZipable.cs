/*
 * Extends IXmlable with a base folder, a sub-content store and a change event.
 */
using System;
using System.IO.Compression;

namespace Gartatec.Xmlable
{
	public interface IXmlZipable : IXmlable
	{
		string XmlZipBaseFolder { get; set; }
		IXmlZipSubContents SubContents { get; set; }

		event EventHandler SubContentsChanged;
	}
}
