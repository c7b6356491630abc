/*
 * Holds the sort state for one worksheet column: a property name, the reflected PropertyInfo to
 * read its values, and a direction that can be changed through SortDir.
 */
using System.Reflection;
using System.ComponentModel;

namespace Gartatec.Fep.FepModel.WorkSheet
{
    public class ItemSortInfo
    {
        private string _propName;
        private PropertyInfo _propInfo;
        private ListSortDirection _dir;

        public ItemSortInfo(string propName, PropertyInfo propInfo)
        {
            _propName = propName;
            _propInfo = propInfo;
            // Every new sort entry begins ascending.
            _dir = ListSortDirection.Ascending;
        }

        public string PropertyName { get { return _propName; } }
        public PropertyInfo PropInfo { get { return _propInfo; } }

        public ListSortDirection SortDir
        {
            get { return _dir; }
            set { _dir = value; }
        }
    }
	
}
