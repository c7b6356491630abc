using System;
using System.IO;
using Gartatec.Fep.Model;
using Gartatec.Revertible;
using Gartatec.Utilities;
using Gartatec.Xmlable;

namespace Gartatec.Fep.Projects
{
    /// <summary>
    /// List entry for one project, filled from the cloud sync metadata.
    /// </summary>
    public class ProjectInfo
    {
        /// <summary>
        /// Ctor
        /// </summary>
        public ProjectInfo()
        {
            // Both dates default to now in UTC until the metadata overwrites them.
            CreateDate = DateTime.UtcNow;
            LastModified = DateTime.UtcNow;
        }

        /// <summary>
        /// Unique Id for each project file
        /// </summary>
        public string Id
        {
            get;
            set;
        }

        /// <summary>
        /// Diagram name
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Save file FullName path
        /// </summary>
        public string FullPath
        {
            get;
            set;
        }

        /// <summary>
        /// 同步的时候保存冲突的版本，用于区分用户选择 Local 或者 Cloud 版本
        /// 记录的版本号和冲突的类型索引，如果和当前记录的冲突的版本号比对，
        /// 如果相同，去处理更新本地文件或者删除本地文件，如果不相同，放弃这次同步
        /// </summary>
        public int ConflictIndex
        {
            // Conflict index saved at sync time. It is compared with the current conflict index to
            // decide whether the user's Local or Cloud choice still applies; if the two differ,
            // the sync is dropped.
            get;
            set;
        }

        /// <summary>
        /// 如果同步的时候保存冲突的版本，用于区分用户选择 Local 或者 Cloud 版本时候用于记录 Cloud 版本
        /// </summary>
        public string ConflictCloundId
        {
            // Cloud-side id kept for a conflicted project.
            get;
            set;
        }

        /// <summary>
        /// Local-side id kept for a conflicted project.
        /// </summary>
        public string ConflictLocalId
        {
            get;
            set;
        }

        /// <summary>
        /// Diagram create date
        /// </summary>
        public DateTime CreateDate
        {
            get;
            set;
        }

        /// <summary>
        /// Diagram last modified date
        /// </summary>
        public DateTime LastModified
        {
            get;
            set;
        }

        /// <summary>
        /// Null means the project has never been synced.
        /// </summary>
        public DateTime? LastSynced
        {
            get;
            set;
        }

        public string Owner
        {
            get;
            set;
        }

        public string Modifier
        {
            get;
            set;
        }

        public bool IsReadonly
        {
            get;
            set;
        }

        public bool IsModfied
        {
            get;
            set;
        }
        public int Revision
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Loads and saves project files and holds the current project and model.
    /// </summary>
    public static class ProjectHelper
    {
        #region Constructor
        static ProjectHelper()
        {
        }
        #endregion

        /// <summary>
        /// Must be called once before models are created so each model gets its own temporary zip
        /// folder.
        /// </summary>
        public static void RegisterModelCreateEvent()
        {
            Shape.Factory.ModelCreated += ModelCreated;
        }

        public static ProjectInfo CurrentProject { get; set; }
        public static IModel CurrentModel { get; set; }

        private static void ModelCreated(object sender, EventArgs e)
        {
            IModel model = sender as IModel;
            // A new GUID folder under temp keeps the unpacked files of different models apart.
            string tmpPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            model.XmlZipBaseFolder = tmpPath;
        }




        /// <summary>
        /// Returns null if the file is missing or fails to load.
        /// </summary>
        public static IModel TryLoadProject(string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }

            IModel model = Shape.Factory.CreateModel();
            // The load runs inside a command. On failure the method returns before Commit, while
            // the command is being disposed.
            using (var _ = model.CommandMgr.Start("", false))
            {
                try
                {
                    XmlZip.Load(model, path, null, null);
                    model.CommandMgr.Commit();
                }
                catch (Exception)
                {
                    return null;
                }
            }


            return model;
        }
        /// <summary>
        /// Same as the path overload but reads from a stream; a null stream returns null.
        /// </summary>
        public static IModel TryLoadProject(Stream stream, string  srzZipFile)
        {
            if (stream == null)
            {
                return null;
            }

            IModel model = Shape.Factory.CreateModel();
            
            using (var _ = model.CommandMgr.Start("", false))
            {
                try
                {
                    XmlZip.Load(model, stream, srzZipFile,null, null);
                    model.CommandMgr.Commit();
                }
                catch (Exception)
                {
                    return null;
                }
            }


            return model;
        }

        /// <summary>
        /// Writes to a temp file first and then copies it over the target, so a failed save does
        /// not leave a half-written project. After a failure the temp file is removed and the
        /// error is passed on to the caller.
        /// </summary>
        public static void SaveProject(IModel model, string path)
        {
            if (model == null)
            {
                // A null model throws before anything is written.
                throw new ArgumentException();
            }

            string tempFile = Path.GetTempFileName();

            try
            {
                XmlZip.Save(model, tempFile, compressRank: CompressionRank.None);
                File.Copy(tempFile, path, true);
                File.Delete(tempFile);
            }
            catch (Exception)
            {
                try { File.Delete(tempFile); } catch (Exception) { }
                throw;
            }
        }
    }
}
