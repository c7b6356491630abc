/*
 * Lists work sheets, each row with a check mark for the selected sheet and a menu button. Rows are
 * inflated from the work sheet item layout. Binding reads each sheet's check state from the base
 * check adapter. Menu-button clicks go through the callback given to the holder, along with the
 * row's position at the time of the click.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Views;
using Gartatec.Droid.Widget;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.Utils;
using Gartatec.M2CloudClient;

namespace Gartatec.Fep.App.WorkSheet
{
	public class WorkSheetRecyclerViewAdapter : CheckRecyclerViewAdapter<IFepWorkSheet>
	{
		/// <summary>
		/// The check state is looked up by the sheet object, not by its position.
		/// </summary>
		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			var ws = GetItem(position);
			var isChecked = IsChecked(ws);
			(holder as ItemViewHolder).ShowInfo(ws, isChecked);
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.work_sheet_item, parent, false);
			var viewHolder = new ItemViewHolder(view, this);

			return viewHolder;
		}

		private class ItemViewHolder : BaseViewHolder
		{
			public TextView NameTextView { get; private set; }

			public CheckTextView CheckTextView { get; private set; }

			public ImageButton MenuImageButton { get; private set; }

			public ItemViewHolder(View itemView, IItemViewActionCallback callback) : base(itemView, callback)
			{
				NameTextView = itemView.FindViewById<TextView>(Resource.Id.tv_name);
				CheckTextView = itemView.FindViewById<CheckTextView>(Resource.Id.tv_check);
				MenuImageButton = itemView.FindViewById<ImageButton>(Resource.Id.ib_menu);

				// Reads AdapterPosition when the click happens instead of a position saved at bind
				// time, and skips the callback when IsPositionValid rejects that position.
				MenuImageButton.Click += (s, e) =>
				{
					if (IsPositionValid(AdapterPosition))
					{
						callback?.OnMenuClick(this, s as View, AdapterPosition);
					}
				};
			}

			public void ShowInfo(IFepWorkSheet item, bool isChecked)
			{
				NameTextView.Text = item.Name;

				CheckTextView.Checked = isChecked;
			}
		}
	}
}
