using System.Collections.ObjectModel;

namespace Gartatec.Fep.FepModel.WorkSheet
{
    /// <summary>
    /// The children of a worksheet view or of a view item; an item added here gets the owner as
    /// its parent, and loses it when removed.
    /// </summary>
    public class WorkViewChildrenList : Collection<IWorkViewItem>
    {
        readonly IWorkViewItemContainer _owner;

        public WorkViewChildrenList(IWorkViewItemContainer owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, IWorkViewItem item)
        {
            base.InsertItem(index, item);
            if (item != null) item.Parent = _owner;
        }

        protected override void SetItem(int index, IWorkViewItem item)
        {
            IWorkViewItem old = this[index];
            base.SetItem(index, item);
            if (old != null && old != item && old.Parent == _owner) old.Parent = null;
            if (item != null) item.Parent = _owner;
        }

        protected override void RemoveItem(int index)
        {
            IWorkViewItem old = this[index];
            base.RemoveItem(index);
            if (old != null && old.Parent == _owner) old.Parent = null;
        }

        protected override void ClearItems()
        {
            foreach (IWorkViewItem item in this)
            {
                if (item != null && item.Parent == _owner) item.Parent = null;
            }
            base.ClearItems();
        }
    }
}
