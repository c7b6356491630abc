/*
 * A generic RecyclerView adapter over a List<T> in Data that turns holder callbacks into
 * ItemClicked, ItemLongClicked and ItemMenuClicked events. Its edit methods change Data and then
 * send the matching fine-grained notify call, so the RecyclerView animates only the affected rows.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace Gartatec.Droid.Widget
{
	public class ItemClickEventArgs : EventArgs
	{
		public View View { get; set; }
		public int Position { get; set; }

		public ItemClickEventArgs(View view, int position)
		{
			View = view;
			Position = position;
		}
	}

	public abstract class RecyclerViewAdapter<T> : RecyclerView.Adapter, IItemViewActionCallback
	{
		/// <summary>
		/// Data may be null. Count, GetItem and ContainsItem allow for that; the edit methods need
		/// a list to be set.
		/// </summary>
		public List<T> Data { get; set; }

		public event EventHandler<ItemClickEventArgs> ItemClicked;
		public event EventHandler<ItemClickEventArgs> ItemLongClicked;
		public event EventHandler<ItemClickEventArgs> ItemMenuClicked;

		public override int ItemCount
		{
			get
			{
				if (Data != null)
				{
					return Data.Count;
				}

				return 0;
			}
		}

		public virtual T GetItem(int position)
		{
			// A position out of range returns default(T) instead of throwing.
			if (Data == null || position < 0 || position >= Data.Count)
			{
				return default(T);
			}

			return Data[position];
		}

		public virtual void OnItemClick(BaseViewHolder viewHolder, View view, int position)
		{
			// The sender is the clicked view, not the adapter.
			ItemClicked?.Invoke(view, new ItemClickEventArgs(view, position));
		}

		public virtual void OnItemLongClick(BaseViewHolder viewHolder, View view, int position)
		{
			ItemLongClicked?.Invoke(view, new ItemClickEventArgs(view, position));
		}

		public virtual void OnMenuClick(BaseViewHolder viewHolder, View view, int position)
		{
			ItemMenuClicked?.Invoke(view, new ItemClickEventArgs(view, position));
		}

		public bool ContainsItem(T item)
		{
			if (Data == null)
			{
				return false;
			}

			return Data.Contains(item);
		}

		public virtual void InsertData(T item)
		{
			// Adds the item at the end of the list.
			InsertData(ItemCount, item);
		}

		public virtual void InsertData(int position, T item)
		{
			Data.Insert(position, item);
			NotifyItemInserted(position);
		}

		public virtual void InsertRange(int position, List<T> list)
		{
			if (list == null || list.Count == 0)
			{
				return;
			}

			Data.InsertRange(position, list);
			NotifyItemRangeInserted(position, list.Count);
		}

		public virtual void RemoveData(T item)
		{
			var index = Data.IndexOf(item);
			// IndexOf gives -1 when the item is absent, so the item is then left alone.
			if (0 <= index && index < ItemCount)
			{
				RemoveDataAt(index);
			}
		}

		public virtual void RemoveDataAt(int position)
		{
			Data.RemoveAt(position);
			NotifyItemRemoved(position);
		}

		public virtual void RemoveRange(int position, int count)
		{
			Data.RemoveRange(position, count);
			NotifyItemRangeRemoved(position, count);
		}

		public virtual void ChangeData(T oldItem, T newItem)
		{
			// oldItem must be present. Example: [a,b,c] changing b to x inserts to give [a,x,b,c],
			// removes b to give [a,x,c], then refreshes row 1.
			int index = Data.IndexOf(oldItem);

			Data.Insert(index, newItem);
			Data.Remove(oldItem);
			NotifyItemChanged(index);
		}
	}
}
