/*
 * Extension methods that turn values and IXmlable objects into attributes and child elements of an
 * XmlElement and read them back, plus helpers that write a whole XmlDocument to a file, stream or
 * TextWriter. Each typed SetAttribute overload formats its value through XmlConvert or ToString
 * and ends in the string SetAttribute, which strips characters XML 1.0 forbids and skips empty
 * values. Each GetAttributeAsX reads the raw string and returns null when it is missing, empty or
 * unparseable, and the matching GetXAttribute maps that null to a caller default. Collections and
 * dictionaries are written as a container holding one child per entry, and the FromChildElement
 * readers clear the target before refilling it from that layout. Object serialization and
 * referenced files go through the IXmlContext passed in, via its ToXml, FromXml, CreateElement and
 * Formatter members.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Gartatec.Xmlable.Helper;
using Gartatec.Xmlable.Image;

namespace Gartatec.Xmlable
{
    /// <summary>
    /// Holds no state: every member is static, so any serializer can call it without setup, and the
    /// extension forms let call sites read as element.SetAttribute(...).
    /// </summary>
    public static class XmlToolkit
    {
        /// <summary>
        /// Creates or truncates the file (FileMode.Create) and holds it without sharing while the
        /// stream overload writes; the using block closes the file even when saving throws.
        /// </summary>
        public static void SaveXmlFile(this XmlDocument doc, string file)
        {
            using (FileStream stream = File.Open(file, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                SaveXmlFile(doc, stream);
            }
        }
        //reference:    http://msdn.microsoft.com/en-us/library/bzthywys.aspx
        public static void SaveXmlFile(XmlDocument doc, Stream stream)
        {
            // A fresh settings object is built on every call, so a change made for one save cannot
            // carry over into another.
            XmlWriterSettings settings = GetXmlSetting();
            // The writer writes through Utf8BOMXmlDeclarationOmiter rather than straight into the
            // caller's stream. The nested usings dispose the XmlWriter first, which flushes its
            // buffered output into the wrapper before the wrapper is disposed.
            using (Utf8BOMXmlDeclarationOmiter bOMXmlDeclarationOmitReader = new Utf8BOMXmlDeclarationOmiter(stream))
            {
                using (XmlWriter objxmlWriter = XmlWriter.Create(bOMXmlDeclarationOmitReader, settings))
                {
                    // The document is complete in the output only once the XmlWriter has been
                    // disposed and has flushed.
                    doc.Save(objxmlWriter);
                }
            }
        }
        /// <summary>
        /// TextWriter variant without the wrapper. The writer uses the TextWriter's own encoding,
        /// so the UTF-8 setting from GetXmlSetting does not apply here, and CloseOutput=false
        /// leaves the TextWriter open for the caller.
        /// </summary>
        public static void SaveXmlFile(XmlDocument doc, TextWriter textWriter)
        {
            XmlWriterSettings settings = GetXmlSetting();
            // The writer is disposed before returning, so everything has been flushed into
            // textWriter by then.
            using (XmlWriter objxmlWriter = XmlWriter.Create(textWriter, settings))
            {
                doc.Save(objxmlWriter);
            }
        }

        //reference : http://msdn.microsoft.com/en-us/library/system.xml.xmlconvert(v=VS.100).aspx
        static XmlWriterSettings GetXmlSetting()
        {
            // Shared by all SaveXmlFile overloads, so every save path produces the same output
            // format.
            XmlWriterSettings settings = new XmlWriterSettings();

            // CheckCharacters makes the writer throw on characters outside the XML character range
            // instead of writing them. Values stored through SetAttribute in this class are
            // stripped of such characters beforehand by RemoveInvalidXmlChars.
            settings.CheckCharacters = true;
            // With CloseOutput=false, disposing the XmlWriter leaves the underlying stream or
            // TextWriter open, so whoever opened it (the caller, or the file overload's using)
            // stays responsible for closing it.
            settings.CloseOutput = false;
            settings.ConformanceLevel = ConformanceLevel.Document;
            // UTF8Encoding(false) writes no byte-order mark when the output is a stream.
            settings.Encoding = new UTF8Encoding(false);
            // Indent is off, so IndentChars has no effect unless Indent is turned on; elements
            // follow one another with no added whitespace.
            settings.Indent = false;
            settings.IndentChars = "\t";
            settings.NewLineChars = "\n";
            // Replace normalizes line breaks in text content to NewLineChars, so "\r\n" is written
            // as "\n". Line breaks in attribute values are entitized instead, so they survive a
            // re-read.
            settings.NewLineHandling = NewLineHandling.Replace;
            settings.NewLineOnAttributes = false;
            // No <?xml ...?> declaration is written at the start of the output.
            settings.OmitXmlDeclaration = true;

            return settings;
        }

        #region XmlElement attribute
        /// <summary>
        /// Debug-only guard. Calls to it, including evaluation of their arguments, disappear in
        /// builds without DEBUG. It reports through LogXml.LogAndThrowException when the element
        /// already has an attribute or a child matching name. A null name or a null element passes
        /// silently.
        /// </summary>
        [Conditional("DEBUG")]
        public static void CheckAttributeChildElement(this XmlElement xmlEle, string name)
        {
            if (name == null)
                return;
            if (xmlEle != null)
            {
                // SelectNodes treats name as an XPath expression relative to the element, so a
                // plain name matches direct children with that tag.
                if (xmlEle.HasAttribute(name) || xmlEle.SelectNodes(name).Count != 0)
                    LogXml.LogAndThrowException("attribute/child element name may have been used by base class:" + name);
            }
        }

        /*
         In XML 1.0, the following characters are valid: #x9 | #xA | #xD | [#x20-#xD7FF] | [#xE000-#xFFFD] | [#x10000-#x10FFFF].
         All other characters are removed.

        reference: http://msdn.microsoft.com/en-us/library/system.xml.xmlconvert(v=VS.100).aspx
        reference: http://www.w3.org/International/questions/qa-controls.en
         */
        public static string RemoveInvalidXmlChars(string text)
        {
            // Null and empty input come back unchanged. For any other string, the same instance is
            // returned when every character is valid, and a new string is built only when
            // something had to be removed.
            if (text == null) return text;
            if (text.Length == 0) return text;

            // Stays null until the first invalid character, so strings that need no change cause
            // no allocation.
            StringBuilder result = null;

            //http://msdn.microsoft.com/en-us/library/system.xml.xmlconvert.isxmlchar(v=vs.110).aspx
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                // XmlConvert.IsXmlSurrogatePair takes the low surrogate first, hence text[i + 1]
                // before c. A valid pair is copied as two chars and i skips past the low half. A
                // lone surrogate fails IsXmlChar below and is dropped.
                if (i + 1 < text.Length && XmlConvert.IsXmlSurrogatePair(text[i + 1], c))
                {
                    if (result != null)
                        result.Append(c).Append(text[i + 1]);
                    i++;
                }
                else if (XmlConvert.IsXmlChar(c))
                {
                    // A valid character is copied only once a builder exists; before that, the
                    // prefix is taken later in one Substring.
                    if (result != null)
                        result.Append(c);
                }
                else
                {
                    if (result == null)
                    {
                        result = new StringBuilder(text.Length);
                        result.Append(text.Substring(0, i));

                    }

                }
            }

            if (result == null) return text;

            return result.ToString();
        }
        //remove invalid chars

        public static void SetAttribute(this XmlElement xmlEle, string name, string value)
        {
            // Every typed SetAttribute in this class ends in this string overload. A null element
            // or a null or empty name throws, and the value is stripped of XML-invalid characters
            // before use.
            if (xmlEle == null)
                throw new ArgumentNullException("xmlEle");
            if (String.IsNullOrEmpty(name))
                throw new ArgumentException("name");

            value = RemoveInvalidXmlChars(value);

            if (String.IsNullOrEmpty(value))
                return;
            // This binds to the instance method XmlElement.SetAttribute, not back to this
            // extension, because instance methods take precedence over extension methods with the
            // same signature.
            xmlEle.SetAttribute(name, value);
        }
        public static void SetAttribute(this XmlElement xmlEle, string name, string value, string def)
        {
            // Default elision: a value equal to def (ordinal string equality, and null equals
            // null) is not written, and GetAttribute(name, def) restores it on read.
            if (value == def)
                return;
            SetAttribute(xmlEle, name, value);
        }

        public static string GetAttribute(this XmlElement xmlEle, string name)
        {
            // This is the instance method again. XmlElement.GetAttribute returns an empty string,
            // not null, when the attribute is absent.
            return xmlEle.GetAttribute(name);
        }
        public static string GetAttribute(this XmlElement xmlEle, string name, string def)
        {
            // HasAttribute tells a missing attribute (which returns def) apart from one that is
            // present but empty (which returns "").
            if (!xmlEle.HasAttribute(name))
                return def;
            return xmlEle.GetAttribute(name);
        }

        // bool
        public static void SetAttribute(this XmlElement xmlEle, string name, bool value, bool def)
        {
            // Writes nothing when value equals def; GetBoolAttribute called with the same def
            // reads the omitted value back.
            if (value == def)
                return;
            SetAttribute(xmlEle, name, value);
        }
        public static void SetAttribute(this XmlElement xmlEle, string name, bool value)
        {
            // XmlConvert writes "true" or "false".
            SetAttribute(xmlEle, name, XmlConvert.ToString(value));
        }
        public static bool? GetAttributeAsBool(this XmlElement xmlEle, string name)
        {
            string val = xmlEle.GetAttribute(name);

            // Missing and empty both read as null, since GetAttribute gives "" for a missing
            // attribute.
            if (string.IsNullOrEmpty(val))
                return null;

            try
            {
                // The text is trimmed and lowercased first, so " True " parses.
                // XmlConvert.ToBoolean accepts "true", "false", "1" and "0".
                return XmlConvert.ToBoolean(val.Trim().ToLower());
            }
            catch (Exception exc)
            {
                // Unparseable text such as "yes" is logged as a warning and then treated like a
                // missing attribute.
                LogXml.LogWarn("GetAttributeAsBool", exc);
                return null;
            }
        }

        /// <summary>
        /// def covers missing, empty and unparseable values alike.
        /// </summary>
        public static bool GetBoolAttribute(this XmlElement xmlEle, string name, bool def)
        {
            bool? o = GetAttributeAsBool(xmlEle, name);
            return o == null ? def : o.Value;
        }
        // byte
        public static void SetAttribute(this XmlElement xmlEle, string name, byte value)
        {
            SetAttribute(xmlEle, name, XmlConvert.ToString(value));
        }
        /// <summary>
        /// Same default elision as the string overload; the reader must pass the same def to get an
        /// omitted value back.
        /// </summary>
        public static void SetAttribute(this XmlElement xmlEle, string name, byte value, byte def)
        {
            if (value == def)
                return;
            SetAttribute(xmlEle, name, XmlConvert.ToString(value));
        }
        public static byte? GetAttributeAsByte(this XmlElement xmlEle, string name)
        {
            string val = xmlEle.GetAttribute(name);

            if (string.IsNullOrEmpty(val))
                return null;
            try
            {
                // XmlConvert.ToByte throws on text outside 0..255, for example "300" overflows,
                // and on non-numeric text; both cases end in the catch.
                return XmlConvert.ToByte(val);
            }
            catch (Exception exc)
            {
                LogXml.LogWarn("GetAttributeAsByte", exc);
                // IsDebugEnabled guards the dump because OuterXml serializes the element together
                // with all its descendants.
                if (LogXml.IsDebugEnabled)
                    LogXml.LogDebug("ele:{0} attr:{1}", xmlEle.OuterXml, name);
                return null;
            }
        }
        /// <summary>
        /// Example: for attribute "300", GetAttributeAsByte returns null and def is returned.
        /// </summary>
        public static byte GetByteAttribute(this XmlElement xmlEle, string name, byte def)
        {
            var o = GetAttributeAsByte(xmlEle, name);
            return o == null ? def : o.Value;
        }
        // char
        public static void SetAttribute(this XmlElement xmlEle, string name, char value)
        {
            // XmlConvert.ToString(char) writes the single character. A character that is invalid
            // in XML is then stripped, which leaves nothing to write.
            SetAttribute(xmlEle, name, XmlConvert.ToString(value));
        }
        public static char? GetAttributeAsChar(this XmlElement xmlEle, string name)
        {
            string val = xmlEle.GetAttribute(name);

            if (string.IsNullOrEmpty(val))
                return null;
            try
            {
                // ToChar needs exactly one character; "ab" throws and reads as null.
                return XmlConvert.ToChar(val);
            }
            catch (Exception exc)
            {
                LogXml.LogWarn("GetAttributeAsChar", exc);
                if (LogXml.IsDebugEnabled)
                    LogXml.LogDebug("ele:{0} attr:{1}", xmlEle.OuterXml, name);
                return null;
            }
        }
        public static char GetCharAttribute(this XmlElement xmlEle, string name, char def)
        {
            var o = GetAttributeAsChar(xmlEle, name);
            return o == null ? def : o.Value;
        }
        // DateTime
        public static void SetAttribute(this XmlElement xmlEle, string name, DateTime value)
        {
            // RoundtripKind keeps the DateTimeKind in the text: UTC values end in "Z", local ones
            // carry their offset, and unspecified ones have neither.
            SetAttribute(xmlEle, name, XmlConvert.ToString(value, XmlDateTimeSerializationMode.RoundtripKind));
        }
        public static DateTime? GetAttributeAsDateTime(this XmlElement xmlEle, string name)
        {
            String val = xmlEle.GetAttribute(name);

            if (string.IsNullOrEmpty(val))
                return null;
            try
            {
                // Parsing with the same mode restores the Kind that was written.
                return XmlConvert.ToDateTime(val, XmlDateTimeSerializationMode.RoundtripKind);
            }
            catch (Exception exc)
            {
                LogXml.LogWarn("GetAttributeAsDateTime", exc);
                if (LogXml.IsDebugEnabled)
                    LogXml.LogDebug("ele:{0} attr:{1}", xmlEle.OuterXml, name);
                return null;
            }
        }
        public static DateTime GetDateTimeAttribute(this XmlElement xmlEle, string name, DateTime def)
        {
            var o = GetAttributeAsDateTime(xmlEle, name);
            return o == null ? def : o.Value;
        }
        // decimal
        public static void SetAttribute(this XmlElement xmlEle, string name, decimal value)
        {
            // XmlConvert formats with invariant rules, so the text reads back the same whatever
            // the current culture is.
            SetAttribute(xmlEle, name, XmlConvert.ToString(value));
        }
        public static decimal? GetAttributeAsDecimal(this XmlElement xmlEle, string name)
        {
            string val = xmlEle.GetAttribute(name);

            if (string.IsNullOrEmpty(val))
                return null;
            try
            {
                return XmlConvert.ToDecimal(val);
            }
            catch (Exception exc)
            {
                LogXml.LogWarn("GetAttributeAsDecimal", exc);
                if (LogXml.IsDebugEnabled)
                    LogXml.LogDebug("ele:{0} attr:{1}", xmlEle.OuterXml, name);
                return null;
            }
        }
        public static decimal GetDecimalAttribute(this XmlElement xmlEle, string name, decimal def)
        {
            var o = GetAttributeAsDecimal(xmlEle, name);
            return o == null ? def : o.Value;
        }
        // double
        public static void SetAttribute(this XmlElement xmlEle, string name, double value)
        {
            SetAttribute(xmlEle, name, XmlConvert.ToString(value));
        }
        public static void SetAttribute(this XmlElement xmlEle, string name, double value, double def)
        {
            // Compared with ==, so a NaN value never equals a NaN default and is always written.
            if (value == def)
                return;
            SetAttribute(xmlEle, name, value);
        }
        public static double? GetAttributeAsDouble(this XmlElement xmlEle, string name)
        {
            string val = xmlEle.GetAttribute(name);

            if (string.IsNullOrEmpty(val))
                return null;
            try
            {
                return XmlConvert.ToDouble(val);
            }
            catch (Exception exc)
            {
                LogXml.LogWarn("GetAttributeAsDouble", exc);
                if (LogXml.IsDebugEnabled)
                    LogXml.LogDebug("ele:{0} attr:{1}", xmlEle.OuterXml, name);
                return null;
            }
        }
        public static double GetDoubleAttribute(this XmlElement xmlEle, string name, double def)
        {
            var o = GetAttributeAsDouble(xmlEle, name);
            return o == null ? def : o.Value;
        }
        // Guid
        public static void SetAttribute(this XmlElement xmlEle, string name, Guid value)
        {
            // Written in the Guid's default hyphenated form, which XmlConvert.ToGuid parses back.
            SetAttribute(xmlEle, name, XmlConvert.ToString(value));
        }
        public static Guid? GetAttributeAsGuid(this XmlElement xmlEle, string name)
        {
            string val = xmlEle.GetAttribute(name);

            if (string.IsNullOrEmpty(val))
                return null;
            try
            {
                return XmlConvert.ToGuid(val);
            }
            catch (Exception exc)
            {
                LogXml.LogWarn("GetAttributeAsGuid", exc);
                if (LogXml.IsDebugEnabled)
                    LogXml.LogDebug("ele:{0} attr:{1}", xmlEle.OuterXml, name);
                return null;
            }
        }
        public static Guid GetGuidAttribute(this XmlElement xmlEle, string name, Guid def)
        {
            var o = GetAttributeAsGuid(xmlEle, name);
            return o == null ? def : o.Value;
        }
        // Int16
        public static void SetAttribute(this XmlElement xmlEle, string name, Int16 value)
        {
            SetAttribute(xmlEle, name, XmlConvert.ToString(value));
        }
        public static Int16? GetAttributeAsInt16(this XmlElement xmlEle, string name)
        {
            string val = xmlEle.GetAttribute(name);

            if (string.IsNullOrEmpty(val))
                return null;
            try
            {
                // Range is checked: "40000" overflows Int16 and reads as null.
                return XmlConvert.ToInt16(val);
            }
            catch (Exception exc)
            {
                LogXml.LogWarn("GetAttributeAsInt16", exc);
                if (LogXml.IsDebugEnabled)
                    LogXml.LogDebug("ele:{0} attr:{1}", xmlEle.OuterXml, name);
                return null;
            }
        }
        public static Int16 GetInt16Attribute(this XmlElement xmlEle, string name, Int16 def)
        {
            var o = GetAttributeAsInt16(xmlEle, name);
            return o == null ? def : o.Value;
        }
        // Int32
        public static void SetAttribute(this XmlElement xmlEle, string name, Int32 value)
        {
            SetAttribute(xmlEle, name, XmlConvert.ToString(value));
        }
        public static void SetAttribute(this XmlElement xmlEle, string name, Int32 value, Int32 def)
        {
            // Same default elision as the other typed overloads; the reader must pass the same
            // def.
            if (value == def)
                return;
            SetAttribute(xmlEle, name, XmlConvert.ToString(value));
        }
        public static Int32? GetAttributeAsInt32(this XmlElement xmlEle, string name)
        {
            string val = xmlEle.GetAttribute(name);

            if (string.IsNullOrEmpty(val))
                return null;
            try
            {
                return XmlConvert.ToInt32(val);
            }
            catch (Exception exc)
            {
                LogXml.LogWarn("GetAttributeAsInt32", exc);
                if (LogXml.IsDebugEnabled)
                    LogXml.LogDebug("ele:{0} attr:{1}", xmlEle.OuterXml, name);
                return null;
            }
        }
        public static Int32 GetInt32Attribute(this XmlElement xmlEle, string name, Int32 def)
        {
            var o = GetAttributeAsInt32(xmlEle, name);
            return o == null ? def : o.Value;
        }
        // Int64
        public static void SetAttribute(this XmlElement xmlEle, string name, Int64 value)
        {
            SetAttribute(xmlEle, name, XmlConvert.ToString(value));
        }
        public static Int64? GetAttributeAsInt64(this XmlElement xmlEle, string name)
        {
            string val = xmlEle.GetAttribute(name);

            if (string.IsNullOrEmpty(val))
                return null;
            try
            {
                return XmlConvert.ToInt64(val);
            }
            catch (Exception exc)
            {
                LogXml.LogWarn("GetAttributeAsInt64", exc);
                if (LogXml.IsDebugEnabled)
                    LogXml.LogDebug("ele:{0} attr:{1}", xmlEle.OuterXml, name);
                return null;
            }
        }
        public static Int64 GetInt64Attribute(this XmlElement xmlEle, string name, Int64 def)
        {
            var o = GetAttributeAsInt64(xmlEle, name);
            return o == null ? def : o.Value;
        }
        // SByte
        public static void SetAttribute(this XmlElement xmlEle, string name, SByte value)
        {
            SetAttribute(xmlEle, name, XmlConvert.ToString(value));
        }
        public static SByte? GetAttributeAsSByte(this XmlElement xmlEle, string name)
        {
            string val = xmlEle.GetAttribute(name);

            if (string.IsNullOrEmpty(val))
                return null;
            try
            {
                // SByte covers -128..127, so "200" throws and reads as null.
                return XmlConvert.ToSByte(val);
            }
            catch (Exception exc)
            {
                LogXml.LogWarn("GetAttributeAsSByte", exc);
                if (LogXml.IsDebugEnabled)
                    LogXml.LogDebug("ele:{0} attr:{1}", xmlEle.OuterXml, name);
                return null;
            }
        }
        public static SByte GetSByteAttribute(this XmlElement xmlEle, string name, SByte def)
        {
            var o = GetAttributeAsSByte(xmlEle, name);
            return o == null ? def : o.Value;
        }
        // float
        public static void SetAttribute(this XmlElement xmlEle, string name, float value)
        {
            SetAttribute(xmlEle, name, XmlConvert.ToString(value));
        }
        public static float? GetAttributeAsFloat(this XmlElement xmlEle, string name)
        {
            string val = xmlEle.GetAttribute(name);

            if (string.IsNullOrEmpty(val))
                return null;
            try
            {
                // Uses the same "INF"/"NaN" spellings as the double reader.
                return XmlConvert.ToSingle(val);
            }
            catch (Exception exc)
            {
                LogXml.LogWarn("GetAttributeAsFloat", exc);
                if (LogXml.IsDebugEnabled)
                    LogXml.LogDebug("ele:{0} attr:{1}", xmlEle.OuterXml, name);
                return null;
            }
        }
        public static float GetFloatAttribute(this XmlElement xmlEle, string name, float def)
        {
            var o = GetAttributeAsFloat(xmlEle, name);
            return o == null ? def : o.Value;
        }
        // TimeSpan
        public static void SetAttribute(this XmlElement xmlEle, string name, TimeSpan value)
        {
            // XmlConvert writes an ISO 8601 duration: 90 minutes becomes "PT1H30M", not
            // "01:30:00".
            SetAttribute(xmlEle, name, XmlConvert.ToString(value));
        }
        public static TimeSpan? GetAttributeAsTimeSpan(this XmlElement xmlEle, string name)
        {
            string val = xmlEle.GetAttribute(name);

            if (string.IsNullOrEmpty(val))
                return null;
            try
            {
                // Only the duration form is accepted; text such as "01:30:00" throws and reads as
                // null.
                return XmlConvert.ToTimeSpan(val);
            }
            catch (Exception exc)
            {
                LogXml.LogWarn("GetAttributeAsTimeSpan", exc);
                if (LogXml.IsDebugEnabled)
                    LogXml.LogDebug("ele:{0} attr:{1}", xmlEle.OuterXml, name);
                return null;
            }
        }
        public static TimeSpan GetTimeSpanAttribute(this XmlElement xmlEle, string name, TimeSpan def)
        {
            var o = GetAttributeAsTimeSpan(xmlEle, name);
            return o == null ? def : o.Value;
        }
        // UInt16
        public static void SetAttribute(this XmlElement xmlEle, string name, UInt16 value)
        {
            SetAttribute(xmlEle, name, XmlConvert.ToString(value));
        }
        public static UInt16? GetAttributeAsUInt16(this XmlElement xmlEle, string name)
        {
            string val = xmlEle.GetAttribute(name);

            if (string.IsNullOrEmpty(val))
                return null;
            try
            {
                // Unsigned, so "-1" is rejected and reads as null.
                return XmlConvert.ToUInt16(val);
            }
            catch (Exception exc)
            {
                LogXml.LogWarn("GetAttributeAsUInt16", exc);
                if (LogXml.IsDebugEnabled)
                    LogXml.LogDebug("ele:{0} attr:{1}", xmlEle.OuterXml, name);
                return null;
            }
        }
        public static UInt16 GetUInt16Attribute(this XmlElement xmlEle, string name, UInt16 def)
        {
            var o = GetAttributeAsUInt16(xmlEle, name);
            return o == null ? def : o.Value;
        }
        // UInt32
        public static void SetAttribute(this XmlElement xmlEle, string name, UInt32 value)
        {
            SetAttribute(xmlEle, name, XmlConvert.ToString(value));
        }
        public static void SetAttribute(this XmlElement xmlEle, string name, UInt32 value, UInt32 def)
        {
            // Default elision, as in the Int32 overload.
            if (value == def)
                return;
            SetAttribute(xmlEle, name, XmlConvert.ToString(value));
        }
        public static UInt32? GetAttributeAsUInt32(this XmlElement xmlEle, string name)
        {
            string val = xmlEle.GetAttribute(name);

            if (string.IsNullOrEmpty(val))
                return null;
            try
            {
                return XmlConvert.ToUInt32(val);
            }
            catch (Exception exc)
            {
                LogXml.LogWarn("GetAttributeAsUInt32", exc);
                if (LogXml.IsDebugEnabled)
                    LogXml.LogDebug("ele:{0} attr:{1}", xmlEle.OuterXml, name);
                return null;
            }
        }
        public static UInt32 GetUInt32Attribute(this XmlElement xmlEle, string name, UInt32 def)
        {
            var o = GetAttributeAsUInt32(xmlEle, name);
            return o == null ? def : o.Value;
        }
        // UInt64
        public static void SetAttribute(this XmlElement xmlEle, string name, UInt64 value)
        {
            SetAttribute(xmlEle, name, XmlConvert.ToString(value));
        }
        public static UInt64? GetAttributeAsUInt64(this XmlElement xmlEle, string name)
        {
            string val = xmlEle.GetAttribute(name);

            if (string.IsNullOrEmpty(val))
                return null;

            try
            {
                return XmlConvert.ToUInt64(val);
            }
            catch (Exception exc)
            {
                LogXml.LogWarn("GetAttributeAsUInt64", exc);
                if (LogXml.IsDebugEnabled)
                    LogXml.LogDebug("ele:{0} attr:{1}", xmlEle.OuterXml, name);
                return null;
            }
        }
        public static UInt64 GetUInt64Attribute(this XmlElement xmlEle, string name, UInt64 def)
        {
            var o = GetAttributeAsUInt64(xmlEle, name);
            return o == null ? def : o.Value;
        }
        #region enum
        // Enum
        public static void SetEnumAttribute<T>(this XmlElement xmlEle, string name, T value)
            where T : struct , IComparable, IConvertible, IFormattable
        {
            // A non-enum T returns without writing. ToString gives the member name, a
            // comma-separated list for combined flags, or the number for an undefined value.
            if (!typeof(T).IsEnum)
                return;
            SetAttribute(xmlEle, name, value.ToString());
        }
        public static void SetEnumAttribute<T>(this XmlElement xmlEle, string name, T value, T def)
            where T : struct , IComparable, IConvertible, IFormattable
        {
            // CompareTo on the two enum values decides whether the value is left out.
            if (value.CompareTo(def) == 0)
                return;
            SetEnumAttribute(xmlEle, name, value);
        }

        public static T? GetAttributeAsEnum<T>(this XmlElement xmlEle, string name)
            where T : struct , IComparable, IConvertible, IFormattable
        {
            // A non-enum T always reads as null.
            if (!typeof(T).IsEnum)
                return null;

            try
            {
                // Calls this class's GetAttribute, so a missing attribute gives "" and the method
                // returns null.
                string val = GetAttribute(xmlEle, name);
                if (string.IsNullOrEmpty(val))
                    return null;

                // Enum.Parse is case-sensitive and also accepts numeric strings and comma lists.
                // An unknown name throws, and the catch returns null without logging.
                return (T)Enum.Parse(typeof(T), val);
            }
            catch (Exception)
            {
                return null;
            }
        }
        public static T GetEnumAttribute<T>(this XmlElement xmlEle, string name, T def)
            where T : struct , IComparable, IConvertible, IFormattable
        {
            var o = GetAttributeAsEnum<T>(xmlEle, name);
            return o == null ? def : o.Value;
        }
        #endregion
        #endregion


        #region referenced file 
        /// <summary>
        /// For Image, we use CompressionRank.NoCompression if referencedFile is compressed.
        /// </summary>
        public static void SetReferencedFileAttribute(this XmlElement xmlEle, IXmlContext cnt, string name, string referencedFile,
                                                string zipFolder, string comment, RefFileType ft)
        {
            // Nothing is written for an empty path or one that XmlZip.ZipPathExists rejects, so
            // the attribute is then absent.
            if (String.IsNullOrEmpty(referencedFile))
                return;
            if (!XmlZip.ZipPathExists(referencedFile))
                return;

            CompressionRank rank;
            // Images for which ImageInfo.IsImageCompressed returns true are stored with
            // NoCompression; every other case uses BestSpeed.
            switch (ft)
            {
                default:
                    rank = CompressionRank.BestSpeed;
                    break;
                case RefFileType.Image:
                    rank = (Gartatec.Xmlable.Image.ImageInfo.IsImageCompressed(referencedFile) == true)
                               ? CompressionRank.NoCompression
                               : CompressionRank.BestSpeed;
                    break;
            }

            string zipEntryName;
            // The formatter adds the file and hands back its entry name. The attribute stores that
            // entry name, not the original path.
            cnt.Formatter.AddReferencedFile(referencedFile, out zipEntryName, zipFolder, comment, rank);
            SetAttribute(xmlEle, name, zipEntryName);
        }

        public static string GetUnzippedPathFromAttribute(this XmlElement xmlEle, IXmlContext cnt, string name, UnzipPathResolver resolver = null)
        {
            // The attribute holds the entry name written by SetReferencedFileAttribute; the
            // formatter maps it back to a full path, using resolver when one is given.
            var zipPath = GetAttribute(xmlEle, name);
            return cnt.Formatter.GetUnzippFullPath(zipPath, resolver);
        }
        public static void ToChildElementPath(this XmlElement xmlEle, IXmlContext cnt, string name, IEnumerable<String> paths,
                                              string zipFolder = null, RefFileType ft = RefFileType.General)
        {
            // An empty name writes the items straight into xmlEle; otherwise they go into a new
            // container that is attached only if it ends up with children.
            XmlElement ele = string.IsNullOrEmpty(name) ? xmlEle : cnt.CreateElement(name);
            foreach (string path in paths)
            {
                // Each path gets an <item> child even if SetReferencedFileAttribute skipped it;
                // such an item then carries no path attribute.
                XmlElement eleItem = cnt.CreateElement("item");
                SetReferencedFileAttribute(eleItem, cnt, "path", path,
                                                           zipFolder, null, ft);
                ele.AppendChild(eleItem);
            }
            // An empty container is not attached, so an empty sequence leaves xmlEle unchanged.
            if (ele.ChildNodes.Count != 0 && ele != xmlEle)
                xmlEle.AppendChild(ele);
        }
        public static void FromChildElementPath(this XmlElement xmlEle, IXmlContext cnt, string name, ICollection<String> paths, UnzipPathResolver resolver = null)
        {
            // Cleared first, so the collection is empty on every early return.
            paths.Clear();
            if (xmlEle == null)
                return;

            // The indexer returns the first child element with that name.
            XmlElement ele = string.IsNullOrEmpty(name) ? xmlEle : xmlEle[name];
            if (ele == null)
                return;
            foreach (XmlElement item in ele.SelectNodes("item"))
            {
                if (item == null)
                    continue;

                string path = GetUnzippedPathFromAttribute(item, cnt, "path", resolver);
                // Only paths that exist on disk after resolution are kept, so the result may hold
                // fewer entries than were written.
                if (File.Exists(path))
                    paths.Add(path);
            }

        }
        #endregion

        #region child element
        public static void ToChildElementLazy(this XmlElement xmlEle, IXmlContext cnt, string name, IXmlable obj)
        {
            // The lazy form needs a name because the reference is stored as an attribute of that
            // name, not as a child.
            if (string.IsNullOrEmpty(name))
                throw new XmlException("ToChildElementLazy can not be called with empty name.");
            if (obj == null)
                return;
            // The element returned by ToXml(obj, true) is not appended here. Only its name and its
            // XmlContext.XmlIdAttr value are recorded, as "name;id", for example "Shape;42".
            var ele = cnt.ToXml(obj, true);
            SetAttribute(xmlEle, name, ele.Name + ";" + ele.GetAttribute(XmlContext.XmlIdAttr));
        }
        public static void ToChildElement(this XmlElement xmlEle, IXmlContext cnt, string name, IXmlable obj, bool? lazy = null)
        {
            // A null obj writes nothing, and FromChildElement later reads that as null.
            if (obj == null)
                return;

            // An empty name appends the object's element directly to xmlEle; otherwise it goes
            // inside a wrapper named name. lazy is passed to ToXml unchanged.
            XmlElement ele = string.IsNullOrEmpty(name) ? xmlEle : cnt.CreateElement(name);
            XmlElement e = cnt.ToXml(obj, lazy);
            ele.AppendChild(e);
            if (ele != xmlEle)
                xmlEle.AppendChild(ele);
        }
        public static IXmlable FromChildElement(this XmlElement xmlEle, IXmlContext cnt, string name)
        {
            if (xmlEle == null)
                return null;
            // With an empty name, xmlEle itself is treated as the wrapper and its first child is
            // read.
            XmlElement ele = string.IsNullOrEmpty(name) ? xmlEle : xmlEle[name];
            if (ele == null)
            {//lazy element

                //http://www.w3.org/TR/REC-xml/#NT-Name
                string val = GetAttribute(xmlEle, name);
                if (string.IsNullOrEmpty(val))
                    return null;

                // XML names cannot contain ';', so splitting at the first one separates the
                // element name from the id: "Shape;42" gives e = "Shape" and id = "42". A value
                // without ';' reads as null.
                int idx = val.IndexOf(';');
                if (-1 == idx) return null;

                string e = val.Substring(0, idx);
                string id = val.Substring(idx + 1);

                // A bare element carrying only the id attribute is built and handed to FromXml in
                // place of the full object XML.
                ele = cnt.CreateElement(e);
                SetAttribute(ele, XmlContext.XmlIdAttr, id);
            }
            else
            {
                // In the non-lazy case, the object's element is the wrapper's first child.
                ele = ele.FirstChild as XmlElement;
                // A sub-file node points to a separate zip entry. Its entry attribute is resolved
                // with XmlZip.UnzipVirtualFileResolver, the entry is loaded as its own
                // XmlDocument, and that document's root replaces the node. If the stream is null
                // or the document has no root, the sub-file node itself goes to FromXml.
                if (ele.Name == XmlContext.XmlSubFileNodeName)
                {
                    var zipEntry = GetAttribute(ele, XmlContext.XmlSubEntryAttr);
                    string zipPath = cnt.Formatter.GetUnzippFullPath(zipEntry,
                                                                     new UnzipPathResolver(
                                                                         XmlZip.UnzipVirtualFileResolver));
                    using (var stream = XmlZip.OpenZipPath(zipPath))
                    {
                        if (stream != null)
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.Load(stream);
                            if (doc.DocumentElement != null)
                                ele = doc.DocumentElement;
                        }
                    }
                }
            }
            return cnt.FromXml(ele, false);
        }
        /// <summary>
        /// Both lazy list forms call ToChildElement with lazy = true. An argument typed as
        /// IList&lt;T&gt; binds to this overload; other sequences bind to the IEnumerable one.
        /// </summary>
        public static void ToChildElementLazy<T>(this XmlElement xmlEle, IXmlContext cnt, string name, IList<T> lst)
            where T : IXmlable
        {
            ToChildElement<T>(xmlEle, cnt, name, lst, true);
        }
        public static void ToChildElementLazy<T>(this XmlElement xmlEle, IXmlContext cnt, string name, IEnumerable<T> items)
            where T : IXmlable
        {
            ToChildElement<T>(xmlEle, cnt, name, items, true);
        }
        public static void ToChildElement<T>(this XmlElement xmlEle, IXmlContext cnt, string name, IList<T> lst, bool? lazy = null)
            where T : IXmlable
        {
            // A null or empty list writes nothing, not even an empty wrapper.
            if (lst == null || lst.Count == 0)
                return;

            XmlElement ele = string.IsNullOrEmpty(name) ? xmlEle : cnt.CreateElement(name);
            for (int i = 0; i < lst.Count; ++i)
            {
                var e = lst[i];
                // Items are appended as the elements ToXml returns, with no "item" wrapper;
                // FromChildElement<T> reads them back in the same order.
                XmlElement eleItem = cnt.ToXml(e, lazy);
                ele.AppendChild(eleItem);
            }
            if (ele.ChildNodes.Count != 0 && ele != xmlEle)
                xmlEle.AppendChild(ele);
        }
        //http://msdn.microsoft.com/en-us/library/surwtf7f.aspx
        public static void ToChildElement<T>(this XmlElement xmlEle, IXmlContext cnt, string name, IEnumerable<T> items, bool? lazy = null)
            where T : IXmlable
        {
            // items is enumerated without a null check, so it has to be non-null. An empty
            // sequence still leaves xmlEle untouched because an empty container is not attached.
            XmlElement ele = string.IsNullOrEmpty(name) ? xmlEle : cnt.CreateElement(name);
            foreach (T item in items)
            {
                XmlElement eleItem = cnt.ToXml(item, lazy);
                ele.AppendChild(eleItem);
            }
            if (ele.ChildNodes.Count != 0 && ele != xmlEle)
                xmlEle.AppendChild(ele);
        }

        public static void FromChildElement<T>(this XmlElement xmlEle, IXmlContext cnt, string name, ICollection<T> lst)
            where T : IXmlable
        {
            //http://msdn.microsoft.com/en-us/library/27b47ht3.aspx
            lst.Clear();
            if (xmlEle == null)
                return;

            XmlElement ele = string.IsNullOrEmpty(name) ? xmlEle : xmlEle[name];
            if (ele == null)
                return;
            // Walks sibling elements starting from the first child. The walk ends at the first
            // node that is not an element, such as a comment or a text node.
            for (XmlElement xmlChild = ele.FirstChild as XmlElement; xmlChild != null; xmlChild = xmlChild.NextSibling as XmlElement)
            {
                // The cast throws if FromXml returns an object that is not a T; null results are
                // skipped.
                var k = (T)cnt.FromXml(xmlChild, false);
                if (k != null)
                    lst.Add(k);
            }
        }
        #endregion

        #region generic
        /// <summary>
        /// Each value is written as an "item" child through setFun under the attribute name
        /// "value"; the container follows the same attach rules as the other writers.
        /// </summary>
        public static void ToChildElement<T>(this XmlElement xmlEle, IXmlContext cnt, string name, IEnumerable<T> items, XmlSetAttribute<T> setFun)
        {
            XmlElement ele = string.IsNullOrEmpty(name) ? xmlEle : cnt.CreateElement(name);
            foreach (T item in items)
            {
                XmlElement eleItem = cnt.CreateElement("item");
                // setFun decides how a value is stored. With the string SetAttribute, a null or
                // empty value leaves the item with no attribute.
                setFun(eleItem, "value", item);
                ele.AppendChild(eleItem);
            }
            if (ele.ChildNodes.Count != 0 && ele != xmlEle)
                xmlEle.AppendChild(ele);
        }
        public static void FromChildElement<T>(this XmlElement xmlEle, IXmlContext cnt, string name, ICollection<T> lst, XmlGetAttributeStruct<T> getFun)
            where T : struct
        {
            lst.Clear();
            if (xmlEle == null)
                return;

            XmlElement ele = string.IsNullOrEmpty(name) ? xmlEle : xmlEle[name];
            if (ele == null)
                return;
            // SelectNodes("item") matches direct children named item, in document order.
            foreach (XmlElement item in ele.SelectNodes("item"))
            {
                if (item == null)
                    continue;

                // getFun returns null for missing or unparseable values, and those items are
                // dropped, so the list can come back shorter than it was written.
                var val = getFun(item, "value");
                if (val != null)
                    lst.Add(val.Value);
            }
        }

        public static void FromChildElement<T>(this XmlElement xmlEle, IXmlContext cnt, string name, ICollection<T> lst, XmlGetAttributeRef<T> getFun)
    where T : class
        {
            lst.Clear();
            if (xmlEle == null)
                return;

            XmlElement ele = string.IsNullOrEmpty(name) ? xmlEle : xmlEle[name];
            if (ele == null)
                return;
            foreach (XmlElement item in ele.SelectNodes("item"))
            {
                if (item == null)
                    continue;

                var val = getFun(item, "value");
                // Null results are added as they are, so the item count is preserved. With the
                // string GetAttribute a missing value reads as "", so ["a", "", "b"] round-trips
                // to ["a", "", "b"].
                lst.Add(val);
            }
        }

        #endregion

        #region string
        public static void ToChildElementString(this XmlElement xmlEle, IXmlContext cnt, string name, IEnumerable<String> items)
        {
            // SetAttribute here binds to this class's string overload, so values are stripped of
            // invalid characters and empty ones are stored as a bare <item/>.
            ToChildElement<string>(xmlEle, cnt, name, items, SetAttribute);
        }
        public static void FromChildElementString(this XmlElement xmlEle, IXmlContext cnt, string name, ICollection<string> lst)
        {
            // Paired with ToChildElementString. GetAttribute returns "" for an item without a
            // value, so every item yields one entry.
            FromChildElement<string>(xmlEle, cnt, name, lst, GetAttribute);
        }
        #endregion

        #region dict
        public static void ToChildElementDict<K, V>(this XmlElement xmlEle, IXmlContext cnt, string name, IDictionary<K, V> dict,
                                                    XmlSetAttribute<K> setKey, XmlSetAttribute<V> setVal)
        {
            // A null or empty dictionary writes nothing. Each pair becomes an "item" with the key
            // stored under "key" and the value under "value"; setKey and setVal may store them as
            // attributes or as child elements of those names.
            if (dict == null || dict.Count == 0)
                return;

            XmlElement ele = string.IsNullOrEmpty(name) ? xmlEle : cnt.CreateElement(name);
            foreach (var kv in dict)
            {
                XmlElement eleKeyVal = cnt.CreateElement("item");
                setKey(eleKeyVal, "key", kv.Key);
                setVal(eleKeyVal, "value", kv.Value);
                ele.AppendChild(eleKeyVal);
            }
            if (ele.ChildNodes.Count != 0 && ele != xmlEle)
                xmlEle.AppendChild(ele);
        }

        public static void FromChildElementDict<K, V>(this XmlElement xmlEle, IXmlContext cnt, string name, IDictionary<K, V> dict,
                                                      XmlGetAttributeRef<K> getKey, XmlGetAttributeRef<V> getVal)
            where K : class
            where V : class
        {
            // Cleared first, as in the list readers.
            dict.Clear();
            if (xmlEle == null)
                return;

            XmlElement ele = string.IsNullOrEmpty(name) ? xmlEle : xmlEle[name];
            if (ele == null)
                return;
            foreach (XmlElement kvItem in ele.SelectNodes("item"))
            {
                if (kvItem == null)
                    continue;

                // Items whose key reads as null are skipped. Duplicate keys are not an error: the
                // indexer keeps the last one, so two items with key "a" leave only the second
                // value.
                K key = getKey(kvItem, "key");
                if (key == null)
                    continue;
                // A null value is stored as it is.
                V val = getVal(kvItem, "value");
                dict[key] = val;
            }
        }

        public static void FromChildElementDict<K, V>(this XmlElement xmlEle, IXmlContext cnt, string name, IDictionary<K, V> dict,
                                                      XmlGetAttributeStruct<K> getKey, XmlGetAttributeRef<V> getVal)
            where K : struct
            where V : class
        {
            dict.Clear();
            if (xmlEle == null)
                return;

            XmlElement ele = string.IsNullOrEmpty(name) ? xmlEle : xmlEle[name];
            if (ele == null)
                return;
            foreach (XmlElement kvItem in ele.SelectNodes("item"))
            {
                if (kvItem == null)
                    continue;

                // Struct keys come back as nullable; null means missing or unparseable, and the
                // item is skipped.
                K? key = getKey(kvItem, "key");
                if (key == null)
                    continue;
                V val = getVal(kvItem, "value");
                dict[key.Value] = val;
            }
        }
        public static void FromChildElementDict<K, V>(this XmlElement xmlEle, IXmlContext cnt, string name, IDictionary<K, V> dict,
                                                      XmlGetAttributeRef<K> getKey, XmlGetAttributeStruct<V> getVal)
    where K : class
    where V : struct
        {
            dict.Clear();
            if (xmlEle == null)
                return;

            XmlElement ele = string.IsNullOrEmpty(name) ? xmlEle : xmlEle[name];
            if (ele == null)
                return;
            foreach (XmlElement kvItem in ele.SelectNodes("item"))
            {
                if (kvItem == null)
                    continue;

                K key = getKey(kvItem, "key");
                if (key == null)
                    continue;
                // A value that reads as null skips the whole item, because V cannot hold null.
                V? val = getVal(kvItem, "value");
                if (val == null)
                    continue;

                dict[key] = val.Value;
            }
        }

        public static void FromChildElementDict<K, V>(this XmlElement xmlEle, IXmlContext cnt, string name, IDictionary<K, V> dict,
                                                      XmlGetAttributeStruct<K> getKey, XmlGetAttributeStruct<V> getVal)
            where K : struct
            where V : struct
        {
            dict.Clear();
            if (xmlEle == null)
                return;

            XmlElement ele = string.IsNullOrEmpty(name) ? xmlEle : xmlEle[name];
            if (ele == null)
                return;
            foreach (XmlElement kvItem in ele.SelectNodes("item"))
            {
                if (kvItem == null)
                    continue;

                // Both key and value must parse for the item to be stored.
                K? key = getKey(kvItem, "key");
                if (key == null)
                    continue;


                V? val = getVal(kvItem, "value");
                if (val == null)
                    continue;

                dict[key.Value] = val.Value;
            }
        }
        #endregion

        #region string : string
        public static void ToChildElementDictString(this XmlElement xmlEle, IXmlContext cnt, string name, IDictionary<string, string> dict)
        {
            // Both sides use the string SetAttribute, so an empty key or value is left out of its
            // item.
            ToChildElementDict<string, string>(xmlEle, cnt, name, dict, SetAttribute, SetAttribute);
        }

        static string GetAttributeUppercase(XmlElement xmlEle, string name)
        {
            // ToUpper uses the current culture, so the folded keys depend on the culture the
            // reader runs under.
            string val = xmlEle.GetAttribute(name);

            //http://msdn.microsoft.com/en-us/library/system.string.toupper(v=vs.110).aspx
            //Note
            //In .NET Framework 4.5 and the .NET for Windows 8.x Store apps, if you have installed the appropriate language pack, 
            //ToUpper performs a culture-sensitive casing operation that supports ligatures and diacritics.
            //Without the language pack, it behaves like ToUpper earlier versions of the .NET Framework; in other words, it ignores diacritics.
            return val == null ? val : val.ToUpper();
        }
        public static void FromChildElementDictString(this XmlElement xmlEle, IXmlContext cnt, string name, IDictionary<string, string> dict, bool keyToUpper = false)
        {
            // keyToUpper folds the keys, so "Abc" and "ABC" collapse into one entry "ABC" holding
            // the later item's value. An item without a key reads as "" rather than null and is
            // kept under the empty key.
            if (keyToUpper)
                FromChildElementDict<string, string>(xmlEle, cnt, name, dict, GetAttributeUppercase, GetAttribute);
            else
                FromChildElementDict<string, string>(xmlEle, cnt, name, dict, GetAttribute, GetAttribute);
        }
        #endregion

        #region all IXmlable
        public static void ToChildElementDict<K, V>(this XmlElement xmlEle, IXmlContext cnt, string name,
                                                    IDictionary<K, V> dict,
                                                    bool kLazy, bool vLazy)
            where K : IXmlable
            where V : IXmlable
        {
            // Key and value objects are written under the names "key" and "value": lazily as a
            // "name;id" attribute, otherwise as a child element wrapping the object's XML.
            // FromChildElement handles both shapes on read.
            ToChildElementDict<K, V>(xmlEle, cnt, name, dict,
                                     (ele, n, k) =>
                                     {
                                         if (kLazy)
                                             ToChildElementLazy(ele, cnt, n, k);
                                         else
                                             ToChildElement(ele, cnt, n, k);
                                     },
                                     (ele, n, v) =>
                                     {
                                         if (vLazy)
                                             ToChildElementLazy(ele, cnt, n, v);
                                         else
                                             ToChildElement(ele, cnt, n, v);
                                     });
        }
        public static void FromChildElementDict<K, V>(this XmlElement xmlEle, IXmlContext cnt, string name,
                                                      IDictionary<K, V> dict)
            where K : class, IXmlable
            where V : class, IXmlable
        {
            // FromChildElement looks for a "key" or "value" child first and falls back to the lazy
            // attribute. An object of the wrong type becomes null through as, so such a key skips
            // the item and such a value is stored as null.
            FromChildElementDict<K, V>(xmlEle, cnt, name, dict,
                     (ele, n) => FromChildElement(ele, cnt, n) as K, (ele, n) => FromChildElement(ele, cnt, n) as V);
        }

        //string : IXmlable
        public static void ToChildElementDict<V>(this XmlElement xmlEle, IXmlContext cnt, string name,
                                                    IDictionary<string, V> dict,
                                                    bool vLazy)
            where V : IXmlable
        {
            // String keys go to the "key" attribute through the string SetAttribute; values are
            // written as in the IXmlable-only overload.
            ToChildElementDict<string, V>(xmlEle, cnt, name, dict, SetAttribute,
                                     (ele, n, v) =>
                                     {
                                         if (vLazy)
                                             ToChildElementLazy(ele, cnt, n, v);
                                         else
                                             ToChildElement(ele, cnt, n, v);
                                     });
        }
        public static void FromChildElementDict<V>(this XmlElement xmlEle, IXmlContext cnt, string name,
                                                      IDictionary<string, V> dict)
            where V : class, IXmlable
        {
            // Keys are read with the string GetAttribute, so a missing key becomes "" and the item
            // is kept.
            FromChildElementDict<string, V>(xmlEle, cnt, name, dict,
                                            GetAttribute, (ele, n) => FromChildElement(ele, cnt, n) as V);
        }
        #endregion
    }
}
