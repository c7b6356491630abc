/*
 * Extension helpers for tags: two checks of whether a project carries given tags, and a sorted
 * insert into a tag collection. The checks read the project-to-tag map from the TagMgr's private
 * _mapFile field by reflection and answer false when that field is missing or does not hold a
 * ProjectMiscMaps. Insert relies on FindIndex, a binary search, so the collection must already be
 * sorted in the order string.Compare uses.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Gartatec.Fep.Model;
using Gartatec.M2CloudClient;
using Gartatec.M2CloudData;

namespace Gartatec.Fep.App
{
    public static class TagExtension
    {
        /// <summary>
        /// 判斷Tag檔上是否有專案中的標籤
        /// </summary>
        /// <param name="project">專案</param>
        /// <param name="tag">單個標籤</param>
        /// <returns></returns>
        public static bool ProjectExistTag(this IProjectMetas project, string tag)
        {
            // 解決因專案在使用時會有衝突的ID無法拿到正確的際遇
            var projectId = string.IsNullOrEmpty(project.CloudSyncMeta.ConflictedCloudId) ? project.CloudSyncMeta.Id : project.CloudSyncMeta.ConflictedCloudId;
            // The conflicted cloud id, when non-empty, takes precedence over Id as the project key
            // looked up in the map.
            var tagMgr = M2Client.Instance.TagMgr;
            var fieldInfo = tagMgr.GetType().GetField("_mapFile", BindingFlags.Instance | BindingFlags.NonPublic);
            if (fieldInfo != null)
            {
                if (fieldInfo.GetValue(tagMgr) is ProjectMiscMaps maps)
                {
                    // Every map entry with this project id is searched, so the tag counts if any
                    // of them contains it.
                    return maps.TagMaps.Any(i => i.ProjectId == projectId && i.Tags.Contains(tag));
                }
            }

            return false;
        }

        public static bool ProjectExistTags(this IProjectMetas project, IList<string> selectedTags)
        {
            // 解決因專案在使用時會有衝突的ID無法拿到正確的際遇
            var projectId = string.IsNullOrEmpty(project.CloudSyncMeta.ConflictedCloudId) ? project.CloudSyncMeta.Id : project.CloudSyncMeta.ConflictedCloudId;
            var tagMgr = M2Client.Instance.TagMgr;
            var fieldInfo = tagMgr.GetType().GetField("_mapFile", BindingFlags.Instance | BindingFlags.NonPublic);
            if (fieldInfo != null)
            {
                if (fieldInfo.GetValue(tagMgr) is ProjectMiscMaps maps)
                {
                    // Unlike ProjectExistTag, only the first entry for the project is checked.
                    var tags = maps.TagMaps.FirstOrDefault(i => i.ProjectId == projectId);
                    if (tags != null)
                    {
                        // True when no selected tag is missing from the entry, so an empty
                        // selection gives true whenever an entry exists; no entry gives false.
                        return !selectedTags.Except(tags.Tags).Any();
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 插入 Tag
        /// </summary>
        /// <param name="tags"></param>
        /// <param name="tag"></param>
        public static void Insert(this ObservableCollection<string> tags, string tag)
        {
            var index = FindIndex(tags, tag);
            tags.Insert(index, tag);
        }

        /// <summary>
        /// 查詢欲插入的 Tag 位置
        /// </summary>
        /// <param name="tags"></param>
        /// <param name="tag"></param>
        /// <returns></returns>
        public static int FindIndex(ObservableCollection<string> tags, string tag)
        {
            var begin = 0;
            var end = tags.Count - 1;
            while (begin <= end)
            {
                var mid = (begin + end) / 2;
                var result = string.Compare(tag, tags[mid]);
                if (result == 1)
                {
                    begin = mid + 1;
                }
                else if (result == -1)
                {
                    end = mid - 1;
                }
                else
                {
                    return mid;
                }
            }

            // When the tag is absent, begin ends at its insertion point: with apple, kiwi, pear
            // and fig, mid 1 (kiwi) ranks after fig so end becomes 0, then apple ranks before fig
            // so begin becomes 1, which is returned.
            return begin;
        }
    }
}
