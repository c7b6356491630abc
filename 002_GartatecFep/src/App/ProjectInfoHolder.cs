/*
 * Wraps a ProjectInfo for list diffing. LastModified is copied when the holder is made, so two
 * holders for the same project ID differ in content when their copies hold different modification
 * times.
 */
using Java.Lang;
using Gartatec.Fep.Projects;
using System;

namespace Gartatec.Fep.App
{
    public class ProjectInfoHolder : Java.Lang.Object
    {
        public ProjectInfoHolder(ProjectInfo projectInfo)
        {
            ProjectInfo = projectInfo;
            LastModified = projectInfo.LastModified;
        }

        public ProjectInfo ProjectInfo { get; set; }

        public DateTime LastModified { get; set; }

        public bool AreContentsTheSame(ProjectInfoHolder item)
        {
            return ProjectInfo.Id == item.ProjectInfo.Id && LastModified == item.LastModified;
        }

        public bool AreItemsTheSame(ProjectInfoHolder item)
        {
            return ProjectInfo.Id == item.ProjectInfo.Id;
        }
    }
}
