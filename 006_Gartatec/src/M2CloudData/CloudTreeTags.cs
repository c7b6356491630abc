/*
 * Keeps a tree of named project tags and folders that can be saved to XML and read back. Each
 * M2CloudTreeTag owns its child list and serializes it recursively inside a children element.
 * M2CloudTreeTags holds the root level under an items element along with sync and modification
 * timestamps. Deleted nodes stay in the tree: the Children view hides them, but ChildItems,
 * GetAllItems and the root-level Tags and Folders views include them.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Gartatec.Xmlable;
using System.Linq;
using System.ComponentModel;

namespace Gartatec.M2CloudData
{
    /// <summary>
    /// PropertyChanged fires for Name, IsDeleted, ModifiedTime and Parent, and only when the new
    /// value differs; Id, DataType, LastUsedTime and the child list change without notification.
    /// </summary>
    [Xmlable("m2CloudTreeTag")]
    public class M2CloudTreeTag : ICloudTreeTag, IXmlable, INotifyPropertyChanged
    {
        public M2CloudTreeTag()
        {

        }
        /// <summary>
        /// Sets fields directly, so construction raises no PropertyChanged.
        /// </summary>
        public M2CloudTreeTag(string name, string parent, M2CloudTreeTagType type)
        {
            _name = name;
            _parent = parent;
            _dataType = type;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given property name and does nothing when there are no
        /// subscribers.
        /// </summary>
        protected void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }
        #region fields

        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name == value) return;
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        private string _id;
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private M2CloudTreeTagType _dataType;
        public M2CloudTreeTagType DataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }

        private bool _isDeleted;
        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                if (_isDeleted == value) return;
                _isDeleted = value;
                OnPropertyChanged("IsDeleted");
            }
        }

        private DateTime _modifiedTime;
        public DateTime ModifiedTime
        {
            get
            {
                return _modifiedTime;
            }
            set
            {
                if (_modifiedTime == value) return;
                _modifiedTime = value;
                OnPropertyChanged("ModifiedTime");
            }
        }

        private DateTime? _lastUsedTime;
        public DateTime? LastUsedTime
        {
            get
            {
                return _lastUsedTime;
            }
            set
            {
                _lastUsedTime = value;
            }
        }

        /// <summary>
        /// Read-only view that skips deleted children; it is evaluated again on each enumeration,
        /// so later IsDeleted changes show up.
        /// </summary>
        public IEnumerable<ICloudTreeTag> Children
        {
            get { return _children.Where(c => !c.IsDeleted); }
        }

        List<M2CloudTreeTag> _children = new List<M2CloudTreeTag>();
        /// <summary>
        /// The raw child list with deleted entries included; adding or removing items here raises
        /// no notification.
        /// </summary>
        public List<M2CloudTreeTag> ChildItems
        {
            get { return _children; }
        }

        /// <summary>
        /// Parent is a string, not a reference to another node; the tree shape comes from the
        /// nesting of ChildItems, and this value is stored and serialized alongside it.
        /// </summary>
        private string _parent;
        public string Parent
        {
            get { return _parent; }
            set
            {
                if (_parent == value) return;
                _parent = value;
                OnPropertyChanged("Parent");
            }
        }
        #endregion

        #region funcs
        /// <summary>
        /// Assigns fields directly, so loading raises no PropertyChanged. A missing type attribute
        /// reads as ProjectTag, and modifiedTime is read with the current field value as its
        /// default, which for a new instance is DateTime.MinValue.
        /// </summary>
        public void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            _name = XmlToolkit.GetAttribute(xmlEle, "name");
            _id = XmlToolkit.GetAttribute(xmlEle, "id");
            _dataType = XmlToolkit.GetEnumAttribute<M2CloudTreeTagType>(xmlEle, "type", M2CloudTreeTagType.ProjectTag);
            _isDeleted = XmlToolkit.GetBoolAttribute(xmlEle, "isDeleted", false);
            _modifiedTime = XmlToolkit.GetDateTimeAttribute(xmlEle, "modifiedTime", _modifiedTime);
            _lastUsedTime = XmlToolkit.GetAttributeAsDateTime(xmlEle, "lastUsedTime");
            _parent = XmlToolkit.GetAttribute(xmlEle, "parent");
            // Children are read into the existing list, and each child's own FromXml reads its
            // children, so the whole subtree loads.
            XmlToolkit.FromChildElement<M2CloudTreeTag>(xmlEle, cnt, "children", _children);
        }

        /// <summary>
        /// modifiedTime is always written but lastUsedTime only when it has a value; children are
        /// written through ToChildElement, each one running this method for its own subtree.
        /// </summary>
        public void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            XmlToolkit.SetAttribute(xmlEle, "name", _name);
            XmlToolkit.SetAttribute(xmlEle, "id", _id);
            XmlToolkit.SetEnumAttribute<M2CloudTreeTagType>(xmlEle, "type", _dataType, M2CloudTreeTagType.ProjectTag);
            XmlToolkit.SetAttribute(xmlEle, "isDeleted", _isDeleted, false);
            XmlToolkit.SetAttribute(xmlEle, "modifiedTime", _modifiedTime);
            if (_lastUsedTime.HasValue)
                XmlToolkit.SetAttribute(xmlEle, "lastUsedTime", _lastUsedTime.Value);
            XmlToolkit.SetAttribute(xmlEle, "parent", _parent);
            XmlToolkit.ToChildElement<M2CloudTreeTag>(xmlEle, cnt, "children", _children);
        }

        #endregion
    }

    /// <summary>
    /// Top of the tree: the root nodes plus the last sync and last modification times.
    /// </summary>
    [Xmlable("m2CloudTreeTags", IsUnique = true)]
    public class M2CloudTreeTags : IXmlable
    {
        public List<M2CloudTreeTag> RootItems
        {
            get
            {
                return _rootItems;
            }
        }
        List<M2CloudTreeTag> _rootItems = new List<M2CloudTreeTag>();

        /// <summary>
        /// Filters only the root level by type and does not drop deleted nodes, so nested tags and
        /// folders are not included.
        /// </summary>
        public IEnumerable<M2CloudTreeTag> Tags
        {
            get
            {
                return _rootItems.Where(i => i.DataType == M2CloudTreeTagType.ProjectTag);
            }
        }
        public IEnumerable<M2CloudTreeTag> Folders
        {
            get
            {
                return _rootItems.Where(i => i.DataType == M2CloudTreeTagType.ProjectFolder);
            }
        }

        private DateTime? _lastSyncTime;
        public DateTime? LastSyncTime
        {
            get
            {
                return _lastSyncTime;
            }
            set
            {
                _lastSyncTime = value;
            }
        }

        private DateTime? _lastModifiedTime;
        public DateTime? LastModifiedTime
        {
            get
            {
                return _lastModifiedTime;
            }
            set
            {
                _lastModifiedTime = value;
            }
        }

        /// <summary>
        /// The sync time is stored under the attribute name lastSyncedTime, which differs from the
        /// property name; ToXml and FromXml must keep using the same name.
        /// </summary>
        public void FromXml(XmlElement xmlEle, IXmlContext cnt)
        {
            _lastModifiedTime = XmlToolkit.GetAttributeAsDateTime(xmlEle, "lastModifiedTime");
            _lastSyncTime = XmlToolkit.GetAttributeAsDateTime(xmlEle, "lastSyncedTime");
            XmlToolkit.FromChildElement<M2CloudTreeTag>(xmlEle, cnt, "items", _rootItems);
        }

        public void ToXml(XmlElement xmlEle, IXmlContext cnt)
        {
            if (_lastModifiedTime.HasValue)
                XmlToolkit.SetAttribute(xmlEle, "lastModifiedTime", _lastModifiedTime.Value);
            if (_lastSyncTime.HasValue)
                XmlToolkit.SetAttribute(xmlEle, "lastSyncedTime", _lastSyncTime.Value);
            XmlToolkit.ToChildElement<M2CloudTreeTag>(xmlEle, cnt, "items", _rootItems);
        }

        /// <summary>
        /// Walks depth first with each parent before its children and includes deleted nodes: roots
        /// A, whose children are B (with child C) and D, and E yield A, B, C, D, E.
        /// </summary>
        public List<M2CloudTreeTag> GetAllItems()
        {
            List<M2CloudTreeTag> items = new List<M2CloudTreeTag>();
            foreach (var item in RootItems)
            {
                items.Add(item);
                LoopGetChildMiscItem(items, item.ChildItems);
            }
            return items;
        }

        /// <summary>
        /// Appends each child, then recurses into its ChildItems, so the recursion goes as deep as
        /// the tree.
        /// </summary>
        void LoopGetChildMiscItem(List<M2CloudTreeTag> items, List<M2CloudTreeTag> children)
        {
            foreach (var item in children)
            {
                items.Add(item);
                LoopGetChildMiscItem(items, item.ChildItems);
            }
        }
    }
}
