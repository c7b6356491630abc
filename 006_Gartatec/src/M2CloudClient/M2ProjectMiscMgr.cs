/*
 * Keeps two XML files in TagFolder: a tree of tags and folders, and a set of per-project records
 * that hold tag names and one folder name. Public operations edit the in-memory copies, stamp UTC
 * modified times and write the whole changed file back at once. Removal mostly sets IsDeleted
 * instead of dropping the item, so the change can reach the server on the next sync.
 * SyncTagsAndMaps first exchanges the tree, then sends changed project records and merges what the
 * server returns. ReloadDatas should run first, since only the Tags and Folders getters load
 * anything on demand, and only the tree.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Collections.Generic;
using Gartatec.M2CloudData;
using Gartatec.Xmlable;

namespace Gartatec.M2CloudClient
{
    /// <summary>
    /// One object serves both the tag and the folder interfaces, so tags and folders share the same
    /// tree file and the same per-project record.
    /// </summary>
    internal sealed class M2ProjectMiscMgr : IM2ProjectTagMgr, IM2ProjectFolderMgr
    {
        /// <summary>
        /// Discards both in-memory copies and rereads them; a missing file gives an empty
        /// collection rather than keeping old data.
        /// </summary>
        internal void ReloadDatas()
        {
            ReloadTagAndTrees ();
            ReloadMapping ();
        }
        /// <summary>
        /// Directory holding both XML files; when it is null or empty both path properties return
        /// null.
        /// </summary>
        public string TagFolder { get; set; }

        private readonly string _tagFileName = "tagTreeInfo.xml";
        private string MiscFilePath
        {
            get 
            {
                if (string.IsNullOrEmpty (TagFolder)) return null;
                return Path.Combine (TagFolder, _tagFileName);
            }
        }

        /// <summary>
        /// True only when the tree has a modified time and was either never synced or synced before
        /// that time, e.g. modified 10:05 and synced 10:00 gives true.
        /// </summary>
        private bool NeedUploadTagAndTrees
        {
            get 
            {
                if (_miscFile != null && _miscFile.LastModifiedTime.HasValue) 
                {
                    if (_miscFile.LastSyncTime == null) return true;
                    if (_miscFile.LastSyncTime < _miscFile.LastModifiedTime) return true;
                }
                return false;
            }
        }

        M2CloudTreeTags _miscFile = null;
        /// <summary>
        /// The fresh empty object is assigned before the existence check, so a missing file, or a
        /// null path while TagFolder is unset, leaves an empty tree instead of stale data.
        /// </summary>
        internal void ReloadTagAndTrees()
        {
            _miscFile = new M2CloudTreeTags ();
            if (!File.Exists (MiscFilePath)) return;
            var sf = XmlableFactory.CreateXmlFormatter ();
            sf.Deserialize (MiscFilePath, _miscFile);
        }
        /// <summary>
        /// Writes the whole tree; callers set LastModifiedTime first so that the next sync uploads
        /// it.
        /// </summary>
        internal void SaveTagAndTreesFile()
        {
            var sf = XmlableFactory.CreateXmlFormatter ();
            sf.Serialize (MiscFilePath, _miscFile);
        }

        #region Tags related
        /// <summary>
        /// Names of tags not marked deleted, loading the tree if nothing is loaded yet.
        /// </summary>
        public IEnumerable<String> Tags
        {
            get
            {
                if (_miscFile == null) ReloadTagAndTrees ();
                return from i in _miscFile.Tags where !i.IsDeleted select i.Name;
            }
        }

        /// <summary>
        /// The duplicate check ignores case and skips deleted tags, so a deleted tag does not block
        /// reusing its name.
        /// </summary>
        public bool AddTag(String name)
        {
            //check if exist
            var exist = ExistTag (name);
            if (exist) return false;

            //perform adding new tag map
            CreateNewTag (name);

            _miscFile.LastModifiedTime = DateTime.UtcNow;

            SaveTagAndTreesFile ();
            return true;
        }

        private void CreateNewTag(string name)
        {
            // Tags are built with a null parent and are always added at the root.
            var newMap = new M2CloudTreeTag (name, null, M2CloudTreeTagType.ProjectTag);
            newMap.ModifiedTime = DateTime.UtcNow;
            _miscFile.RootItems.Add (newMap);
        }

        /// <summary>
        /// Case-insensitive depth-first search; containDeleted only decides whether deleted tags in
        /// the top-level sequence are skipped.
        /// </summary>
        private ICloudTreeTag FindTag(string name, bool containDeleted = false)
        {
            var tags =  containDeleted ? _miscFile.Tags : from i in _miscFile.Tags where !i.IsDeleted select i;
            return LoopFindChildMiscItem (tags, name);
        }

        /// <summary>
        /// Empty names and exact same-name renames are refused. A case-only change such as "Red" to
        /// "red" skips the duplicate check, because ExistTag would find the tag itself.
        /// </summary>
        public bool RenameTag(string oldName, string newName)
        {
            if (string.IsNullOrEmpty (newName) || string.Compare (oldName,newName, false) == 0) return false;

            //find old map
            var map = FindTag (oldName) as M2CloudTreeTag;
            if (map == null) return false;

            if (string.Compare (oldName, newName, true) != 0) 
            {
                //check if new name is duplicated
                var exist = ExistTag (newName);
                if (exist) return false;
            }

            //perform editing
            map.Name = newName;
            map.ModifiedTime = DateTime.UtcNow;
            _miscFile.LastModifiedTime = DateTime.UtcNow;

            // Project records hold tag names, not ids, so every record using the old name must be
            // rewritten; this saves the mapping file before the tree file is saved.
            UpdateTagNamesInMapping (oldName, newName);

            SaveTagAndTreesFile ();
            return true;
        }

        /// <summary>
        /// Project records lose the name first, even when the tag is then not found or has children
        /// and false is returned.
        /// </summary>
        public bool DeleteTag(String name)
        {
            //remvoe all usage of this tag
            UpdateTagNamesInMapping (name, string.Empty);

            //find map
            var map = FindTag (name) as M2CloudTreeTag;
            if (map == null || map.Children.Count () > 0) return false;

            //perform deletion
            map.IsDeleted = true;
            map.ModifiedTime = DateTime.UtcNow;
            _miscFile.LastModifiedTime = DateTime.UtcNow;

            SaveTagAndTreesFile ();
            return true;
        }

        /// <summary>
        /// An empty or null name never exists; comparison ignores case.
        /// </summary>
        public bool ExistTag(string name)
        {
            if (string.IsNullOrEmpty (name)) return false;
            return Tags.Any (t => string.Compare (t, name, true) == 0);
        }

        public bool IsTagBindProject(string name)
        {
            // Looks only at records with tags, matching the name ignoring case.
            return _mapFile.TagMaps.Any (t => t.Tags.Any (n => string.Compare (n, name, true) == 0));
        }

        public string[] GetTagsById(IProjectMetas project)
        {
            // Records are keyed by ConflictedCloudId when it is non-empty, else by Id, the same
            // key AssignTags uses; null is returned when there is no record.
            var projectId = string.IsNullOrEmpty (project.CloudSyncMeta.ConflictedCloudId) ? project.CloudSyncMeta.Id : project.CloudSyncMeta.ConflictedCloudId;
            var map = _mapFile.TagMaps.FirstOrDefault (i => i.ProjectId == projectId);
            return map != null ? map.Tags.ToArray() : null;
        }

        public IEnumerable<IProjectMetas> GetProjectMetasByTag(string name)
        {
            // Matches the name ignoring case against records with tags.
            var maps = _mapFile.TagMaps.Where (t => t.Tags.Any (n => string.Compare (n, name, true) == 0));
            var local1 = M2Client.Instance.ProjectMgr.Projects.Where (p => !p.CloudSyncMeta.IsArchived && !p.CloudSyncMeta.IsDeleted);
            // Joins live local projects to records on CloudSyncMeta.Id; the query is deferred, so
            // it reflects the data at the time it is enumerated.
            var local = from p in local1
                        join t in maps on p.CloudSyncMeta.Id equals t.ProjectId
                        select p;
            return local;
        }

        /// <summary>
        /// Needs a non-empty id, at least one tag and a local project with that Id. Returns true
        /// even when no tag is added. E.g. ["A","a","Z"] with only A defined: "A" is added, "a" is
        /// skipped as already present, "Z" is skipped as unknown.
        /// </summary>
        public bool AssignTags(string projectId, string[] tags, bool isOverwrite = false)
        {
            if (string.IsNullOrEmpty (projectId) || tags == null || tags.Length == 0) return false;

            var project = M2Client.Instance.ProjectMgr.Projects.FirstOrDefault (p =>p.CloudSyncMeta.Id == projectId);
            if (project == null) return false;

            // The record key switches to ConflictedCloudId when set, so the lookup and any new
            // record use that key.
            projectId = string.IsNullOrEmpty (project.CloudSyncMeta.ConflictedCloudId) ? project.CloudSyncMeta.Id : project.CloudSyncMeta.ConflictedCloudId;

            var map = _mapFile.Items.FirstOrDefault (i => i.ProjectId == projectId);
            if (map == null)
            {
                map = new ProjectMiscMap ();
                map.ProjectId = projectId;
                map.ModifiedTime = DateTime.UtcNow;
                _mapFile.Items.Add (map);
            }

            //overwrite tags if required
            if (isOverwrite) map.TagList = new List<string> ();

            foreach (var tag in tags) 
            {
                //check if already existed
                if(map.Tags.Any(n => string.Compare(n, tag, true) == 0))
                {
                    continue;
                }

                //skip non-existing tags
                var exist = FindTag (tag) as M2CloudTreeTag;
                if (exist == null)
                {
                    continue;
                }
                // Marking the tag used changes the tree too, which is why both files are saved
                // below.
                exist.LastUsedTime = DateTime.UtcNow;
                _miscFile.LastModifiedTime = DateTime.UtcNow;
                map.TagList.Add (tag);
            }

            // Clearing IsDeleted revives a record soft-deleted by DeleteMapping.
            map.IsDeleted = false;
            map.ModifiedTime = DateTime.UtcNow;

            SaveMappingFile ();
            SaveTagAndTreesFile ();
            return true;
        }

        public bool UnAssignTags(string projectId)
        {
            var project = M2Client.Instance.ProjectMgr.Projects.FirstOrDefault (p =>p.CloudSyncMeta.Id == projectId);
            // Projects with a non-zero ConflictedIndex are refused. The record is then looked up
            // by the given id as is, without the ConflictedCloudId switch.
            if (project == null || project.CloudSyncMeta.ConflictedIndex != 0) return false;
            
            var map = _mapFile.Items.FirstOrDefault (i => i.ProjectId == projectId);
            // Nothing to clear returns false without saving; the folder in the record is kept.
            if (map == null || map.TagList.Count == 0) return false;

            map.TagList.Clear ();
            map.ModifiedTime = DateTime.UtcNow;

            SaveMappingFile ();

            return true;
        }

        private void UpdateTagNamesInMapping(string oldName, string newName)
        {
            // The early exit is case-sensitive while the match below ignores case. E.g. renaming
            // "Red" to "red" removes "RED" from a record and appends "red". An empty newName only
            // removes.
            if (string.Compare (oldName, newName, false) == 0) return;
            var changed = false;
            foreach (var map in _mapFile.TagMaps) 
            {
                // Only the first matching name in each record is removed.
                var tag = map.Tags.FirstOrDefault (t =>string.Compare (t, oldName, true) == 0);
                if (string.IsNullOrEmpty (tag)) continue;

                map.TagList.Remove (tag);
                if (!string.IsNullOrEmpty (newName)) map.TagList.Add (newName);
                map.ModifiedTime = DateTime.UtcNow;

                changed = true;
            }

            // The file is written only if some record changed.
            if(changed) SaveMappingFile ();
        }

        /// <summary>
        /// The tree is synced first so that server-side renames are applied to the project records
        /// before those records are serialized.
        /// </summary>
        public void SyncTagsAndMaps (M2CloudApi cloudApi)
        {
            //sync tags & tree
            SyncTagAndTrees(cloudApi);

            //sync maps
            var xml = GenerateUpdatedMapsXml ();
            // A null xml is sent when no record changed since the last sync.
            var r = cloudApi.SyncProjectTagMappings (MappingLastSyncTime, xml);
            if (r.Result) 
            {
                var maps = r.Data as ProjectMiscMaps;
                if (maps != null) 
                {
                    ProcessSyncedMaps (maps.Items);
                    // LastSyncTime moves to server time only when the server returned records;
                    // otherwise the same records are sent again next time.
                    _mapFile.LastSyncTime = r.ServerTime;
                    SaveMappingFile ();
                }
            }
        }

        private void SyncTagAndTrees(M2CloudApi cloudApi)
        {
            // The upload flag sends the local file only when it changed since its last sync; the
            // returned tree then replaces the local one.
            var r = cloudApi.SyncProjectTags (MiscFilePath, NeedUploadTagAndTrees);
            if (r.Result) 
            {
                var cloudItems = r.Data as M2CloudTreeTags;
                if (cloudItems != null) 
                {
                    var localTags = _miscFile.GetAllItems ();
                    var allCloudItems = cloudItems.GetAllItems ();
                    foreach (var curTag in allCloudItems) 
                    {
                        var local = localTags.FirstOrDefault (t => t.Id == curTag.Id);
                        // Items found only on the server, or with the same exact name, need no
                        // rewriting of project records.
                        if (local == null || (local != null && string.Compare (local.Name, curTag.Name, false) == 0)) continue;
                        UpdateTagNamesInMapping (local.Name, curTag.Name);
                        // The folder rename is not saved here; the mapping file is written later,
                        // when the record sync succeeds.
                        UpdateFolderNameInMapping (local.Name, curTag.Name);
                    }

                    cloudItems.LastSyncTime = r.ServerTime;
                    // Equal times make NeedUploadTagAndTrees false until the next local edit.
                    cloudItems.LastModifiedTime = r.ServerTime;
                    var sf = XmlableFactory.CreateXmlFormatter ();
                    sf.Serialize (MiscFilePath, cloudItems);

                    // Reloading from the file just written makes the server copy the live tree.
                    ReloadTagAndTrees ();
                }
            }
        }

        /// <summary>
        /// Generate the map file in xmlstring, called when required to sync changes to cloud service.
        /// </summary>
        internal string GenerateUpdatedMapsXml()
        {
            ProjectMiscMaps package;
            // Returns null when there are no records. The first sync, with no LastSyncTime, sends
            // every record; later syncs send only records modified strictly after it.
            if (_mapFile == null || _mapFile.Items.Count == 0) return null;
            package = new ProjectMiscMaps ();
            if (_mapFile.LastSyncTime != null) 
            {
                var updatedMaps = (from i in _mapFile.Items where i.ModifiedTime > _mapFile.LastSyncTime select i).ToList();
                if (updatedMaps.Count == 0) return null;
                package.Items.AddRange (updatedMaps);
            }
            else package.Items.AddRange (_mapFile.Items);
            var formatter = XmlableFactory.CreateXmlFormatter ();
            var doc = new XmlDocument ();
            formatter.Serialize (doc, package);
            return doc.OuterXml;
        }

        /// <summary>
        /// For each server record, matched by ProjectId: unknown ones are added unless deleted,
        /// deleted ones remove the local record, and others replace it.
        /// </summary>
        private void ProcessSyncedMaps(List<ProjectMiscMap> cloudMaps)
        {
            if (cloudMaps != null) 
            {
                foreach (var map in cloudMaps) 
                {
                    var hit = _mapFile.Items.FirstOrDefault (i => i.ProjectId == map.ProjectId);
                    if (hit == null)
                        TryAddMap (map, hit);
                    else 
                    {
                        if (map.IsDeleted)
                            TryDeleteMap (map, hit);
                        else
                            TryUpdateMap (map, hit);
                    }
                }
            }
            //remove all o-c records form local maps
            _mapFile.Items.RemoveAll (i => i.IsDeleted || (i.TagList.Count == 0 && string.IsNullOrEmpty(i.Folder)));
        }

        /// <summary>
        /// The server copy replaces the local record whole; a clone keeps the stored record apart
        /// from the response object.
        /// </summary>
        private void TryUpdateMap (ProjectMiscMap cloudMap, ProjectMiscMap localMap)
        {
            _mapFile.Items.Remove (localMap);
            _mapFile.Items.Add (cloudMap.Clone ());
        }

        private void TryDeleteMap (ProjectMiscMap cloudMap, ProjectMiscMap localMap)
        {
            _mapFile.Items.Remove (localMap);
        }

        /// <summary>
        /// The only caller passes a null localMap; deleted server records are not added.
        /// </summary>
        private void TryAddMap (ProjectMiscMap cloudMap, ProjectMiscMap localMap)
        {
            if (cloudMap.IsDeleted) return;
            _mapFile.Items.Add (cloudMap.Clone ());
        }

        /// <summary>
        /// Soft delete: the cleared, marked record is sent on the next sync and pruned afterwards.
        /// Missing or already deleted records cause no save.
        /// </summary>
        public void DeleteMapping(string projectId)
        {
            var map = _mapFile.Items.FirstOrDefault (i => i.ProjectId == projectId);
            if (map == null || map.IsDeleted) return;
            map.TagList.Clear ();
            map.Folder = string.Empty;
            map.IsDeleted = true;
            map.ModifiedTime = DateTime.UtcNow;

            SaveMappingFile ();
        }
        #endregion

        #region Folders related
        /// <summary>
        /// Folders not marked deleted, loading the tree on demand.
        /// </summary>
        public IEnumerable<ICloudTreeTag> Folders
        {
            get
            {
                if (_miscFile == null) ReloadTagAndTrees ();
                return from i in _miscFile.Folders where !i.IsDeleted select i;
            }
        }

        /// <summary>
        /// The name must be unique across the whole folder tree, ignoring case; a null or unknown
        /// parent puts the folder at the root.
        /// </summary>
        public bool AddFolder(String name, String parent = null)
        {
            //check if exist
            var exist = ExistFolder (name);
            if (exist) return false;

            //perform adding new tag map
            CreateNewFolder (name, parent);

            _miscFile.LastModifiedTime = DateTime.UtcNow;

            SaveTagAndTreesFile ();
            return true;
        }

        private void CreateNewFolder(string name, string parent)
        {
            // Parent keeps the name as passed even when no folder has it and the new item lands at
            // the root.
            var newMap = new M2CloudTreeTag (name, parent, M2CloudTreeTagType.ProjectFolder);
            newMap.ModifiedTime = DateTime.UtcNow;
            var parentFolder = FindFolder (parent) as M2CloudTreeTag;
            if (parentFolder == null)
                _miscFile.RootItems.Add (newMap);
            else
                parentFolder.ChildItems.Add (newMap);
        }

        public ICloudTreeTag FindFolder(string name, bool containDeleted = false)
        {
            var folders = containDeleted ? _miscFile.Folders : from i in _miscFile.Folders where !i.IsDeleted select i;
            return LoopFindChildMiscItem (folders, name);
        }

        /// <summary>
        /// A case-only change edits the name in place. Otherwise the old folder is marked deleted,
        /// a new one is created under the same parent, and records naming the old folder are
        /// repointed and saved.
        /// </summary>
        public bool RenameFolder(string oldName, string newName)
        {
            if (string.IsNullOrEmpty (newName) || string.Compare (oldName, newName, false) == 0) return false;

            //find old folder
            var folder = FindFolder (oldName) as M2CloudTreeTag;
            if (folder == null) return false;

            if (string.Compare (oldName, newName, true) == 0) 
            {
                //just modify its name
                folder.Name = newName;
            } else 
            {
                //create new folder and remove old
                folder.IsDeleted = true;
                CreateNewFolder (newName, folder.Parent);
                UpdateFolderNameInMapping (oldName, newName);
                SaveMappingFile ();
            }

            // In the second branch this stamps the deleted folder, so its deletion carries a time.
            folder.ModifiedTime = DateTime.UtcNow;
            _miscFile.LastModifiedTime = DateTime.UtcNow;
            SaveTagAndTreesFile ();
            return true;
        }

        /// <summary>
        /// Refused when any record points at the folder (ignoring case), when it is not found or
        /// when it has children.
        /// </summary>
        public bool DeleteFolder(String name)
        {
            if (IsFolderHasProjects (name)) return false;

            //find folder
            var folder = FindFolder (name) as M2CloudTreeTag;
            if (folder == null || folder.Children.Count () > 0) return false;

            //perform deletion
            folder.IsDeleted = true;
            folder.ModifiedTime = DateTime.UtcNow;
            _miscFile.LastModifiedTime = DateTime.UtcNow;

            SaveTagAndTreesFile ();
            return true;
        }

        /// <summary>
        /// A null or unknown target means root. Returns false when old and new parents are the
        /// same, root included. E.g. a root folder moved to an unknown "X" gives false.
        /// </summary>
        public bool MoveFolder(string name, string toParent)
        {
            var folder = FindFolder (name) as M2CloudTreeTag;
            if (folder == null) return false;

            var oldParent = FindFolder (folder.Parent) as M2CloudTreeTag;
            var newParent = FindFolder (toParent) as M2CloudTreeTag;
            if (oldParent == newParent) return false;

            if (oldParent == null)
                _miscFile.RootItems.Remove (folder);
            else
                oldParent.ChildItems.Remove (folder);
            if (newParent == null)
                _miscFile.RootItems.Add (folder);
            else
                newParent.ChildItems.Add (folder);

            // Parent stores toParent as given, not the found folder's own spelling.
            folder.Parent = toParent;
            folder.ModifiedTime = DateTime.UtcNow;
            _miscFile.LastModifiedTime = DateTime.UtcNow;
            SaveTagAndTreesFile ();
            return true;
        }

        public bool ExistFolder(string name)
        {
            if (string.IsNullOrEmpty (name)) return false;
            // Searches only folders not marked deleted, ignoring case.
            var folder = LoopFindChildMiscItem (Folders, name);
            return folder != null;
        }

        public bool IsFolderHasProjects(string name)
        {
            return _mapFile.FolderMaps.Any (t => string.Compare(t.Folder, name, true) == 0);
        }

        public string GetFolderById(IProjectMetas project)
        {
            // Same key rule as GetTagsById; null when there is no record.
            var projectId = string.IsNullOrEmpty (project.CloudSyncMeta.ConflictedCloudId) ? project.CloudSyncMeta.Id : project.CloudSyncMeta.ConflictedCloudId;
            var map = _mapFile.FolderMaps.FirstOrDefault (i => i.ProjectId == projectId);
            return map?.Folder;
        }

        public IEnumerable<IProjectMetas> GetProjectMetasByFolder(string name)
        {
            // Like the tag query: live projects joined on Id, deferred.
            var maps = _mapFile.FolderMaps.Where (t => string.Compare (t.Folder, name, true) == 0);
            var local1 = M2Client.Instance.ProjectMgr.Projects.Where (p => !p.CloudSyncMeta.IsArchived && !p.CloudSyncMeta.IsDeleted);
            var local = from p in local1
                join t in maps on p.CloudSyncMeta.Id equals t.ProjectId
                select p;
            return local;
        }

        /// <summary>
        /// Unlike AssignTags, the id is used as given, with no project lookup or ConflictedCloudId
        /// switch. The name is stored as passed, not with the folder's own case.
        /// </summary>
        public bool AssignFolder(string projectId, string name)
        {
            if (string.IsNullOrEmpty (projectId) || string.IsNullOrEmpty (name)) return false;

            var folder = FindFolder (name) as M2CloudTreeTag;
            if (folder == null) return false;
            
            var map = _mapFile.Items.FirstOrDefault (i => i.ProjectId == projectId);
            if (map == null)
            {
                map = new ProjectMiscMap ();
                map.ProjectId = projectId;
                map.ModifiedTime = DateTime.UtcNow;
                _mapFile.Items.Add (map);
            }

            folder.LastUsedTime = DateTime.UtcNow;
            _miscFile.LastModifiedTime = DateTime.UtcNow;
            // The tree is saved because LastUsedTime changed.
            SaveTagAndTreesFile ();

            map.Folder = name;
            // Clearing IsDeleted revives a soft-deleted record.
            map.IsDeleted = false;
            map.ModifiedTime = DateTime.UtcNow;

            SaveMappingFile ();

            return true;
        }

        /// <summary>
        /// Returns true whenever a record exists, even if it had no folder; its tags are kept.
        /// </summary>
        public bool UnAssignFolder(string projectId)
        {
            var map = _mapFile.Items.FirstOrDefault (i => i.ProjectId == projectId);
            if (map == null) return false;

            map.Folder = string.Empty;
            map.ModifiedTime = DateTime.UtcNow;

            SaveMappingFile ();

            return true;
        }

        private void UpdateFolderNameInMapping(string oldName, string newName)
        {
            // Empty names and case-only changes leave records alone. Matching ignores case, and
            // nothing is saved here, so the caller must save.
            if (string.IsNullOrEmpty (newName) || string.Compare (oldName, newName, true) == 0) return;

            foreach (var map in _mapFile.FolderMaps) 
            {
                if (string.IsNullOrEmpty (map.Folder)) continue;
                if (string.Compare (map.Folder, oldName, true) != 0) continue;

                map.Folder = newName;
                map.ModifiedTime = DateTime.UtcNow;
            }
        }
        #endregion
        #region Project tags mapping file
        private readonly string _prjTagMapFileName = "projecMiscMap.xml";
        private string MappingFilePath
        {
            get 
            {
                if (string.IsNullOrEmpty (TagFolder)) return null;
                return Path.Combine (TagFolder, _prjTagMapFileName);
            }
        }

        /// <summary>
        /// Null while the mapping is not loaded or was never synced.
        /// </summary>
        internal DateTime? MappingLastSyncTime
        {
            get 
            { 
                return _mapFile?.LastSyncTime; 
            }
        }

        private ProjectMiscMaps _mapFile = null;

        internal void ReloadMapping()
        {
            // Same reload pattern as the tree: the file is replaced with an empty set first, then
            // read only if it exists.
            _mapFile = new ProjectMiscMaps ();
            if (!File.Exists (MappingFilePath)) return;
            var sf = XmlableFactory.CreateXmlFormatter ();
            sf.Deserialize (MappingFilePath, _mapFile);
        }

        internal void SaveMappingFile()
        {
            var sf = XmlableFactory.CreateXmlFormatter ();
            sf.Serialize (MappingFilePath, _mapFile);
        }
        #endregion

        /// <summary>
        /// Depth-first, preorder, ignoring case. An item's children are searched before its later
        /// siblings, so in [A(child B), B] the child B is found. Nested children are searched
        /// without the deleted filter that callers apply to the top level.
        /// </summary>
        private ICloudTreeTag LoopFindChildMiscItem (IEnumerable<ICloudTreeTag> children, string name)
        {
            foreach (var i in children) 
            {
                if (string.Compare (i.Name, name, true) == 0) return i;
                var subChild = LoopFindChildMiscItem (i.Children, name);
                if (subChild != null) return subChild;
            }
            return null;
        }
    }
}
