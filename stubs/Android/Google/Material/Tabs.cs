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

        private readonly List<Tab> tabs = new List<Tab>();
        /// <summary>
        /// No add method exists here, so this list stays empty and only the events reach callers.
        /// </summary>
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

        public int TabCount => tabs.Count;

        public int SelectedTabPosition => selected?.Position ?? -1;

        public event EventHandler<TabSelectedEventArgs> TabSelected;

        public event EventHandler<TabUnselectedEventArgs> TabUnselected;

        public event EventHandler<TabReselectedEventArgs> TabReselected;

        public Tab NewTab() => new Tab(this);

        public Tab GetTabAt(int index) => index >= 0 && index < tabs.Count ? tabs[index] : null;

        public void AddTab(Tab tab, bool setSelected) => AddTab(tab, tabs.Count, setSelected);

        public void AddTab(Tab tab, int position, bool setSelected)
        {
            tabs.Insert(position, tab);
            strip.AddView(tab.View, position, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent));
            if (setSelected) SelectTab(tab);
        }

        public void RemoveAllTabs()
        {
            tabs.Clear();
            strip.RemoveAllViews();
            selected = null;
        }

        /// <summary>
        /// Colours are ignored here; the Material TabLayout applies them to the tab text.
        /// </summary>
        public void SetTabTextColors(int normalColor, int selectedColor) { }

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

        /// <summary>
        /// autoRefresh is ignored: tabs are built once from the adapter, and later adapter changes
        /// do not rebuild them as in the Material TabLayout.
        /// </summary>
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

            public Tab SetText(string value) { text = value; View.Text = value; return this; }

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

        /// <summary>
        /// Only stores its arguments: no tabs are made or tied to pages, and the strategy has
        /// nothing to call, unlike the library's mediator after Attach.
        /// </summary>
        public TabLayoutMediator(TabLayout tabLayout, AndroidX.ViewPager2.Widget.ViewPager2 viewPager, ITabConfigurationStrategy tabConfigurationStrategy)
        {
            tabs = tabLayout; pager = viewPager; strategy = tabConfigurationStrategy;
        }

        public interface ITabConfigurationStrategy
        {
        }
    }
}
