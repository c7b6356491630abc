/*
 * Keeps a process-wide registry that maps element names to classes and back; all instances share
 * it, and one lock guards it. Each instance holds its own name aliases, the files collected for a
 * zip being written, and where entries of a zip being read were unzipped. The Serialize and
 * Deserialize overloads narrow files and streams down to an XmlWriter, XmlReader or XmlDocument
 * and hand the work to a new XmlContext for each call. Clone and CopyData chain one Serialize and
 * one Deserialize through an in-memory XmlDocument.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

namespace Gartatec.Xmlable
{
    /// <summary>
    /// Reads and writes object graphs of [Xmlable] classes. Element names map to classes through a
    /// registry filled from assemblies (this one on first use, others by RegisterAssembly). While
    /// zipping, referenced files are collected as zip entries instead of being written as paths.
    /// </summary>
    public class XmlFormatter : IXmlFormatter
    {
        private class TypeXmlInfo
        {
            public Type Type;
            public string XmlName;
            public bool IsUnique;
            public bool OnlyRefByOwner;
            public bool AutoLazy;
            public XmlableCreator Creator;
        }

        private static readonly object _lock = new object();
        /// <summary>
        /// These maps are static, so a class registered by any formatter is visible to all of them.
        /// _byType also caches null for types that are not xmlable, so each type is inspected only
        /// once.
        /// </summary>
        private static readonly Dictionary<string, TypeXmlInfo> _byName = new Dictionary<string, TypeXmlInfo>();
        private static readonly Dictionary<Type, TypeXmlInfo> _byType = new Dictionary<Type, TypeXmlInfo>();
        private static readonly HashSet<Assembly> _assemblies = new HashSet<Assembly>();

        /// <summary>
        /// Maps an alias to a registered element name; each instance has its own.
        /// </summary>
        private readonly Dictionary<string, string> _aliases = new Dictionary<string, string>();
        private readonly List<XmlZipSubFileInfo> _referencedFiles = new List<XmlZipSubFileInfo>();
        /// <summary>
        /// Keys are standardized entry names compared without case, so "Symbols\A.png" and
        /// "symbols/a.png" share one slot.
        /// </summary>
        private readonly Dictionary<string, string> _unzippedFiles = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public event EventHandler<SerializationEvent> Serialized;
        public event EventHandler<SerializationEvent> Deserialized;

        public XmlFormatter()
        {
            // Only the first formatter created actually scans this assembly; later ones return at
            // once because the assembly is already recorded.
            RegisterAssembly(typeof(XmlFormatter).Assembly);
        }

        /// <summary>
        /// Registers every class of the assembly that carries an XmlableAttribute; an assembly is
        /// scanned once.
        /// </summary>
        public static void RegisterAssembly(Assembly asm)
        {
            lock (_lock)
            {
                if (!_assemblies.Add(asm))
                    return;
                Type[] types;
                // When some types fail to load, the ones that did load are still registered; the
                // failed ones come back as null and are skipped.
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException ex) { types = ex.Types; }
                foreach (Type t in types)
                {
                    if (t != null)
                        GetInfo(t);
                }
            }
        }

        private static TypeXmlInfo GetInfo(Type type)
        {
            // The lock is re-entrant, so calling this from RegisterAssembly while it holds the
            // lock does not block.
            lock (_lock)
            {
                TypeXmlInfo info;
                if (_byType.TryGetValue(type, out info))
                    return info;
                // The attribute must sit on the class itself, since inherited ones are ignored,
                // and it must carry a non-empty tag; the class must also implement IXmlable.
                // Otherwise null is cached for the type.
                XmlableAttribute attr = type.GetCustomAttribute<XmlableAttribute>(false);
                if (attr != null && !string.IsNullOrEmpty(attr.xmlTag) && typeof(IXmlable).IsAssignableFrom(type))
                {
                    info = new TypeXmlInfo
                    {
                        Type = type,
                        XmlName = attr.xmlTag,
                        IsUnique = attr.IsUnique,
                        OnlyRefByOwner = attr.OnlyRefByOwner,
                        AutoLazy = attr.AutoLazy,
                        Creator = GetCreator(type)
                    };
                    // Two classes with the same tag stop registration with an XmlableException.
                    if (_byName.ContainsKey(info.XmlName))
                        LogXml.LogAndThrowException("Duplicated xml tag " + info.XmlName + " of " + type + " and " + _byName[info.XmlName].Type);
                    _byName[info.XmlName] = info;
                }
                _byType[type] = info;
                return info;
            }
        }

        private static XmlableCreator GetCreator(Type type)
        {
            // Abstract, interface and open generic types are still registered by name but get no
            // creator, so callers must check the creator for null.
            if (type.IsAbstract || type.IsInterface || type.ContainsGenericParameters)
                return null;
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ctor == null && !type.IsValueType)
                return null;
            // The true argument allows a non-public parameterless constructor to be used.
            return () => (IXmlable)Activator.CreateInstance(type, true);
        }

        #region type information

        public bool IgnoreInvalidTag { get; set; }

        public bool AddAlias(string xmlName, string aliasName)
        {
            // The first alias given for a name wins. An empty name, an empty alias or an alias
            // already mapped returns false and changes nothing.
            if (string.IsNullOrEmpty(xmlName) || string.IsNullOrEmpty(aliasName) || _aliases.ContainsKey(aliasName))
                return false;
            _aliases[aliasName] = xmlName;
            return true;
        }

        public bool GetXmlTypeInfo(string xmlName, out XmlableCreator creator, out bool isUnique)
        {
            creator = null;
            isUnique = false;
            if (string.IsNullOrEmpty(xmlName))
                return false;
            string name;
            // An alias is resolved one step only. For example, after AddAlias("IconSymbol",
            // "Icon"), "Icon" finds IconSymbol's entry, but an alias of an alias is not followed.
            if (_aliases.TryGetValue(xmlName, out name))
                xmlName = name;
            TypeXmlInfo info;
            lock (_lock)
            {
                if (!_byName.TryGetValue(xmlName, out info))
                    return false;
            }
            // Returns true for any known name even when the class cannot be created; in that case
            // creator is null.
            creator = info.Creator;
            isUnique = info.IsUnique;
            return true;
        }

        public bool GetTypeXmlInfo(Type type, out string xmlName, out bool isUnique, out bool onlyRefbyOwner, out bool autoOwner)
        {
            // Goes through GetInfo, so a type from an assembly that was never registered is
            // inspected and added on demand.
            TypeXmlInfo info = type == null ? null : GetInfo(type);
            xmlName = info == null ? null : info.XmlName;
            isUnique = info != null && info.IsUnique;
            onlyRefbyOwner = info != null && info.OnlyRefByOwner;
            autoOwner = info != null && info.AutoLazy;
            return info != null;
        }

        internal void OnSerialized(XmlElement ele, IXmlable graph)
        {
            if (Serialized != null)
                Serialized(this, new SerializationEvent(ele, graph));
        }

        internal void OnDeserialized(XmlElement ele, IXmlable graph)
        {
            if (Deserialized != null)
                Deserialized(this, new SerializationEvent(ele, graph));
        }

        #endregion

        #region serialize

        private static XmlWriterSettings WriterSettings()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            // The caller's stream is left open, UTF-8 is written without a BOM, newlines are
            // normalized, and no XML declaration is written.
            settings.CloseOutput = false;
            settings.Encoding = new UTF8Encoding(false);
            settings.NewLineHandling = NewLineHandling.Replace;
            settings.OmitXmlDeclaration = true;
            return settings;
        }

        public void Serialize(XmlWriter writer, IXmlable graph)
        {
            new XmlContext(this, writer, XmlableSetting.IsFlatXml).Save(graph);
            // Flushed so that everything the context wrote reaches the underlying output before
            // the caller continues.
            writer.Flush();
        }

        public void Serialize(Stream stream, IXmlable graph)
        {
            using (XmlWriter writer = XmlWriter.Create(stream, WriterSettings()))
            {
                Serialize(writer, graph);
            }
        }

        public void Serialize(string file, IXmlable graph)
        {
            // FileMode.Create replaces an existing file, and FileShare.None keeps other handles
            // from opening it while it is being written.
            using (FileStream stream = File.Open(file, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                Serialize(stream, graph);
            }
        }

        public void Serialize(XmlDocument doc, IXmlable graph)
        {
            new XmlContext(this, doc, true).Save(graph);
        }

        #endregion

        #region deserialize

        public IXmlable Deserialize(XmlReader reader)
        {
            return new XmlContext(this, reader).Load();
        }

        public IXmlable Deserialize(Stream stream)
        {
            using (XmlReader reader = XmlReader.Create(stream))
            {
                return Deserialize(reader);
            }
        }

        public IXmlable Deserialize(string file)
        {
            using (FileStream stream = File.OpenRead(file))
            {
                return Deserialize(stream);
            }
        }

        public IXmlable Deserialize(XmlDocument doc)
        {
            return new XmlContext(this, doc, false).Load();
        }

        public void Deserialize(XmlReader reader, IXmlable graph)
        {
            new XmlContext(this, reader).Load(graph);
        }

        public void Deserialize(Stream stream, IXmlable graph)
        {
            using (XmlReader reader = XmlReader.Create(stream))
            {
                Deserialize(reader, graph);
            }
        }

        public void Deserialize(string file, IXmlable graph)
        {
            using (FileStream stream = File.OpenRead(file))
            {
                Deserialize(stream, graph);
            }
        }

        public void Deserialize(XmlDocument doc, IXmlable graph)
        {
            new XmlContext(this, doc, false).Load(graph);
        }

        /// <summary>
        /// A deep copy: the graph is written to a document and read back as new objects.
        /// </summary>
        public IXmlable Clone(IXmlable graph)
        {
            // A null graph gives null; otherwise the copy holds only what the objects write to
            // XML.
            if (graph == null)
                return null;
            XmlDocument doc = new XmlDocument();
            Serialize(doc, graph);
            return Deserialize(doc);
        }

        /// <summary>
        /// Writes source and reads the result into target, which keeps its identity.
        /// </summary>
        public void CopyData(IXmlable target, IXmlable source)
        {
            // Does nothing if either side is null.
            if (target == null || source == null)
                return;
            XmlDocument doc = new XmlDocument();
            Serialize(doc, source);
            Deserialize(doc, target);
        }

        #endregion

        #region referenced files

        /// <summary>
        /// Switches AddReferencedFile between returning paths unchanged and collecting zip entries.
        /// </summary>
        public bool IsZipping { get; set; }

        public IEnumerable<XmlZipSubFileInfo> ReferencedFiles { get { return _referencedFiles; } }

        public string UnzipBaseFolder { get; set; }

        /// <summary>
        /// Zip entry names use '/' as the separator; null stays null.
        /// </summary>
        public static string GetStandardPath(string path)
        {
            if (path == null)
                return null;
            // For example, " \Symbols\a.png " becomes "Symbols/a.png".
            return path.Trim().Replace('\\', '/').TrimStart('/');
        }

        public void AddReferencedFile(XmlZipSubFileInfo info)
        {
            // A null info is ignored, and no duplicate check is made here, unlike in the path
            // overload.
            if (info != null)
                _referencedFiles.Add(info);
        }

        /// <summary>
        /// Not zipping, the entry is the path itself. Zipping, the file gets an entry under
        /// zipFolder named after it (numbered when the name is taken); the same file added twice
        /// keeps its first entry.
        /// </summary>
        public void AddReferencedFile(string fullPath, out string zipEntry, string zipFolder = null, string comment = null, CompressionRank? cr = null)
        {
            // When not zipping, the path itself is returned and nothing is recorded.
            zipEntry = fullPath;
            if (!IsZipping || string.IsNullOrEmpty(fullPath))
                return;

            string stdPath = GetStandardPath(fullPath);
            // A file already collected, matched by standardized path without case, reuses its
            // existing entry.
            foreach (XmlZipSubFileInfo info in _referencedFiles)
            {
                if (string.Compare(GetStandardPath(info.FilePath), stdPath, true) == 0)
                {
                    zipEntry = info.Entry;
                    return;
                }
            }

            string fileName = XmlZip.GetZipPathFileName(fullPath);
            string name = Path.GetFileNameWithoutExtension(fileName);
            string ext = Path.GetExtension(fileName);
            string entry = GetStandardPath(string.IsNullOrEmpty(zipFolder) ? fileName : zipFolder + "/" + fileName);
            // For example, with zipFolder "Symbols" and the file logo.png, the entry is
            // "Symbols/logo.png". If another file already holds that name, it becomes
            // "Symbols/logo_1.png", then "Symbols/logo_2.png", and so on until a free name is
            // found.
            for (int i = 1; EntryTaken(entry); i++)
                entry = GetStandardPath((string.IsNullOrEmpty(zipFolder) ? "" : zipFolder + "/") + name + "_" + i + ext);

            XmlZipSubFileInfo sub = new XmlZipSubFileInfo();
            sub.Entry = entry;
            sub.FilePath = fullPath;
            sub.IsContent = true;
            sub.ContentComment = comment;
            sub.CompressRank = cr;
            _referencedFiles.Add(sub);
            zipEntry = entry;
        }

        /// <summary>
        /// Entry names are compared without case, so Logo.png and logo.png count as the same entry.
        /// </summary>
        private bool EntryTaken(string entry)
        {
            foreach (XmlZipSubFileInfo info in _referencedFiles)
            {
                if (string.Compare(info.Entry, entry, true) == 0)
                    return true;
            }
            return false;
        }

        public void AddUnzippedFile(string zipEntry, string fullPath)
        {
            if (!string.IsNullOrEmpty(zipEntry))
                _unzippedFiles[GetStandardPath(zipEntry)] = fullPath;
        }

        /// <summary>
        /// The path an entry was unzipped to, passed through the resolver with UnzipBaseFolder;
        /// an entry that was not unzipped is taken for a plain path.
        /// </summary>
        public string GetUnzippFullPath(string zipEntry, UnzipPathResolver resolver)
        {
            // Empty entries and entries never recorded by AddUnzippedFile come back unchanged. A
            // recorded entry's path is passed, together with UnzipBaseFolder, to the resolver when
            // one is given; without a resolver the recorded path is returned as it is.
            if (string.IsNullOrEmpty(zipEntry))
                return zipEntry;
            string path;
            if (!_unzippedFiles.TryGetValue(GetStandardPath(zipEntry), out path))
                return zipEntry;
            return resolver == null ? path : resolver(path, UnzipBaseFolder);
        }

        #endregion
    }
}
