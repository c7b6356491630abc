/*
 * Keeps the rows of a worksheet view as a tree and lays the expanded part of that tree out as the
 * view's flat Items list. Each row owns a WorkViewChildrenList that makes the row the parent of
 * rows added to it, and WorkSheetView walks those parent links up to the view. Toggling IsExpanded
 * inserts or removes descendants in the view's list. A row that listens to its work item relays
 * that item's PropertyChanged notices as its own.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Gartatec.Fep.FepModel.WorkSheet
{
    /// <summary>
    /// A row of a worksheet view: a data row that shows one work item, or a group row that keeps
    /// its own values as text (GetPropertyValue, SetPropertyValue) and holds the rows grouped under
    /// it. A row finds its view through its parents.
    /// </summary>
    public abstract class WorkViewItem : IWorkViewItem
    {
        readonly WorkViewItemType _itemType;
        readonly bool _listenEvents;
        readonly WorkViewChildrenList _children;
        /// <summary>
        /// Group values by property name; a name never set reads as an empty string.
        /// </summary>
        readonly Dictionary<string, string> _groupValues = new Dictionary<string, string>();
        IWorkItem _workItem;
        IWorkViewItemContainer _parent;
        bool _isExpanded;
        bool _isSelected;
        string _groupBy;

        /// <summary>
        /// The children list is built before WorkItem is set; a null data item leaves the setter at
        /// its early return, so nothing is raised.
        /// </summary>
        protected WorkViewItem(WorkViewItemType type, IWorkItem data, bool listenEvents)
        {
            _itemType = type;
            _listenEvents = listenEvents;
            _children = new WorkViewChildrenList(this);
            WorkItem = data;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        public WorkViewItemType ItemType
        {
            get { return _itemType; }
        }

        /// <summary>
        /// A listening row passes on the changes of its work item as its own.
        /// </summary>
        public IWorkItem WorkItem
        {
            get { return _workItem; }
            set
            {
                // Assigning the same item returns early, so the handler is never subscribed twice.
                if (_workItem == value)
                    return;
                if (_listenEvents && _workItem != null)
                    _workItem.PropertyChanged -= WorkItem_PropertyChanged;
                _workItem = value;
                if (_listenEvents && _workItem != null)
                    _workItem.PropertyChanged += WorkItem_PropertyChanged;
                // A null property name signals that all properties may have changed.
                NotifyPropertyChanged(null);
            }
        }

        void WorkItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged(e.PropertyName);
        }

        public IWorkViewItemContainer Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        public IList<IWorkViewItem> Children
        {
            get { return _children; }
        }

        public IWorkSheetView WorkSheetView
        {
            get
            {
                IWorkViewItemContainer p = _parent;
                // Climbs parent links until one is a view; a row detached from any view yields
                // null.
                while (p != null && !(p is IWorkSheetView))
                    p = p.Parent;
                return p as IWorkSheetView;
            }
        }

        /// <summary>
        /// Expanding a row that the view lists shows its children below it; collapsing hides them.
        /// </summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded == value)
                    return;
                _isExpanded = value;
                IWorkSheetView wv = WorkSheetView;
                // Only a row listed in the view changes the list; otherwise the flag is only
                // stored, and AddChildrenToView reads it when an ancestor's expansion lists this
                // row.
                if (wv != null && wv.Items.Contains(this))
                {
                    if (value) AddChildrenToView(wv, this);
                    else RemoveChildrenFromView(wv, this);
                }
                NotifyPropertyChanged("IsExpanded");
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value)
                    return;
                _isSelected = value;
                NotifyPropertyChanged("IsSelected");
            }
        }

        public string GroupBy
        {
            get { return _groupBy; }
            set { _groupBy = value; }
        }

        public void ClearGroupValues()
        {
            _groupValues.Clear();
            NotifyPropertyChanged(null);
        }

        protected string GetPropertyValue(string name)
        {
            string value;
            _groupValues.TryGetValue(name, out value);
            return value ?? string.Empty;
        }

        protected void SetPropertyValue(string name, string value)
        {
            _groupValues[name] = value;
            NotifyPropertyChanged(name);
        }

        public void GetAllWorkItems(IList<IWorkItem> items)
        {
            // Collects depth first, this row's item before its children's, and skips rows without
            // an item.
            if (_workItem != null)
                items.Add(_workItem);
            foreach (IWorkViewItem child in _children)
                child.GetAllWorkItems(items);
        }

        public bool HasChildWorkItem
        {
            get
            {
                foreach (IWorkViewItem child in _children)
                {
                    // True when any descendant at any depth has a work item; the row's own item
                    // does not count.
                    if (child.WorkItem != null || child.HasChildWorkItem)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// A property is shown unless the view's sheet hides it.
        /// </summary>
        public virtual bool IsPropertyVisible(string propertyName)
        {
            IWorkSheetView wv = WorkSheetView;
            return wv == null || wv.Sheet == null || wv.Sheet.IsVisible(propertyName);
        }

        /// <summary>
        /// Lists the row's children right after it in the view's rows, and theirs under the
        /// expanded ones.
        /// </summary>
        public static void AddChildrenToView(IWorkSheetView wv, IWorkViewItem item)
        {
            int index = wv.Items.IndexOf(item);
            // A row not in the view lists nothing, since there is no place to insert after.
            if (index < 0) return;
            foreach (IWorkViewItem child in item.Children)
            {
                index++;
                wv.Items.Insert(index, child);
                if (child.IsExpanded)
                {
                    AddChildrenToView(wv, child);
                    // Moves index past the rows just listed under the child. Example: item at 2
                    // with children c1 and c2, c1 expanded with two collapsed children: c1 goes to
                    // 3, its children to 4 and 5, index becomes 3 + 2 = 5, and c2 goes to 6.
                    index = wv.Items.IndexOf(child) + CountShown(child);
                }
            }
        }

        static void RemoveChildrenFromView(IWorkSheetView wv, IWorkViewItem item)
        {
            foreach (IWorkViewItem child in item.Children)
            {
                // Deeper rows are taken out first, but only under expanded children, since only
                // those were listed.
                if (child.IsExpanded) RemoveChildrenFromView(wv, child);
                wv.Items.Remove(child);
            }
        }

        static int CountShown(IWorkViewItem item)
        {
            int n = 0;
            foreach (IWorkViewItem child in item.Children)
            {
                n++;
                // Counts every row listed below item: each child, plus the child's own shown rows
                // when it is expanded.
                if (child.IsExpanded) n += CountShown(child);
            }
            return n;
        }
    }
}
