/*
 * Keeps a list of project summaries built from the project metadata held by the M2 client's
 * project manager, and raises events as that list changes. Load refreshes the metadata on a worker
 * thread and then rebuilds the list; until ConvertToProjects has run the list is null, so members
 * that read or insert into it need that first. Adding, duplicating, importing and on-demand
 * loading put the new entry at index 0, and each list change goes through Insert or RemoveAt so
 * the matching event carries the index and entry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Gartatec.Fep.Model;
using Gartatec.M2CloudClient;
using Gartatec.M2CloudData;
using Gartatec.Revertible;
using Gartatec.Utilities;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Projects
{
    public class ProjectManager
    {
        #region Properties
        private List<ProjectInfo> _projects;
        public List<ProjectInfo> Projects => _projects;

        #endregion

        #region Events
        public event EventHandler Loading;
        public event EventHandler Loaded;
        public event EventHandler<ProjectCollectionChangedEventArgs> Inserted;
        public event EventHandler<ProjectCollectionChangedEventArgs> BeforeDelete;
        public event EventHandler<ProjectCollectionChangedEventArgs> Deleted;
        public event EventHandler<ProjectCollectionChangedEventArgs> Changed;
        #endregion

        /// <summary>
        /// Being async void, callers cannot await it and learn of completion only through Loaded.
        /// Loading is raised before the refresh, and ConvertToProjects and Loaded run after the
        /// await, on the captured context if there is one.
        /// </summary>
        public async void Load()
        {
            Stopwatch watch = Stopwatch.StartNew();
            OnLoading(EventArgs.Empty);

            await ReloadMetaAsync();

            ConvertToProjects();

            Console.WriteLine($"All time { watch.ElapsedMilliseconds}");
            OnLoaded(EventArgs.Empty);
        }

        public Task ReloadMetaAsync()
        {
            return Task.Run(() =>
            {
                ReloadMeta();
            });
        }

        public void ReloadMeta()
        {
            try
            {
                // Any exception from the reload is swallowed, so Load goes on to rebuild the list
                // anyway.
                M2Client.Instance.ReloadM2IdData();
            }
            catch(Exception )
            {
            }
        }

        public void ConvertToProjects()
        {
            IM2ProjectMgr projectMgr = M2Client.Instance.ProjectMgr;

            // The list object is reused once created, so callers holding Projects see the new
            // contents.
            if (_projects == null)
            {
                _projects = new List<ProjectInfo>();
            }
            else
            {
                _projects.Clear();
            }


            foreach (IProjectMetas project in projectMgr.Projects)
            {
                ProjectInfo pi = ConvertProjectMeta(project);
                // Archived and deleted projects are left out, and only the first entry with a
                // given Id is kept.
                if (!project.CloudSyncMeta.IsArchived && !project.CloudSyncMeta.IsDeleted
                    && !_projects.Exists(p => p.Id == pi.Id))
                {
                    _projects.Add(pi);
                }
            }


        }

        /// <summary>
        /// Add new project
        /// 添加一个新工程
        /// </summary>
        /// <param name="name">project name</param>
        public Tuple<IModel, ProjectInfo> AddNew(string name, string id = null)
        {
            IM2ProjectMgr projectMgr = M2Client.Instance.ProjectMgr;
            var model = projectMgr.NewProject(name);
            IProjectMetas project = projectMgr.GetProjectMetas(model);
            ProjectInfo pi = ConvertProjectMeta(project);
            // New projects go to the top of the list and raise Inserted.
            Insert(0, pi);
            return new Tuple<IModel, ProjectInfo>(model, pi);
        }

        /// <summary>
        /// Delete diagram with index
        /// 使用 index 来删除一个工程
        /// </summary>
        /// <param name="index">diagram index</param>
        public void DeleteProject(int index)
        {
            ProjectInfo diagramFile = _projects[index];

            // BeforeDelete fires while the entry is still in the list and before the client
            // deletes it; Deleted follows from RemoveAt afterwards.
            WillDelete(new ProjectCollectionChangedEventArgs(index, diagramFile));

            M2Client.Instance.ProjectMgr.DeleteProject(diagramFile.Id);

            RemoveAt(index);
        }

        public void ArchiveDiagram(ProjectInfo project)
        {
            M2Client.Instance.ProjectMgr.ArchiveProject(project.Id);
            // The project must be in the list, since the index from IndexOf goes straight to
            // RemoveAt.
            int index = _projects.IndexOf(project);
            RemoveAt(index);
        }

        /// <summary>
        /// Duplicate a project file to new file object, and move to the top of collection
        /// 克隆一个工程返回新的工程对象，并且将新建工程为工程的首个元素
        /// </summary>
        /// <param name="project">project file which will be duplicated</param>
        public ProjectInfo DuplicateDiagram(ProjectInfo project, string postfix = "copy")
        {
            string tempPath = System.IO.Path.GetTempFileName();
            // The copy is made by exporting the source to a temporary file and importing that file
            // as a new project.
            M2Client.Instance.ProjectMgr.ExportFile(project.Id, tempPath, true);
            IProjectMetas  projectMeta = M2Client.Instance.ProjectMgr.ImportFile(tempPath);

            // The new name is made unique against the names currently in the list, using the
            // postfix.
            projectMeta.CloudSyncMeta.Name = project.Name.CreateDuplicateName(_projects.Select(p => p.Name), postfix);

            IProjectMetas sourceProjectMeta = M2Client.Instance.ProjectMgr.GetProject(project.Id);

            if (sourceProjectMeta != null)
            {
                // Tags are carried over from the source only when its metadata can still be found.
                projectMeta.CloudSyncMeta.Tags = sourceProjectMeta.CloudSyncMeta.Tags;
            }

            // Metadata is saved after the name and tags are set, and the temporary file is removed
            // afterwards.
            M2Client.Instance.ProjectMgr.SaveProjectMetas(projectMeta.CloudSyncMeta.Id, true);

            if (File.Exists(tempPath))
            {
                File.Delete(tempPath);
            }

            ProjectInfo pi = ConvertProjectMeta(projectMeta);

            Insert(0, pi);
            return pi;
        }

        private ProjectInfo DoImport(string path, string name)
        {
            // Any failure in import or save is printed and turns into a null result, which Import
            // uses to skip the insert.
            try
            {
                IProjectMetas projectMeta = M2Client.Instance.ProjectMgr.ImportFile(path);

                // name must be not null or empty string
                projectMeta.CloudSyncMeta.Name = name;
                // Created and modified times are both set to the current UTC time.
                projectMeta.CloudSyncMeta.CreatedTime = DateTime.UtcNow;
                projectMeta.CloudSyncMeta.ModifiedTime = DateTime.UtcNow;

                M2Client.Instance.ProjectMgr.SaveProjectMetas(projectMeta.CloudSyncMeta.Id, true);

                return ConvertProjectMeta(projectMeta);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return null;
        }

        public ProjectInfo Import(string path, string name)
        {
            ProjectInfo pi = DoImport(path, name);
            if (pi != null)
            {
                Insert(0, pi);
            }

            return pi;
        }

        public ProjectInfo Import(IProjectMetas meta)
        {
            ProjectInfo pi = ConvertProjectMeta(meta);
            if (pi != null)
            {
                Insert(0, pi);
            }

            return pi;
        }

        public void ChangeProject(ProjectInfo project)
        {
            // The index is -1 if the project is not in the list; it is passed to Changed as is.
            int index = _projects.IndexOf(project);
            OnChange(new ProjectCollectionChangedEventArgs(index, project));
        }

        // 用于打开从 Cloud 上展开的工程
        // 原因是因为在 Projects 可能没有这个工程
        // 因此将其加载
        public ProjectInfo LoadProjectInfo(string id)
        {
            // Entries are matched by Id; a project not yet listed is fetched from the client and
            // added at index 0.
            ProjectInfo projectInfo = this.Projects.FirstOrDefault(p => p.Id == id);
            if (projectInfo == null)
            {
                IProjectMetas meta  = M2Client.Instance.ProjectMgr.GetProject(id);
                projectInfo = ConvertProjectMeta(meta);
                Insert(0, projectInfo);
            }

            return projectInfo;
        }

        private void RemoveAt(int index)
        {
            ProjectInfo diagramFile = _projects[index];
            // The entry is read before removal so Deleted can report both the old index and the
            // removed project.
            _projects.RemoveAt(index);

            OnDelete(new ProjectCollectionChangedEventArgs(index, diagramFile));
        }

        public void Insert(int index, ProjectInfo projectFile)
        {
            // Each insert raises Inserted with the position and entry after the list has changed.
            _projects.Insert(index, projectFile);
            OnInsert(new ProjectCollectionChangedEventArgs(index, projectFile));
        }

        /// <summary>
        /// Convert ProjecMeta to ProjectInfo
        /// </summary>
        /// <param name="projectMeta"></param>
        /// <returns></returns>
        public ProjectInfo ConvertProjectMeta(IProjectMetas projectMeta)
        {
            // A field-by-field copy of the cloud sync metadata; the times set by the ProjectInfo
            // constructor are overwritten by the metadata's.
            var pi = new ProjectInfo()
            {
                Name = projectMeta.CloudSyncMeta.Name,
                CreateDate = projectMeta.CloudSyncMeta.CreatedTime,
                LastModified = projectMeta.CloudSyncMeta.ModifiedTime,
                LastSynced = projectMeta.CloudSyncMeta.SyncedTime,
                Id = projectMeta.CloudSyncMeta.Id,
                ConflictIndex = projectMeta.CloudSyncMeta.ConflictedIndex,
                ConflictCloundId = projectMeta.CloudSyncMeta.ConflictedCloudId,
                ConflictLocalId = projectMeta.CloudSyncMeta.ConfilctedLocalId,
                Owner = projectMeta.CloudSyncMeta.Owner,
                Modifier = projectMeta.CloudSyncMeta.Modifier,
                IsReadonly = projectMeta.CloudSyncMeta.IsReadOnly,
                IsModfied = projectMeta.CloudSyncMeta.IsModified,
                Revision = projectMeta.CloudSyncMeta.Revision,
            };

            return pi;
        }


        #region Protected
        private void OnInsert(ProjectCollectionChangedEventArgs e)
        {
            Inserted?.Invoke(this, e);
        }

        private void WillDelete(ProjectCollectionChangedEventArgs e)
        {
            BeforeDelete?.Invoke(this, e);
        }

        private void OnDelete(ProjectCollectionChangedEventArgs e)
        {
            Deleted?.Invoke(this, e);
        }

        private void OnChange(ProjectCollectionChangedEventArgs e)
        {
            Changed?.Invoke(this, e);
        }

        private void OnLoaded(EventArgs e)
        {
            Loaded?.Invoke(this, e);
        }

        private void OnLoading(EventArgs e)
        {
            Loading?.Invoke(this, e);
        }


        #endregion

        /// <summary>
        /// Sort project file collection
        /// </summary>
        /// <param name="sortOption"></param>
        public void Sort(DiagramSortOption sortOption)
        {
            if (sortOption == DiagramSortOption.Alphabet)
            {
                // Names sort ascending, with a null name treated as an empty string so it comes
                // first.
                _projects.Sort((p1, p2) => (p1.Name ?? string.Empty).CompareTo(p2.Name ?? string.Empty));
            }
            else if (sortOption == DiagramSortOption.CreateTime)
            {
                // Comparing p2 to p1 gives newest first; the same holds for LastModified, and any
                // other option leaves the order as it is.
                _projects.Sort((p1, p2) => p2.CreateDate.CompareTo(p1.CreateDate));
            }
            else if (sortOption == DiagramSortOption.LastModified)
            {
                _projects.Sort((p1, p2) => p2.LastModified.CompareTo(p1.LastModified));
            }
        }
    }
}
