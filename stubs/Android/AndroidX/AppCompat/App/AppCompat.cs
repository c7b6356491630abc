// Stand-in for the Android host: AppCompat's AlertDialog (with its Builder), the support action bar over a
// Toolbar, action modes, and AppCompatActivity's members (SetSupportActionBar, SupportActionBar,
// StartSupportActionMode). Action-bar and action-mode menus are ordinary menus the host's `menu` reaches.
using System;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace AndroidX.AppCompat.App
{
    public partial class AppCompatActivity
    {
        private ActionBar actionBar;
        private AndroidX.AppCompat.View.ActionMode actionMode;

        /// <summary>The toolbar's action bar, or before one is set the window's own (the theme's action bar).</summary>
        public ActionBar SupportActionBar => actionBar ??= new ActionBar(this, new AndroidX.AppCompat.Widget.Toolbar(this) { Title = Title });

        public virtual void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
        {
            actionBar = toolbar == null ? null : new ActionBar(this, toolbar);
            if (toolbar != null && toolbar.Title == null) toolbar.Title = Title;
            InvalidateOptionsMenu();
        }

        public AndroidX.AppCompat.View.ActionMode StartSupportActionMode(AndroidX.AppCompat.View.ActionMode.ICallback callback)
        {
            actionMode?.Finish();
            var mode = new AndroidX.AppCompat.View.ActionMode(this, callback);
            if (!callback.OnCreateActionMode(mode, mode.Menu)) return null;
            callback.OnPrepareActionMode(mode, mode.Menu);
            actionMode = mode;
            OnSupportActionModeStarted(mode);
            return mode;
        }

        /// <summary>The action mode now shown (its menu comes before the options menu).</summary>
        public AndroidX.AppCompat.View.ActionMode CurrentActionMode => actionMode;

        internal void ActionModeFinished(AndroidX.AppCompat.View.ActionMode mode)
        {
            if (actionMode != mode) return;
            actionMode = null;
            OnSupportActionModeFinished(mode);
        }

        public virtual void OnSupportActionModeStarted(AndroidX.AppCompat.View.ActionMode mode) { }

        public virtual void OnSupportActionModeFinished(AndroidX.AppCompat.View.ActionMode mode) { }

        /// <summary>
        /// This stub always returns false, whereas AppCompat goes to the parent activity declared
        /// for this one and returns true when such a parent exists.
        /// </summary>
        public virtual bool OnSupportNavigateUp() => false;

        public override bool OnNavigateUp() => OnSupportNavigateUp();

        protected override void OnTitleChanged(Java.Lang.ICharSequence title, Android.Graphics.Color color)
        {
            base.OnTitleChanged(title, color);
            if (actionBar != null) actionBar.Title = title?.ToString();
        }

        internal override void PerformBackPressed()
        {
            if (actionMode != null) { actionMode.Finish(); return; }
            base.PerformBackPressed();
        }
    }

    /// <summary>The action bar over the activity's toolbar: title, subtitle, up button and a custom view.</summary>
    public class ActionBar : Java.Lang.Object
    {

        private readonly AppCompatActivity activity;

        internal ActionBar(AppCompatActivity activity, AndroidX.AppCompat.Widget.Toolbar toolbar) { this.activity = activity; Toolbar = toolbar; }

        internal AndroidX.AppCompat.Widget.Toolbar Toolbar { get; }

        public string Title { get => Toolbar.Title; set => Toolbar.Title = value; }

        public bool HomeAsUp { get; private set; }

        public bool ShowTitle { get; private set; } = true;

        public bool ShowCustom { get; private set; }

        public Android.Views.View CustomView { get; private set; }

        /// <summary>
        /// These display setters, and the two below, only store the flag in this stub, while
        /// AppCompat also shows or hides the up button, the title or the custom view on the bar.
        /// </summary>
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => HomeAsUp = showHomeAsUp;

        public void SetDisplayShowTitleEnabled(bool showTitle) => ShowTitle = showTitle;

        public void SetDisplayShowCustomEnabled(bool showCustom) => ShowCustom = showCustom;

        public void SetCustomView(Android.Views.View view, LayoutParams layoutParams)
        {
            // The view is added to the toolbar whatever ShowCustom says, unlike AppCompat, which
            // adds it only while the show-custom display option is on.
            if (CustomView != null) Toolbar.RemoveView(CustomView);
            CustomView = view;
            if (view != null) Toolbar.AddView(view, layoutParams);
        }

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(int width, int height, int gravity) : base(width, height) { Gravity = gravity; }

            public LayoutParams(GravityFlags gravity) : base(WrapContent, MatchParent) { Gravity = (int)gravity; }

            public int Gravity { get; set; }
        }
    }

    public class AlertDialog : AppCompatDialog
    {
        internal readonly Android.App.AlertController Alert;

        protected internal AlertDialog(Context context) : this(context, 0) { }

        protected internal AlertDialog(Context context, int themeResId) : base(context, themeResId) { Alert = new Android.App.AlertController(this); }

        protected AlertDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(null) { }

        protected override void OnCreate(Bundle savedInstanceState) => Alert.Install();

        public Button GetButton(int whichButton) => Alert.GetButton(whichButton);

        public override void SetTitle(string value) { base.SetTitle(value); Alert.SetTitle(value); }

        public class Builder : Java.Lang.Object
        {
            private readonly Context context;
            private readonly int theme;
            private readonly Android.App.AlertParams p = new Android.App.AlertParams();

            public Builder(Context context) : this(context, 0) { }

            public Builder(Context context, int themeResId) { this.context = context; theme = themeResId; }

            public Context Context => context;

            public Builder SetTitle(string title) { p.Title = title; return this; }
            public Builder SetTitle(int titleId) => SetTitle(context.GetString(titleId));
            public Builder SetMessage(string message) { p.Message = message; return this; }
            public Builder SetMessage(int messageId) => SetMessage(context.GetString(messageId));
            public Builder SetView(Android.Views.View view) { p.View = view; return this; }
            public Builder SetCancelable(bool cancelable) { p.Cancelable = cancelable; return this; }
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Positive, context.GetString(textId), handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Negative, text, handler);
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Negative, context.GetString(textId), handler);
            public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Neutral, context.GetString(textId), handler);

            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { p.Items = items; p.OnItem = handler; return this; }
            public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler) { p.Items = items; p.CheckedItem = checkedItem; p.SingleChoice = true; p.OnItem = handler; return this; }
            public Builder SetMultiChoiceItems(string[] items, bool[] checkedItems, EventHandler<DialogMultiChoiceClickEventArgs> handler) { p.Items = items; p.CheckedItems = checkedItems; p.MultiChoice = true; p.OnMulti = handler; return this; }

            private Builder Button(DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler) { p.Buttons[which] = (text, handler, null); return this; }

            public AlertDialog Create()
            {
                var d = new AlertDialog(context, theme);
                p.Apply(d, d.Alert);
                return d;
            }

            public virtual AlertDialog Show()
            {
                var d = Create();
                d.Show();
                return d;
            }
        }
    }
}

namespace AndroidX.AppCompat.View
{
    /// <summary>An action mode: its own menu (the host's `menu ID` reaches it first); Finish or Back ends it.</summary>
    public class ActionMode : Java.Lang.Object
    {
        private readonly AndroidX.AppCompat.App.AppCompatActivity activity;
        private readonly ICallback callback;
        private bool finished;

        internal ActionMode(AndroidX.AppCompat.App.AppCompatActivity activity, ICallback callback)
        {
            this.activity = activity;
            this.callback = callback;
            var menu = new Android.Views.Menu(activity);
            menu.OnSelected = item => callback.OnActionItemClicked(this, item);
            Menu = menu;
        }

        public IMenu Menu { get; }

        public MenuInflater MenuInflater => new MenuInflater(activity);

        public void Finish()
        {
            if (finished) return;
            finished = true;
            callback.OnDestroyActionMode(this);
            activity.ActionModeFinished(this);
        }

        public interface ICallback
        {
            bool OnActionItemClicked(ActionMode mode, IMenuItem item);
            bool OnCreateActionMode(ActionMode mode, IMenu menu);
            void OnDestroyActionMode(ActionMode mode);
            bool OnPrepareActionMode(ActionMode mode, IMenu menu);
        }
    }
}

namespace AndroidX.AppCompat.Widget
{
    /// <summary>A toolbar: title, subtitle, navigation button (Navigation event) and its own menu.</summary>
    public class Toolbar : ViewGroup
    {
        private string title, subtitle;

        public Toolbar(Context context) : base(context) { }

        public Toolbar(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
            if (attrs is Android.Util.XmlAttributeSet a)
            {
                if (a["title"] != null) title = Resources.Resolve(a["title"]);
                if (a["subtitle"] != null) subtitle = Resources.Resolve(a["subtitle"]);
            }
        }

        /// <summary>
        /// defStyleAttr is ignored in this stub, unlike AppCompat's Toolbar, which applies the
        /// style that attribute names.
        /// </summary>
        public Toolbar(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }

        protected Toolbar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string Title { get => title; set { title = value; Invalidate(); } }

        public event EventHandler<NavigationClickEventArgs> NavigationClick;

        public void SetNavigationOnClickListener(Android.Views.View.IOnClickListener listener) => navigationListener = listener;
        private Android.Views.View.IOnClickListener navigationListener;

        /// <summary>The navigation (up) button as the user would tap it.</summary>
        public void PerformNavigationClick()
        {
            navigationListener?.OnClick(this);
            NavigationClick?.Invoke(this, new NavigationClickEventArgs(this));
        }

        public IMenu Menu => menu ??= CreateMenu();
        private Android.Views.Menu menu;

        private Android.Views.Menu CreateMenu()
        {
            var m = new Android.Views.Menu(Context);
            m.OnSelected = item =>
            {
                bool handled = menuListener?.OnMenuItemClick(item) ?? false;
                if (MenuItemClick != null) { var e = new MenuItemClickEventArgs(true, item); MenuItemClick(this, e); handled |= e.Handled; }
                return handled;
            };
            return m;
        }

        private IOnMenuItemClickListener menuListener;

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int h = (int)(56 * Resources.DisplayMetrics.Density);
            MeasureChildren(widthMeasureSpec, MeasureSpec.MakeMeasureSpec(h, MeasureSpecMode.AtMost));
            SetMeasuredDimension(ResolveSize(SuggestedMinimumWidth, widthMeasureSpec), ResolveSize(h, heightMeasureSpec));
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            int x = PaddingLeft + (int)(72 * Resources.DisplayMetrics.Density);
            for (int i = 0; i < ChildCount; i++)
            {
                var c = GetChildAt(i);
                if (c.Visibility == ViewStates.Gone) continue;
                int y = (b - t - c.MeasuredHeight) / 2;
                c.Layout(x, y, x + c.MeasuredWidth, y + c.MeasuredHeight);
                x += c.MeasuredWidth;
            }
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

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

        public class NavigationClickEventArgs : EventArgs
        {
            public NavigationClickEventArgs(Android.Views.View view) { View = view; }

            public Android.Views.View View { get; }
        }
    }
}
