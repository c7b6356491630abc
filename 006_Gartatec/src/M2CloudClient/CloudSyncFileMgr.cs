/*
 * Manages a folder of zipped documents of type D that each carry a cloud sync meta record, and
 * keeps an in-memory list of their metas (M) in step with the files. ReloadFiles scans the folder
 * and rebuilds the list. NewFile, SaveFile, ImportFile, DeleteFile and RemoveFile change files on
 * disk, then update the list and raise FilesChanged. XmlZip reads and writes go through GetAgents,
 * so the file-name-as-id meta agent takes part and a stored meta Id matches the file name. Because
 * a file's id is its name without FileExt, Folder and FileExt must be set before most calls, and
 * the last sync time is kept in info.xml in the same folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;

using Gartatec.Xmlable;
using Gartatec.M2CloudData;

namespace Gartatec.M2CloudClient
{
    /// <summary>
    /// Subclasses decide how documents and metas are created; everything else about file and list
    /// bookkeeping is shared here.
    /// </summary>
    abstract class CloudSyncFileMgr<M, D>
        where M : ICloudSyncMetas
        where D : IXmlZipable
    {
        public CloudSyncFileMgr(IList<IXmlZipStoreAgent> agents, string fileExt)
        {
            _agents = agents;
            _fileExt = fileExt;
        }

        /// <summary>
        /// Builds a new list on each call: the configured agents (none when null), plus the shared
        /// file-name-as-id meta agent, added once if it is not already present.
        /// </summary>
        private List<IXmlZipStoreAgent> GetAgents()
        {
            List<IXmlZipStoreAgent> comb = new List<IXmlZipStoreAgent>();
            if (_agents != null)
                comb.AddRange(_agents);
            if (!comb.Contains(CloudSyncMetaStoreClient.CloudSyncMetaStoreAgent))
                comb.Add(CloudSyncMetaStoreClient.CloudSyncMetaStoreAgent);
            return comb;
        }

        public string Folder
        {
            get { return _folder; }
            // A new non-empty path creates the directory at once; setting the same value, or an
            // empty one, creates nothing.
            set
            {
                if (_folder == value)
                    return;

                _folder = value;
                if (String.IsNullOrEmpty(_folder))
                    return;
                Directory.CreateDirectory(_folder);
            }
        }
        public string FileExt { get { return _fileExt; } set { _fileExt = value; } }
        public DateTime? LastSyncTime
        {
            get
            {
                return _lastSyncTime;
            }
            // Assigning writes info.xml at once, also when the value is null, in which case the
            // attribute is left out.
            set
            {
                _lastSyncTime = value;
                SaveXmlInfo();
            }
        }
        protected string XmlInfoPath { get { return Path.Combine(Folder, "info.xml"); } }
        /// <summary>
        /// Resets the sync time to null first, so a missing info.xml, an empty document or any read
        /// error all leave it null. Exceptions, including a null Folder hit by XmlInfoPath, are
        /// swallowed.
        /// </summary>
        protected void LoadXmlInfo()
        {
            try
            {
                _lastSyncTime = null;
                if (!File.Exists(XmlInfoPath))
                    return;
                XmlDocument doc = new XmlDocument();
                doc.Load(XmlInfoPath);
                XmlElement root = doc.DocumentElement;
                if (root == null) return;

                _lastSyncTime = root.GetAttributeAsDateTime("lastSyncTime");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rewrites info.xml from scratch with a single Root element; any failure is ignored, so
        /// the sync time may not be stored.
        /// </summary>
        protected void SaveXmlInfo()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlElement root = doc.CreateElement("Root");
                doc.AppendChild(root);
                if (_lastSyncTime.HasValue)
                    root.SetAttribute("lastSyncTime", _lastSyncTime.Value);
                doc.SaveXmlFile(XmlInfoPath);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The list is cleared before FileExt is checked, so a throw here leaves the manager empty.
        /// The disk is scanned outside the lock, only the rebuilt list is filled under it, and
        /// FilesChanged fires once at the end.
        /// </summary>
        public virtual void ReloadFiles()
        {
            LoadXmlInfo();

            lock (_files)
            {
                _readOnlyFiles = null;
                _files.Clear();
            }

            if (String.IsNullOrEmpty(FileExt))
            {
                throw new CloudDataException("IM2Client.ProjectFileExtension has not been initialized");
            }

            DirectoryInfo info = Directory.CreateDirectory(Folder);
            int extLen = FileExt.Length;

            List<FileInfo> files = new List<FileInfo>();

            // The wildcard search can also return files whose extension only starts with FileExt,
            // such as ".abcd" for "*.abc". Comparing lengths with FileInfo.Extension, which
            // includes the dot, drops those, assuming FileExt also carries its leading dot as
            // GetFilePath's id + FileExt suggests.
            foreach (FileInfo fi in info.GetFiles("*" + FileExt, SearchOption.TopDirectoryOnly))
            {
                if (fi.Extension.Length != extLen)
                {
                    continue;
                }
                files.Add(fi);
            }

            // Files are loaded newest-written first.
            files.Sort(new FileWriteTimeComparer());

            lock (_files)
            {
                _readOnlyFiles = null;

                foreach (FileInfo fi in files)
                {
                    try
                    {
                        if (fi.Extension.Length != FileExt.Length)
                        {
                            continue;
                        }

                        M meta = LoadFileMetas(fi.FullName);
                        // A file whose metas cannot be read is moved into the Damaged subfolder
                        // instead of being listed.
                        if (meta == null)
                        {
                            MoveDamaged(fi);
                            continue;
                        }

                        // BinarySearch returns the bitwise complement of the insertion point when
                        // no equal entry exists. With the descending comparer, a meta modified at
                        // 10:00 is placed before one modified at 09:00, so the list built here
                        // runs newest ModifiedTime first.
                        int index = _files.BinarySearch(meta, MetasModifiedTimeComparer.Instance);
                        if (index < 0)
                            index = ~index;
                        _files.Insert(index, meta);
                    }
                    catch (Exception err)
                    {
                        // One bad file is logged and skipped without stopping the scan.
                        LogCldClient.LogError(err);
                    }
                }
            }

            OnFilesChanged();
        }

        /// <summary>
        /// Moves a file to Folder\Damaged and appends 1, 2, ... to the whole name on clashes, so
        /// "a.ext" becomes "a.ext1" when "a.ext" is already there. The in-memory sync time is
        /// cleared without writing info.xml, and any failure leaves the file where it was.
        /// </summary>
        private void MoveDamaged(FileInfo fi)
        {
            try
            {
                string folder = Path.Combine(Folder, "Damaged");
                Directory.CreateDirectory(folder);
                string movePath = Path.Combine(folder, Path.GetFileName(fi.FullName));
                string candidate = movePath;
                int n = 1;
                while (File.Exists(candidate))
                {
                    candidate = movePath + n.ToString();
                    n++;
                }
                File.Move(fi.FullName, candidate);
                _lastSyncTime = null;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 32 hex digits without dashes, used both as the file name and as the meta Id.
        /// </summary>
        public virtual string CreateNewFileId()
        {
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Returns an empty string while Folder is unset, which ImportFile checks for; the id is
        /// used as given, without trimming.
        /// </summary>
        public virtual string GetFilePath(string id)
        {
            if (String.IsNullOrEmpty(Folder))
                return String.Empty;
            return Path.Combine(Folder, id + FileExt);
        }

        public abstract D CreateDocument();

        public abstract M CreateMetas(string id);
        public abstract M CreateMetas(IXmlZipSubContents cnts);

        /// <summary>
        /// Returns a cached read-only copy that is rebuilt after a change resets _readOnlyFiles to
        /// null; a snapshot a caller already holds does not show later changes.
        /// </summary>
        public IList<M> Files
        {
            get
            {
                lock (_files)
                {
                    if (_readOnlyFiles != null)
                        return _readOnlyFiles;
                    _readOnlyFiles = new List<M>(_files).AsReadOnly();
                    return _readOnlyFiles;
                }
            }
        }

        /// <summary>
        /// Scans the list in order; the argument is trimmed and compared case-insensitively, so "
        /// ABC " finds a meta whose Id is "abc".
        /// </summary>
        public M Find(string id)
        {
            if (String.IsNullOrEmpty(id))
                return default(M);

            lock (_files)
            {
                foreach (M m in _files)
                {
                    if (String.Compare(id.Trim(), m.CloudSyncMeta.Id, true) == 0)
                        return m;
                }
            }

            return default(M);
        }

        /// <summary>
        /// Uses the given id or a new GUID, sets up fresh metas and writes the document to disk
        /// through SaveFile, which then replaces doc.SubContents with the tracked metas read back
        /// from the file.
        /// </summary>
        public D NewFile(string name, string id = null)
        {
            D doc = CreateDocument();

            M metas = CreateMetas(String.IsNullOrEmpty(id) ? CreateNewFileId() : id);

            InitCloudMetas(metas.CloudSyncMeta);
            metas.CloudSyncMeta.Name = name;
            doc.SubContents = metas;

            SaveFile(doc);

            return doc;
        }

        /// <summary>
        /// Revision 0 marks a file that has never been synced, and DeleteFile relies on that to
        /// remove such files outright. Creator and modifier are both the current client id, times
        /// are UTC, and IsModified is set.
        /// </summary>
        public virtual void InitCloudMetas(ICloudSyncMeta meta)
        {
            meta.Revision = 0;
            meta.Creator = M2Client.Instance.M2Id;
            meta.CreatedTime = DateTime.UtcNow;
            meta.Modifier = M2Client.Instance.M2Id;
            meta.ModifiedTime = DateTime.UtcNow;
            meta.IsModified = true;
        }

        /// <summary>
        /// A null or empty id yields default; otherwise a new document from CreateDocument is
        /// filled through the ref overload, whose bool result is not used.
        /// </summary>
        public D LoadFile(string id)
        {
            if (String.IsNullOrEmpty(id))
                return default(D);

            D doc = CreateDocument();
            LoadFile(id, ref doc);
            return doc;
        }

        /// <summary>
        /// Loads the whole document, then attaches the tracked metas. A file not yet in the list is
        /// logged and its metas are read from disk and added. If it has none, fresh ones from
        /// InitCloudMetas are appended at the end of the list, outside the ModifiedTime order that
        /// ReloadFiles builds.
        /// </summary>
        public bool LoadFile(string id, ref D doc)
        {
            if (String.IsNullOrEmpty(id) || doc == null)
                return false;

            if (String.IsNullOrEmpty(doc.XmlZipBaseFolder))
            {
                throw new CloudDataException(@"XmlZipBaseFolder has not been set. For Model,
                                                use events to initialize IXmlZipable.XmlZipBaseFolder.
                                                for Model, the event is Shape.Factory.ModelCreated.
                                                for product,  Product.Factory.ProductDBCreated.");
            }
            List<IXmlZipStoreAgent> agents = GetAgents();

            LoadDocInner(doc, GetFilePath(id), agents);

            M metas = Find(id);
            if (metas == null)
            {
                LogCldClient.LogError("loading a file which Cloud metas has not been load.");
                metas = UpdateMetasFromFile(id);
                if (metas == null)
                {
                    metas = CreateMetas(id);
                    InitCloudMetas(metas.CloudSyncMeta);
                    lock (_files)
                    {
                        _readOnlyFiles = null;
                        _files.Add(metas);
                    }

                    OnFilesChanged();
                }
            }

            // The tracked metas from the list are assigned as the document's sub-contents,
            // replacing what the load produced.
            doc.SubContents = metas;

            return true;
        }

        protected virtual void LoadDocInner(D doc, string file, List<IXmlZipStoreAgent> agents)
        {
            XmlZip.Load(doc, file, agents);
        }

        /// <summary>
        /// The target id comes from the document's own sync meta, so a document without one gets a
        /// new GUID and therefore a new file. After XmlZip.Save, which also takes the optional
        /// backup path, the metas are read again from the written file so the list holds what the
        /// meta agent stored, then assigned back to the document. If that read fails, default(M) is
        /// assigned and true is still returned.
        /// </summary>
        public bool SaveFile(D doc, string backup = null)
        {
            if (doc == null)
                return false;

            // determine which file to save
            string id = null;
            ICloudSyncMeta syncMeta = CloudSyncMetaStore.GetCloudSyncMeta(doc.SubContents, false);
            if (syncMeta != null)
                id = syncMeta.Id;
            if (String.IsNullOrEmpty(id))
                id = CreateNewFileId();

            List<IXmlZipStoreAgent> agents = GetAgents();

            if (!XmlZip.Save(doc, GetFilePath(id), agents, backup, CompressionRank.Default))
                return false;

            M m = UpdateMetasFromFile(id);

            doc.SubContents = m;

            return true;
        }

        /// <summary>
        /// Returns the listed entry matching the document's meta Id, or default when the document
        /// or its meta is missing or the id is not listed.
        /// </summary>
        public M GetMetas(D doc)
        {
            if (doc == null)
                return default(M);

            ICloudSyncMeta syncModel = CloudSyncMetaStore.GetCloudSyncMeta(doc.SubContents, false);
            if (syncModel == null)
                return default(M);

            return Find(syncModel.Id);
        }

        /// <summary>
        /// Reads the metas from the file on disk. An entry that is already listed is updated with
        /// CopyFrom, so the same object stays in the list and is returned; otherwise the new metas
        /// are appended and FilesChanged is raised. Returns default when the file is absent or
        /// unreadable.
        /// </summary>
        public M UpdateMetasFromFile(string id)
        {
            string file = GetFilePath(id);
            if (!File.Exists(file))
                return default(M);

            M newMetas = LoadFileMetas(file);
            if (newMetas == null)
                return default(M);
            M currMetas = Find(id);
            if (currMetas != null)
            {
                currMetas.CopyFrom(newMetas);
            }
            else
            {
                currMetas = newMetas;
                lock (_files)
                {
                    _readOnlyFiles = null;
                    _files.Add(currMetas);
                }

                OnFilesChanged();
            }

            return currMetas;
        }

        /// <summary>
        /// dirty true stamps the current client and UTC time and marks the entry modified; false
        /// only clears IsModified; null leaves the flags alone. Only the meta sub-contents are
        /// rewritten, and only when both the file and its list entry exist.
        /// </summary>
        public bool SaveMetasToFile(string id, bool? dirty = true)
        {
            string file = GetFilePath(id);
            if (!File.Exists(file))
                return false;

            M m = Find(id);
            if (m == null)
                return false;

            if (dirty.HasValue)
            {
                m.CloudSyncMeta.IsModified = dirty.Value;
                if (dirty.Value)
                {
                    m.CloudSyncMeta.Modifier = M2Client.Instance.M2Id;
                    m.CloudSyncMeta.ModifiedTime = DateTime.UtcNow;
                }
            }

            return SaveFileMetas(file, m);
        }

        /// <summary>
        /// Reads only the sub-contents, not the whole document; a file without any gets empty ones
        /// so that CreateMetas still runs. The Id is always overwritten with the trimmed file name,
        /// whatever the stored meta says. Errors are logged and return default, which ReloadFiles
        /// treats as a damaged file.
        /// </summary>
        private M LoadFileMetas(string file)
        {
            if (!File.Exists(file))
                return default(M);

            try
            {
                List<IXmlZipStoreAgent> agents = GetAgents();
                IXmlZipSubContents cnts = XmlZip.LoadSubContents(file, agents);
                if (cnts == null)
                    cnts = XmlableFactory.CreateXmlZipSubContents();
                M meta = CreateMetas(cnts);
                meta.CloudSyncMeta.Id = Path.GetFileNameWithoutExtension(file).Trim();
                return meta;
            }
            catch (Exception err)
            {
                LogCldClient.LogError(err);
                return default(M);
            }
        }

        /// <summary>
        /// Needs an existing file and writes the metas as sub-contents with the same agent list as
        /// a full save.
        /// </summary>
        private bool SaveFileMetas(string file, M metas)
        {
            if (!File.Exists(file) || metas == null)
                return false;

            List<IXmlZipStoreAgent> agents = GetAgents();
            return XmlZip.SaveSubContents(file, metas, agents);
        }

        /// <summary>
        /// Turns the path into a full local path, strips trailing separators and upper-cases it, so
        /// "c:\data\" and "C:\Data" compare equal.
        /// </summary>
        static string NormalizePath(string path)
        {
            return Path.GetFullPath(new Uri(path).LocalPath)
                       .TrimEnd('\\', '/')
                       .ToUpperInvariant();
        }

        public M ImportFile(string source)
        {
            // The substring test rejects sources in Folder or any folder below it, such as
            // Damaged.
            string sourceDir = NormalizePath(Path.GetDirectoryName(source));
            if (sourceDir == null ||
                sourceDir.Contains(NormalizePath(Folder)))
                return default(M);

            if (!File.Exists(source))
                return default(M);

            using (FileStream fs = File.OpenRead(source))
            {
                return ImportFile(fs, Path.GetFileNameWithoutExtension(source));
            }
        }
        /// <summary>
        /// Copies the raw bytes into a new GUID-named file, then writes fresh metas into it:
        /// revision 0, marked modified, and named after the argument or, when no name is given,
        /// after the name stored in the copied file. The Id inside the copied metas is not kept,
        /// because LoadFileMetas takes the Id from the new file name. Returns the entry added by
        /// UpdateMetasFromFile.
        /// </summary>
        public M ImportFile(System.IO.Stream source, string name = null)
        {
            if (source == null)
                return default(M);

            string newId = CreateNewFileId();
            string target = GetFilePath(newId);
            if (String.IsNullOrEmpty(target))
                return default(M);

            using (FileStream fs = File.Create(target))
            {
                XmlZip.CopyStream(source, fs);
            }
                    
            ICloudSyncMeta meta = CloudFactory.Instance.CreateCloudSyncMeta();
            InitCloudMetas(meta);

            if (!String.IsNullOrEmpty(name))
            {
                meta.Name = name;
            }
            else
            {
                M m = LoadFileMetas(target);
                if (m != null)
                    meta.Name = m.CloudSyncMeta.Name;
            }

            CloudSyncMetaStore.SaveCloudSyncMeta(target, meta);

            M metas = UpdateMetasFromFile(newId);
            OnFilesChanged();
            return metas;
        }

        /// <summary>
        /// Refuses targets in Folder or its subfolders and, unless overwrite is true, existing
        /// files; File.Create truncates an existing target before the copy.
        /// </summary>
        public bool ExportFile(string id, string targetPath, bool overwrite = false)
        {
            string targetDir = NormalizePath(Path.GetDirectoryName(targetPath));
            if (targetDir == null ||
                targetDir.Contains(NormalizePath(Folder)))
                return false;

            if (!overwrite && File.Exists(targetPath))
                return false;

            using (FileStream fs = File.Create(targetPath))
            {
                return ExportFile(id, fs);
            }
        }

        /// <summary>
        /// Copies the stored zip byte for byte, sync meta included.
        /// </summary>
        public bool ExportFile(string id, System.IO.Stream target)
        {
            string source = GetFilePath(id);
            if (!File.Exists(source))
                return false;

            using (FileStream fs = File.OpenRead(source))
            {
                XmlZip.CopyStream(fs, target);
            }

            return true;
        }

        /// <summary>
        /// Handles three cases. For a conflict copy whose local counterpart is still listed, this
        /// entry's file is removed and the local file takes over its id and revision and is marked
        /// modified. If only the cloud counterpart is listed, that one loses its conflict fields
        /// and is flagged NeedUpdate before this entry is removed. Otherwise a never-synced file
        /// (revision 0) is removed outright, while a synced one is only flagged IsDeleted and stays
        /// listed. FilesChanged fires in finally, also on early false returns.
        /// </summary>
        public bool DeleteFile(string id)
        {
            M metas = Find(id);
            if (metas == null)
                return false;

            try
            {
                bool uploadNow = false;
                if (metas.CloudSyncMeta.ConflictedIndex != 0)
                {
                    // That means the file is conflict with another local file
                    M localMetas = Find(metas.CloudSyncMeta.ConfilctedLocalId);
                    M cloudMetas = Find(metas.CloudSyncMeta.ConflictedCloudId);

                    if (localMetas != null)
                    {
                        // delete the cloud version, 
                        //make the local file use the cloud file's id and upload immediately.
                        RemoveFile(metas.CloudSyncMeta.Id);

                        // The move does not clash because RemoveFile has just deleted the file at
                        // this target path; renaming the file and then the meta Id keeps
                        // GetFilePath(id) pointing at it.
                        File.Move(GetFilePath(localMetas.CloudSyncMeta.Id), GetFilePath(metas.CloudSyncMeta.Id));
                        localMetas.CloudSyncMeta.Id = metas.CloudSyncMeta.Id;
                        localMetas.CloudSyncMeta.Revision = metas.CloudSyncMeta.Revision;
                        localMetas.CloudSyncMeta.IsModified = true;
                        localMetas.CloudSyncMeta.ConflictedIndex = 0;
                        localMetas.CloudSyncMeta.ConflictedCloudId = null;
                        localMetas.CloudSyncMeta.ConfilctedLocalId = null;

                        // Stores the changed fields in the renamed file; the entry stays in the
                        // list under its new id.
                        SaveSyncMeta(localMetas.CloudSyncMeta);

                        uploadNow = true;
                    }
                    else if (cloudMetas != null)
                    {
                        // make local version as normal file
                        // mark it can be update to user

                        cloudMetas.CloudSyncMeta.ConflictedIndex = 0;
                        cloudMetas.CloudSyncMeta.ConflictedCloudId = null;
                        cloudMetas.CloudSyncMeta.ConfilctedLocalId = null;

                        cloudMetas.CloudSyncMeta.NeedUpdate = true;

                        SaveSyncMeta(cloudMetas.CloudSyncMeta);

                        RemoveFile(metas.CloudSyncMeta.Id);

                        uploadNow = true;
                    }
                }

                if (!uploadNow)
                {
                    if (metas.CloudSyncMeta.Revision == 0)
                    {
                        // remove now
                        if (!RemoveFile(metas.CloudSyncMeta.Id))
                            return false;
                    }
                    else
                    {
                        // mark deleted
                        metas.CloudSyncMeta.IsDeleted = true;
                        if (!SaveSyncMeta(metas.CloudSyncMeta))
                            return false;
                    }
                }
            }
            finally
            {
                OnFilesChanged();
            }

            return true;
        }

        /// <summary>
        /// Returns true when either the file or its entry existed, deletes whichever is present,
        /// and raises FilesChanged only when an entry was dropped.
        /// </summary>
        public bool RemoveFile(string id)
        {
            string file = GetFilePath(id);
            bool fileExist = File.Exists(file);
            M metas = Find(id);

            if (metas == null && !fileExist)
                return false;

            if (fileExist)
                File.Delete(file);

            if (metas != null)
            {
                lock (_files)
                {
                    _readOnlyFiles = null;
                    _files.Remove(metas);
                }
                OnFilesChanged();
            }

            return true;
        }

        /// <summary>
        /// Writes the meta into the file named by meta.Id; returns false when the meta is null or
        /// that file does not exist.
        /// </summary>
        public bool SaveSyncMeta(ICloudSyncMeta meta)
        {
            if (meta == null)
                return false;

            string file = GetFilePath(meta.Id);
            if (!File.Exists(file))
                return false;

            return CloudSyncMetaStore.SaveCloudSyncMeta(file, meta);
        }

        /// <summary>
        /// Handlers are held by the handler manager, and OnFilesChanged is only called after any
        /// lock on _files has been released.
        /// </summary>
        public event EventHandler FilesChanged
        {
            add { _FilesChangedMgr.AddHandler(value); }
            remove { _FilesChangedMgr.RemoveHandler(value); }
        }
        protected void OnFilesChanged()
        {
            _FilesChangedMgr.DeliverEvent(this, EventArgs.Empty);
        }

        IEventHandlerMgr _FilesChangedMgr = EventHandlerMgr.Create();

        #region Internal classes

        /// <summary>
        /// Orders files newest write time first; equal times compare as 0.
        /// </summary>
        class FileWriteTimeComparer : IComparer<FileInfo>
        {
            public int Compare(FileInfo x, FileInfo y)
            {
                if (x.LastWriteTime > y.LastWriteTime)
                    return -1;
                if (x.LastWriteTime == y.LastWriteTime)
                    return 0;
                return 1;
            }
        }

        /// <summary>
        /// Same descending order on ModifiedTime, used by the binary search in ReloadFiles. Because
        /// it is nested in the generic class, one instance is kept for each M and created on first
        /// use.
        /// </summary>
        class MetasModifiedTimeComparer : IComparer<M>
        {
            static MetasModifiedTimeComparer _instance;

            public static MetasModifiedTimeComparer Instance
            {
                get
                {
                    if (_instance == null)
                        _instance = new MetasModifiedTimeComparer();
                    return _instance;
                }
            }

            public int Compare(M lhs, M rhs)
            {
                DateTime a = lhs.CloudSyncMeta.ModifiedTime;
                DateTime b = rhs.CloudSyncMeta.ModifiedTime;

                if (a > b)
                    return -1;
                if (a == b)
                    return 0;
                return 1;
            }
        }
        #endregion

        protected string _folder;
        protected string _fileExt;
        /// <summary>
        /// May be null, in which case GetAgents uses only the meta agent.
        /// </summary>
        protected IList<IXmlZipStoreAgent> _agents;
        protected DateTime? _lastSyncTime;
        /// <summary>
        /// Every change to this list, each lookup in Find and each snapshot in Files happens under
        /// lock(_files).
        /// </summary>
        protected List<M> _files = new List<M>();
        /// <summary>
        /// Cached snapshot for Files, set to null together with each change to _files.
        /// </summary>
        protected IList<M> _readOnlyFiles = null;
    }
}
