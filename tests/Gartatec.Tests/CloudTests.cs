/*
 * Checks a project's round trip through the cloud. The static constructor sets up the shared
 * client and logs in once, so every test in the class starts signed in. Each test instance
 * initialises the shape model again. The test saves a new project and snapshots its zip entries.
 * It then syncs everything up, deletes the local file and syncs that one project down. Last, it
 * compares the downloaded entries with the snapshot.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Model;
using Gartatec.M2CloudClient;
using Xunit;

namespace Gartatec.Tests
{
    [Collection("M2Client")]
    public class CloudTests
    {
        static readonly IM2Client Client = M2Client.Instance;

        static CloudTests()
        {
            // As the app starts the cloud client (M2ClientUtil.Initialize), against the cloud stand-in.
            Client.ApplicationId = "M2_Droid_Phone";
            Client.ProjectFileExtension = ".fez";
            Client.ServerRootUrl = Cloud.CloudServer.Start();
            // A fresh folder named from a new GUID keeps projects from other runs out of this
            // client's root.
            Client.ClientRootPath = Path.Combine(Path.GetTempPath(), "cloud" + Guid.NewGuid().ToString("N"));
            string msg;
            bool needSurvey;
            Assert.True(Client.CloudLogin("tester@example.com", "secret", out needSurvey, out msg), msg);
            // As the project list does on reload (ProjectManager.ReloadMeta).
            Client.ReloadM2IdData();
        }

        public CloudTests()
        {
            FepShape.Initialize(null);
        }

        /// <summary>The project's entries, but the sync meta the client and the server stamp.</summary>
        static string[] Entries(string file)
        {
            // Separators are normalised so that sync meta stored under either slash is filtered
            // out. Sorting the "name:content" strings makes the comparison ignore archive order.
            using (ZipArchive zip = ZipFile.OpenRead(file))
                return zip.Entries.Where(e => !e.FullName.Replace('\\', '/').StartsWith("CloudExtensions/"))
                    .Select(e => { using (var r = new StreamReader(e.Open())) return e.FullName + ":" + r.ReadToEnd(); })
                    .OrderBy(s => s).ToArray();
        }

        [Fact]
        public void SignedInProjectSyncsUpAndDownloadsBackEqual()
        {
            Assert.True(Client.CloudIsLogined);
            IModel model = Client.ProjectMgr.NewProject("Kitchen");
            Assert.True(Client.ProjectMgr.SaveProject(model));
            string id = Client.ProjectMgr.GetProjectMetas(model).CloudSyncMeta.Id;
            string path = Client.ProjectMgr.GetProjectPath(id);
            string[] sent = Entries(path);

            string msg;
            Assert.True(Client.CloudSyncProjects(out msg), msg);
            // A first upload leaves the project at revision 1 with nothing pending.
            Assert.Equal(1, Client.ProjectMgr.GetProject(id).CloudSyncMeta.Revision);
            Assert.False(Client.ProjectMgr.GetProject(id).CloudSyncMeta.IsModified);

            // Removal deletes the file at the path taken above, so the following single-project
            // sync must bring it back to that same path.
            Assert.True(Client.ProjectMgr.RemoveProject(id));
            Assert.False(File.Exists(path));
            Assert.True(Client.CloudSyncProject(id));
            Assert.Equal(sent, Entries(path));
            Assert.Equal("Kitchen", Client.ProjectMgr.GetProject(id).CloudSyncMeta.Name);
        }
    }
}
