/*
 * Provides a tool cell that inflates its layout into itself and exposes its icon, name and
 * description views for callers to fill.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Math = System.Math;

namespace Gartatec.Fep.Views
{
    public class ToolCellView : FrameLayout
    {
        public ImageView IconImageView { get; private set; }
        public TextView NameTextView { get; private set; }
        public ImageView DescriptionImageView { get; private set; }

        public ToolCellView(Context context) : this(context, null)
        {
        }

        public ToolCellView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public ToolCellView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        public ToolCellView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize();
        }

        private void Initialize()
        {
            // Inflating with attachToRoot true makes the layout's views children of this frame, so
            // the lookups below search this cell's own views.
            View view = LayoutInflater.From(Context).Inflate(Resource.Layout.v_tool_cell, this, true);
            IconImageView = view.FindViewById<ImageView>(Resource.Id.iv_icon);
            NameTextView = view.FindViewById<TextView>(Resource.Id.tv_name);
            DescriptionImageView = view.FindViewById<ImageView>(Resource.Id.iv_description);
        }
    }
}
