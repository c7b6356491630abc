/*
 * Holds a sheet of work items together with per-property layout state, namely display order,
 * visibility and grouping, which it finds by reflection on the WorkItemType properties that carry
 * WorkItemPropertyAttribute. Grouping and visibility changes renumber the property list, refresh
 * the group keys of the shared WorkItemGroupSorter, re-sort the items where grouping changed and
 * raise PropertiesChanged. The CommandManager hooks re-sort the items just before a command
 * commits and mark the sheet modified once it is done. The sheet's name, its visible and grouped
 * property names and its items are read from and written to XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using System.Xml;
using Gartatec.Xmlable;
using Gartatec.Revertible;

namespace Gartatec.Fep.FepModel.WorkSheet
{
    public abstract class WorkSheetImpl : IWorkSheet
    {
        protected readonly CommandManager _cmdMgr = new CommandManager();
        protected bool _modified = false;
        protected string _name = String.Empty;
        protected WorkItemList<IWorkItem> _items;
        /// <summary>
        /// Kept sorted by name between calls; Order holds the display position, so methods that
        /// return properties in display order sort a copy.
        /// </summary>
        protected List<WorkPropertyInfo> _lstProperties = new List<WorkPropertyInfo>();
        /// <summary>
        /// Holds the group keys and the single sort key that SortItems uses; it must be told
        /// through UpdateGroupInfos whenever grouping changes.
        /// </summary>
        protected WorkItemGroupSorter _groupSorter;

        private IEventHandlerMgr _PropertiesChangedMgr = EventHandlerMgr.Create();
        /// <summary>
        /// WorkItemType is abstract and is read here through InitProperties, inside the base
        /// constructor, so a derived override runs before the derived constructor body and cannot
        /// rely on fields set there.
        /// </summary>
        public WorkSheetImpl()
        {
            _items = new WorkItemList<IWorkItem>(this);
            _groupSorter = new WorkItemGroupSorter(this);
            InitProperties();

            _cmdMgr.CommandCommitting += new EventHandler(_cmdMgr_CommandCommitting);
            _cmdMgr.CommandDone += new EventHandler<CommandDoneEventArgs>(_cmdMgr_CommandDone);
        }

        /// <summary>
        /// Grouping is applied before hiding, and Hide ignores grouped properties, so a name that
        /// appears in both lists stays visible.
        /// </summary>
        public WorkSheetImpl(string name, IList<string> groupProperties, IList<string> hiddenProperties)
            : this()
        {
            _name = name;
            SetGroupByProperties(groupProperties);
            foreach (string prop in hiddenProperties)
                Hide(prop, true); 
        }
        void _cmdMgr_CommandDone(object sender, CommandDoneEventArgs e)
        {
            Modified = true;
        }

        /// <summary>
        /// Re-sorting before the commit keeps the item order up to date with the changes the
        /// command made.
        /// </summary>
        void _cmdMgr_CommandCommitting(object sender, EventArgs e)
        {
            SortItems();
        }
        /// <summary>
        /// Only the first WorkItemPropertyAttribute is used. Order and PropertyOrder both start at
        /// the attribute's Order, but only Order is renumbered later.
        /// </summary>
        private void InitProperties()
        {
            _lstProperties.Clear();
            Type itemType = WorkItemType;

            PropertyInfo[] pis = itemType.GetProperties();
            foreach (PropertyInfo pi in pis)
            {
                object[] ats = pi.GetCustomAttributes(typeof(WorkItemPropertyAttribute), true);
                if (ats == null || ats.Length == 0) continue; // not work item property

                WorkItemPropertyAttribute wiAttr = ats[0] as WorkItemPropertyAttribute;
                if (wiAttr == null) continue;
                WorkPropertyInfo wpi = new WorkPropertyInfo();
                wpi.Name = pi.Name;
                wpi.Order = wiAttr.Order;
                wpi.PropertyOrder = wiAttr.Order;
                wpi.Groupable = wiAttr.Groupable;
                wpi.Sortable = wiAttr.Sortable;
                wpi.Info = pi;
                wpi.Grouped = false;
                wpi.Visible = true;
                _lstProperties.Add(wpi);
            }
            OrderProperties();
        }

        /// <summary>
        /// Sorts by Order, renumbers the positions as 0 to n-1 so that negative or gapped values
        /// collapse, then restores name order. Example: orders -2, -1 and 5 become 0, 1 and 2. The
        /// property that comes first is made visible.
        /// </summary>
        private void OrderProperties()
        {
            _lstProperties.Sort(WorkPropertyInfo.OrderCmper);
            for (int i = 0; i < _lstProperties.Count; i++) _lstProperties[i].Order = i;
            if (_lstProperties.Count > 0) _lstProperties[0].Visible = true;
            _lstProperties.Sort(WorkPropertyInfo.NameCmper);
        }
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region IRevertibleArea Members

        public CommandManager CommandMgr
        {
            get
            {
                return _cmdMgr;
            }
        }
        /// <summary>
        /// Null while the manager is initializing, undoing or redoing, so changes made then are not
        /// recorded. Outside an open command it throws.
        /// </summary>
        protected Command CurrentCommand
        {
            get
            {
                if (this.CommandMgr.IsInitializing || this.CommandMgr.Undoing || this.CommandMgr.Redoing) return null;
                Command cmd = this.CommandMgr.CurrentCommand;
                if (cmd == null) throw new RevertibleException("To modify revertible object from out side of command manager, start a command first or call SetLazyValue.");
                return cmd;
            }
        }
        /// <summary>
        /// Same as CurrentCommand, but also null while the current command is wrapped.
        /// </summary>
        public Command ModifyCommand
        {
            get
            {
                if (this.CommandMgr.IsInitializing || this.CommandMgr.Undoing || this.CommandMgr.Redoing) return null;
                Command cmd = this.CommandMgr.CurrentCommand;
                if (cmd == null) throw new RevertibleException("To modify revertible object from out side of command manager, start a command first or call SetLazyValue.");
                if (this.CommandMgr.CommandWrapped) return null;
                return cmd;
            }
        }
        /// <summary>
        /// Falls back to the manager's last command instead of throwing when no command is open.
        /// </summary>
        public Command LazyCommand
        {
            get
            {
                if (this.CommandMgr.IsInitializing || this.CommandMgr.Undoing || this.CommandMgr.Redoing) return null;
                Command cmd = this.CommandMgr.CurrentCommand;
                if (cmd == null) cmd = this.CommandMgr.LastCommand;
                if (this.CommandMgr.CommandWrapped) return null;
                return cmd;
            }
        }
        #endregion
        #region IWorkSheet Members

        public virtual bool Modified
        {
            get
            {
                return _modified;
            }
            set
            {
                // Setting an equal value raises no notification.
                if (_modified == value) return;
                _modified = value;
                NotifyPropertyChanged("Modified");
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // An unchanged name neither marks the sheet modified nor notifies.
                if (String.Compare(_name, value) == 0) return;
                this.Modified = true;
                _name = value;
                NotifyPropertyChanged("Name");
            }
        }
        public IList<IWorkItem> Items
        {
            get { return _items; }
        }
        public abstract IWorkItem CreateItem(object obj = null);
        public abstract Type WorkItemType
        {
            get;
        }

        #region Interface-Properties
        /// <summary>
        /// Returns a new list sorted by display order, so a caller can change it without disturbing
        /// the name-sorted field.
        /// </summary>
        public IList<IWorkPropertyInfo> GetProperties()
        {
            List<IWorkPropertyInfo> lstProps = new List<IWorkPropertyInfo>();
            foreach (var x in _lstProperties)
            {
                lstProps.Add(x);
            }
            lstProps.Sort(WorkPropertyInfo.IOrderCmper);
            return lstProps;
        }
        public IWorkPropertyInfo GetProperty(string name)
        {
            return GetPropertyInner(name);
        }
        #endregion
        protected WorkPropertyInfo GetPropertyInner(string name)
        {
            if (String.IsNullOrEmpty(name)) return null;
            return WorkPropertyInfo.Find<WorkPropertyInfo>(name, _lstProperties);
        }
        /// <summary>
        /// Grouped properties come back in display order, and that order becomes the sorter's key
        /// order and the view's nesting order.
        /// </summary>
        public IList<IWorkPropertyInfo> GetGroupBy()
        {
            List<IWorkPropertyInfo> lstProps = new List<IWorkPropertyInfo>();
            foreach (var x in _lstProperties)
            {
                if (x.Grouped) lstProps.Add(x);
            }
            lstProps.Sort(WorkPropertyInfo.IOrderCmper);
            return lstProps;
        }
        public IList<IWorkPropertyInfo> GetVisible()
        {
            List<IWorkPropertyInfo> lstProps = new List<IWorkPropertyInfo>();
            foreach (var x in _lstProperties)
            {
                if (x.Visible) lstProps.Add(x);
            }
            lstProps.Sort(WorkPropertyInfo.IOrderCmper);
            return lstProps;
        }
        /// <summary>
        /// Unknown names are skipped, and if no name is known nothing changes. Grouped properties
        /// stay visible and are put ahead of the requested ones, every other property is hidden,
        /// and each property's list index becomes its new order. Example: requesting C then A while
        /// B is grouped gives B order 0, C order 1 and A order 2.
        /// </summary>
        public void SetVisibleProperties(IList<string> properties)
        {
            if (properties == null || properties.Count == 0) return;
            List<WorkPropertyInfo> wpis = new List<WorkPropertyInfo>();
            foreach (string propName in properties)
            {
                WorkPropertyInfo wpi = GetPropertyInner(propName);
                if (wpi == null) continue;
                wpis.Add(wpi);
            }
            if (wpis.Count == 0) return;
            for (int i = _lstProperties.Count - 1; i >= 0; i--)
            {
                WorkPropertyInfo wpi = _lstProperties[i];
                if (wpi.Grouped)
                {
                    if (!wpis.Contains(wpi)) wpis.Insert(0, wpi);
                    continue;
                }
                wpi.Visible = false;
            }
            for (int i = 0; i < wpis.Count; i++)
            {
                
                WorkPropertyInfo wpi = wpis[i];
                wpi.Visible = true;
                wpi.Order = i;
            }


            OrderProperties();
            _groupSorter.UpdateGroupInfos();
            this.OnPropertiesChanged();
        }
        /// <summary>
        /// Orders count up from minus the property count, so after renumbering the grouped
        /// properties come before every other property, in the given order. Unknown or ungroupable
        /// names are skipped. Example: with 5 properties, grouping X then Y assigns -5 and -4,
        /// which become 0 and 1.
        /// </summary>
        public void SetGroupByProperties(IList<string> properties)
        {
            foreach (var x in _lstProperties) x.Grouped = false;
            int currOrder = -_lstProperties.Count;
            foreach (string propName in properties)
            {
                WorkPropertyInfo wpi = GetPropertyInner(propName);
                if (wpi == null || !wpi.Groupable) continue;
                wpi.Grouped = true;
                wpi.Visible = true;
                wpi.Order = currOrder++;
            }
            OrderProperties();
            _groupSorter.UpdateGroupInfos();
            this.SortItems();
            this.OnPropertiesChanged();
        }
        /// <summary>
        /// Unlike SetGroupByProperties, this keeps the property's current Order, so its place among
        /// the group keys follows its existing display position.
        /// </summary>
        public void Group(string property, bool group)
        {
            WorkPropertyInfo wpi = GetPropertyInner(property);
            if (!(wpi != null && wpi.Groupable) || wpi.Grouped == group) return;
            wpi.Grouped = group;
            if (group) wpi.Visible = true;
            OrderProperties();
            this._groupSorter.UpdateGroupInfos();
            this.SortItems();
            this.OnPropertiesChanged();
        }

        public bool IsGrouped(string property)
        {
            IWorkPropertyInfo wpi = GetProperty(property);
            return (wpi != null && wpi.Grouped);
        }
        /// <summary>
        /// Grouped properties cannot be hidden; an unknown name or a property already in the
        /// requested state is ignored.
        /// </summary>
        public void Hide(string property, bool hide)
        {
            WorkPropertyInfo wpi = GetPropertyInner(property);
            if (!(wpi != null && !wpi.Grouped) || wpi.Visible == !hide) return;
            wpi.Visible = !hide;
            OrderProperties();
            this.OnPropertiesChanged();
        }
        public bool IsVisible(string property)
        {
            IWorkPropertyInfo wpi = GetProperty(property);
            return (wpi != null && wpi.Visible);
        }
        /// <summary>
        /// Items are re-sorted only when the sorter accepts the toggle.
        /// </summary>
        public void Sort(string propName)
        {
            if (!_groupSorter.ToggleSortDir(propName)) return;
            this.SortItems();
        }
        /// <summary>
        /// Removes only the sort key; the items keep their current order until SortItems runs
        /// again.
        /// </summary>
        public bool ResetSort()
        {
            return _groupSorter.ClearSortInfo();
        }

        public Nullable<System.ComponentModel.ListSortDirection> GetSortDir(string propName)
        {
            return _groupSorter.GetSortDir(propName);
        }

        public event EventHandler PropertiesChanged
        {
            add
            {
                _PropertiesChangedMgr.AddHandler(value);
            }
            remove
            {
                _PropertiesChangedMgr.RemoveHandler(value);
            }
        }
        /// <summary>
        /// A sort key on a property that is now neither visible nor grouped is dropped before
        /// listeners hear of the change. NotifyPropertyChanged(null) tells listeners that any
        /// property may have changed.
        /// </summary>
        protected void OnPropertiesChanged()
        {
            if (_groupSorter.SortInfo != null)
            {
                WorkPropertyInfo wpi = GetPropertyInner(_groupSorter.SortInfo.PropertyName);
                if (wpi != null && !wpi.Grouped && !wpi.Visible)
                    _groupSorter.ClearSortInfo();
            }
            this.NotifyPropertyChanged(null);
            _PropertiesChangedMgr.DeliverEvent(this, EventArgs.Empty);
        }

        /// <summary>
        /// Nothing happens with fewer than two items or when the sorter has no keys. Otherwise
        /// StableComparer wraps the sorter, receiving the item list and a new dictionary for each
        /// sort.
        /// </summary>
        public void SortItems()
        {
            if (_items.Count < 2) return;
            if (_groupSorter.IsEmpty) return;
            Dictionary<IWorkItem, int> dictSort = new Dictionary<IWorkItem, int>();
            StableComparer<IWorkItem> cmper = new StableComparer<IWorkItem>(_items, _groupSorter, dictSort);
            _items.Sort(cmper);
        }
        #endregion

        #region IXmlable Members

        /// <summary>
        /// Visible properties are applied before grouping, so SetGroupByProperties can then make
        /// the grouped ones visible. The name is assigned to the field directly, so loading does
        /// not mark the sheet modified, and the items are read into the existing list.
        /// </summary>
        public virtual void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            _name = XmlToolkit.GetAttribute(xmlEle, "name");
            // visible properties
            List<string> lstProps = new List<string>();
            XmlToolkit.FromChildElementString(xmlEle, cnt, "properties", lstProps);
            this.SetVisibleProperties(lstProps);

            //group by properties
            XmlToolkit.FromChildElementString(xmlEle, cnt, "groupByProperties", lstProps);
            this.SetGroupByProperties(lstProps);
            //items
            XmlToolkit.FromChildElement<IWorkItem>(xmlEle, cnt, "items", _items);

            NotifyPropertyChanged(null);
        }

        /// <summary>
        /// Writes the visible and grouped property names in display order, along with the name and
        /// items; the sort key and the sort directions are not written.
        /// </summary>
        public virtual void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            XmlToolkit.SetAttribute(xmlEle, "name", _name);

            XmlToolkit.ToChildElementString(xmlEle, cnt, "properties", GetStrings(this.GetVisible()));
            XmlToolkit.ToChildElementString(xmlEle, cnt, "groupByProperties", GetStrings(this.GetGroupBy()));
            XmlToolkit.ToChildElement<IWorkItem>(xmlEle, cnt, "items", _items, null);
        }
        public static List<string> GetStrings(IList<IWorkPropertyInfo> infos)
        {
            List<string> lstStrs = new List<string>();
            foreach (IWorkPropertyInfo prop in infos) lstStrs.Add(prop.Name);
            return lstStrs;
        }
        #endregion
    }
}
