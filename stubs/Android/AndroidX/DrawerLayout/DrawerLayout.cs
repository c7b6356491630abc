// Stand-in for the Android host: DrawerLayout. Children with a start or end layout_gravity are drawers,
// open or closed (a closed drawer lies off screen); opening and closing fire the drawer events.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.DrawerLayout.Widget
{
    public class DrawerLayout : ViewGroup
    {

        private readonly HashSet<View> open = new HashSet<View>();
        private readonly List<IDrawerListener> listeners = new List<IDrawerListener>();

        public DrawerLayout(Context context) : base(context) { }

        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// defStyleAttr is dropped in this stub, while DrawerLayout passes it on to its base view.
        /// </summary>
        public DrawerLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }

        protected DrawerLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<DrawerOpenedEventArgs> DrawerOpened;

        public event EventHandler<DrawerClosedEventArgs> DrawerClosed;

        public event EventHandler<DrawerSlideEventArgs> DrawerSlide;

        public const int LockModeLockedClosed = 1;

        public int LockMode { get; private set; }

        /// <summary>
        /// The lock mode is only stored in this stub, whereas DrawerLayout closes an open drawer
        /// when it is locked closed and opens it when it is locked open.
        /// </summary>
        public void SetDrawerLockMode(int lockMode) => LockMode = lockMode;

        private static GravityFlags GravityOf(View child) =>
            (child.LayoutParameters as LayoutParams)?.Gravity ?? (child.LayoutParameters as Android.Widget.FrameLayout.LayoutParams)?.Gravity ?? GravityFlags.NoGravity;

        private static bool IsDrawer(View child)
        {
            var g = GravityOf(child);
            return (int)g != -1 && ((g & GravityFlags.HorizontalGravityMask) != 0 || (g & GravityFlags.Start) == GravityFlags.Start || (g & GravityFlags.End) == GravityFlags.End);
        }

        private static bool Matches(View child, int gravity)
        {
            var g = GravityOf(child);
            bool end = (g & GravityFlags.End) == GravityFlags.End || (g & GravityFlags.HorizontalGravityMask) == GravityFlags.Right;
            bool wantEnd = ((GravityFlags)gravity & GravityFlags.End) == GravityFlags.End || ((GravityFlags)gravity & GravityFlags.HorizontalGravityMask) == GravityFlags.Right;
            return IsDrawer(child) && end == wantEnd;
        }

        private View FindDrawer(int gravity)
        {
            for (int i = 0; i < ChildCount; i++)
                if (Matches(GetChildAt(i), gravity)) return GetChildAt(i);
            return null;
        }

        public void OpenDrawer(int gravity) => OpenDrawer(gravity, true);

        /// <summary>
        /// The animate argument is ignored in this stub, and the drawer opens at once.
        /// </summary>
        public void OpenDrawer(int gravity, bool animate) => OpenDrawer(FindDrawer(gravity) ?? throw new Java.Lang.IllegalArgumentException("No drawer view found with gravity " + gravity));

        /// <summary>
        /// Any view is accepted in this stub, unlike DrawerLayout, which throws for a view that is
        /// not a drawer. Listeners get a single slide at offset 1 followed by opened, while
        /// DrawerLayout reports a run of slide offsets during its animation.
        /// </summary>
        public void OpenDrawer(View drawerView)
        {
            if (!open.Add(drawerView)) return;
            RequestLayout();
            foreach (var l in listeners.ToArray()) { l.OnDrawerSlide(drawerView, 1f); l.OnDrawerOpened(drawerView); }
            DrawerSlide?.Invoke(this, new DrawerSlideEventArgs(drawerView, 1f));
            DrawerOpened?.Invoke(this, new DrawerOpenedEventArgs(drawerView));
        }

        public void CloseDrawer(int gravity) => CloseDrawer(gravity, true);

        public void CloseDrawer(int gravity, bool animate)
        {
            var d = FindDrawer(gravity);
            // A gravity with no matching drawer is silently ignored here, unlike DrawerLayout,
            // which throws IllegalArgumentException as OpenDrawer does.
            if (d != null) CloseDrawer(d);
        }

        public void CloseDrawer(View drawerView)
        {
            if (!open.Remove(drawerView)) return;
            RequestLayout();
            foreach (var l in listeners.ToArray()) { l.OnDrawerSlide(drawerView, 0f); l.OnDrawerClosed(drawerView); }
            DrawerSlide?.Invoke(this, new DrawerSlideEventArgs(drawerView, 0f));
            DrawerClosed?.Invoke(this, new DrawerClosedEventArgs(drawerView));
        }

        public bool IsDrawerOpen(int drawerGravity) { var d = FindDrawer(drawerGravity); return d != null && open.Contains(d); }

        /// <summary>Whether a child is shown: the content always, a drawer while open.</summary>
        public bool IsShownChild(View child) => !IsDrawer(child) || open.Contains(child);

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int w = MeasureSpec.GetSize(widthMeasureSpec), h = MeasureSpec.GetSize(heightMeasureSpec);
            for (int i = 0; i < ChildCount; i++)
            {
                var c = GetChildAt(i);
                if (IsDrawer(c)) c.Measure(GetChildMeasureSpec(widthMeasureSpec, 0, c.LayoutParameters.Width), MeasureSpec.MakeMeasureSpec(h, MeasureSpecMode.Exactly));
                else c.Measure(MeasureSpec.MakeMeasureSpec(w, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(h, MeasureSpecMode.Exactly));
            }
            SetMeasuredDimension(w, h);
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            int width = r - l;
            for (int i = 0; i < ChildCount; i++)
            {
                var c = GetChildAt(i);
                int cw = c.MeasuredWidth, ch = c.MeasuredHeight;
                if (!IsDrawer(c)) { c.Layout(0, 0, cw, ch); continue; }
                bool end = Matches(c, (int)GravityFlags.End);
                bool isOpen = open.Contains(c);
                int x = end ? (isOpen ? width - cw : width) : (isOpen ? 0 : -cw);
                c.Layout(x, 0, x + cw, ch);
            }
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p) => p is MarginLayoutParams m ? new LayoutParams(m) : new LayoutParams(p);

        protected override bool CheckLayoutParams(ViewGroup.LayoutParams p) => p is LayoutParams;

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(int width, int height, int gravity) : base(width, height) { Gravity = (GravityFlags)gravity; }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }

            public LayoutParams(MarginLayoutParams source) : base(source) { if (source is LayoutParams d) Gravity = d.Gravity; }

            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                if (attrs is XmlAttributeSet a && a["layout_gravity"] != null)
                {
                    var g = GravityFlags.NoGravity;
                    foreach (var part in a["layout_gravity"].Split('|'))
                        g |= part == "start" ? GravityFlags.Start : part == "end" ? GravityFlags.End : part == "left" ? GravityFlags.Left : part == "right" ? GravityFlags.Right : GravityFlags.NoGravity;
                    Gravity = g;
                }
            }

            public GravityFlags Gravity { get; set; } = GravityFlags.NoGravity;
        }

        public interface IDrawerListener
        {
            void OnDrawerClosed(View drawerView);
            void OnDrawerOpened(View drawerView);
            void OnDrawerSlide(View drawerView, float slideOffset);
        }

        public class DrawerOpenedEventArgs : EventArgs
        {
            public DrawerOpenedEventArgs(View drawerView) { DrawerView = drawerView; }
            public View DrawerView { get; }
        }

        public class DrawerClosedEventArgs : EventArgs
        {
            public DrawerClosedEventArgs(View drawerView) { DrawerView = drawerView; }
            public View DrawerView { get; }
        }

        public class DrawerSlideEventArgs : EventArgs
        {
            public DrawerSlideEventArgs(View drawerView, float slideOffset) { DrawerView = drawerView; SlideOffset = slideOffset; }
            public View DrawerView { get; }
            public float SlideOffset { get; }
        }

        public class DrawerStateChangedEventArgs : EventArgs
        {
            public DrawerStateChangedEventArgs(int newState) { NewState = newState; }
            public int NewState { get; }
        }
    }
}

namespace AndroidX.AppCompat.App
{
    /// <summary>The drawer toggle in the action bar: keeps the drawer's state and opens or closes it on Home.</summary>
    public class ActionBarDrawerToggle : Java.Lang.Object, AndroidX.DrawerLayout.Widget.DrawerLayout.IDrawerListener
    {
        private readonly AndroidX.DrawerLayout.Widget.DrawerLayout drawer;

        public ActionBarDrawerToggle(Android.App.Activity activity, AndroidX.DrawerLayout.Widget.DrawerLayout drawerLayout, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
            drawer = drawerLayout;
        }

        public ActionBarDrawerToggle(Android.App.Activity activity, AndroidX.DrawerLayout.Widget.DrawerLayout drawerLayout, AndroidX.AppCompat.Widget.Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
            drawer = drawerLayout;
            toolbar?.SetNavigationOnClickListener(new ToggleClick(this));
        }

        private void Toggle()
        {
            if (drawer.IsDrawerOpen((int)Android.Views.GravityFlags.Start)) drawer.CloseDrawer((int)Android.Views.GravityFlags.Start);
            else drawer.OpenDrawer((int)Android.Views.GravityFlags.Start);
        }

        public virtual void OnDrawerClosed(Android.Views.View drawerView) { }
        public virtual void OnDrawerOpened(Android.Views.View drawerView) { }
        public virtual void OnDrawerSlide(Android.Views.View drawerView, float slideOffset) { }

        private sealed class ToggleClick : Java.Lang.Object, Android.Views.View.IOnClickListener
        {
            private readonly ActionBarDrawerToggle toggle;

            public ToggleClick(ActionBarDrawerToggle toggle) { this.toggle = toggle; }

            public void OnClick(Android.Views.View v) => toggle.Toggle();
        }
    }
}
