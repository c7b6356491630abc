/*
 * Wraps a list of work items for a RecyclerView and can add a header view before the data and a
 * footer view after it. When a header is present, adapter positions become data positions by
 * subtracting one. Clicks, menu clicks and moves on the header or footer rows are dropped before
 * they reach the base adapter. Normal rows are bound through WorkItemViewHolder, which also
 * receives the current EnableMove flag. MoveItem swaps two data entries, asking CanMoveFunc first
 * and reporting the data positions to MoveAction afterwards.
 */
using System;
using Android.Views;
using Android.Widget;
using Gartatec.Droid.Widget;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.FepModel.WorkSheet;

namespace Gartatec.Fep.App.WorkSheet
{
	public class WorkSheetItemRecyclerViewAdapter : RecyclerViewAdapter<IFepWorkItem>
	{
		/// <summary>
		/// Passed to every normal row on bind; setting it through EnableMove rebinds all rows so
		/// the change shows at once.
		/// </summary>
		private bool _enableMove;

		/// <summary>
		/// Receives adapter positions, header row included, and can veto a swap by returning false;
		/// when null, every move between data rows is allowed.
		/// </summary>
		public Func<int, int, bool> CanMoveFunc { get; set; }

		/// <summary>
		/// Invoked after the swap with data positions, already shifted past the header.
		/// </summary>
		public Action<int, int> MoveAction { get; set; }

		private enum ViewType
		{
			Header,
			Footer,
			Normal
		}

		public View HeaderView { get; set; }

		public View FooterView { get; set; }

		public bool EnableMove
		{
			get => _enableMove;
			set
			{
				_enableMove = value;
				NotifyDataSetChanged();
			}
		}

		/// <summary>
		/// Returns null for the footer row. With a header, adapter position 3 reads data index 2.
		/// </summary>
		public override IFepWorkItem GetItem(int position)
		{
			if (FooterView != null && position == ItemCount - 1)
			{
				return null;
			}

			if (HeaderView == null)
			{
				return base.GetItem(position);
			}

			return base.GetItem(position - 1);
		}

		/// <summary>
		/// Counts the data plus one row each for the header and footer: 5 items with both views
		/// give 7 rows.
		/// </summary>
		public override int ItemCount
		{
			get
			{
				var itemCount = base.ItemCount;
				if (HeaderView != null)
				{
					itemCount++;
				}

				if (FooterView != null)
				{
					itemCount++;
				}

				return itemCount;
			}
		}

		/// <summary>
		/// The header is tested first, so position 0 is the header whenever one is set; the footer
		/// always takes the last row.
		/// </summary>
		public override int GetItemViewType(int position)
		{
			if (position == 0 && HeaderView != null)
			{
				return (int) ViewType.Header;
			}

			if (ItemCount - 1 == position && FooterView != null)
			{
				return (int) ViewType.Footer;
			}

			return (int) ViewType.Normal;
		}

		/// <summary>
		/// Builds a new view item on each bind from the data item at the translated position.
		/// </summary>
		private IFepWorkViewItem GetWorkViewItem(int position)
		{
			var realPosition = GetRealPosition(position);
			var item = base.GetItem(realPosition);
			return new FepWorkViewItem(WorkViewItemType.DataItem, item, false);
		}

		public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
		{
			var viewType = (ViewType) GetItemViewType(position);
			// Header and footer rows show the views assigned to the adapter as they are, so only
			// normal rows need binding.
			if (viewType == ViewType.Normal)
			{
				var viewItem = GetWorkViewItem(position);
				var viewHolder = holder as WorkItemViewHolder;
				viewHolder.ShowItemInfo(holder.ItemView.Context, viewItem, _enableMove);
			}
		}

		/// <summary>
		/// Header and footer holders reuse the views from HeaderView and FooterView instead of
		/// inflating new ones.
		/// </summary>
		public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent,
			int viewType)
		{
			AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder viewHolder = null;

			switch ((ViewType) viewType)
			{
				case ViewType.Header:
					viewHolder = new BaseViewHolder(HeaderView, this);
					break;
				case ViewType.Footer:
					viewHolder = new BaseViewHolder(FooterView, this);
					break;
				case ViewType.Normal:
					viewHolder = new WorkItemViewHolder(parent, this);
					break;
			}

			return viewHolder;
		}

		public override void OnMenuClick(BaseViewHolder viewHolder, View view, int position)
		{
			if (IsHeaderOrFooter(position))
			{
				return;
			}

			var realPosition = GetRealPosition(position);
			base.OnMenuClick(viewHolder, view, realPosition);
		}

		public override void OnItemClick(BaseViewHolder viewHolder, View view, int position)
		{
			if (IsHeaderOrFooter(position))
			{
				return;
			}

			var realPosition = GetRealPosition(position);
			base.OnItemClick(viewHolder, view, realPosition);
		}

		private bool IsHeaderOrFooter(int position)
		{
			if (HeaderView != null && position == 0)
			{
				return true;
			}

			if (FooterView != null && position == ItemCount - 1)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Only the header shifts positions; the footer sits after all data and needs no offset.
		/// </summary>
		private int GetRealPosition(int position)
		{
			var realPosition = position;
			if (HeaderView != null)
			{
				--realPosition;
			}

			return realPosition;
		}

		/// <summary>
		/// Both ends must be data rows. Example with a header: moving row 2 to row 4 swaps data
		/// indexes 1 and 3, calls MoveAction(1, 3) and notifies the list with the adapter positions
		/// 2 and 4.
		/// </summary>
		public void MoveItem(int fromPosition, int toPosition)
		{
			if (IsHeaderOrFooter(fromPosition))
			{
				return;
			}

			if (IsHeaderOrFooter(toPosition))
			{
				return;
			}

			if (CanMoveFunc != null && !CanMoveFunc(fromPosition, toPosition))
			{
				return;
			}

			var from = GetRealPosition(fromPosition);
			var to = GetRealPosition(toPosition);

			// This is a swap, not a shift: the items between the two positions keep their places.
			Droid.Utils.CollectionHelper.Swap(Data, from, to);
			MoveAction?.Invoke(from, to);
			NotifyItemMoved(fromPosition, toPosition);
		}
	}
}
