/*
 * Wraps an XmlWriter so a caller can append children to the root element at the last moment. Each
 * start element raises a depth counter and each end element lowers it, and when the count drops to
 * zero the callback runs before the end tag is passed on. The callback gets the wrapped writer,
 * not this wrapper, so whatever it writes is not counted and cannot set the callback off again.
 * All other calls pass straight through, and state such as WriteState comes from the wrapped
 * writer.
 */
using System;
using System.Xml;

namespace Gartatec.Serializing
{
    /// <summary>
    /// Writes through another writer; just before the root element is closed it calls onRootEnd,
    /// which may write more children into the root through the same writer.
    /// </summary>
    public class XmlWriterEnd : XmlWriter
    {
        private readonly XmlWriter _writer;
        private readonly Action<XmlWriter> _onRootEnd;
        /// <summary>
        /// Counts elements opened through this wrapper and not yet closed; it is back at zero
        /// exactly when the outermost element is about to close.
        /// </summary>
        private int _depth;

        public XmlWriterEnd(XmlWriter writer, Action<XmlWriter> onRootEnd)
        {
            _writer = writer;
            _onRootEnd = onRootEnd;
        }

        public override void WriteStartElement(string prefix, string localName, string ns)
        {
            _depth++;
            _writer.WriteStartElement(prefix, localName, ns);
        }

        /// <summary>
        /// The count is lowered before the end tag is written, so the callback sees the root still
        /// open. For example, after &lt;a&gt;&lt;b&gt; the depth is 2; closing b leaves 1 and
        /// nothing runs, while closing a reaches 0 and the callback runs. With a null callback only
        /// the count changes.
        /// </summary>
        private void BeforeEnd()
        {
            if (--_depth == 0 && _onRootEnd != null)
                _onRootEnd(_writer);
        }

        public override void WriteEndElement()
        {
            BeforeEnd();
            _writer.WriteEndElement();
        }

        /// <summary>
        /// Full end elements are counted the same way, so a root closed with an explicit end tag
        /// also triggers the callback.
        /// </summary>
        public override void WriteFullEndElement()
        {
            BeforeEnd();
            _writer.WriteFullEndElement();
        }

        public override WriteState WriteState { get { return _writer.WriteState; } }
        public override void Flush() { _writer.Flush(); }
        public override string LookupPrefix(string ns) { return _writer.LookupPrefix(ns); }
        public override void WriteBase64(byte[] buffer, int index, int count) { _writer.WriteBase64(buffer, index, count); }
        public override void WriteCData(string text) { _writer.WriteCData(text); }
        public override void WriteCharEntity(char ch) { _writer.WriteCharEntity(ch); }
        public override void WriteChars(char[] buffer, int index, int count) { _writer.WriteChars(buffer, index, count); }
        public override void WriteComment(string text) { _writer.WriteComment(text); }
        public override void WriteDocType(string name, string pubid, string sysid, string subset) { _writer.WriteDocType(name, pubid, sysid, subset); }
        public override void WriteEndAttribute() { _writer.WriteEndAttribute(); }
        public override void WriteEndDocument() { _writer.WriteEndDocument(); }
        public override void WriteEntityRef(string name) { _writer.WriteEntityRef(name); }
        public override void WriteProcessingInstruction(string name, string text) { _writer.WriteProcessingInstruction(name, text); }
        public override void WriteRaw(char[] buffer, int index, int count) { _writer.WriteRaw(buffer, index, count); }
        public override void WriteRaw(string data) { _writer.WriteRaw(data); }
        public override void WriteStartAttribute(string prefix, string localName, string ns) { _writer.WriteStartAttribute(prefix, localName, ns); }
        public override void WriteStartDocument() { _writer.WriteStartDocument(); }
        public override void WriteStartDocument(bool standalone) { _writer.WriteStartDocument(standalone); }
        public override void WriteString(string text) { _writer.WriteString(text); }
        public override void WriteSurrogateCharEntity(char lowChar, char highChar) { _writer.WriteSurrogateCharEntity(lowChar, highChar); }
        public override void WriteWhitespace(string ws) { _writer.WriteWhitespace(ws); }
    }
}
