/*
 * Builds a horizontal tool bar from an inflated layout and exposes its product, estimate, add,
 * reports and share controls as properties.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Gartatec.Fep.Views;

namespace Gartatec.Fep.Widget
{
    public class DiagramToolBar : LinearLayout
    {
        public MenuView ProductButton { get; private set; }
        public MenuView EstimateButton { get; private set; }
        public ImageView AddImageView { get; private set; }
        public MenuView ReportsButton { get; private set; }
        public MenuView ShareButton { get; private set; }

        public DiagramToolBar(Context Context) : base(Context)
        {
            Initialize();
        }

        public DiagramToolBar(Context Context, IAttributeSet attrs) : base(Context, attrs)
        {
            Initialize();
        }

        public DiagramToolBar(Context Context, IAttributeSet attrs, int defStyleAttr) : base(Context, attrs, defStyleAttr)
        {
            Initialize();
        }

        public DiagramToolBar(Context Context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(Context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize();
        }

        /// <summary>
        /// Used when the runtime wraps an existing Java instance; it skips Initialize, so the
        /// control properties stay null on that path.
        /// </summary>
        protected DiagramToolBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private void Initialize()
        {
            Orientation = Android.Widget.Orientation.Horizontal;
            // Inflated with attachToRoot false, so the layout params come from the XML and the
            // view is added explicitly on the next line.
            View view = LayoutInflater.From(Context).Inflate(Resource.Layout.v_diagram_tool_bar, this, false);
            AddView(view);
            ProductButton = view.FindViewById<MenuView>(Resource.Id.productButton);
            EstimateButton = view.FindViewById<MenuView>(Resource.Id.estimateButton);
            AddImageView = view.FindViewById<ImageView>(Resource.Id.addImageView);
            ReportsButton = view.FindViewById<MenuView>(Resource.Id.reportsButton);
            ShareButton = view.FindViewById<MenuView>(Resource.Id.shareButton);
        }
    }
}
