/*
 * Holds a document's extra zip entries as objects in one dictionary, keyed by entry name with
 * case-sensitive string comparison. Reads give null for a missing entry instead of throwing. The
 * indexer setter and UpdateSubContent insert or overwrite. Entries, Contents and KeyValues are
 * live views of the dictionary, not snapshots.
 */
using System.Collections.Generic;

namespace Gartatec.Xmlable
{
    /// <summary>
    /// Sub-contents of a zipped document, keyed by zip entry name.
    /// </summary>
    internal class XmlZipSubContents : IXmlZipSubContents
    {
        private readonly Dictionary<string, object> _contents = new Dictionary<string, object>();

        public object GetSubContent(string entry)
        {
            object obj;
            // A missing entry leaves obj null, so this cannot tell a missing entry from one stored
            // as null; Contains or TryGetValue can.
            _contents.TryGetValue(entry, out obj);
            return obj;
        }

        public void AddSubContent(string entry, object obj)
        {
            // Throws ArgumentException when the entry name is already present; UpdateSubContent
            // overwrites instead.
            _contents.Add(entry, obj);
        }

        public void UpdateSubContent(string entry, object obj)
        {
            _contents[entry] = obj;
        }

        public bool DeleteSubContent(string entry)
        {
            return _contents.Remove(entry);
        }

        public bool Contains(string entry)
        {
            return _contents.ContainsKey(entry);
        }

        public object this[string entry]
        {
            get { return GetSubContent(entry); }
            set { UpdateSubContent(entry, value); }
        }

        public bool TryGetValue(string key, out object value)
        {
            return _contents.TryGetValue(key, out value);
        }

        public ICollection<string> Entries { get { return _contents.Keys; } }
        public ICollection<object> Contents { get { return _contents.Values; } }
        public IEnumerable<KeyValuePair<string, object>> KeyValues { get { return _contents; } }

        /// <summary>
        /// Replaces all entries with those of rhs; the objects themselves are shared, not copied.
        /// </summary>
        public void CopyFrom(IXmlZipSubContents rhs)
        {
            // Clearing comes before the null check, so a null rhs leaves this instance empty.
            _contents.Clear();
            if (rhs == null)
                return;
            foreach (KeyValuePair<string, object> kv in rhs.KeyValues)
                _contents[kv.Key] = kv.Value;
        }
    }
}
