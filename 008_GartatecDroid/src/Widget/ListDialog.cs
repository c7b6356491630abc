/*
 * DialogItem holds a title string resource id, an icon drawable id where 0 means no icon, an arrow
 * flag and a click action. ListDialog is both the list adapter and the row click listener for a
 * ListView inside an AlertDialog. Its items are either assigned through Items or built on first
 * Show by the virtual InitializationDialogItems hook. Clicking a row closes the dialog and then
 * runs that item's action.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace Gartatec.Droid.Widget
{
	public class DialogItem : Java.Lang.Object
	{
		public int Title { get; set; }
		public int Icon { get; set; }
		public bool IsShowArrow { get; set; }
		public Action ItemClick { get; set; }

		/// <summary>
		/// This constructor chains to the two-argument one, then sets the arrow flag.
		/// </summary>
		public DialogItem(int titile, int icon, bool showArrow) : this(titile, icon)
		{
			IsShowArrow = showArrow;
		}

		public DialogItem(int titile, int icon = 0)
		{
			Title = titile;
			Icon = icon;
		}
	}

	[Obsolete("Use ListDialogFragment instead")]
	public class ListDialog : BaseAdapter, View.IOnClickListener
	{
		private AlertDialog _alertDialog;
		private ListView _listView;
		private TextView _textView;

        protected Context _context;

		private List<DialogItem> _items;

        public Context Context { get; }

        public List<DialogItem> Items
        {
            get { return _items; }
            set
            {
                _items = value;
                NotifyDataSetChanged();
            }
        }

		/// <summary>
		/// The adapter is attached only after InitializationView has created the list view.
		/// </summary>
		public ListDialog(Context context)
		{
            Context = context;
			InitializationView(context);			
			_listView.Adapter = this;
		}

		private void InitializationView(Context context)
		{
			_context = context;

			_alertDialog = new AlertDialog.Builder(context).Create();
			var view = LayoutInflater.From(context).Inflate(Resource.Layout.layout_list_dialog, null);

			_textView = view.FindViewById<TextView>(Resource.Id.title);
			_listView = view.FindViewById<ListView>(Resource.Id.list_view);

			_alertDialog.SetView(view);
		}

		/// <summary>
		/// The base version adds nothing, so a plain ListDialog with no Items shows an empty list.
		/// </summary>
		public virtual void InitializationDialogItems(List<DialogItem> items)
		{

		}

		public void SetTitle(int resid)
		{
			_textView.SetText(resid);
		}

		public void SetTitle(string str)
		{
			_textView.Text = str;
		}

		public void Show()
		{
			// The list is built only when none has been assigned, and it is filled before the
			// dialog appears.
			if (_items == null)
			{
				_items = new List<DialogItem>();
				InitializationDialogItems(_items);
			}

			_alertDialog?.Show();
		}

		public void Dismiss()
		{
			_alertDialog?.Dismiss();
		}

		public override int Count
		{
			get
			{
				if (_items != null)
				{
					return _items.Count;
				}

				return 0;
			}
		}

		public override Java.Lang.Object GetItem(int position)
		{
			if (_items != null)
			{
				return _items[position];
			}

			return null;
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			// Recycled rows are reused, so every field is set again below.
			if (convertView == null)
			{
				convertView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.layout_dialog_item, null);
			}

			var imageView = convertView.FindViewById<ImageView>(Resource.Id.image);
			var textView = convertView.FindViewById<TextView>(Resource.Id.title);
			var arrowView = convertView.FindViewById<ImageView>(Resource.Id.arrow);

			var item = GetItem(position) as DialogItem;
        
			textView.SetText(item.Title);

			// An icon of 0 hides the image with Gone, which frees its space. A missing arrow uses
			// Invisible, which keeps its space.
			if (item.Icon != 0)
			{
				imageView.Visibility = ViewStates.Visible;
				imageView.SetImageResource(item.Icon);
			}
			else
			{
				imageView.Visibility = ViewStates.Gone;
			}

			arrowView.Visibility = item.IsShowArrow ? ViewStates.Visible : ViewStates.Invisible;
			convertView.SetOnClickListener(this);
			// The position is stored in the Tag so that OnClick can find the item again.
			convertView.Tag = position;

			return convertView;
		}

		public void OnClick(View v)
		{
			// The dialog closes first; an item with no action only closes the dialog.
			_alertDialog.Dismiss();
			var pos = (int)v.Tag;
			_items[pos].ItemClick?.Invoke();
		}
	}
}
