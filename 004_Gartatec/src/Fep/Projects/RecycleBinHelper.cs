/*
 * Copies a project's file into a recycle bin folder under the client's root path and the current
 * M2Id, naming each copy with a new GUID and the .fez extension.
 */
using Gartatec.M2CloudClient;
using System;

namespace Gartatec.Fep.Projects
{
    public class RecycleBinHelper
    {
        private const string _folderName = "ProjectsRecycleBin";
        
        public static string Folder
        {
            get
            {
                var m2Id = M2Client.Instance.M2Id;
                // With no M2Id there is no folder; otherwise the folder is created on first use,
                // so each read of Folder may touch the disk.
                if (string.IsNullOrWhiteSpace(m2Id))
                {
                    return null;
                }
                
                string recycleBinFolder = System.IO.Path.Combine(M2Client.Instance.ClientRootPath, System.IO.Path.Combine(m2Id, _folderName));

                if (!System.IO.Directory.Exists(recycleBinFolder))
                {
                    System.IO.Directory.CreateDirectory(recycleBinFolder);
                }

                return recycleBinFolder;
            }
        }

        public static void CopyProjectToRecycleBin(string id)
        {
            if (string.IsNullOrWhiteSpace(M2Client.Instance.M2Id))
            {
                return;
            }

            try
            {
                string sourceFile = M2Client.Instance.ProjectMgr.GetProjectPath(id);
                if (string.IsNullOrWhiteSpace(sourceFile))
                {
                    return;
                }

                // A new GUID per copy keeps repeated copies of one project from overwriting each
                // other; any failure is printed and ignored.
                string destinationFile = System.IO.Path.Combine(Folder, string.Format("{0}.fez", Guid.NewGuid()));
                System.IO.File.Copy(sourceFile, destinationFile);

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }

}
