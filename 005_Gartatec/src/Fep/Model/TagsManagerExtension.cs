/*
 * Looks up a project by id and returns its tag strings as a list, giving an empty list when the
 * tag manager returns null.
 */
using System.Collections.Generic;
using Gartatec.M2CloudClient;
using System.Linq;

namespace Gartatec.Fep.Model
{
    public static class TagsManagerExtension
    {
        public static List<string> GetSelectedTags(this IM2Client m2Client, string projectId)
        {
            var filter = m2Client.ProjectMgr.GetProject(projectId);
            return (m2Client.TagMgr.GetTagsById(filter) ?? new string[0]).ToList();
        }
    }
}
