// Stand-in for the Android host: Material's TabLayout. Its tabs are views with their text (the host's
// `screen` lists them, `item ID N` selects tab N); with a ViewPager its tabs follow the pages.
using System;
using System.Collections.Generic;
using global::Android.Content;
using global::Android.Graphics.Drawables;
using global::Android.Runtime;
using global::Android.Util;
using global::Android.Views;
using global::Android.Widget;

namespace Google.Android.Material.Tabs
{
    public class TabLayout : HorizontalScrollView
    {
        public const int ModeScrollable = 0;
        public const int ModeFixed = 1;
        public const int ModeAuto = 2;
        public const int GravityFill = 0;
        public const int GravityCenter = 1;
        public const int GravityStart = 2;

        private readonly List<Tab> tabs = new List<Tab>();
        private readonly List<IOnTabSelectedListener> listeners = new List<IOnTabSelectedListener>();
        private readonly LinearLayout strip;
        private Tab selected;
        private AndroidX.ViewPager.Widget.ViewPager pager;

        public TabLayout(Context context) : this(context, null) { }

        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            strip = new LinearLayout(context) { Orientation = Orientation.Horizontal };
            AddView(strip, new FrameLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent));
        }

        public TabLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }

        protected TabLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int TabMode { get; set; } = ModeFixed;

        public int TabGravity { get; set; } = GravityFill;

        public int TabCount => tabs.Count;

        public int SelectedTabPosition => selected?.Position ?? -1;

        public bool TabIndicatorFullWidth { get; set; } = true;

        public event EventHandler<TabSelectedEventArgs> TabSelected;

        public event EventHandler<TabUnselectedEventArgs> TabUnselected;

        public event EventHandler<TabReselectedEventArgs> TabReselected;

        public Tab NewTab() => new Tab(this);

        public Tab GetTabAt(int index) => index >= 0 && index < tabs.Count ? tabs[index] : null;

        public void AddTab(Tab tab) => AddTab(tab, tabs.Count, tabs.Count == 0);

        public void AddTab(Tab tab, bool setSelected) => AddTab(tab, tabs.Count, setSelected);

        public void AddTab(Tab tab, int position) => AddTab(tab, position, tabs.Count == 0);

        public void AddTab(Tab tab, int position, bool setSelected)
        {
            tabs.Insert(position, tab);
            strip.AddView(tab.View, position, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent));
            if (setSelected) SelectTab(tab);
        }

        public void RemoveTab(Tab tab)
        {
            tabs.Remove(tab);
            strip.RemoveView(tab.View);
            if (selected == tab) selected = null;
        }

        public void RemoveTabAt(int position) => RemoveTab(tabs[position]);

        public void RemoveAllTabs()
        {
            tabs.Clear();
            strip.RemoveAllViews();
            selected = null;
        }

        public void AddOnTabSelectedListener(IOnTabSelectedListener listener) => listeners.Add(listener);

        public void RemoveOnTabSelectedListener(IOnTabSelectedListener listener) => listeners.Remove(listener);

        public void ClearOnTabSelectedListeners() => listeners.Clear();

        public void SetTabTextColors(int normalColor, int selectedColor) { }

        public void SetSelectedTabIndicatorColor(int color) { }

        public void SetSelectedTabIndicatorHeight(int height) { }

        public void SetSelectedTabIndicator(Drawable tabSelectedIndicator) { }

        public void SelectTab(Tab tab)
        {
            if (tab == selected)
            {
                if (tab == null) return;
                foreach (var l in listeners.ToArray()) l.OnTabReselected(tab);
                TabReselected?.Invoke(this, new TabReselectedEventArgs(tab));
                return;
            }
            var old = selected;
            selected = tab;
            foreach (var t in tabs) t.View.Selected = t == tab;
            if (old != null)
            {
                foreach (var l in listeners.ToArray()) l.OnTabUnselected(old);
                TabUnselected?.Invoke(this, new TabUnselectedEventArgs(old));
            }
            if (tab != null)
            {
                if (pager != null && pager.CurrentItem != tab.Position) pager.CurrentItem = tab.Position;
                foreach (var l in listeners.ToArray()) l.OnTabSelected(tab);
                TabSelected?.Invoke(this, new TabSelectedEventArgs(tab));
            }
        }

        public void SetupWithViewPager(AndroidX.ViewPager.Widget.ViewPager viewPager) => SetupWithViewPager(viewPager, true);

        public void SetupWithViewPager(AndroidX.ViewPager.Widget.ViewPager viewPager, bool autoRefresh)
        {
            pager = viewPager;
            RemoveAllTabs();
            if (viewPager?.Adapter == null) return;
            var adapter = viewPager.Adapter;
            for (int i = 0; i < adapter.Count; i++) AddTab(NewTab().SetText(adapter.GetPageTitle(i)), false);
            if (tabs.Count > 0) SelectTab(tabs[Math.Min(viewPager.CurrentItem, tabs.Count - 1)]);
            viewPager.PageSelected += (s, e) => { if (e.Position < tabs.Count) SelectTab(tabs[e.Position]); };
        }

        public sealed class Tab : Java.Lang.Object
        {
            private readonly TabLayout parent;
            private string text;

            internal Tab(TabLayout parent)
            {
                this.parent = parent;
                View = new TabView(parent.Context, this);
            }

            /// <summary>The tab's view in the strip (a text view, or the custom view).</summary>
            public TabView View { get; }

            public int Position => parent.tabs.IndexOf(this);

            public string Text { get => text; set => SetText(value); }

            public Java.Lang.ICharSequence TextFormatted { get => text == null ? null : new Java.Lang.String(text); set => SetText(value?.ToString()); }

            public Drawable Icon { get; private set; }

            public Java.Lang.Object Tag { get; set; }

            public string ContentDescription { get; set; }

            public global::Android.Views.View CustomView { get; private set; }

            public bool IsSelected => parent.selected == this;

            public Tab SetText(string value) { text = value; View.Text = value; return this; }

            public Tab SetText(int resId) => SetText(parent.Context.GetString(resId));

            public Tab SetIcon(Drawable icon) { Icon = icon; return this; }

            public Tab SetIcon(int resId) { Icon = parent.Context.GetDrawable(resId); return this; }

            public Tab SetTag(Java.Lang.Object tag) { Tag = tag; return this; }

            public Tab SetCustomView(global::Android.Views.View view)
            {
                CustomView = view;
                View.RemoveCustom();
                if (view != null) View.AddCustom(view);
                return this;
            }

            public Tab SetCustomView(int layoutResId) => SetCustomView(LayoutInflater.From(parent.Context).Inflate(layoutResId, View, false));

            public void Select() => parent.SelectTab(this);
        }

        /// <summary>The view of one tab; a tap selects it.</summary>
        public sealed class TabView : LinearLayout
        {
            private readonly TextView label;

            internal TabView(Context context, Tab tab) : base(context)
            {
                label = new TextView(context);
                AddView(label);
                Clickable = true;
                Click += (s, e) => tab.Select();
            }

            public string Text { get => label.Text; set => label.Text = value; }

            internal void AddCustom(global::Android.Views.View view) { label.Visibility = ViewStates.Gone; AddView(view); }

            internal void RemoveCustom()
            {
                for (int i = ChildCount - 1; i >= 0; i--) if (GetChildAt(i) != label) RemoveViewAt(i);
                label.Visibility = ViewStates.Visible;
            }
        }

        public interface IOnTabSelectedListener
        {
            void OnTabReselected(Tab tab);
            void OnTabSelected(Tab tab);
            void OnTabUnselected(Tab tab);
        }

        public class TabSelectedEventArgs : EventArgs
        {
            public TabSelectedEventArgs(Tab tab) { Tab = tab; }
            public Tab Tab { get; }
        }

        public class TabUnselectedEventArgs : EventArgs
        {
            public TabUnselectedEventArgs(Tab tab) { Tab = tab; }
            public Tab Tab { get; }
        }

        public class TabReselectedEventArgs : EventArgs
        {
            public TabReselectedEventArgs(Tab tab) { Tab = tab; }
            public Tab Tab { get; }
        }
    }

    /// <summary>Ties a TabLayout to a ViewPager2: one tab a page, configured by the strategy.</summary>
    public sealed class TabLayoutMediator : Java.Lang.Object
    {
        private readonly TabLayout tabs;
        private readonly AndroidX.ViewPager2.Widget.ViewPager2 pager;
        private readonly ITabConfigurationStrategy strategy;

        public TabLayoutMediator(TabLayout tabLayout, AndroidX.ViewPager2.Widget.ViewPager2 viewPager, ITabConfigurationStrategy tabConfigurationStrategy)
        {
            tabs = tabLayout; pager = viewPager; strategy = tabConfigurationStrategy;
        }

        public bool IsAttached { get; private set; }

        public void Attach()
        {
            IsAttached = true;
            tabs.RemoveAllTabs();
            int count = pager.Adapter?.ItemCount ?? 0;
            for (int i = 0; i < count; i++)
            {
                var tab = tabs.NewTab();
                strategy.OnConfigureTab(tab, i);
                tabs.AddTab(tab, i == pager.CurrentItem);
            }
            tabs.TabSelected += (s, e) => pager.CurrentItem = e.Tab.Position;
        }

        public void Detach() => IsAttached = false;

        public interface ITabConfigurationStrategy
        {
            void OnConfigureTab(TabLayout.Tab tab, int position);
        }
    }
}
