/*
 * Declares an agent that saves and loads a zipped XML document: a pre-save step, writing
 * sub-contents as XmlZipSubFileInfo records, a post-save step given the intermediate file, and
 * loading sub-contents from a stream.
 */
using System.IO;
using System.IO.Compression;
using System.Collections;
using System.Collections.Generic;

namespace Gartatec.Xmlable
{
	public interface IXmlZipStoreAgent
	{
		string FileEntry { get; }

		bool PreSave(IXmlZipable doc, string targetFile);
		IEnumerable<XmlZipSubFileInfo> SaveSubContents(IXmlZipable doc, IXmlZipSubContents subContents = null);

		bool PostSave(IXmlZipable doc, string targetFile, string intermediateFile);

		void LoadSubContents(IXmlZipSubContents subContents, Stream stream);
	}
}
