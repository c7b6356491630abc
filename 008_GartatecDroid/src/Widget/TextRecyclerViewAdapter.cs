/*
 * Binds each item to a row that has a title, a check mark and an optional menu button. TitleFunc
 * and TitleColorFunc turn an item into text and colour. Check state and menu visibility come from
 * the CheckRecyclerViewAdapter base. Menu button taps go to OnMenuClick, separate from row clicks.
 */
using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Gartatec.Droid.Views;
namespace Gartatec.Droid.Widget
{
	public class TextRecyclerViewAdapter<T> : CheckRecyclerViewAdapter<T>
	{
		public Func<T, string> TitleFunc;
		public Func<T, Color> TitleColorFunc;

		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			var item = GetItem(position);
			// Without TitleFunc, an item that is not a string gets null text.
			var title = TitleFunc == null ? item as string : TitleFunc(item);
			// Without TitleColorFunc, titles are black.
			var titleColor = TitleColorFunc == null ? Color.Black : TitleColorFunc(item);

			var viewHolder = holder as TextViewHolder;
			viewHolder.TitleTextView.Text = title;
			viewHolder.TitleTextView.SetTextColor(titleColor);
			viewHolder.CheckTextView.Checked = IsCheckedAt(position);
			// Gone removes the menu button's space when the menu is off for that row.
			viewHolder.MenuImageButton.Visibility = MenuEnable(position) ? ViewStates.Visible : ViewStates.Gone;
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			return new TextViewHolder(parent, this);
		}

		private class TextViewHolder : BaseViewHolder
		{
			public TextView TitleTextView { get; private set; }
            public CheckTextView CheckTextView { get; private set; }
            public ImageButton MenuImageButton { get; private set; }

            /// <summary>
            /// This is static so it can be used in the base constructor call; it inflates
            /// item_check_text at full width.
            /// </summary>
            private static View CreateView(ViewGroup parent)
            {
                return CreateView(parent, Resource.Layout.item_check_text);
            }
			public TextViewHolder(ViewGroup parent, IItemViewActionCallback callback) : base(CreateView(parent), callback)
            {
                TitleTextView = ItemView.FindViewById<TextView>(Resource.Id.title_text_view);
                CheckTextView = ItemView.FindViewById<CheckTextView>(Resource.Id.check_text_view);
                MenuImageButton = ItemView.FindViewById<ImageButton>(Resource.Id.menu_image_button);

                // Reads AdapterPosition at tap time and drops taps on rows without a valid
                // position.
                MenuImageButton.Click += delegate
                {
                    if (IsPositionValid(AdapterPosition))
                    {
                        callback?.OnMenuClick(this, MenuImageButton, AdapterPosition);
                    }
                };
            }
		}
	}
}
