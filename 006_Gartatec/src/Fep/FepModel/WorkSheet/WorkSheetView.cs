/*
 * Turns the sheet's flat item list into a tree of view items nested by the sheet's group-by
 * properties, then flattens that tree into Items for display. ReloadViewItems gathers the existing
 * group rows and rebuilds the children from the sheet's items. It nests them one level per group
 * property wherever adjacent values differ, lets the derived class fill group totals from the
 * bottom up, and then lists the top-level rows. View items are cached per work item and group rows
 * are reused by property name and value, so rows survive reloads. When events are listened to, a
 * finished command schedules a delayed reload through the derived BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel;

namespace Gartatec.Fep.FepModel.WorkSheet
{
    public abstract class WorkSheetView : IWorkSheetView
    {
        protected IWorkSheet _workSheet;
        protected WorkViewChildrenList _children;

        public abstract Type ViewItemType
        {
            get;
        }
        public abstract IWorkViewItem CreateViewItem(IWorkItem item);
        public abstract IWorkViewItem CreateGroupItem();
        public abstract IList<IWorkViewItem> Items
        {
            get;
        }
        public abstract void GroupSum(IWorkViewItem gourpItem);

        /// <summary>
        /// Maps each work item to its view item, so a reload reuses rows instead of creating them
        /// again; Release clears it.
        /// </summary>
        protected Dictionary<IWorkItem, IWorkViewItem> _dictItems = new Dictionary<IWorkItem, IWorkViewItem>();

        /// <summary>
        /// Checked by Refresh(true) to skip scheduling a reload, and cleared by ReloadViewItems.
        /// </summary>
        protected bool _refreshing = false;
        protected bool _listenEvents = false;

        /// <summary>
        /// ReloadViewItems runs inside this constructor, so derived overrides such as
        /// CreateViewItem, CreateGroupItem, Items, GroupSum and ViewItemType are called before the
        /// derived constructor body.
        /// </summary>
        public WorkSheetView(IWorkSheet ws, bool listenEvents)
        {
            _workSheet = ws;
            _children = new WorkViewChildrenList(this);

            _listenEvents = listenEvents;
            if (_listenEvents) {
                _workSheet.CommandMgr.CommandDone += new EventHandler<Revertible.CommandDoneEventArgs>(CommandMgr_CommandDone);
                _workSheet.PropertyChanged += new PropertyChangedEventHandler(_workSheet_PropertyChanged);
            }

            ReloadViewItems();
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region IWorkSheetView Members

        public IWorkSheet Sheet
        {
            get { return _workSheet; }
        }

        protected bool ListenEvents
        {
            get
            {
                return _listenEvents;
            }
        }
        /// <summary>
        /// The cache is static and keyed by view item type and name; a missing property is cached as null, so the
        /// reflection lookup is not repeated.
        /// </summary>
        public PropertyInfo GetPropertyInfo(string name)
        {
            if (String.IsNullOrEmpty(name)) return null;
            PropertyInfo info;
            string key = ViewItemType.AssemblyQualifiedName + ":" + name;
            if (_dictProperties.TryGetValue(key, out info)) return info;
            info = ViewItemType.GetProperty(name);
            _dictProperties[key] = info;
            return info;
        }
        public IWorkViewItemContainer Parent
        {
            get
            {
                return null;
            }
            set
            {
                throw new FepModelException("Set parent of WorkSheetView");
            }
        }

        public IList<IWorkViewItem> Children
        {
            get { return _children; }
        }

        public bool IsExpanded
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// A cached view item is rebound to item and returned; a new one is created and cached only
        /// for a work item not seen before.
        /// </summary>
        public virtual IWorkViewItem GetViewItem(IWorkItem item)
        {
            IWorkViewItem viewItem;
            _dictItems.TryGetValue(item, out viewItem);
            if (viewItem != null)
            {
                viewItem.WorkItem = item;
                return viewItem;
            }
            viewItem = CreateViewItem(item);
            _dictItems[item] = viewItem;
            return viewItem;
        }
        /// <summary>
        /// Strings are compared after trimming, with null and empty counting as the same; booleans
        /// compare by value and anything else uses Object.Equals. Example: " A" and "A" share a
        /// group, and so do null and "".
        /// </summary>
        public virtual bool IsPropertySameGroup(object lhs, object rhs)
        {
            if (lhs is String && rhs is String)
            {
                return IsStringSame(lhs as string, rhs as string);
            }
            if (lhs is Boolean && rhs is Boolean)
            {
                return ((bool)lhs) == ((bool)rhs);
            }
            return Object.Equals(lhs, rhs);
        }
        protected bool IsStringSame(String lhsV, String rhsV)
        {
            // Runs before the null check so that a null and an empty string count as equal, while
            // a null paired with a non-empty string does not.
            if (String.IsNullOrEmpty(lhsV) && String.IsNullOrEmpty(rhsV)) return true;
            if (lhsV == null || rhsV == null) return false;
            lhsV = lhsV.Trim();
            rhsV = rhsV.Trim();
            return String.Compare(lhsV, rhsV) == 0;

        }
        #endregion

        /// <summary>
        /// Detaches each row in Children from its work item before clearing the rows and the cache.
        /// </summary>
        public void Release()
        {
            _workSheet.CommandMgr.CommandDone -= new EventHandler<Revertible.CommandDoneEventArgs>(CommandMgr_CommandDone);
            _workSheet.PropertyChanged -= new PropertyChangedEventHandler(_workSheet_PropertyChanged);

            foreach (IWorkViewItem viewItem in this.Children)
            {
                viewItem.WorkItem = null;
            }
            this.Children.Clear();

            _dictItems.Clear();
        }

        /// <summary>
        /// A non-delayed refresh reloads at once. A delayed one is skipped while _refreshing is
        /// set, and otherwise is queued through BeginInvoke.
        /// </summary>
        public void Refresh(bool delay)
        {
            if (!delay)
            {
                ReloadViewItems();
                return;
            }

            if (_refreshing) return;

            BeginInvoke(new ViewItemReloader(this.ReloadViewItems));
        }

        protected delegate void ViewItemReloader();
        protected abstract void BeginInvoke(ViewItemReloader method);

        void CommandMgr_CommandDone(object sender, Revertible.CommandDoneEventArgs e)
        {
            Refresh(true);
            this.NotifyPropertyChanged(null);
        }

        void _workSheet_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnWorksheetPropertyChanged(sender, e);
        }

        protected virtual void OnWorksheetPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            this.NotifyPropertyChanged(null);
        }

        /// <summary>
        /// The existing group rows are collected before ClearTree empties the tree, so GetGroupItem
        /// can reuse them. Group-by names that match no property on ViewItemType are skipped, and
        /// totals are computed only after the tree is nested.
        /// </summary>
        protected void ReloadViewItems()
        {
            _refreshing = false;
            Dictionary<string, List<IWorkViewItem>> groups = new Dictionary<string, List<IWorkViewItem>>();
            GetGroupItems(this, groups);
            ClearTree(this);
            for (int i = 0; i < _workSheet.Items.Count; i++)
            {
                IWorkItem wi = _workSheet.Items[i];
                IWorkViewItem item = GetViewItem(wi);
                Children.Add(item);
            }

            List<PropertyInfo> groupInfos = new List<PropertyInfo>();
            foreach (var groupBy in _workSheet.GetGroupBy())
            {
                PropertyInfo pi = GetPropertyInfo(groupBy.Name);
                if (null != pi) groupInfos.Add(pi);
            }

            GroupChildren(this, groupInfos, 0, groups);

            GroupSumChildren(this, this);

            // Items is rebuilt from scratch; each top-level row is added, and
            // WorkViewItem.AddChildrenToView is called for it.
            Items.Clear();
            foreach (IWorkViewItem item in this.Children)
            {
                Items.Add(item);
                WorkViewItem.AddChildrenToView(this, item);
            }
        }

        /// <summary>
        /// Works in post-order: children are summed before their container, so a group total can
        /// build on its subgroups. GroupSum is called only for containers that are IWorkViewItem.
        /// </summary>
        protected static void GroupSumChildren(IWorkSheetView wv, IWorkViewItemContainer ctner)
        {
            if (wv == null || ctner == null) return;
            foreach (IWorkViewItem viewItem in ctner.Children)
            {
                GroupSumChildren(wv, viewItem);
            }

            IWorkViewItem item = ctner as IWorkViewItem;
            if (item != null) wv.GroupSum(item);

        }
        /// <summary>
        /// A static cache shared by all views, keyed by the assembly-qualified name of the view
        /// item type plus the property name.
        /// </summary>
        protected static Dictionary<String, PropertyInfo> _dictProperties = new Dictionary<String, PropertyInfo>();
        /// <summary>
        /// Recursively indexes group rows by the property they group on, listing rows for the same
        /// property in tree order.
        /// </summary>
        private static void GetGroupItems(IWorkViewItemContainer ctner, Dictionary<String, List<IWorkViewItem>> dict)
        {
            if (ctner == null) return;
            IWorkViewItem gItem = ctner as IWorkViewItem;
            if (gItem != null && gItem.ItemType == WorkViewItemType.GroupItem && gItem.GroupBy != null)
            {
                List<IWorkViewItem> lst;
                if (!dict.TryGetValue(gItem.GroupBy, out lst))
                {
                    lst = new List<IWorkViewItem>();
                    dict[gItem.GroupBy] = lst;
                }
                lst.Add(gItem);
            }

            foreach (IWorkViewItem viewItem in ctner.Children)
            {
                GetGroupItems(viewItem, dict);
            }
        }
        private static void ClearTree(IWorkViewItemContainer ctner)
        {
            if (ctner == null) return;
            foreach (IWorkViewItem viewItem in ctner.Children)
            {
                ClearTree(viewItem);
            }
            ctner.Children.Clear();
        }
        /// <summary>
        /// Inserts item's children right after it in wv.Children and, for expanded children, their
        /// descendants after them. The index moves forward by the number of rows the recursive call
        /// added, so the next sibling lands after them. Example: with the item at 3, expanded child
        /// a with two children, and child b, a goes to 4, a's children to 5 and 6, and b to 7.
        /// Nothing happens if item is not in the list.
        /// </summary>
        public static void AddChildrenToView(IWorkSheetView wv, IWorkViewItem item)
        {
            int index = wv.Children.IndexOf(item);
            if (index < 0) return;
            foreach (IWorkViewItem child in item.Children)
            {
                index++;
                wv.Children.Insert(index, child);
                int countBefore = wv.Children.Count;
                if (child.IsExpanded) AddChildrenToView(wv, child);
                index += wv.Children.Count - countBefore;
            }
        }
        /// <summary>
        /// Removes each child and, for an expanded child, its descendants too, mirroring
        /// AddChildrenToView.
        /// </summary>
        public static void RemoveChidrenFromView(IWorkSheetView wv, IWorkViewItem item)
        {
            foreach (IWorkViewItem child in item.Children)
            {
                wv.Children.Remove(child);
                if (child.IsExpanded) RemoveChidrenFromView(wv, child);
            }
        }
        /// <summary>
        /// Splits the container's children into runs of adjacent equal values of the property at
        /// groupIndex, then recurses into each group row with the next property. Only adjacent
        /// items are merged. Example: values A, A, B, A give three groups, A, B and A.
        /// </summary>
        private void GroupChildren(IWorkViewItemContainer ctner, IList<PropertyInfo> groupInfos,
            int groupIndex, Dictionary<string, List<IWorkViewItem>> groups)
        {
            if (groupInfos.Count == 0 || groupIndex >= groupInfos.Count || ctner.Children.Count == 0) return;

            PropertyInfo pi = groupInfos[groupIndex];
            List<IWorkViewItem> viewItems = new List<IWorkViewItem>(ctner.Children);
            ctner.Children.Clear();
            
            IWorkViewItem firstItem = viewItems[0];
            // pi comes from ViewItemType, so the group value is read from the view item, not from
            // the work item.
            object currValue = pi.GetValue(firstItem, null);
            IWorkViewItem group = GetGroupItem(pi, currValue, groups);
            group.IsExpanded = true;
            ctner.Children.Add(group);
            group.Children.Add(firstItem);
            for (int i = 1; i < viewItems.Count; i++)
            {
                IWorkViewItem viewItem = viewItems[i];
                object tmpValue = pi.GetValue(viewItem, null);
                if (!IsPropertySameGroup(currValue, tmpValue))
                {
                    currValue = tmpValue;
                    group = GetGroupItem(pi, currValue, groups);
                    group.IsExpanded = true;
                    ctner.Children.Add(group);
                }
                group.Children.Add(viewItem);
            }

            foreach (IWorkViewItem child in ctner.Children)
                GroupChildren(child, groupInfos, groupIndex + 1, groups);
        }

        /// <summary>
        /// Takes and removes the first cached row for this property whose value matches, so an old
        /// row is reused at most once per reload. Otherwise it creates a group row, clears its
        /// values, records the property name and stores value on it through pi.
        /// </summary>
        private IWorkViewItem GetGroupItem(PropertyInfo pi, object value, Dictionary<string, List<IWorkViewItem>> groups)
        {
            string propName = pi.Name;
            List<IWorkViewItem> lst;
            if (groups.TryGetValue(propName, out lst))
            {
                for (int i = 0; i < lst.Count; i++)
                {
                    IWorkViewItem item = lst[i];
                    if (IsPropertySameGroup(pi.GetValue(item, null), value))
                    {
                        lst.RemoveAt(i);
                        return item;
                    }
                }
            }
            IWorkViewItem viewItem = CreateGroupItem();
            viewItem.ClearGroupValues();
            viewItem.GroupBy = propName;
            pi.SetValue(viewItem, value, null);
            return viewItem;
        }
        private static IWorkViewItem GetPrevTopestParent(IWorkViewItem item, Dictionary<IWorkViewItem, IWorkViewItem> dictParent)
        {
            if (item == null) return null;
            IWorkViewItem prev;
            dictParent.TryGetValue(item, out prev);
            if (prev == null) return null;

            IWorkViewItem result = prev;
            for (IWorkViewItem test = (prev.Parent as IWorkViewItem); test != null; test = test.Parent as IWorkViewItem)
            {
                result = test;
            }
            return result;
        }
    }
}
