/*
 * Forwards every read and write to the IXmlZipSubContents given to the constructor and keeps no
 * entries of its own. Any change made through it is seen by every other holder of that instance,
 * and the reverse is also true. Subclasses add typed views on top and may override CopyFrom, its
 * only virtual member. The wrapped instance is not checked for null, so a null one fails on first
 * use.
 */
using System.Collections.Generic;

namespace Gartatec.Xmlable
{
    /// <summary>
    /// Base for typed views over sub-contents: every member hands on to the wrapped contents.
    /// </summary>
    public class XmlZipSubContentsWrapper : IXmlZipSubContents
    {
        private readonly IXmlZipSubContents _contents;

        public XmlZipSubContentsWrapper(IXmlZipSubContents contents)
        {
            _contents = contents;
        }

        public object GetSubContent(string entry) { return _contents.GetSubContent(entry); }
        public void AddSubContent(string entry, object obj) { _contents.AddSubContent(entry, obj); }
        public void UpdateSubContent(string entry, object obj) { _contents.UpdateSubContent(entry, obj); }
        public bool DeleteSubContent(string entry) { return _contents.DeleteSubContent(entry); }
        public bool Contains(string entry) { return _contents.Contains(entry); }

        public object this[string entry]
        {
            get { return _contents[entry]; }
            set { _contents[entry] = value; }
        }

        public bool TryGetValue(string key, out object value) { return _contents.TryGetValue(key, out value); }

        public ICollection<string> Entries { get { return _contents.Entries; } }
        public ICollection<object> Contents { get { return _contents.Contents; } }
        public IEnumerable<KeyValuePair<string, object>> KeyValues { get { return _contents.KeyValues; } }

        public virtual void CopyFrom(IXmlZipSubContents rhs)
        {
            _contents.CopyFrom(rhs);
        }
    }
}
