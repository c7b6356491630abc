/*
 * Adds a lookup extension on ProjectManager that finds a project by id. It returns null when the
 * project list is null, the id is null or empty, or nothing matches; null entries in the list are
 * skipped.
 */
using Gartatec.Fep.Projects;
using System;
using System.Linq;

namespace DortaTia.Fep
{
    public static class ProjectManagerHelper
    {
        public static ProjectInfo GetProjectById(this ProjectManager projectManager, string projectId)
        {
            if (projectManager.Projects == default)
            {
                return default;
            }
            if (String.IsNullOrEmpty(projectId))
            {
                return default;
            }
            return projectManager.Projects?.FirstOrDefault(p => p?.Id == projectId);
        }
    }
}
