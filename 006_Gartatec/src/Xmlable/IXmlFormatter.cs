/*
 * Declares the contract for turning IXmlable object graphs into XML and back through an XmlReader
 * or XmlWriter, a Stream, a file path or an XmlDocument, with events raised around each direction.
 * It also covers cloning and copying graphs, alias and type-name lookups, and tracking files
 * referenced from or unzipped out of a zipped store.
 */
using System;
using System.Xml;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;

namespace Gartatec.Xmlable
{
	/// <summary>
	/// Factory that returns a fresh IXmlable; GetXmlTypeInfo hands one back for a known XML name.
	/// </summary>
	public delegate IXmlable XmlableCreator();
	/// <summary>
	/// Maps a zip entry path plus a base folder to a file path; GetUnzippFullPath takes one as a
	/// callback.
	/// </summary>
	public delegate string UnzipPathResolver( string zipPath, string baseFolder );

	public interface IXmlFormatter
	{
		event EventHandler<SerializationEvent> Serialized;
		event EventHandler<SerializationEvent> Deserialized;

		bool IsZipping { get; set; }

		IXmlable Deserialize( XmlReader reader );
		IXmlable Deserialize( Stream stream );
		IXmlable Deserialize( string file );
		IXmlable Deserialize( XmlDocument doc );

		/// <summary>
		/// These overloads fill an existing graph, while the ones above return a newly built one.
		/// </summary>
		void Deserialize( XmlReader reader, IXmlable graph );
		void Deserialize( Stream stream, IXmlable graph );
		void Deserialize( string file, IXmlable graph );
		void Deserialize( XmlDocument doc, IXmlable graph );

		void Serialize( XmlWriter writer, IXmlable graph );
		void Serialize( Stream stream, IXmlable graph );
		void Serialize( string file, IXmlable graph );
		void Serialize( XmlDocument doc, IXmlable graph );

		IXmlable Clone( IXmlable graph );
		void CopyData(IXmlable target, IXmlable source);

		bool AddAlias( string xmlName, string aliasName );
		bool IgnoreInvalidTag { get; set; }

		bool GetXmlTypeInfo( string xmlName, out XmlableCreator creator, out bool isUnique );
		bool GetTypeXmlInfo( Type type, out string xmlName, out bool isUnique, out bool onlyRefbyOwner, out bool autoOwner );

		void AddReferencedFile( XmlZipSubFileInfo info );
		void AddReferencedFile( string fullPath, out string zipEntry, string zipFolder = null, string comment = null, CompressionRank? cr = null );

		IEnumerable<XmlZipSubFileInfo> ReferencedFiles { get; }

		void AddUnzippedFile( string zipEntry, string fullPath );
		string GetUnzippFullPath( string zipEntry, UnzipPathResolver resolver );
		string UnzipBaseFolder { get; set; }
	}
}
