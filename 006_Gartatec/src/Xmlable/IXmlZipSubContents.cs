/*
 * Declares a string-keyed store of sub-content objects with add, update, delete, lookup, an
 * indexer, key and value views, key-value enumeration and bulk copying from another store.
 */
using System.IO.Compression;
using System.Collections;
using System.Collections.Generic;

namespace Gartatec.Xmlable
{
	public interface IXmlZipSubContents
	{
		object GetSubContent(string entry);
		void AddSubContent(string entry, object obj);
		void UpdateSubContent(string entry, object obj);
		bool DeleteSubContent(string entry);
		bool Contains(string entry);

		object this[string entry]
		{
			get;
			set;
		}

		bool TryGetValue(string key, out object value);

		ICollection<string> Entries { get; }
		ICollection<object> Contents { get; }
		IEnumerable<KeyValuePair<string, object>> KeyValues { get; }

		void CopyFrom(IXmlZipSubContents rhs);
	}
}
