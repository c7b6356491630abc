/*
 * Adapts two item lists to DiffUtil's position-based callbacks: each check looks up the items at
 * the given old and new positions and passes them to the subclass's item-level comparison. A null
 * list reports size zero.
 */
using System.Collections.Generic;
using AndroidX.RecyclerView.Widget;

namespace Gartatec.Droid.App.BaseRecyclerView
{
	public abstract class DiffCallback<T> : DiffUtil.Callback
	{
		readonly List<T> _oldList;
		readonly List<T> _newList;

		public DiffCallback(List<T> oldList, List<T> newList)
		{
			_oldList = oldList;
			_newList = newList;
		}

		abstract protected bool AreContentsTheSaeme(T oldItem, T newItem);
		abstract protected bool AreItemsTheSame(T oldItem, T newItem);

		/// <summary>
		/// DiffUtil asks this only for pairs that AreItemsTheSame matched.
		/// </summary>
		public override bool AreContentsTheSame(int oldItemPosition, int newItemPosition)
		{
			var oldItem = _oldList[oldItemPosition];
			var newItem = _newList[newItemPosition];

			return AreContentsTheSaeme(oldItem, newItem);
		}

		public override bool AreItemsTheSame(int oldItemPosition, int newItemPosition)
		{
			var oldItem = _oldList[oldItemPosition];
			var newItem = _newList[newItemPosition];

			return AreItemsTheSame(oldItem, newItem);
		}

		public override int NewListSize => _newList?.Count ?? 0;

		public override int OldListSize => _oldList?.Count ?? 0;
	}
}
