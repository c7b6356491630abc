/*
 * Stops reading at a chosen node: each inner Read is checked with the IsReadEnded predicate, and
 * once it holds the wrapper returns false and reports EndOfFile and node type None. Every other
 * member passes straight to the inner reader, so after the stop it still shows the ending node's
 * name, depth and attributes.
 */
using System.Xml;
using Gartatec.Xmlable;

namespace Gartatec.Serializing
{
    /// <summary>
    /// Reads through another reader and reports the end of input once a Read lands on a node for
    /// which the predicate holds; the inner reader stays on that node. Reset lets reading go on.
    /// </summary>
    public class XmlReaderEnd : XmlReader
    {
        private readonly XmlReader _reader;
        private readonly IsReadEnded _isEnded;
        /// <summary>
        /// Stays true after the predicate held, so every further Read returns false without moving
        /// the inner reader, until Reset clears it.
        /// </summary>
        private bool _ended;

        public XmlReaderEnd(XmlReader reader, IsReadEnded isEnded)
        {
            _reader = reader;
            _isEnded = isEnded;
        }

        public void Reset()
        {
            _ended = false;
        }

        public override bool Read()
        {
            // Once ended, the inner reader is not read again, so the ending node is not skipped;
            // when the inner reader itself runs out, Read returns false while _ended stays false.
            if (_ended || !_reader.Read())
                return false;
            if (_isEnded(_reader))
            {
                _ended = true;
                return false;
            }
            return true;
        }

        /// <summary>
        /// After Reset these three report the inner reader again, and the next Read moves on from
        /// the node that ended reading.
        /// </summary>
        public override bool EOF { get { return _ended || _reader.EOF; } }
        public override ReadState ReadState { get { return _ended ? ReadState.EndOfFile : _reader.ReadState; } }
        public override XmlNodeType NodeType { get { return _ended ? XmlNodeType.None : _reader.NodeType; } }

        public override int AttributeCount { get { return _reader.AttributeCount; } }
        public override string BaseURI { get { return _reader.BaseURI; } }
        public override int Depth { get { return _reader.Depth; } }
        public override bool IsEmptyElement { get { return _reader.IsEmptyElement; } }
        public override string LocalName { get { return _reader.LocalName; } }
        public override string Name { get { return _reader.Name; } }
        public override string NamespaceURI { get { return _reader.NamespaceURI; } }
        public override XmlNameTable NameTable { get { return _reader.NameTable; } }
        public override string Prefix { get { return _reader.Prefix; } }
        public override string Value { get { return _reader.Value; } }

        public override string GetAttribute(int i) { return _reader.GetAttribute(i); }
        public override string GetAttribute(string name) { return _reader.GetAttribute(name); }
        public override string GetAttribute(string name, string namespaceURI) { return _reader.GetAttribute(name, namespaceURI); }
        public override string LookupNamespace(string prefix) { return _reader.LookupNamespace(prefix); }
        public override bool MoveToAttribute(string name) { return _reader.MoveToAttribute(name); }
        public override bool MoveToAttribute(string name, string ns) { return _reader.MoveToAttribute(name, ns); }
        public override bool MoveToElement() { return _reader.MoveToElement(); }
        public override bool MoveToFirstAttribute() { return _reader.MoveToFirstAttribute(); }
        public override bool MoveToNextAttribute() { return _reader.MoveToNextAttribute(); }
        public override bool ReadAttributeValue() { return _reader.ReadAttributeValue(); }
        public override void ResolveEntity() { _reader.ResolveEntity(); }
    }
}
