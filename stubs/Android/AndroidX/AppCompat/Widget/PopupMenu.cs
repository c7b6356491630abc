// Stand-in for the Android host: AppCompat's PopupMenu, the same behaviour as the platform's.
using System;
using Android.Content;
using Android.Views;

namespace AndroidX.AppCompat.Widget
{
    public class PopupMenu : Java.Lang.Object
    {
        private readonly Android.Widget.PopupMenu inner;
        private IOnMenuItemClickListener clickListener;

        public PopupMenu(Context context, Android.Views.View anchor) : this(context, anchor, GravityFlags.NoGravity) { }

        public PopupMenu(Context context, Android.Views.View anchor, GravityFlags gravity)
        {
            inner = new Android.Widget.PopupMenu(context, anchor, gravity);
            ((Android.Views.Menu)inner.Menu).OnSelected = Select;
        }

        public IMenu Menu => inner.Menu;

        public MenuInflater MenuInflater => inner.MenuInflater;

        public Android.Views.View Anchor => inner.Anchor;

        public bool IsShowing { get; private set; }

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        public event EventHandler<DismissEventArgs> DismissEvent;

        public void Inflate(int menuRes) => inner.Inflate(menuRes);

        public void SetOnMenuItemClickListener(IOnMenuItemClickListener l) => clickListener = l;

        public void SetForceShowIcon(bool forceShow) { }

        public void Show()
        {
            if (IsShowing) return;
            IsShowing = true;
            Android.App.ActivityThread.Windows.Add(this);
        }

        public void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            Android.App.ActivityThread.Windows.Remove(this);
            DismissEvent?.Invoke(this, new DismissEventArgs(this));
        }

        private bool Select(IMenuItem item)
        {
            Dismiss();
            bool handled = false;
            if (clickListener != null) handled = clickListener.OnMenuItemClick(item);
            if (MenuItemClick != null)
            {
                var args = new MenuItemClickEventArgs(true, item);
                MenuItemClick(this, args);
                handled |= args.Handled;
            }
            return handled;
        }

        public interface IOnMenuItemClickListener
        {
            bool OnMenuItemClick(IMenuItem item);
        }

        public class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; }

            public bool Handled { get; set; }

            public IMenuItem Item { get; }
        }

        public class DismissEventArgs : EventArgs
        {
            public DismissEventArgs(PopupMenu menu) { Menu = menu; }

            public PopupMenu Menu { get; }
        }
    }
}
