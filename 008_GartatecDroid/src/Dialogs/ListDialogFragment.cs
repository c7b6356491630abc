/*
 * Base for dialogs that show a tappable list. A subclass supplies the title and the items, and
 * OnCreateDialog wraps them in a RecyclerView inside an AlertDialog, where each tap runs the
 * item's own ItemClick. Results travel through the fragment result API: the caller builds
 * arguments with CreateDefaultRequestBundle and listens on the returned key, and the subclass
 * later calls SetResult, which posts its bundle under that same key.
 */
using System.Collections.Generic;
using System.Text;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Java.Util;
using Gartatec.Droid.Widget;
using static AndroidX.AppCompat.App.AlertDialog;

namespace Gartatec.Droid.Dialogs
{
    public abstract class ListDialogFragment : DialogFragment
    {
        protected const string REQUEST_KEY = "request_key";

        protected abstract string Title { get; }

        protected abstract List<DialogItem> CreateListItems();

        /// <summary>
        /// The items are rebuilt from CreateListItems each time the dialog is created, and the list
        /// view is built in code rather than inflated from a layout.
        /// </summary>
        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var adapter = new ListAdapter() { Data = CreateListItems() };
            var recyclerView = new RecyclerView(Context);
            recyclerView.SetLayoutManager(new LinearLayoutManager(Context));
            recyclerView.AddItemDecoration(new DividerItemDecoration(Context, DividerItemDecoration.Vertical));
            recyclerView.SetAdapter(adapter);

            return new Builder(Context).SetTitle(Title).SetView(recyclerView).Create();
        }

        /// <summary>
        /// A random UUID key keeps separate dialogs from receiving each other's results. The key is
        /// returned through out so the caller can register a listener before showing the dialog,
        /// and the bundle must become the fragment's Arguments for SetResult to find the key.
        /// </summary>
        protected static Bundle CreateDefaultRequestBundle(out string requestKey)
        {
            requestKey = UUID.RandomUUID().ToString();
            Bundle bundle = new Bundle();
            bundle.PutString(REQUEST_KEY, requestKey);
            return bundle;
        }

        /// <summary>
        /// Needs Arguments that hold REQUEST_KEY. The result goes to the FragmentManager that
        /// showed this dialog, so the listener must be registered on that same manager.
        /// </summary>
        protected void SetResult(Bundle bundle)
        {
            var requestKey = Arguments.GetString(REQUEST_KEY);
            ParentFragmentManager.SetFragmentResult(requestKey, bundle);
        }

        class ListAdapter : RecyclerViewAdapter<DialogItem>
        {
            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                var item = GetItem(position);
                (holder as ListItemViewHolder).BindItem(item);
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                return new ListItemViewHolder(parent, this);
            }

            /// <summary>
            /// Runs only the tapped item's ItemClick, if one is set; nothing here dismisses the
            /// dialog, so the handler must close it when needed.
            /// </summary>
            public override void OnItemClick(BaseViewHolder viewHolder, View view, int position)
            {
                var item = GetItem(position);
                item.ItemClick?.Invoke();
            }
        }

        class ListItemViewHolder : BaseViewHolder
        {
            readonly ImageView _iconImageView;
            readonly TextView _titleTextView;
            readonly ImageView _arrowImageView;

            public ListItemViewHolder(ViewGroup parent, IItemViewActionCallback callback)
                : base(CreateView(parent, Resource.Layout.layout_dialog_item), callback)
            {
                _iconImageView = ItemView.FindViewById<ImageView>(Resource.Id.image);
                _titleTextView = ItemView.FindViewById<TextView>(Resource.Id.title);
                _arrowImageView = ItemView.FindViewById<ImageView>(Resource.Id.arrow);
            }

            public void BindItem(DialogItem item)
            {
                _iconImageView.SetImageResource(item.Icon);
                _titleTextView.SetText(item.Title);
                // Icon ids of 0 or less hide the icon completely. An arrow that is not shown stays
                // Invisible, so it still takes up its space and the titles line up across rows.
                _iconImageView.Visibility = item.Icon > 0 ? ViewStates.Visible : ViewStates.Gone;
                _arrowImageView.Visibility = item.IsShowArrow ? ViewStates.Visible : ViewStates.Invisible;
            }
        }
    }
}
