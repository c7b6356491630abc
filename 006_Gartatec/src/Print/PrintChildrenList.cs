/*
 * Keeps an ordered list of child print objects for one owner and maintains each child's Parent
 * link as it enters or leaves. Anything added must not have a parent yet. Otherwise a
 * PrintException is thrown before the list or any parent changes. Removal, replacement and
 * clearing set the outgoing item's Parent back to null. Reads such as Count, indexing, search and
 * enumeration pass straight to the inner List.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using Gartatec.Xmlable;
#endregion

namespace Gartatec.Print
{
	/// <summary>
	/// 排版对象的子对象列表
	/// </summary>
    public class PrintChildrenList : IList<PrintObj>
    {
        #region 内部变量

        // 拥有者
        private PrintObj _owner;

        // 子对象列表
        private List<PrintObj> _list = new List<PrintObj>();

        #endregion

        #region 构造

        /// <summary>
        /// The owner is fixed for the lifetime of the list and becomes the Parent of every item
        /// added.
        /// </summary>
        public PrintChildrenList(PrintObj owner)
        {
            _owner = owner;
        }
        #endregion

        #region 属性
        public PrintObj Owner { get { return _owner; } }
        #endregion

        #region 内部方法
        private void SetItemsParent(IEnumerable<PrintObj> items, PrintObj parent)
        {
            foreach (var item in items)
                item.Parent = parent;
        }

        private void SetItemsParent(IList<PrintObj> items, int index, int count, PrintObj parent)
        {
            for (int i = index; i < index + count; ++i)
                items[i].Parent = parent;
        }

        private void VerifyNewShapeToAdd(IEnumerable<PrintObj> newItems)
        {
            foreach (var item in newItems)
            {
                VerifyNewShapeToAdd(item, false);
            }
        }

        /// <summary>
        /// allowThis lets the indexer setter accept an item already parented to this owner; Add and
        /// Insert demand an item with no parent.
        /// </summary>
        private void VerifyNewShapeToAdd(PrintObj newItem, bool allowThis)
        {
            if (newItem.Parent == null || (allowThis && newItem.Parent == Owner))
                return;

            throw new PrintException("newItem has already been a child of another object, can not be add to children list.");
        }

        private void VerifyShapeToRemove(PrintObj item)
        {
            if (item.Parent != Owner)
                throw new PrintException("item is not a child of list's owner.");
        }
        #endregion

        #region ICollection<PrintObj> 成员
        public int Count
        {
            get { return _list.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Contains(PrintObj item)
        {
            return _list.Contains(item);
        }

        public void CopyTo(PrintObj[] array, int arrayIndex)
        {
            _list.CopyTo(array, arrayIndex);
        }
        #endregion

        #region IEnumerable<PrintObj> 成员
        public IEnumerator<PrintObj> GetEnumerator()
        {
            return _list.GetEnumerator();
        }
        #endregion

        #region IEnumerable 成员
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _list.GetEnumerator();
        }
        #endregion

        #region IList<PrintObj> 成员
        public int Capacity
        {
            get { return _list.Capacity; }
            set { _list.Capacity = value; }
        }

        public PrintObj this[int index]
        {
            get { return _list[index]; }
            set
            {
                // Assigning the same object again does nothing, so its Parent is not cleared and
                // set again.
                if (_list[index] == value)
                    return;

                VerifyNewShapeToAdd(value, true);
                PrintObj oldItem = _list[index];
                // The old item is detached before the new one is attached and stored in its slot.
                oldItem.Parent = null;
                value.Parent = Owner;
                _list[index] = value;
            }
        }

        public void Add(PrintObj item)
        {
            VerifyNewShapeToAdd(item, false);

            item.Parent = Owner;
            _list.Add(item);
        }

        public void AddRange(IEnumerable<PrintObj> collection)
        {
            // Every item is checked before any Parent changes, so one rejected item leaves the
            // whole range untouched.
            VerifyNewShapeToAdd(collection);
            SetItemsParent(collection, Owner);
            _list.AddRange(collection);
        }

        public void Clear()
        {
            // Parents are cleared while the items are still reachable, and only then is the list
            // emptied.
            SetItemsParent(_list, null);
            _list.Clear();
        }

        public int IndexOf(PrintObj item)
        {
            return _list.IndexOf(item);
        }

        public void Insert(int index, PrintObj item)
        {
            VerifyNewShapeToAdd(item, false);

            item.Parent = Owner;
            _list.Insert(index, item);
        }

        public void InsertRange(int index, IEnumerable<PrintObj> collection)
        {
            VerifyNewShapeToAdd(collection);
            SetItemsParent(collection, Owner);
            _list.InsertRange(index, collection);
        }

        public bool Remove(PrintObj item)
        {
            int found = _list.IndexOf(item);
            if (found < 0)
                return false;
            // Going through RemoveAt resets the removed item's Parent to null; an item not in the
            // list returns false with nothing changed.
            RemoveAt(found);
            return true;
        }

        public void RemoveAt(int index)
        {
            PrintObj removed = _list[index];
            removed.Parent = null;
            _list.RemoveAt(index);
        }

        public void RemoveRange(int index, int count)
        {
            // Items in the range are detached through this list's own indexer before the range is
            // cut from the inner list.
            SetItemsParent(this, index, count, null);
            _list.RemoveRange(index, count);
        }
        #endregion
    }
}
