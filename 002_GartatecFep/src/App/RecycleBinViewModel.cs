/*
 * Backs the recycle-bin dialog. It lists the files in the recycle-bin folder, re-imports selected
 * files as projects or deletes them for good, and after either batch sets DataChanged so that
 * observers reload. Each ProjectFileInfo pairs a file with the project metadata loaded from it at
 * construction.
 */
using Java.Lang;
using AndroidX.Lifecycle;
using System.Collections.Generic;
using Gartatec.Fep.Projects;
using System.Linq;
using System.IO;
using System;
using Gartatec.M2CloudData;
using Gartatec.M2CloudClient;

namespace Gartatec.Fep.App
{
    public class RecycleBinViewModel : ViewModel
    {
        /// <summary>
        /// Only the act of setting a value matters; the dialog's observer ignores the value itself.
        /// </summary>
        private MutableLiveData _dataChanged = new MutableLiveData();
        public LiveData DataChanged => _dataChanged;

        private ProjectManager ProjectManager => AppContext.Default.ProjectManager;
        public static RecycleBinViewModel CreateViewModel(IViewModelStoreOwner owner)
        {
            var viewModel = new ViewModelProvider(owner).Get(Class.FromType(typeof(RecycleBinViewModel))) as RecycleBinViewModel;
            return viewModel;
        }

        public List<ProjectFileInfo> GetDatas()
        {
            // Lists every file in the folder with the newest write time first, loading each file's
            // metadata as the entries are built.
            return Directory.GetFiles(RecycleBinHelper.Folder).Select(f => new ProjectFileInfo(f)).OrderByDescending(f => f.Info.LastWriteTimeUtc).ToList();
        }

        public void Recover(IList<ProjectFileInfo> list)
        {
            if (list == null)
                return;
            foreach (var item in list)
            {
                // The import works from a uniquely named .fez copy in the temp folder. The
                // recycle-bin file is deleted only after the import and the metadata save have
                // returned.
                var tempFile = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.fez");
                item.Info.CopyTo(tempFile);
                var projectInfo = ProjectManager.Import(tempFile, item.Name);
                var meta = M2Client.Instance.ProjectMgr.GetProject(projectInfo.Id);
                (meta as ICloudSyncMetas).CloudSyncMeta.Revision += 1;
                M2Client.Instance.ProjectMgr.SaveProjectMetas(projectInfo.Id, true);
                item.Info.Delete();
                File.Delete(tempFile);
            }
            _dataChanged.SetValue(1);
        }

        public void Delete(IList<ProjectFileInfo> list)
        {
            if (list == null)
                return;
            foreach (var item in list)
            {
                item.Info.Delete();
            }
            _dataChanged.SetValue(1);
        }
    }

    public class ProjectFileInfo
    {
        /// <summary>
        /// Prefers the cloud-sync name from the metadata and falls back to the file name when the
        /// metadata or its sync part is null.
        /// </summary>
        public string Name => (Metas as ICloudSyncMetas)?.CloudSyncMeta?.Name??Info.Name;
        public FileInfo Info { get; set; }
        public IProjectMetas Metas { get; set; }

        public ProjectFileInfo(string path)
        {
            Info = new FileInfo(path);
            Metas = M2Client.Instance.ProjectMgr.LoadProjectMetas(path);
        }
    }
}
