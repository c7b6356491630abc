/*
 * Packs an IXmlable document into a zip archive and reads it back. On save, the document is
 * serialized into one XML entry, and the formatter's referenced files plus files supplied by store
 * agents are added as further entries; each entry's comment marks it as content or non-content. On
 * load, agents first read their own entries into a sub-contents object. The remaining content
 * entries are then registered with the formatter, either as virtual "archive/:/entry/:/flag" paths
 * or as files extracted under a base folder, and only then is the XML deserialized. Other helpers
 * compare archives, combine entry CRCs, edit single entries in place, and parse or open the
 * virtual paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ionic.Zlib;
using Ionic.Zip;
using System.Xml;
using System.Security.Cryptography;
using System.Linq;

namespace Gartatec.Xmlable
{
    static public class XmlZip
    {
        /// <summary>
        /// Each thread sees its own value. Save clears it at the start and stores any exception
        /// raised while moving the old target to the backup path. A Save that returns true can
        /// therefore still carry a backup failure, which only LastBackupException on the same
        /// thread reveals.
        /// </summary>
        [ThreadStatic] private static Exception _lastBackupException;

        /// <summary>
        /// Entry name for the serialized document. Load and LoadSerializedXml look it up through
        /// FindEntry, while AreDocumentSame reads it by exact name.
        /// </summary>
        private static readonly string SerializedXmlFile = "_serialized_content.xml";
        /// <summary>
        /// Entry comment that marks an entry as non-content. Load does not register such entries
        /// with the formatter, and AreDocumentSame and GetDocumentCRC ignore them, so they can
        /// change without the document counting as changed.
        /// </summary>
        private static readonly string NonContentComment = "Xmlable Zip Non-content.";

        /// <summary>
        /// Returns false for an empty target, when any agent's PreSave refuses, or when any agent's
        /// PostSave fails; other failures surface as exceptions. Agents run in order: every
        /// PreSave, every SaveSubContents, the archive write, then every PostSave in reverse order,
        /// and finally the swap of the temporary file into place.
        /// </summary>
        public static bool Save(IXmlZipable doc, string target,
                                        IList<IXmlZipStoreAgent> agents = null,
                                        string backup = null, CompressionRank compressRank = CompressionRank.Default)
        {
            _lastBackupException = null;
            if (string.IsNullOrEmpty(target)) return false;
            if (agents != null)
            {
                for (int i = 0; i < agents.Count; i++)
                {
                    IXmlZipStoreAgent agent = agents[i];
                    // Only the agents that already accepted get PostSave with a null temp path,
                    // latest first. The refusing agent and those after it get nothing. Example:
                    // with three agents where index 1 refuses, only agents[0].PostSave(doc,
                    // target, null) is called.
                    if (!agent.PreSave(doc, target))
                    {
                        for (int j = i - 1; j >= 0; j--)
                        {
                            IXmlZipStoreAgent agent2 = agents[j];
                            agent2.PostSave(doc, target, null);
                        }
                        return false;
                    }
                }
            }
            // When target does not exist yet, ftmp equals target, so the archive is written
            // straight to the final path and the backup and swap steps are skipped. Otherwise ftmp
            // is a newly created random file in the same folder with the same extension.
            string ftmp = GetTempFilePath(target);
            try
            {
                List<XmlZipSubFileInfo> subFiles = null;
                if (agents != null)
                {
                    // Each agent is asked with the document and a null sub-contents object. The
                    // results are merged with the formatter's referenced files inside the stream
                    // overload.
                    subFiles = new List<XmlZipSubFileInfo>();
                    foreach (IXmlZipStoreAgent agent in agents)
                        subFiles.AddRange(agent.SaveSubContents(doc, null));
                }
                // Resolves to the path overload, which creates the folder and truncates or creates
                // ftmp.
                Save(doc, ftmp, subFiles, compressRank);

                if (agents != null)
                {
                    bool error = false;
                    // Every agent gets PostSave with the written temp path, even after one has
                    // failed. Any false return makes Save return false before the swap; when a
                    // temp file was used, the finally block deletes it and the existing target
                    // stays untouched.
                    for (int i = agents.Count - 1; i >= 0; i--)
                    {
                        if (!agents[i].PostSave(doc, target, ftmp))
                        {
                            error = true;
                        }
                    }
                    if (error) return false;
                }
                
                if (ftmp == target) return true;

                // Holds the temp file open with FileShare.None while the old target is moved or
                // deleted, so no other process can open it meanwhile. OpenExclusive returns null
                // instead of throwing and using accepts null, so a locked file does not stop this
                // step. The handle is released before the move.
                using (OpenExclusive(ftmp))  // check handle
                {
                    // The existing target is moved to the backup path, replacing any older backup.
                    // Failures are stored rather than thrown, and the save continues; in that case
                    // the old target is then deleted below without a backup.
                    if (!string.IsNullOrEmpty(backup) && File.Exists(target))
                    {
                        try
                        {
                            if (File.Exists(backup)) File.Delete(backup);
                            string folder = Path.GetDirectoryName(backup);
                            if (folder != backup && !string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);
                            File.Move(target, backup);
                        }
                        catch (Exception x)
                        {
                            _lastBackupException = x;
                        }
                    }
                    // File.Move throws when the destination exists, so any target still present is
                    // removed first.
                    if (File.Exists(target)) File.Delete(target);
                    string targetFolder = Path.GetDirectoryName(target);
                    if (targetFolder != target && !string.IsNullOrEmpty(targetFolder)) Directory.CreateDirectory(targetFolder);
                } // stream closed here.
                File.Move(ftmp, target);
                return true;
            }
            finally
            {
                // Runs on every exit. After a successful move ftmp no longer exists; after a
                // PostSave failure or an exception, the leftover temp file is removed. Delete
                // errors are swallowed.
                if (ftmp != target && File.Exists(ftmp))
                {
                    try { File.Delete(ftmp); }
                    catch { }
                }
            }
        }

        public static Exception LastBackupException
        {
            get { return _lastBackupException; }
        }

        /// <summary>
        /// Returns target itself when nothing exists there. Otherwise it returns a random name
        /// beside it with the same extension. checkWrite creates that file to reserve the name; if
        /// creation fails, GetRandomFile falls back to a system temp file, possibly in another
        /// folder.
        /// </summary>
        private static string GetTempFilePath(string target)
        {
            if (!File.Exists(target)) return target;
            string folder = Path.GetDirectoryName(target);
            return XmlZip.GetRandomFile(folder, string.Empty, string.Empty, Path.GetExtension(target), true);
        }

        /// <summary>
        /// The formatter runs in zipping mode, which fills ReferencedFiles during Serialize; those
        /// plus subFiles become the extra entries. Always returns true, and failures propagate as
        /// exceptions. The finally block runs even when serialization throws, and
        /// CleanUpSubFileInfos accepts the still-null list.
        /// </summary>
        public static bool Save(IXmlZipable doc, Stream stream, IList<XmlZipSubFileInfo> subFiles = null, CompressionRank cr = CompressionRank.Default)
        {
            IXmlFormatter fmter = XmlableFactory.CreateXmlFormatter();
            fmter.IsZipping = true;
            Stream xmlStream = XmlableFactory.CreateMemoryStream();
            List<XmlZipSubFileInfo> fileList = null;
            try
            {
                fmter.Serialize(xmlStream, (IXmlable)doc);
                // Rewinds so the entry's content is read from the start of the serialized XML.
                xmlStream.Position = 0;

                using (ZipFile zipFile = new ZipFile())
                {
                    // Casts the numeric value directly, so CompressionRank values must line up
                    // with Ionic's CompressionLevel.
                    zipFile.CompressionLevel = (CompressionLevel)cr;
                    zipFile.AlternateEncoding = System.Text.Encoding.UTF8;
                    // Entry names use UTF-8 only when the default encoding cannot represent them.
                    zipFile.AlternateEncodingUsage = ZipOption.AsNecessary;

                    ZipEntry e = zipFile.AddEntry(SerializedXmlFile, xmlStream);
                    fileList = new List<XmlZipSubFileInfo>(fmter.ReferencedFiles);
                    if (subFiles != null) fileList.AddRange(subFiles);
                    // With overwriting off, any sub-file whose entry name already exists throws.
                    // That includes a name equal to the serialized XML entry. The one exception is
                    // a path-based sub-file that points to the same local file with the same
                    // content flag, which is skipped.
                    UpdateSubFiles(zipFile, fileList, false);

                    zipFile.Save(stream);
                }
            }
            finally
            {
                // Runs after the ZipFile has saved and been disposed, so temporary streams and
                // files are released only once their bytes are in the archive.
                CleanUpSubFileInfos(fileList);
            }
            return true;
        }

        /// <summary>
        /// Only infos flagged NeedCleanUp are touched: their stream is disposed and any file at
        /// FilePath is deleted. Infos not flagged keep both. A null sequence is a no-op.
        /// </summary>
        public static void CleanUpSubFileInfos(IEnumerable<XmlZipSubFileInfo> infos)
        {
            if (infos != null)
            {
                foreach (XmlZipSubFileInfo info in infos)
                {
                    if (!info.NeedCleanUp) continue;
                    if (info.FileStream != null) info.FileStream.Dispose();
                    if (File.Exists(info.FilePath)) File.Delete(info.FilePath);
                }
            }
        }

        /// <summary>
        /// FileMode.Create truncates an existing file. The folder is created first so a missing
        /// directory does not make the write fail. Always returns true.
        /// </summary>
        public static bool Save(IXmlZipable doc, string zipFile, IList<XmlZipSubFileInfo> subFiles, CompressionRank cr = CompressionRank.Default)
        {
            // Zip storage failure due to lack of folder
            string zipFolder = Path.GetDirectoryName(zipFile);
            if (!string.IsNullOrEmpty(zipFolder)) Directory.CreateDirectory(zipFolder);
            using (FileStream fs = new FileStream(zipFile, FileMode.Create))
            {
                Save(doc, fs, subFiles, cr);
            }
            return true;
        }

        /// <summary>
        /// Applies each sub-file to an open archive without saving it. An empty entry name throws.
        /// Stream sub-files are added or replaced directly. Path sub-files are compared against an
        /// existing entry of the same name before being re-added. Changes made before a throw stay
        /// in the in-memory archive. Returns true whenever it does not throw.
        /// </summary>
        public static bool UpdateSubFiles(ZipFile zip, IEnumerable<XmlZipSubFileInfo> subFiles, bool overwriteExistEntries)
        {
            foreach (XmlZipSubFileInfo subFile in subFiles)
            {
                if (string.IsNullOrEmpty(subFile.Entry))
                    throw new XmlableException("Error ExtendedSubFile entry.");

                ZipEntry ze = null;
                if (subFile.FileStream != null)
                {
                    // With overwriting off, a stream sub-file may not reuse an existing name. With
                    // overwriting on, UpdateEntry replaces the entry.
                    if (!overwriteExistEntries && zip.ContainsEntry(subFile.Entry))
                        throw new XmlableException("Error ExtendedSubFile entry.");
                    ze = zip.UpdateEntry(subFile.Entry, subFile.FileStream);
                }
                else
                {
                    // COMPARE: if EXISTENT then check if same then no process || remove
                    ZipEntry existEntry = FindEntry(zip, subFile.Entry);
                    // An existing entry counts as unchanged when its local source equals
                    // subFile.FilePath (after GetStandardPath, ignoring case) and its content flag
                    // matches. The second test is true when IsContent differs from "comment is the
                    // non-content marker". Example: IsContent true and comment "img" gives !(true
                    // == false), which is true, so the entry is kept.
                    if (existEntry != null)
                    {
                        string localPath = null;
                        if (existEntry.Source == ZipEntrySource.FileSystem)
                        {
                            // LocalFileName is not public on ZipEntry, so it is read by
                            // reflection. Entries not taken from the file system, or a missing
                            // property, leave localPath null for the comparison below.
                            var pp = existEntry.GetType().GetProperty("LocalFileName", 
                                                System.Reflection.BindingFlags.NonPublic
                                                | System.Reflection.BindingFlags.Static
                                                | System.Reflection.BindingFlags.Instance);
                            if (null != pp) localPath = pp.GetValue(existEntry, null) as string;
                        }
                        // Update existence of content
                        if (string.Compare(XmlFormatter.GetStandardPath(localPath), XmlFormatter.GetStandardPath(subFile.FilePath), true) == 0
                            && !(subFile.IsContent == (existEntry.Comment == NonContentComment)))
                        {
                            continue; // no need for replacement
                        }

                        // A differing entry is removed when overwriting is allowed; otherwise the
                        // call throws.
                        if (overwriteExistEntries)
                            zip.RemoveEntry(subFile.Entry);
                        else
                            throw new XmlableException("Error ExtendedSubFile entry.");
                    }

                    // A virtual path is opened as a stream from its source archive and flagged for
                    // cleanup, so CleanUpSubFileInfos disposes it after saving. A plain path is
                    // added by file, and its entry is then renamed from the file's path to
                    // subFile.Entry.
                    if (XmlZip.IsZipVirtualPath(subFile.FilePath))
                    {
                        subFile.FileStream = XmlZip.OpenZipPath(subFile.FilePath);
                        subFile.NeedCleanUp = true;
                        ze = zip.AddEntry(subFile.Entry, subFile.FileStream);
                    }
                    else
                    {
                        ze = zip.AddFile(subFile.FilePath);
                    }
                    ze.FileName = subFile.Entry;
                }
                if (ze == null) continue;
                // Content entries get the sub-file's own comment. Others get the marker that load,
                // compare and CRC steps skip. CompressRank, when set, overrides the archive-wide
                // level for this entry only.
                if (subFile.IsContent) ze.Comment = subFile.ContentComment;
                else ze.Comment = XmlZip.NonContentComment;
                if (subFile.CompressRank.HasValue) ze.CompressionLevel = (CompressionLevel)subFile.CompressRank.Value;
            }
            return true;
        }

        /// <summary>
        /// Opens an existing archive, applies the sub-files, and saves it back to the same file.
        /// Exceptions propagate.
        /// </summary>
        public static bool UpdateSubFiles(string file, IEnumerable<XmlZipSubFileInfo> subFiles, bool overwriteExistEntries)
        {
            using (ZipFile zip = new ZipFile(file))
            {
                zip.AlternateEncoding = System.Text.Encoding.UTF8;
                zip.AlternateEncodingUsage = ZipOption.AsNecessary;
                if (!UpdateSubFiles(zip, subFiles, overwriteExistEntries)) return false;
                zip.Save();
            }
            return true;
        }

        /// <summary>
        /// Takes sub-contents and base folder from the document. A non-empty srcZipFile makes
        /// content entries register as virtual paths into that archive instead of being extracted.
        /// </summary>
        public static void Load(IXmlZipable doc, Stream zipStream, string srcZipFile, IList<IXmlZipStoreAgent> agents = null, IXmlFormatter fmter = null)
        {
            Load(doc, doc.SubContents, doc.XmlZipBaseFolder, zipStream, srcZipFile, agents, fmter);
        }

        private static void Load(IXmlZipable doc,
                            IXmlZipSubContents subContents, string zipBaseFolder, Stream zipStream, string srcZipFile,
                            IList<IXmlZipStoreAgent> agents, IXmlFormatter fmter)
        {
            // A null doc is accepted only for a sub-contents-only load, which needs both
            // subContents and agents. The XML step is then skipped.
            if (doc == null && subContents == null) throw new ArgumentNullException();
            if (doc == null && agents == null) throw new ArgumentException();
            try
            {
                // Used as a set of entries already consumed (agent entries and the XML entry) so
                // they are not registered as document files. Values are unused.
                Dictionary<ZipEntry, object> availables = new Dictionary<ZipEntry, object>();
                using (ZipFile zip = ZipFile.Read(zipStream))
                {
                    if (subContents != null && agents != null)
                    {
                        // Each agent gets a stream over its own entry, or null when the entry is
                        // absent, so every agent is called once either way.
                        for (int i = 0; i < agents.Count; i++)
                        {
                            IXmlZipStoreAgent sa = agents[i];
                            ZipEntry e = FindEntry(zip, sa.FileEntry);
                            if (e != null)
                            {
                                using (Stream stream = XmlZip.ReadEntry(e))
                                {
                                    agents[i].LoadSubContents(subContents, stream);
                                }
                                availables[e] = null;
                            }
                            else
                            {
                                agents[i].LoadSubContents(subContents, null);
                            }
                        }
                    }
                    if (doc != null)
                    {
                        ZipEntry xmlEntry = FindEntry(zip, SerializedXmlFile);
                        if (xmlEntry == null) LogXml.LogAndThrowException("No serialized xml file found.");
                        availables[xmlEntry] = null;

                        // Clears old *.tmp files under the base folder before new extractions are
                        // written there.
                        XmlZip.DeleteTmpFiles(zipBaseFolder);

                        IXmlFormatter tmpfmt = fmter == null ? XmlableFactory.CreateXmlFormatter() : fmter;
                        tmpfmt.UnzipBaseFolder = doc.XmlZipBaseFolder;
                        tmpfmt.IsZipping = true;
                        
                        foreach (ZipEntry ze in GetEntries(zip))
                        {
                            string name;
                            string comment;
                            bool isZipped;
                            GetEntryInfo(ze, out name, out comment, out isZipped);
                            // Skips non-content entries, directory entries (names ending in a
                            // slash) and entries agents or the XML already used.
                            if (comment == NonContentComment) continue; // ignore non content
                            if (string.IsNullOrEmpty(name) || name.EndsWith("\\") || name.EndsWith("/")) continue;
                            if (availables.ContainsKey(ze)) continue;

                            string path;
                            // Virtual path mode: nothing is extracted. Example: source
                            // "c:\d\a.zip" and entry "img/x.png" stored smaller than its original
                            // give "c:\d\a.zip/:/img/x.png/:/true".
                            if (!string.IsNullOrEmpty(srcZipFile))
                            {
                                string s = isZipped ? "true" : "false";
                                path = srcZipFile + "/:/" + name + "/:/" + s;
                                tmpfmt.AddUnzippedFile(name, path);
                            }
                            else if (!string.IsNullOrEmpty(zipBaseFolder))
                            {
                                // GetUnZipTargetPath may substitute a random name when the entry
                                // would land outside the base folder or the path is too long. The
                                // file is then written under that name.
                                path = GetUnZipTargetPath(zipBaseFolder, name);
                                Directory.CreateDirectory(Path.GetDirectoryName(path));
                                {
                                    using (Stream fsDest = XmlZip.OpenWrite(path))
                                    {
                                        using (Stream stream = XmlZip.ReadEntry(ze))
                                        {
                                            XmlZip.CopyStream(stream, fsDest);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // With neither a source archive nor a base folder, the entry name
                                // is registered as its own path.
                                path = name;
                            }
                            tmpfmt.AddUnzippedFile(name, path);
                        }

                        // Deserialized last, so the formatter already knows every entry name's
                        // path when the XML refers to files.
                        using (Stream stream = XmlZip.ReadEntry(xmlEntry))
                        {
                            tmpfmt.Deserialize(stream, (IXmlable)doc);
                        }
                    }
                }
            }
            catch (SerializationCancelException)
            {
                throw; // pass on
            }
            catch (ZipException x)
            {
                LogXml.LogAndThrowException("Invalid file format.", x);
            }
            catch (XmlableException x)
            {
                LogXml.LogAndThrowException("File is either damaged or not supported.", x);
            }
            catch (Exception x)
            {
                LogXml.LogAndThrowException("Exception during load.", x);
            }
        }

        private static Stream ReadEntry(ZipEntry entry)
        {
            return entry.OpenReader();
        }
        private static Stream ReadEntry(System.IO.Compression.ZipArchiveEntry entry)
        {
            return entry.Open();
        }
        private static IEnumerable<ZipEntry> GetEntries(ZipFile file)
        { return file; }
        private static IEnumerable<System.IO.Compression.ZipArchiveEntry> GetEntries(System.IO.Compression.ZipArchive file)
        { return file.Entries; }
        /// <summary>
        /// isZipped is true only when the stored size is below the original size. Stored or
        /// non-shrinking entries give false, which becomes the third segment of virtual paths.
        /// </summary>
        private static void GetEntryInfo(ZipEntry ze, out string name, out string comment, out bool isZipped)
        {
            name = ze.FileName; // FileName in ZIP name are stored with '/' separatorl. i.e. /path/subpath/name.ext
            comment = ze.Comment;
            isZipped = ze.CompressedSize < ze.UncompressedSize;
        }
        /// <summary>
        /// This archive type gives no entry comment here, so comment is null and such entries are
        /// never treated as non-content.
        /// </summary>
        private static void GetEntryInfo(System.IO.Compression.ZipArchiveEntry ze, out string name, out string comment, out bool isZipped)
        {
            name = ze.FullName; // FileName in ZIP name are stored with '/' separatorl. i.e. /path/subpath/name.ext
            comment = null;
            isZipped = ze.CompressedLength < ze.Length;
        }

        /// <summary>
        /// Example: base "C:\b" and entry "../e.dll" resolve outside the folder, so a random name
        /// with extension ".dll" is created inside "C:\b" instead. The same happens when the full
        /// path reaches 255 characters or its folder reaches 240. If the random path is still too
        /// long, a bare relative name from Path.GetRandomFileName is used.
        /// </summary>
        private static string GetUnZipTargetPath(string zipBaseFolder, string zeName)
        {
            string path = Path.Combine(zipBaseFolder, zeName);
            if (!IsWithinFolder(zipBaseFolder, path) || path.Length >= 255 || Path.GetDirectoryName(path).Length >= 240)
            {
                string path2 = GetRandomFile(zipBaseFolder, string.Empty, string.Empty, Path.GetExtension(zeName), true);
                if (path2.Length >= 255 || Path.GetDirectoryName(path2).Length >= 240) path2 = Path.GetRandomFileName();
                path = path2;
            }
            return path;
        }

        /// <summary>
        /// The trailing separator stops "C:\base2\x" from counting as inside "C:\base". The
        /// comparison is ordinal, so it is case-sensitive.
        /// </summary>
        private static bool IsWithinFolder(string folder, string path)
        {
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.Ordinal);
        }

        /// <summary>
        /// Recursive. Directory.CreateDirectory on an existing folder just returns its
        /// DirectoryInfo. Each delete failure is ignored so one locked file does not stop the rest.
        /// </summary>
        private static void DeleteTmpFiles(string dir)
        {
            if (Directory.Exists(dir))
            {
                DirectoryInfo di = Directory.CreateDirectory(dir);
                List<FileInfo> list = new List<FileInfo>(di.GetFiles("*.tmp", SearchOption.AllDirectories));
                foreach (FileInfo fi in list)
                {
                    // A "*.tmp" pattern on Windows can also match longer extensions that start
                    // with "tmp". Only an extension exactly four characters long, such as ".tmp",
                    // is deleted.
                    if (fi.Extension.Length != 4) continue;
                    try { File.Delete(fi.FullName); }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Three tries: the trimmed name exactly, then its standardized form, then a
        /// case-insensitive scan that standardizes each entry name and compares it to the trimmed
        /// name. Null means no match.
        /// </summary>
        private static System.IO.Compression.ZipArchiveEntry FindEntry(System.IO.Compression.ZipArchive zip, string entryName)
        {
            if (entryName != null) entryName = entryName.Trim();
            System.IO.Compression.ZipArchiveEntry ze = zip.GetEntry(entryName);
            if (ze != null) return ze;
            ze = zip.GetEntry(XmlFormatter.GetStandardPath(entryName));
            if (ze != null) return ze;
            foreach (var entry in zip.Entries)
            {
                if (string.Compare(XmlFormatter.GetStandardPath(entry.FullName), entryName, true) == 0) return entry;
            }
            return null;
        }

        private static ZipEntry FindEntry(ZipFile zip, string entryName)
        {
            if (entryName != null) entryName = entryName.Trim();
            ZipEntry ze = zip[entryName];
            if (ze != null) return ze;
            ze = zip[XmlFormatter.GetStandardPath(entryName)];
            if (ze != null) return ze;
            foreach (ZipEntry entry in zip.Entries)
            {
                if (string.Compare(XmlFormatter.GetStandardPath(entry.FileName), entryName, true) == 0) return entry;
            }
            return null;
        }

        /// <summary>
        /// A missing file returns silently and leaves doc as it was. Passing the path as srcZipFile
        /// makes content entries virtual paths rather than extracted files.
        /// </summary>
        public static void Load(IXmlZipable doc, string zipFile, IList<IXmlZipStoreAgent> agents = null, IXmlFormatter fmter = null)
        {
            if (!File.Exists(zipFile)) return;

            using (FileStream zipStream = File.OpenRead(zipFile))
            {
                Load(doc, zipStream, zipFile, agents, fmter);
            }
        }

        /// <summary>
        /// Any failure, including a missing XML entry or malformed XML, is logged at debug level
        /// and yields null.
        /// </summary>
        public static XmlDocument LoadSerializedXml(Stream zipStream)
        {
            try
            {
                using (ZipFile zip = ZipFile.Read(zipStream))
                {
                    ZipEntry xmlEntry = FindEntry(zip, SerializedXmlFile);
                    if (xmlEntry == null) LogXml.LogAndThrowException("No serialized xml file found.");
                    using (Stream stream = xmlEntry.OpenReader())
                    {
                        XmlDocument xml = new XmlDocument();
                        xml.Load(stream);
                        return xml;
                    }
                }
            }
            catch (Exception x)
            {
                LogXml.LogDebug(x);
                return null;
            }
        }

        public static XmlDocument LoadSerializedXml(string zipFile)
        {
            if (!File.Exists(zipFile)) return null;
            using (FileStream zipStream = File.OpenRead(zipFile))
            {
                return LoadSerializedXml(zipStream);
            }
        }
        // zipStream may be closed after this call.
        public static IXmlZipSubContents LoadSubContents(string zipFile, IList< IXmlZipStoreAgent> agents)
        {
            if (!File.Exists(zipFile)) return null;
            using (FileStream zipStream = File.OpenRead(zipFile))
            {
                return LoadSubContents(zipStream, agents);
            }
        }
        // zipStream may be closed after this call.
        public static IXmlZipSubContents LoadSubContents(Stream zipStream, IList<IXmlZipStoreAgent> agents)
        {
            if (zipStream == null || agents == null) throw new ArgumentNullException();

            IXmlZipSubContents subContents = XmlableFactory.CreateXmlZipSubContents();
            Load(null, subContents, string.Empty, zipStream, string.Empty, agents, null);
            return subContents;
        }

        /// <summary>
        /// Agents are asked with a null document. Their entries then replace same-named entries in
        /// the existing archive, which is saved in place.
        /// </summary>
        public static bool SaveSubContents(string zipFile, IXmlZipSubContents cnts, IList<IXmlZipStoreAgent> agents)
        {
            if (cnts == null || agents == null) throw new ArgumentNullException();

            List<XmlZipSubFileInfo> subFiles = new List<XmlZipSubFileInfo>();
            foreach (IXmlZipStoreAgent agent in agents)
                subFiles.AddRange(agent.SaveSubContents(null, cnts));

            return UpdateSubFiles(zipFile, subFiles, true);
        }

        /// <summary>
        /// Returns default(T) for a null container, a missing entry, or a value that fails the cast
        /// to T.
        /// </summary>
        public static T GetSubContent<T>(IXmlZipSubContents subContents, string entry)
        {
            if (subContents == null) return default(T);
            object o = subContents.GetSubContent(entry);
            if (o == null) return default(T);
            try
            {
                T ret = (T)o;
                return ret;
            }
            catch (Exception) { return default(T); }
        }
        public static void SetSubContent<T>(IXmlZipSubContents subContents, string entry, T obj)
        {
            if (subContents == null) return;
            subContents[entry] = obj;
        }

        /// <summary>
        /// Returns null when the stored value equals default(T), including when it is missing. The
        /// memory stream is flagged for cleanup, so the save step disposes it after writing.
        /// </summary>
        public static XmlZipSubFileInfo SaveSubXmlContent<T>(IXmlZipSubContents subContents, string entry, bool isContent, CompressionRank? cr = null) where T : IXmlable
        {
            T t = GetSubContent<T>(subContents, entry);
            if (object.Equals(t, default(T))) return null;
            Stream stream = XmlableFactory.CreateMemoryStream();
            IXmlFormatter fmt = XmlableFactory.CreateXmlFormatter();
            fmt.Serialize(stream, t);
            stream.Position = 0;
            XmlZipSubFileInfo info = new XmlZipSubFileInfo();
            info.Entry = entry;  // entry
            info.ForceEntry = true;
            info.FileStream = stream;
            info.NeedCleanUp = true;
            info.IsContent = isContent;
            info.CompressRank = cr;
            return info;
        }

        /// <summary>
        /// Deserialize errors propagate. A null result or a result that is not a T gives false and
        /// stores nothing.
        /// </summary>
        public static bool LoadSubXmlContent<T>(IXmlZipSubContents subContents, Stream stream, string entry) where T : IXmlable
        {
            if (stream == null) return false;
            IXmlFormatter fmt = XmlableFactory.CreateXmlFormatter();
            IXmlable obj = fmt.Deserialize(stream);
            try
            {
                T t = (T)obj;
                if (t == null) return false;
                SetSubContent<T>(subContents, entry, t);
                return true;
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// The writer is flushed but not disposed, because disposing it would close the memory
        /// stream the returned info still needs. An empty or missing string yields null.
        /// </summary>
        public static XmlZipSubFileInfo SaveSubStringContent(IXmlZipSubContents subContents, string entry, bool isContent, CompressionRank? cr = null)
        {
            string str = GetSubContent<string>(subContents, entry);
            if (string.IsNullOrEmpty(str)) return null;
            Stream stream = XmlableFactory.CreateMemoryStream();
            StreamWriter sw = new StreamWriter(stream); sw.Write(str); sw.Flush();
            stream.Position = 0;
            XmlZipSubFileInfo info = new XmlZipSubFileInfo();
            info.Entry = entry;  // entry
            info.ForceEntry = true;
            info.FileStream = stream;
            info.NeedCleanUp = true;
            info.IsContent = isContent;
            info.CompressRank = cr;
            return info;
        }

        public static bool LoadSubStringContent(IXmlZipSubContents subContents, Stream stream, string entry)
        {
            if (stream == null) return false;
            string str;
            // Disposing the reader also closes the caller's stream. An empty text gives false and
            // stores nothing.
            using (StreamReader sr = new StreamReader(stream)) { str = sr.ReadToEnd(); }
            if (string.IsNullOrEmpty(str)) return false;
            SetSubContent<string>(subContents, entry, str);
            return true;
        }

        /// <summary>
        /// Content entries must match by name, uncompressed size and CRC in both directions;
        /// directories and non-content entries are ignored. With compareXmlContent, the XML entries
        /// are then compared byte by byte. If either archive lacks that entry, the byte check is
        /// skipped and the other checks decide.
        /// </summary>
        public static bool AreDocumentSame(ZipFile zf1, ZipFile zf2, bool compareXmlContent = true)
        {
            if (zf1 == null || zf2 == null) return false;
            foreach (ZipEntry Z1 in zf1.Entries)
            {
                if (Z1.IsDirectory || Z1.Comment == NonContentComment) continue;
                ZipEntry Z2 = zf2[Z1.FileName];
                if (Z2 == null) return false;
                if (!(Z1.UncompressedSize == Z2.UncompressedSize)) return false;
                if (!(Z1.Crc == Z2.Crc)) return false;
            }
            foreach (ZipEntry Z2 in zf2.Entries)  // for missing entry
            {
                if (Z2.IsDirectory || Z2.Comment == NonContentComment) continue;
                ZipEntry Z1 = zf1[Z2.FileName];
                if (Z1 == null) return false;
            }
            if (compareXmlContent)
            {
                ZipEntry Z1 = zf1[SerializedXmlFile];
                ZipEntry Z2 = zf2[SerializedXmlFile];
                if (Z1 != null && Z2 != null)
                {
                    using (Stream xmlSrc1 = Z1.OpenReader())
                    {
                        using (Stream xmlSrc2 = Z2.OpenReader())
                        {
                            return AreStreamSame(xmlSrc1, xmlSrc2);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The per-read byte counts must match as well as the bytes. A zero-length seekable stream
        /// gets a zero-size buffer; Read then returns 0 and the loop ends with true.
        /// </summary>
        private static bool AreStreamSame(Stream stream1, Stream stream2)
        {
            if (stream1 == null || stream2 == null) return false;
            if (stream1.CanSeek && stream2.CanSeek && stream1.Length != stream2.Length) return false;
            
            int bufferSize = stream1.CanSeek ? Math.Min((int)stream1.Length, 8192) : 8192;

            byte[] buffer1 = new byte[bufferSize];
            byte[] buffer2 = new byte[bufferSize];

            int bytesRead;
            do
            {
                bytesRead = stream1.Read(buffer1, 0, buffer1.Length);
                int bytesRead2 = stream2.Read(buffer2, 0, buffer2.Length);
                if (bytesRead != bytesRead2) return false; // one fast than the other
                for (int i = 0; i < bytesRead; i++)
                {
                    if (buffer1[i] != buffer2[i]) return false;
                }
            } while (bytesRead != 0);

            return true;
        }

        /// <summary>
        /// Any read or parse failure counts as different.
        /// </summary>
        public static bool AreDocumentSame(Stream zipStream1, Stream zipStream2, bool compareXmlContent = true)
        {
            try
            {
                using (ZipFile zf1 = ZipFile.Read(zipStream1))
                {
                    using (ZipFile zf2 = ZipFile.Read(zipStream2))
                    {
                        return AreDocumentSame(zf1, zf2, compareXmlContent);
                    }
                }
            } catch { return false; }
        }

        /// <summary>
        /// Identical path strings return true without opening anything. Two missing files count as
        /// the same, and one missing file as different.
        /// </summary>
        public static bool AreDocumentSame(string zipFile1, string zipFile2, bool compareXmlContent = true)
        {
            if (zipFile1 == zipFile2) return true;
            bool f1 = File.Exists(zipFile1);
            bool f2 = File.Exists(zipFile2);
            if (f1 && f2)
            {
                try
                {
                    using (FileStream fs1 = File.OpenRead(zipFile1))
                    {
                        using (FileStream fs2 = File.OpenRead(zipFile2))
                        {
                            return AreDocumentSame(fs1, fs2, compareXmlContent);
                        }
                    }
                }
                catch (Exception) { return false; }
            }
            return (f1 == f2);
        }

        /// <summary>
        /// Combines content entries' CRCs in archive order into one CRC32 over their concatenated
        /// data, and sums their sizes. Directories and non-content entries are left out. Always
        /// returns true.
        /// </summary>
        public static bool GetDocumentCRC(ZipFile zf, out long contentSize, out int crc)
        {
            long totalSize = 0;
            Ionic.Crc.CRC32 crcc = new Ionic.Crc.CRC32();
            foreach (ZipEntry entry in zf.Entries)
            {
                if (entry.IsDirectory || entry.Comment == NonContentComment) continue;
                totalSize += entry.UncompressedSize;
                crcc.Combine(entry.Crc, (int)entry.UncompressedSize);
            }
            contentSize = totalSize;
            crc = crcc.Crc32Result;
            return true;
        }

        /// <summary>
        /// On failure both outputs stay zero, the error is logged, and the result is false.
        /// </summary>
        public static bool GetDocumentCRC(Stream zipStream, out long contentSize, out int crc)
        {
            contentSize = 0;
            crc = 0;
            try
            {
                using (ZipFile zf = ZipFile.Read(zipStream))
                {
                    return GetDocumentCRC(zf, out contentSize, out crc);
                }
            }
            catch (Exception x) { LogXml.LogError(x); return false; }
        }

        public static bool GetDocumentCRC(string zipFile, out long contentSize, out int crc)
        {
            contentSize = 0;
            crc = 0;
            if (!File.Exists(zipFile)) return false;
            using (FileStream fs1 = File.OpenRead(zipFile))
            {
                return GetDocumentCRC(fs1, out contentSize, out crc);
            }
        }

        /// <summary>
        /// Lists every entry name, directories and non-content included. A read failure is logged
        /// and returns whatever was collected before it.
        /// </summary>
        public static IList<string> GetAllEntries(Stream zipStream)
        {
            List<string> list = new List<string>();
            try
            {
                using (ZipFile zf = ZipFile.Read(zipStream))
                {
                    foreach (ZipEntry ze in zf.Entries)
                    {
                        list.Add(ze.FileName);
                    }
                }
            }
            catch (Exception x) { LogXml.LogError(x); }
            return list;
        }

        /// <summary>
        /// Uses an exact-name lookup, unlike FindEntry. Returns null when the entry is absent or
        /// reading fails.
        /// </summary>
        public static Stream LoadSubContent(Stream zipStream, string entry)
        {
            try
            {
                using (ZipFile zipFile = ZipFile.Read(zipStream))
                {
                    if (!zipFile.ContainsEntry(entry)) return null;
                    ZipEntry ze = zipFile[entry];
                    return ze.OpenReader();
                }
            }
            catch (Exception x) { LogXml.LogError(x); return null; }
        }

        public static IXmlable LoadSubContentObject(string zipFile, string entry)
        {
            if (!File.Exists(zipFile)) return null;
            try
            {
                using (FileStream fs = File.OpenRead(zipFile))
                {
                    return LoadSubContentObject(fs, entry);
                }
            }
            catch (Exception x) { LogXml.LogError("LoadSubContentObject exception", x); }
            return null;
        }

        /// <summary>
        /// Deserializes a single entry with a fresh formatter. Any failure is logged and yields
        /// null.
        /// </summary>
        public static IXmlable LoadSubContentObject(Stream zipStream, string entry)
        {
            if (zipStream == null) return null;
            
            try
            {
                using (Stream stream = LoadSubContent(zipStream, entry))
                {
                    if (stream == null) return null;
                    IXmlFormatter fmt = XmlableFactory.CreateXmlFormatter();
                    return fmt.Deserialize(stream);
                }
            }
            catch (Exception x) { LogXml.LogError("LoadSubContentObject exception", x); }
            return null;
        }

        /// <summary>
        /// Returns the entry's text, or null when the file or entry is missing or reading fails.
        /// </summary>
        public static string LoadSubContentString(string zipFile, string entry)
        {
            if (!File.Exists(zipFile)) return null;
            try
            {
                using (FileStream fs = File.OpenRead(zipFile))
                {
                    using (Stream stream = LoadSubContent(fs, entry))
                    {
                        using (StreamReader sr = stream == null ? null : new StreamReader(stream))
                        {
                            return sr == null ? null : sr.ReadToEnd();
                        }
                    }
                }
            }
            catch (Exception x) { LogXml.LogError("LoadSubFileXmlable exception", x); }
            return null;
        }

        /// <summary>
        /// UpdateEntry adds or replaces the entry. The non-content comment is set only when
        /// isContent is false, and the archive is saved back to the same path. Errors are logged
        /// and give false.
        /// </summary>
        public static bool UpdateSubContent(string zipFile, string entry, Stream entryData, bool isContent, CompressionRank? cr = null)
        {
            try
            {
                using (ZipFile zipFile2 = ZipFile.Read(zipFile))
                {
                    ZipEntry ze = zipFile2.UpdateEntry(entry, entryData);
                    if (ze == null) return false;
                    if (cr != null) ze.CompressionLevel = (CompressionLevel)cr.Value;
                    if (!isContent) ze.Comment = NonContentComment;
                    zipFile2.Save(zipFile);
                    return true;
                }
            }
            catch (Exception x) { LogXml.LogError(x); return false; }
        }

        public static bool UpdateSubContent(string zipFile, string entry, string entryDataFile, bool isContent, CompressionRank? cr = null)
        {
            if (!File.Exists(zipFile)) return false;
            // Opening entryDataFile happens outside UpdateSubContent's try block, so a missing
            // data file throws instead of returning false.
            using (FileStream fs = File.OpenRead(entryDataFile))
            {
                return UpdateSubContent(zipFile, entry, fs, isContent, cr);
            }
        }

        public static bool UpdateSubContentObject(string zipFile, string entry, IXmlable xmlObj, bool isContent, CompressionRank? cr = null)
        {
            using (Stream stream = XmlableFactory.CreateMemoryStream())
            {
                IXmlFormatter fmt = XmlableFactory.CreateXmlFormatter();
                fmt.Serialize(stream, xmlObj);
                stream.Position = 0;
                return UpdateSubContent(zipFile, entry, stream, isContent, cr);
            }
        }

        public static bool UpdateSubContentString(string zipFile, string entry, string str, bool isContent, CompressionRank? cr = null)
        {
            using (Stream stream = XmlableFactory.CreateMemoryStream())
            {
                using (StreamWriter sw = new StreamWriter(stream))
                {
                    sw.Write(str);
                    sw.Flush();
                    // Rewinds after flushing so the whole string is read into the entry.
                    stream.Position = 0;
                    return UpdateSubContent(zipFile, entry, stream, isContent, cr);
                }
            }
        }

        /// <summary>
        /// Returns false when the entry is absent or when reading or saving fails.
        /// </summary>
        public static bool RemoveSubContent(string zipFile, string entry)
        {
            try
            {
                using (ZipFile zipFile2 = ZipFile.Read(zipFile))
                {
                    if (!zipFile2.ContainsEntry(entry)) return false;
                    zipFile2.RemoveEntry(entry);
                    zipFile2.Save(zipFile);
                    return true;
                }
            }
            catch (Exception x) { LogXml.LogError(x); return false; }
        }

        private static UnzipPathResolver _defUnzipPathResolver;
        public static UnzipPathResolver DefUnzipPathResolver 
        {
            get { return _defUnzipPathResolver; }
            set { _defUnzipPathResolver = value; }
        }

        /// <summary>
        /// Extracts the entry named by a virtual path into baseFolder and returns the real file
        /// path. A path without the separator comes back unchanged. Example:
        /// "c:\p\t.zip/:/sub/x.jpg/:/true" yields entry "sub/x.jpg". The destination is created
        /// before the archive is opened, so a failed open leaves an empty file and returns zipPath.
        /// </summary>
        public static string UnzipAsFileResolver(string zipPath, string baseFolder)
        {
            // Unzip("c:\path1\path2\tymet.zip/:/bitmapsubpath/xxx.jpg/:/true")
            int backSepPos = zipPath.IndexOf("/:/");
            if (backSepPos < 0) return zipPath;
            if (string.IsNullOrEmpty(baseFolder)) throw new XmlableException("baseFolder is empty.");
            string entry = zipPath.Substring(backSepPos + "/:/".Length);
            backSepPos = entry.IndexOf("/:/");
            if (backSepPos > 0) entry = entry.Substring(0, backSepPos);

            string path = GetUnZipTargetPath(baseFolder, entry);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            {
                using (Stream fsDest = XmlZip.OpenWrite(path))
                {
                    using (Stream zipStream = XmlZip.OpenZipPath(zipPath))
                    {
                        if (zipStream == null) return zipPath;
                        XmlZip.CopyStream(zipStream, fsDest);
                    }
                }
            }
            return path;
        }

        /// <summary>
        /// Appends the base folder as a fourth segment. Example: "a.zip/:/x.png/:/true" with "C:\b"
        /// becomes "a.zip/:/x.png/:/true/:/C:\b". A path already ending with that folder is
        /// returned unchanged.
        /// </summary>
        public static string UnzipVirtualFileResolver(string zipPath, string baseFolder)
        {
            if (string.IsNullOrEmpty(zipPath) || string.IsNullOrEmpty(baseFolder)) return zipPath;
            if (XmlZip.IsZipVirtualPath(zipPath) && !zipPath.EndsWith(baseFolder))
                return zipPath + "/:/" + baseFolder;
            return zipPath;
        }

        public static string GetZipPathExtension(string zipPath)
        {
            bool zipped;
            string zipFile;
            string entry;
            string baseFolder;
            if (!GetZipPaths(zipPath, out zipFile, out entry, out zipped, out baseFolder))
                return Path.GetExtension(zipPath);
            return Path.GetExtension(entry);
        }

        public static string GetZipPathFileName(string zipPath)
        {
            bool zipped;
            string zipFile;
            string entry;
            string baseFolder;
            if (!GetZipPaths(zipPath, out zipFile, out entry, out zipped, out baseFolder))
                return Path.GetFileName(zipPath);
            return Path.GetFileName(entry);
        }

        public static string GetZipPathBaseFolder(string zipPath)
        {
            bool zipped;
            string zipFile;
            string entry;
            string baseFolder;
            GetZipPaths(zipPath, out zipFile, out entry, out zipped, out baseFolder);
            return baseFolder;
        }

        private static string[] _zipSeps = new string[] { "/:/" };
        /// <summary>
        /// Needs at least three non-empty segments. Example: "c:\a.zip/:/img/x.png/:/true/:/C:\b"
        /// gives archive "c:\a.zip", entry "img/x.png", zipped true and base folder "C:\b". The
        /// flag must be exactly lowercase "true", and segments after the fourth are ignored.
        /// </summary>
        public static bool GetZipPaths(string zipPath, out string zipFile, out string entry, out bool zipped, out string baseFolder)
        {
            if (string.IsNullOrEmpty(zipPath)) { zipped = false; zipFile = entry = baseFolder = string.Empty; return false; }

            // Unzip("c:\path1\path2\tymet.zip/:/rObj1.bmp.broz/:/True")
            string[] ss = zipPath.Split(_zipSeps, StringSplitOptions.RemoveEmptyEntries);

            if (ss.Length < 3) { zipped = false; zipFile = entry = baseFolder = string.Empty; return false; }
            zipFile = ss[0];
            entry = ss[1];
            zipped = ss[2] == "true";
            baseFolder = ss.Length >= 4 ? ss[3] : string.Empty;

            return true;
        }

        /// <summary>
        /// The separator must appear after the first character, so a path starting with it is not
        /// treated as virtual.
        /// </summary>
        public static bool IsZipVirtualPath(string zipPath)
        {
            return zipPath != null && (zipPath.IndexOf("/:/") > 0);
        }

        /// <summary>
        /// Checks only that the archive file exists, not that the entry is in it.
        /// </summary>
        public static bool ZipPathExists(string zipPath)
        {
            if (string.IsNullOrEmpty(zipPath)) return false;
            int backSepPos = zipPath.IndexOf("/:/");
            if (backSepPos < 0) return File.Exists(zipPath);
            return File.Exists(zipPath.Substring(0, backSepPos));
        }

        internal static Stream OpenExclusive(string path) {
            try { return File.Open(path, FileMode.Open, FileAccess.Read, FileShare.None); }
            catch { return null; }
        }
        /// <summary>
        /// A non-virtual path opens the plain file. For a virtual path, the archive and its file
        /// stream are registered with the returned StreamDeco through AddCloseAfter instead of
        /// being disposed here. A missing entry disposes both and returns null, and any exception
        /// also yields null.
        /// </summary>
        public static Stream OpenZipPath(string zipPath)
        {
            try
            {
                bool zipped;
                string zipFile;
                string entry;
                string baseFolder;
                if (!GetZipPaths(zipPath, out zipFile, out entry, out zipped, out baseFolder))
                    return File.OpenRead(zipPath);

                Stream fs = File.OpenRead(zipFile);
                System.IO.Compression.ZipArchive fz = new System.IO.Compression.ZipArchive(fs);
                var ze = FindEntry(fz, entry);
                if (ze == null) { fz.Dispose(); fs.Dispose(); return null; }
                StreamDeco sd = new StreamDeco(ze.Open());
                sd.AddCloseAfter(fz);
                sd.AddCloseAfter(fs);
                return sd;
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// Clears a read-only attribute first, ignoring failures, then creates or truncates the
        /// file for writing.
        /// </summary>
        public static Stream OpenWrite(string file)
        {
            try
            {
                FileAttributes attr = File.Exists(file) ? File.GetAttributes(file) : FileAttributes.Normal;
                if (attr.HasFlag(FileAttributes.ReadOnly)) File.SetAttributes(file, attr & unchecked((FileAttributes)(~FileAttributes.ReadOnly)));
            }
            catch (Exception) { }
            return File.Open(file, FileMode.Create, FileAccess.Write);
        }

        public static void CopyStream(Stream src, Stream dest)
        {
            // Sizes the buffer to the remaining bytes, at most 4096. A seekable source already at
            // its end gets a zero-size buffer and copies nothing.
            int bufferSize = src.CanSeek ? Math.Min((int)(src.Length - src.Position), 4096) : 4096;

            byte[] buffer = new byte[bufferSize];

            int bytesRead;
            do
            {
                bytesRead = src.Read(buffer, 0, buffer.Length);
                dest.Write(buffer, 0, bytesRead);
            } while (bytesRead != 0);
        }

        /// <summary>
        /// Draws names until one matches neither a file nor a folder. An exception ends the loop
        /// and returns the last candidate, or null.
        /// </summary>
        public static string GetRandomDir(string parentDir, string prefix)
        {
            string tmpdir = null;
            try
            {
                while (tmpdir == null || Directory.Exists(tmpdir) || File.Exists(tmpdir))
                    tmpdir = Path.Combine(parentDir, prefix + XmlZip.CreateRandomPathName());
            }
            catch {}
            return tmpdir;
        }
        public static string CreateRandomPathName()
        {
            // Takes 8 Base64 characters from a new GUID's 16 bytes and replaces '+' and '/' so the
            // result is valid in file names.
            string str = Convert.ToBase64String(Guid.NewGuid().ToByteArray()).Substring(0, 8);
            str = str.Replace('+', '-');
            str = str.Replace('/', '_');
            return str;
        }

        /// <summary>
        /// With checkWrite, the folder and file are created with CreateNew, which reserves the name
        /// and proves it is writable. If that fails, Path.GetTempFileName creates and returns a
        /// file in the system temp folder instead. The extension should include its dot, as
        /// Path.GetExtension gives it.
        /// </summary>
        public static string GetRandomFile(string parentDir, string prefix, string suffix, string extension, bool checkWrite)
        {
            string tmpfile = null;
            try
            {
                while (tmpfile == null || Directory.Exists(tmpfile) || File.Exists(tmpfile))
                    tmpfile = Path.Combine(parentDir, prefix + CreateRandomPathName() + suffix + extension);
            }
            catch { }
            if (!checkWrite) return tmpfile;
            try
            {
                Directory.CreateDirectory(parentDir);
                using (File.Open(tmpfile, FileMode.CreateNew, FileAccess.ReadWrite)) { }
                return tmpfile;
            }
            catch { }
            return Path.GetTempFileName();
        }
    }
}
