/*
 * Reads a project's cloud sync revision from the shared M2Client project manager, returning 0 when
 * no project with that Id is found.
 */
using Gartatec.Fep.Projects;
using Gartatec.M2CloudClient;

namespace Gartatec.Fep.App
{
    public static class ProjectInfoExtensions
    {
        public static int GetRevision(this ProjectInfo project)
        {
            IM2Client m2Client = M2Client.Instance;
            var prj = m2Client.ProjectMgr.GetProject(project.Id);
            if (prj is not null)
            {
                return prj.CloudSyncMeta.Revision;
            }
            return 0;
        }
    }
}
