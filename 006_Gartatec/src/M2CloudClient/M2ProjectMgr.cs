/*
 * Manages the local project files behind the IM2ProjectMgr interface by forwarding most calls to a
 * nested cloud-sync file manager typed for project metas and models. File changes reported by that
 * manager, and each successful archive, are raised to listeners as ProjectsChanged. The nested
 * manager supplies how models and metas are created, and it loads models inside a command manager
 * scope whose history it clears afterwards.
 */
using Gartatec.Fep.Model;
using Gartatec.M2CloudData;
using Gartatec.Xmlable;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Gartatec.M2CloudClient
{
    sealed class M2ProjectMgr : IM2ProjectMgr
    {
        PrjFileMgr _prjFileMgr = new PrjFileMgr();

        IEventHandlerMgr _ProjectsChangedMgr = EventHandlerMgr.Create();
        bool _projectsChangedEventEnabled = true;

        public M2ProjectMgr()
        {
            // Subscribed for this object's lifetime; each FilesChanged from the file manager
            // becomes a ProjectsChanged on this object.
            _prjFileMgr.FilesChanged += _prjFileMgr_FilesChanged;
        }

        public string FileExtension
        {
            get { return _prjFileMgr.FileExt; }
            set { _prjFileMgr.FileExt = value; }
        }

        private void _prjFileMgr_FilesChanged(object sender, EventArgs e)
        {
            OnProjectsChanged();
        }

        public string ProjectFolder
        {
            get
            {
                return _prjFileMgr.Folder;
            }
            set
            {
                _prjFileMgr.Folder = value;
            }
        }

        public DateTime? LastSyncTime
        {
            get { return _prjFileMgr.LastSyncTime; }
            set { _prjFileMgr.LastSyncTime = value; }
        }

        internal string GetProjectFilePath(string id)
        {
            return _prjFileMgr.GetFilePath(id);
        }

        public IEnumerable<IProjectMetas> Projects
        {
            get
            {
                return _prjFileMgr.Files;
            }
        }

        internal void ReloadProjects()
        {
            _prjFileMgr.ReloadFiles();

        }

        public IProjectMetas GetProject(string id)
        {
            return _prjFileMgr.Find(id);
        }


        public bool SaveProjectMetas(string id, bool? dirty = true)
        {
            return _prjFileMgr.SaveMetasToFile(id, dirty);
        }

        public IProjectMetas UpdateProjectMetasFromFile(string id)
        {
            return _prjFileMgr.UpdateMetasFromFile(id);
        }

        public IModel NewProject(string name)
        {
            return _prjFileMgr.NewFile(name);
        }

        public IModel LoadProject(string id)
        {
            return _prjFileMgr.LoadFile(id);
        }

        public string GetProjectPath(string id)
        {
            return _prjFileMgr.GetFilePath(id);
        }

        public bool SaveProject(IModel doc, string backup = null)
        {
            return _prjFileMgr.SaveFile(doc, backup);
        }

        public IProjectMetas GetProjectMetas(IModel doc)
        {
            return _prjFileMgr.GetMetas(doc);
        }

        public IProjectMetas LoadProjectMetas(string file)
        {
            // Copies the model store's agent list so that adding the cloud sync meta agent for
            // this read leaves the shared list unchanged; the Contains check keeps the agent from
            // being added twice.
            var agents = new List<IXmlZipStoreAgent>(Gartatec.Fep.Model.ModelStore.Agents);
            if (!agents.Contains(CloudSyncMetaStoreClient.CloudSyncMetaStoreAgent))
                agents.Add(CloudSyncMetaStoreClient.CloudSyncMetaStoreAgent);
            var cnts = XmlZip.LoadSubContents(file, agents);
            // A file that yields no sub contents gives null rather than empty metas.
            if (cnts == null) return null;
            return CloudFactory.Instance.CreateProjectMetas(cnts);
        }

        public IProjectMetas ImportFile(string source)
        {
            return _prjFileMgr.ImportFile(source);
        }

        public IProjectMetas ImportFile(Stream source)
        {
            return _prjFileMgr.ImportFile(source);
        }

        public bool ExportFile(string id, string targetPath, bool overwrite)
        {
            return _prjFileMgr.ExportFile(id, targetPath, overwrite);
        }

        public bool ExportFile(string id, Stream target)
        {
            return _prjFileMgr.ExportFile(id, target);
        }

        public bool DeleteProject(string id)
        {
            // Tags are unassigned before the file is deleted, and they stay unassigned even if
            // DeleteFile then returns false; RemoveProject below leaves tags alone.
            M2ClientInfo.Instance.TagMgr.UnAssignTags(id);

            return _prjFileMgr.DeleteFile(id);
        }
        public bool RemoveProject(string id)
        {
            return _prjFileMgr.RemoveFile(id);
        }

        public bool CanProjectArchive(string id)
        {
            var metas = _prjFileMgr.Find(id);
            if (metas == null) return false;

            return CanProjectArchive(metas);

        }

        bool CanProjectArchive(IProjectMetas metas)
        {
            // A project can be archived only when it isn't already archived or deleted, has a
            // nonzero revision and has no conflicting local id; for example, revision 0 returns
            // false even when no other flag is set.
            if (metas == null) return false;

            if (metas.CloudSyncMeta.IsArchived || metas.CloudSyncMeta.IsDeleted || metas.CloudSyncMeta.Revision == 0
                || !string.IsNullOrEmpty(metas.CloudSyncMeta.ConfilctedLocalId))
                return false;
            return true;
        }

        public bool ArchiveProject(string id)
        {
            var metas = _prjFileMgr.Find(id);
            if (metas == null) return false;

            if (!CanProjectArchive(metas)) return false;

            // The flag is set on the in-memory metas before saving; if SaveSyncMeta fails, the
            // method returns false without a ProjectsChanged event, and the flag stays set in
            // memory.
            metas.CloudSyncMeta.IsArchived = true;
            if (!_prjFileMgr.SaveSyncMeta(metas.CloudSyncMeta))
                return false;
            // Raised directly after a successful save so listeners see the archived state.
            OnProjectsChanged();
            return true;
        }


        public event EventHandler ProjectsChanged
        {
            add { _ProjectsChangedMgr.AddHandler(value); }
            remove { _ProjectsChangedMgr.RemoveHandler(value); }
        }
        internal void OnProjectsChanged()
        {
            _ProjectsChangedMgr.DeliverEvent(this, EventArgs.Empty);
        }

        internal bool ProjectsChangedEventEnabled
        {
            get { return _projectsChangedEventEnabled; }
            set { _projectsChangedEventEnabled = value; }
        }

        /// <summary>
        /// Supplies the project-specific pieces to the generic cloud-sync file manager: the model
        /// store's agents, an initially empty file extension, model creation through the shape
        /// factory and metas creation through the cloud factory.
        /// </summary>
        class PrjFileMgr : CloudSyncFileMgr<IProjectMetas, Fep.Model.IModel>
        {
            public PrjFileMgr() : base(Fep.Model.ModelStore.Agents, "")
            {
            }

            public override void ReloadFiles()
            {
                base.ReloadFiles();
            }
            public override Fep.Model.IModel CreateDocument()
            {
                return Shape.Factory.CreateModel();
            }

            public override IProjectMetas CreateMetas(string id)
            {
                var metas = CloudFactory.Instance.CreateProjectMetas();
                metas.CloudSyncMeta.Id = id;
                return metas;
            }

            public override IProjectMetas CreateMetas(IXmlZipSubContents cnts)
            {
                var metas = CloudFactory.Instance.CreateProjectMetas(cnts);
                return metas;
            }

            protected override void LoadDocInner(IModel doc, string file, List<IXmlZipStoreAgent> agents)
            {
                // Loading runs inside the command manager's init scope, and the finally clears
                // history whether or not the load throws, so steps taken while loading are not
                // left as undoable history.
                using (var cmdInit = doc.CommandMgr.Init())
                {
                    try
                    {
                        base.LoadDocInner(doc, file, agents);
                    }
                    finally
                    {
                        doc.CommandMgr.ClearHistory();
                    }
                }
            }

        }

    }
}
