/*
 * Base for detail rows built from one shared layout. CreateView inflates the layout, caches its
 * child views in a holder stored in the view's Tag, and lets subclasses add their value widget to
 * the widget layout through OnInitWidgetView. RefreshItem then pushes the icon, title, description
 * and arrow flag into the cached views, hiding the icon when there is no bitmap and the
 * description when it is empty. Subclasses find their widget again with GetWidgetView, which reads
 * it from the holder by child position.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Gartatec.Droid.Utils;

namespace Gartatec.Droid.DetailItems {
    public abstract class CommonDetailItem<TDataContextType, TValueType, TUIValueType> : DetailItem<TDataContextType, TValueType, TUIValueType> {
        /// <summary>
        /// Derives from Java.Lang.Object because View.Tag can only hold a Java object.
        /// </summary>
        private class DetailItemViewHolder : Object {
            public View ItemView { get; }
            public ImageView IconImageView { get; }
            public TextView TitleTextView { get; }
            public TextView DescriptionTextView { get; }
            public ViewGroup WidgetLayout { get; }
            public ImageView ArrowImageView { get; }

            public DetailItemViewHolder(View itemView) {
                ItemView = itemView;
                IconImageView = itemView.FindViewById<ImageView>(Resource.Id.icon);
                TitleTextView = itemView.FindViewById<TextView>(Resource.Id.title);
                DescriptionTextView = itemView.FindViewById<TextView>(Resource.Id.description);
                WidgetLayout = itemView.FindViewById<ViewGroup>(Resource.Id.widget_layout);
                ArrowImageView = itemView.FindViewById<ImageView>(Resource.Id.arrow);
            }
        }

        public Bitmap IconBitmap { get; set; }
        public int IconBitmapId {
            set {
                // Write-only shortcut: it loads the resource bitmap at once and replaces
                // IconBitmap.
                IconBitmap = BitmapHelper.FromResource(Context, value);
            }
        }
        protected bool ShowArrow { get; set; }

        protected int WidgetMargin { get; private set; }

        public CommonDetailItem(IDetailItemHost<TDataContextType> host) : base(host) {
            // Read once from the dip_5 dimension; GetDimension returns pixels as a float, which is
            // truncated here.
            WidgetMargin = (int)Context.Resources.GetDimension(Resource.Dimension.dip_5);
        }

        public override View CreateView() {
            View itemView = InflateView(Resource.Layout.detail_item_common);
            var holder = new DetailItemViewHolder(itemView);
            // The holder has to be in Tag because GetWidgetView and RefreshItem find the cached
            // views only through it.
            itemView.Tag = holder;

            //创建Value编辑小部件
            OnInitWidgetView(holder.WidgetLayout);

            return itemView;
        }

        protected virtual void OnInitWidgetView(ViewGroup widgetLayout) {
        }

        protected View GetWidgetView() {
            return GetWidgetView(0);
        }

        protected T GetWidgetView<T>() where T : View {
            return GetWidgetView() as T;
        }

        protected View GetWidgetView(int position) {
            var holder = (DetailItemViewHolder)View.Tag;
            // Returns null instead of throwing when the layout has no widget, so callers check for
            // null; any position is handed to GetChildAt unchanged.
            if (holder.WidgetLayout == null || holder.WidgetLayout.ChildCount == 0) {
                return null;
            }
            return holder.WidgetLayout.GetChildAt(position);
        }

        protected T GetWidgetView<T>(int position) where T : View {
            return GetWidgetView(position) as T;
        }

        public override void RefreshItem() {
            base.RefreshItem();

            if (!(View.Tag is DetailItemViewHolder holder)) {
                return;
            }

            holder.IconImageView.SetImageBitmap(IconBitmap);

            holder.TitleTextView.Text = Title;
            holder.TitleTextView.Paint.FakeBoldText = BoldTitle;

            holder.DescriptionTextView.Text = Description;
            holder.IconImageView.Visibility = IconBitmap == null ? ViewStates.Gone : ViewStates.Visible;
            holder.DescriptionTextView.Visibility = string.IsNullOrEmpty(Description) ? ViewStates.Gone : ViewStates.Visible;
            holder.ArrowImageView.Visibility = ShowArrow ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
