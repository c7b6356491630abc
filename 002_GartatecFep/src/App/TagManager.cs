/*
 * Holds the app's local view of tags: a sorted list of all tag names and the list the user has
 * selected, both exposed read-only. Load copies the names from M2Client's TagMgr; creating,
 * deleting and renaming go to TagMgr first and touch the local lists only when it reports success.
 * After each such change, selected names no longer in the tag list are removed so the selection
 * keeps only existing tags. Changes surface as TagChanged for the tag list and TagSelectChanged
 * for the selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Gartatec.Fep.Model;
using Gartatec.M2CloudClient;
using Gartatec.M2CloudData;


namespace Gartatec.Fep.App
{
    public class TagManager
    {
        /// <summary>
        /// Load replaces this collection together with the Tags wrapper, so callers must read Tags
        /// again after a load to see the new list.
        /// </summary>
        private ObservableCollection<string> _tags;
        private ObservableCollection<string> _selectedTags;

        public ReadOnlyObservableCollection<string> Tags { get; private set; }
        public ReadOnlyObservableCollection<string> SelectedTags { get; private set; }
        public event EventHandler<NotifyCollectionChangedEventArgs> TagChanged;
        public event EventHandler<NotifyCollectionChangedEventArgs> TagSelectChanged;

        public TagManager()
        {
            _tags = new ObservableCollection<string>();
            Tags = new ReadOnlyObservableCollection<string>(_tags);

            _selectedTags = new ObservableCollection<string>();
            // The selection collection is created once and subscribed here for its whole life,
            // whereas the tag list is subscribed only in Load, so TagChanged fires only for
            // changes made after the first Load.
            _selectedTags.CollectionChanged += CollectionChanged;
            SelectedTags = new ReadOnlyObservableCollection<string>(_selectedTags);
        }

        // 載入 Tag
        public void Load()
        {
            // Unsubscribing the old collection before replacing it keeps it from raising
            // TagChanged later; the new list is sorted here so the binary-search insert used by
            // NewTag and RenameTag finds correct positions.
            _tags.CollectionChanged -= TagCollectionChanged;
            var tags = M2Client.Instance.TagMgr.Tags.ToList();
            tags.Sort();
            _tags = new ObservableCollection<string>(tags);
            _tags.CollectionChanged += TagCollectionChanged;
            Tags = new ReadOnlyObservableCollection<string>(_tags);

            // Tags selected before the reload that no longer exist are dropped, each removal
            // raising TagSelectChanged.
            RemoveUselessSelected();
        }

        /// <summary>
        /// Works from an array snapshot, so removing from _selectedTags does not disturb the query
        /// that found the items.
        /// </summary>
        private void RemoveUselessSelected()
        {
            // 找出在 SelectedTags 但是不在 Tags 裡面的 Tag
            var items = _selectedTags.Except(_selectedTags.Intersect(_tags)).ToArray();

            // 移除
            foreach (var item in items)
            {
                _selectedTags.Remove(item);
            }
        }

        /// <summary>
        /// 取得專案的 Tags (回傳值出現null就代表出現問題)
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public List<string> GetSelectedTags(string projectId)
        {
            return M2Client.Instance.GetSelectedTags(projectId);
        }

        public string GetSelectedTag(int index)
        {
            // ElementAt throws when index is outside the selection.
            return SelectedTags.ElementAt(index);
        }

        private int FindIndexTag(string tag)
        {
            return _tags.IndexOf(tag);
        }

        private int FindIndexSelectedTag(string tag)
        {
            return SelectedTags.IndexOf(tag);
        }

        private void TagCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            TagChanged?.Invoke(sender, e);
        }

        private void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            TagSelectChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// 選擇或反選 Tag
        /// </summary>
        /// <param name="tag"></param>
        public void SelectTag(string tag)
        {
            // Toggles: calling again with the same tag deselects it, so this method never adds a
            // tag to the selection twice.
            if (_selectedTags.Contains(tag))
            {
                _selectedTags.Remove(tag);
            }
            else
            {
                _selectedTags.Add(tag);
            }
        }

        /// <summary>
        /// 全部反選
        /// </summary>
        public void UnselectAllTag()
        {
            _selectedTags.Clear();
        }

        /// <summary>
        /// 清空 Manager 待機方法
        /// </summary>
        public void ClearAll()
        {
            _selectedTags.Clear();
            _tags.Clear();
        }
        /// <summary>
        /// 創建新標籤
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool NewTag(string name)
        {
            // Blank names and names TagMgr already has are rejected before any call to add.
            if (string.IsNullOrWhiteSpace(name) || M2Client.Instance.TagMgr.ExistTag(name)) return false;
            var bRet = M2Client.Instance.TagMgr.AddTag(name);
            if (bRet)
            {
                // With one argument this resolves to TagExtension.Insert, placing the name at its
                // sorted position instead of at the end.
                _tags.Insert(name);
            }

            return bRet;
        }

        /// <summary>
        /// 刪除標籤
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool DeleteTag(string name)
        {
            var bRet = M2Client.Instance.TagMgr.DeleteTag(name);
            if (bRet)
            {
                _tags.Remove(name);
                // Drops the deleted tag from the selection if it was selected.
                RemoveUselessSelected();
            }
            return bRet;
        }

        /// <summary>
        /// 修改標籤
        /// </summary>
        /// <param name="oldName"></param>
        /// <param name="newName"></param>
        /// <returns></returns>
        public bool RenameTag(string oldName, string newName)
        {
            // When the old and new names match ignoring case, the existence check is skipped, so
            // changing only the letter case of a tag is not rejected as a duplicate.
            if (string.IsNullOrWhiteSpace(newName) || (!oldName.Equals(newName, StringComparison.OrdinalIgnoreCase) && M2Client.Instance.TagMgr.ExistTag(newName))) return false;

            var bRet = M2Client.Instance.TagMgr.RenameTag(oldName, newName);
            if (bRet)
            {
                var tagIndex = FindIndexTag(oldName);
                // The renamed tag is removed from the old slot and inserted in sorted position.
                _tags.RemoveAt(tagIndex);
                _tags.Insert(newName);
                var selTagIndex = FindIndexSelectedTag(oldName);
                if (selTagIndex >= 0)
                {
                    // The selected entry is replaced in place, keeping its position in the
                    // selection order.
                    _selectedTags[selTagIndex] = newName;
                }
                RemoveUselessSelected();
            }
            return bRet;
        }

        /// <summary>
        /// 更新標籤
        /// </summary>
        /// <param name="index"></param>
        /// <param name="newName"></param>
        /// <returns></returns>
        public bool RenameTag(int index, string newName)
        {
            var oldName = _tags[index];
            if (string.IsNullOrWhiteSpace(newName) || (!oldName.Equals(newName, StringComparison.OrdinalIgnoreCase) && M2Client.Instance.TagMgr.ExistTag(newName))) return false;

            var selTagIndex = FindIndexSelectedTag(oldName);

            var bRet = M2Client.Instance.TagMgr.RenameTag(oldName, newName);
            if (bRet)
            {
                // This overload writes the new name into the same slot of the tag list instead of
                // removing it and reinserting it.
                _tags[index] = newName;
                if (selTagIndex >= 0)
                {
                    _selectedTags[selTagIndex] = newName;
                }
                RemoveUselessSelected();
            }
            return bRet;
        }

        /// <summary>
        /// 指定 Tag 作業（透過專案 ID）
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="tags"></param>
        /// <param name="isOverwrite"></param>
        /// <returns></returns>
        public bool AssignTags(string projectId, string[] tags, bool isOverwrite = true)
        {
            // isOverwrite is passed straight to TagMgr; assigning does not change the local lists.
            var bRet = M2Client.Instance.TagMgr.AssignTags(projectId, tags, isOverwrite);
            return bRet;
        }

        /// <summary>
        /// 清除專案的標籤
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public bool UnAssignTags(string projectId)
        {
            return M2Client.Instance.TagMgr.UnAssignTags(projectId);
        }
    }
}
