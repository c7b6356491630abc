// Stand-in for the Android host: AppCompat's PopupMenu, the same behaviour as the platform's.
using Android.Content;
using Android.Views;

namespace AndroidX.AppCompat.Widget
{
    public class PopupMenu : Android.Widget.PopupMenu
    {
        public PopupMenu(Context context, Android.Views.View anchor) : base(context, anchor) { }

        public PopupMenu(Context context, Android.Views.View anchor, GravityFlags gravity) : base(context, anchor, gravity) { }
    }
}
