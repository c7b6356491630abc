/*
 * Orders work items by a chain of keys: first one key per grouped property of the sheet, in the
 * order GetGroupBy returns them, then one optional extra sort key. UpdateGroupInfos rebuilds the
 * group keys from the sheet. ToggleSortDir either flips the direction of an existing key or
 * installs a new ascending sort key. Compare walks the keys in order and returns the first nonzero
 * result, negated for descending keys.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Gartatec.Fep.FepModel.WorkSheet
{
    public class WorkItemGroupSorter : IComparer<IWorkItem>
    {
        private IWorkSheet _workSheet;
        private List<ItemSortInfo> _groupInfos = new List<ItemSortInfo>();
        private ItemSortInfo _sortInfo = null;

        public WorkItemGroupSorter(IWorkSheet workSheet)
        {
            _workSheet = workSheet;
        }
        /// <summary>
        /// The list is new, but its ItemSortInfo entries and the sort key are the same objects as
        /// in rhs, so flipping a direction through one sorter also changes it in the other.
        /// </summary>
        public WorkItemGroupSorter(WorkItemGroupSorter rhs)
        {
            _workSheet = rhs._workSheet;
            _groupInfos.AddRange(rhs._groupInfos);
            _sortInfo = rhs._sortInfo;
        }

        /// <summary>
        /// Drops the old group keys, so a direction flipped by ToggleGroupDir is lost and each key
        /// starts with whatever direction a new ItemSortInfo has.
        /// </summary>
        public void UpdateGroupInfos()
        {
            _groupInfos.Clear();
            foreach (var groupBy in _workSheet.GetGroupBy())
            {
                ItemSortInfo sortInfo = new ItemSortInfo(groupBy.Name, groupBy.Info);
                _groupInfos.Add(sortInfo);
            }
        }

        public IList<ItemSortInfo> GroupInfos
        {
            get
            {
                return _groupInfos;
            }
        }

        public ItemSortInfo SortInfo
        {
            get
            {
                return _sortInfo;
            }
        }

        public bool ClearSortInfo()
        {
            if (_sortInfo == null) return false;
            _sortInfo = null;
            return true;
        }

        /// <summary>
        /// Matches names with culture-sensitive, case-sensitive String.Compare and flips only the
        /// first match; returns false when the property is not grouped.
        /// </summary>
        private bool ToggleGroupDir(string propName)
        {
            ItemSortInfo gInfo = null;
            for (int i = 0; i < _groupInfos.Count; i++)
            {
                ItemSortInfo info = _groupInfos[i];
                if (String.Compare(info.PropertyName, propName) == 0)
                {
                    gInfo = info;
                    break;
                }
            }
            if (gInfo == null) return false;
            gInfo.SortDir = gInfo.SortDir == System.ComponentModel.ListSortDirection.Descending ? 
                System.ComponentModel.ListSortDirection.Ascending : System.ComponentModel.ListSortDirection.Descending;
            return true;
        }
        
        /// <summary>
        /// The order of checks matters: the current sort key wins over a group key of the same
        /// name, then a group key is flipped, and only otherwise does a new ascending sort key
        /// replace the old one. Example: toggle A gives A ascending, toggle A again gives
        /// descending, toggle B gives B ascending and A is no longer a key. Returns false only for
        /// an empty, unknown or unsortable name.
        /// </summary>
        public bool ToggleSortDir(string propName)
        {
            if (String.IsNullOrEmpty(propName)) return false;

            var prop = _workSheet.GetProperty(propName);
            if (prop == null) return false;
            if (!prop.Sortable) return false;


            if (_sortInfo != null && _sortInfo.PropertyName == propName)
            {
                _sortInfo.SortDir = _sortInfo.SortDir == System.ComponentModel.ListSortDirection.Descending ?
                System.ComponentModel.ListSortDirection.Ascending : System.ComponentModel.ListSortDirection.Descending;

                return true;
            }

            if (ToggleGroupDir(propName)) return true;


            _sortInfo = new ItemSortInfo(propName, prop.Info);
            _sortInfo.SortDir = System.ComponentModel.ListSortDirection.Ascending;

            return true;
        }
        /// <summary>
        /// Looks in the same order as ToggleSortDir; null means the property takes no part in the
        /// ordering.
        /// </summary>
        public Nullable<System.ComponentModel.ListSortDirection> GetSortDir(string propName)
        {
            if (String.IsNullOrEmpty(propName)) return null;

            if (_sortInfo != null && _sortInfo.PropertyName == propName) return _sortInfo.SortDir;
            for (int i = 0; i < _groupInfos.Count; i++)
            {
                ItemSortInfo info = _groupInfos[i];
                if (info.PropertyName == propName) return info.SortDir;
            }
            return null;
        }

        public bool IsEmpty
        {
            get
            {
                return _groupInfos.Count == 0 && _sortInfo == null;
            }
        }
        #region IComparer<IWorkItem> Members

        /// <summary>
        /// The same reference counts as equal, and null sorts before any item. Example: group key
        /// Status ascending and sort key Date descending; for two items with equal Status,
        /// CompareOn on Date returning 1 makes the result -1.
        /// </summary>
        public int Compare(IWorkItem lhs, IWorkItem rhs)
        {
            if (Object.ReferenceEquals(lhs, rhs)) return 0;
            if (lhs == null) return -1;
            if (rhs == null) return 1;
            
            // An index below the group count selects a group key; the one extra slot, present only
            // when a sort key is set, selects the sort key.
            int totalInfo = _groupInfos.Count + (_sortInfo == null ? 0 : 1);
            for (int i = 0; i < totalInfo; i++)
            {
                var sortInfo = i < _groupInfos.Count ? _groupInfos[i] : _sortInfo;
                PropertyInfo propInfo = sortInfo.PropInfo;
                System.ComponentModel.ListSortDirection sortDir = sortInfo.SortDir;

                int multi = (sortDir == System.ComponentModel.ListSortDirection.Ascending ? 1 : -1);
                int ret = lhs.CompareOn(rhs, propInfo);
                if (ret != 0) return multi * ret;
            }

            return 0;
        }

        #endregion

    }
}
