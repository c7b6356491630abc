/*
 * A row of indicator dots, one image per tab. SetTabCount rebuilds the row and UpdateIndicator
 * marks one dot active, so UpdateIndicator must follow SetTabCount to show the current tab.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;

namespace Gartatec.Droid.Views
{
    public class TabIndicatorLayout : LinearLayout
    {
        private static readonly int NORMAL_ICON = Resource.Drawable.ic_tab_indicator_normal;
        private static readonly int ACTIVE_ICON = Resource.Drawable.ic_tab_indicator_active;

        public TabIndicatorLayout(Context context) : base(context)
        {
        }

        public TabIndicatorLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public TabIndicatorLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize();
        }

        public TabIndicatorLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize();
        }

        protected TabIndicatorLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Initialize();
        }

        private void Initialize()
        {
        }

        /// <summary>
        /// Drops existing dots first, so repeated calls don't pile up; with 0 or 1 tab the row is
        /// Gone, and with 3 it shows three normal dots.
        /// </summary>
        public void SetTabCount(int count)
        {
            RemoveAllViews();
            for (int i = 0; i < count; i++)
            {
                var imageView = CreateIndicatorView();
                AddView(imageView);
            }
            Visibility = count > 1 ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// The dot at position gets the active icon and all others the normal one; a position
        /// outside the range leaves every dot normal. The cast expects every child to be an
        /// ImageView, as SetTabCount adds.
        /// </summary>
        public void UpdateIndicator(int position)
        {
            for (int i = 0; i < ChildCount; i++)
            {
                var imageView = (ImageView)GetChildAt(i);
                var drawable = i == position ? ACTIVE_ICON : NORMAL_ICON;
                imageView.SetImageResource(drawable);
            }
        }

        private ImageView CreateIndicatorView()
        {
            // Padding of Dip2Px(Context, 3) on every side spaces neighboring dots apart.
            var dip = Utils.DeviceUtil.Dip2Px(Context, 3);
            var imageView = new ImageView(Context);
            imageView.SetPadding(dip, dip, dip, dip);
            imageView.SetImageResource(NORMAL_ICON);
            return imageView;
        }
    }
}
