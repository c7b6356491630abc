/*
 * Adds checked-item tracking to the list adapter, in a mode chosen by CheckType. Single keeps at
 * most one checked item, multi toggles items and reports whether all are checked, and any other
 * mode clears the checks. Checks are kept either as items in CheckedItems, which is created on the
 * first add, or as one remembered position while HasCheckedPosition is set. Taps, removals and
 * select-all each update this state and then notify the RecyclerView so the rows redraw.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Gartatec.Droid.Utils;

namespace Gartatec.Droid.Widget
{
    public abstract class CheckRecyclerViewAdapter<T> : RecyclerViewAdapter<T>
    {
        public ItemCheckType CheckType { get; set; }

        /// <summary>
        /// With no function set, MenuEnable returns false for every position.
        /// </summary>
        public Func<int, bool> MenuEnableFunc;

        public event Action<bool> AllItemChecked;

        public List<T> CheckedItems { get; set; }

        public int CheckCount
        {
            get
            {
                if (CheckedItems != null)
                {
                    return CheckedItems.Count;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// An empty adapter never counts as all checked, because CheckCount must be above 0.
        /// </summary>
        public bool IsAllItemChecked => CheckCount == ItemCount && CheckCount > 0;

        protected bool MenuEnable(int position)
        {
            return MenuEnableFunc != null && MenuEnableFunc(position);
        }

        public bool HasCheckedPosition { get; set; }

        int checkedPosition;

        /// <summary>
        /// Updates the checked state before the redraw and before the base click handling, so both
        /// already see the new state.
        /// </summary>
        public override void OnItemClick(BaseViewHolder viewHolder, View view, int position)
        {
            CheckItemAt(position);
            NotifyDataSetChanged();
            base.OnItemClick(viewHolder, view, position);
        }

        /// <summary>
        /// In single mode, removing the checked row moves the check to the row now at that index,
        /// or to the previous row when the last row was removed. Removing index 0 from a one-row
        /// list gives -1, which CheckItemAt ignores, so nothing stays checked. Single mode redraws
        /// everything because the check can move to another row.
        /// </summary>
        public override void RemoveDataAt(int position)
        {
            var item = GetItem(position);
            if (item == null)
            {
                return;
            }
            Data.RemoveAt(position);
            switch (CheckType)
            {
                case ItemCheckType.Single:
                    if (IsChecked(item))
                    {
                        CheckedItems?.Remove(item);
                        var nextPosition = position >= ItemCount ? position - 1 : position;
                        CheckItemAt(nextPosition);
                    }
                    NotifyDataSetChanged();
                    break;
                case ItemCheckType.Multi:
                    if (IsChecked(item))
                    {
                        CheckedItems?.Remove(item);
                    }
                    NotifyItemRemoved(position);
                    break;
                default:
                    NotifyItemRemoved(position);
                    break;
            }
        }

        /// <summary>
        /// With isChecked true, this only records the position and switches IsCheckedAt to position
        /// mode, leaving CheckedItems untouched. False, the default, leaves position mode and
        /// checks the item at that position. Negative positions are ignored.
        /// </summary>
        public void CheckItemAt(int position, bool isChecked = false)
        {
            if (position < 0)
            {
                return;
            }
            HasCheckedPosition = isChecked;
            if (HasCheckedPosition)
            {
                checkedPosition = position;
            }
            else
            {
                var item = GetItem(position);
                CheckItem(item);
            }
        }

        /// <summary>
        /// Items that are not in Data are ignored. In modes other than single and multi, this
        /// clears any checks instead of adding one.
        /// </summary>
        public void CheckItem(T item)
        {
            if (!Data.Contains(item))
            {
                return;
            }
            switch (CheckType)
            {
                case ItemCheckType.Single:
                    CheckSingle(item);
                    break;
                case ItemCheckType.Multi:
                    CheckedMulti(item);
                    break;
                default:
                    CheckedItems?.Clear();
                    break;
            }
        }

        /// <summary>
        /// In position mode, only the remembered position reports true, whatever CheckedItems
        /// holds.
        /// </summary>
        public bool IsCheckedAt(int position)
        {
            if (HasCheckedPosition)
            {
                if (position == checkedPosition)
                {
                    return true;
                }
                return false;
            }
            else
            {
                var item = GetItem(position);
                return IsChecked(item);
            }
        }

        public bool IsChecked(T item)
        {
            if (CheckedItems == null)
            {
                return false;
            }
            return CheckedItems.Contains(item);
        }

        /// <summary>
        /// Acts only in multi mode. It rebuilds the list from Data and does not raise
        /// AllItemChecked.
        /// </summary>
        public void SetAllItemsChecked(bool isChecked)
        {
            if (CheckType != ItemCheckType.Multi)
            {
                return;
            }
            CheckedItems?.Clear();
            if (isChecked)
            {
                foreach (var item in Data)
                {
                    AddCheckItem(item);
                }
            }
            NotifyDataSetChanged();
        }

        void CheckSingle(T item)
        {
            CheckedItems?.Clear();
            AddCheckItem(item);
        }

        /// <summary>
        /// Toggles the item, then raises AllItemChecked with the new all-checked state after every
        /// toggle, not only when that state changes.
        /// </summary>
        void CheckedMulti(T item)
        {
            if (IsChecked(item))
            {
                CheckedItems?.Remove(item);
            }
            else
            {
                AddCheckItem(item);
            }
            AllItemChecked?.Invoke(IsAllItemChecked);
        }

        /// <summary>
        /// Creates the list on first use, so CheckedItems stays null until something is checked.
        /// Callers clear the list or test membership first, so the same item is not added twice.
        /// </summary>
        void AddCheckItem(T item)
        {
            if (CheckedItems == null)
            {
                CheckedItems = new List<T>();
            }
            CheckedItems.Add(item);
        }
    }
}
