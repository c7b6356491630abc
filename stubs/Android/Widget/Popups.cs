// Stand-in for the Android host: PopupWindow and PopupMenu, windows over the current screen. Showing one
// puts it in the shown windows (the host lists them, `menu ID` selects a popup menu's item, `back`
// dismisses), and Toast, which the host prints.
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class PopupWindow : Java.Lang.Object
    {
        /// <summary>
        /// Nothing in this stub assigns this listener, so only DismissEvent reports a dismissal;
        /// Android sets it through setOnDismissListener.
        /// </summary>
        private IOnDismissListener dismissListener;
        private readonly Window window;

        public PopupWindow() : this((Context)null) { }

        public PopupWindow(Context context) { window = new Window(context ?? Android.App.ActivityThread.Current ?? (Context)Android.App.ActivityThread.Application, true); }

        /// <summary>
        /// The attribute set and style are ignored here, while Android reads the popup's settings
        /// from them.
        /// </summary>
        public PopupWindow(Context context, IAttributeSet attrs) : this(context) { }

        public PopupWindow(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) { }

        public PopupWindow(View contentView) : this(contentView, 0, 0, false) { }

        public PopupWindow(int width, int height) : this(null, width, height, false) { }

        public PopupWindow(View contentView, int width, int height) : this(contentView, width, height, false) { }

        public PopupWindow(View contentView, int width, int height, bool focusable) : this(contentView?.Context)
        {
            ContentView = contentView;
            Width = width;
            Height = height;
            Focusable = focusable;
        }

        public virtual View ContentView
        {
            get => window.ContentParent.ChildCount > 0 ? window.ContentParent.GetChildAt(0) : null;
            set { if (value != null) window.SetContentView(value); else window.ContentParent.RemoveAllViews(); }
        }

        public int Width { get; set; }

        public int Height { get; set; }

        public bool Focusable { get; set; }

        public bool Touchable { get; set; } = true;

        public bool OutsideTouchable { get; set; }

        public int AnimationStyle { get; set; }

        public float Elevation { get; set; }

        public Drawable Background { get; private set; }

        public bool IsShowing { get; private set; }

        public View Anchor { get; private set; }

        public event EventHandler DismissEvent;

        public void SetBackgroundDrawable(Drawable background) => Background = background;

        public virtual void ShowAsDropDown(View anchor) => ShowAt(anchor);

        public virtual void ShowAsDropDown(View anchor, int xoff, int yoff) => ShowAt(anchor);

        public virtual void ShowAsDropDown(View anchor, int xoff, int yoff, GravityFlags gravity) => ShowAt(anchor);

        /// <summary>
        /// Gravity and x, y are ignored here, as are the offsets of ShowAsDropDown; this stub only
        /// records the view as Anchor, while Android places the popup by them.
        /// </summary>
        public virtual void ShowAtLocation(View parent, GravityFlags gravity, int x, int y) => ShowAt(parent);

        private void ShowAt(View anchor)
        {
            Anchor = anchor;
            if (IsShowing) return;
            IsShowing = true;
            window.Attributes.Width = Width;
            window.Attributes.Height = Height;
            Android.App.ActivityThread.Windows.Add(this);
            window.SetShown(true);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            Android.App.ActivityThread.Windows.Remove(this);
            window.SetShown(false);
            DismissEvent?.Invoke(this, EventArgs.Empty);
            dismissListener?.OnDismiss();
        }

        internal void LayoutIfNeeded() => window.LayoutIfNeeded();

        public interface IOnDismissListener
        {
            void OnDismiss();
        }
    }

    public class PopupMenu : Java.Lang.Object
    {
        /// <summary>
        /// Nothing in this stub assigns this listener, so a selection reaches only MenuItemClick;
        /// Android sets it through setOnMenuItemClickListener.
        /// </summary>
        private IOnMenuItemClickListener clickListener;

        public PopupMenu(Context context, View anchor) : this(context, anchor, GravityFlags.NoGravity) { }

        /// <summary>
        /// The gravity argument is ignored here.
        /// </summary>
        public PopupMenu(Context context, View anchor, GravityFlags gravity)
        {
            Context = context;
            Anchor = anchor;
            Menu = new Android.Views.Menu(context);
            ((Android.Views.Menu)Menu).OnSelected = Select;
        }

        public Context Context { get; }

        public View Anchor { get; }

        public IMenu Menu { get; }

        public MenuInflater MenuInflater => new MenuInflater(Context);

        public bool IsShowing { get; private set; }

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        public event EventHandler<DismissEventArgs> DismissEvent;

        public void Inflate(int menuRes) => MenuInflater.Inflate(menuRes, Menu);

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

    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    /// <summary>A toast: the host prints its text when it shows.</summary>
    public class Toast : Java.Lang.Object
    {
        public Toast(Context context) { Context = context; }

        public Context Context { get; }

        public string Text { get; private set; }

        public ToastLength Duration { get; set; }

        public View View { get; set; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context) { Text = text, Duration = duration };

        public static Toast MakeText(Context context, int resId, ToastLength duration) => MakeText(context, context.GetString(resId), duration);

        /// <summary>The last toast shown (tests read it).</summary>
        public static string LastText { get; private set; }

        /// <summary>
        /// Prints the text instead of showing it on screen as Android does; with no text, the text
        /// of a TextView set as View is used.
        /// </summary>
        public void Show()
        {
            LastText = Text ?? (View as TextView)?.Text;
            Android.App.ActivityThread.Out.WriteLine("toast: " + LastText);
        }
    }
}
