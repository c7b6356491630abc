/*
 * Scrollable form view that stacks a header, sections of detail items and a footer in one vertical
 * column. It is also the host every item uses for Context, fragment manager, request codes and
 * value-change callbacks. Subclasses supply sections through InitDetailSections and may add header
 * and footer content. InitItems must run before sections or items are added, removed, refreshed or
 * validated. Each structural change renumbers all sections and items with BindItems, keeping
 * positions equal to child indexes in the items layout, so results can be routed to the item whose
 * request code matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Validators;
using Android.Content.PM;

namespace Gartatec.Droid.DetailItems
{
    public abstract class DetailItemsLayout<TDataContextType> : FrameLayout, 
        IDetailItemHost<TDataContextType>,IBaseDetailItemHost
    {
        private ScrollView _scrollView;
        private List<DetailSection> _detailSections;

        private LinearLayout _headerLayout;
        private LinearLayout _footerLayout;
        private LinearLayout _itemsLayout;

        private TDataContextType _dataContext;

        protected abstract List<DetailSection> InitDetailSections();

        /// <summary>
        /// Every assignment, even of the same object, calls InitData so subclasses can rebind.
        /// </summary>
        public TDataContextType DataContext
        {
            get => _dataContext;
            set
            {
                _dataContext = value;
                InitData(value);
            }
        }

        /// <summary>
        /// The hosting fragment sets this action; StartActivityForResult below does nothing while
        /// it is null.
        /// </summary>
        [Obsolete("Use RegisterForActivityResult instead")]
        public Action<Intent, int> StartActivityForResultAction { get; set; }
        [Obsolete("Use RegisterForActivityResult instead")]
        public Action<string[], int> RequestPermissionsAction { get; set; }
        public Action<TDataContextType> ValueChanged { get; set; }

        public ILifecycleOwner LifecycleOwner { get; set; }
        public FragmentManager FragmentManager { get; set; }

        public DetailItemsLayout(Context context) : this(context,null)
        {
        }

        public DetailItemsLayout(Context context, IAttributeSet attrs) : this(context, attrs,0)
        {
        }

        public DetailItemsLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr,0)
        {
        }

        /// <summary>
        /// Every constructor, including the one used to wrap an existing Java instance, ends in
        /// Init, so the view tree exists before any other call.
        /// </summary>
        public DetailItemsLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) :base(context, attrs, defStyleAttr, defStyleRes)
        {
            Init();
        }

        protected DetailItemsLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Init();
        }

        /// <summary>
        /// The form fills its parent in both directions and has a white background.
        /// </summary>
        protected virtual void Init()
        {
            InitLayout();

            LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent,ViewGroup.LayoutParams.MatchParent);
            SetBackgroundColor(Color.White);
        }

        protected virtual void InitData(TDataContextType dataContext)
        {
        }

        public virtual void RegisterForActivityResult(IActivityResultLauncherRegister creator)
        {

        }

        /// <summary>
        /// Header and footer are filled before the sections. The returned section list is kept and
        /// used by every later add, remove, refresh and validate call.
        /// </summary>
        public void InitItems()
        {
            InitHeaderView(_headerLayout);
            InitFooterView(_footerLayout);

            _detailSections = InitDetailSections();
            InitItemsView(_itemsLayout, _detailSections);
        }

        protected virtual void InitActivityResultLauncher()
        {

        }

        /// <summary>
        /// Builds ScrollView &gt; vertical container &gt; header, items, footer. A ScrollView holds
        /// a single child, which is why the container is needed.
        /// </summary>
        void InitLayout()
        {
            _scrollView = new ScrollView(Context);
            _scrollView.LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);
            AddView(_scrollView);

            _itemsLayout = CreateItemsLayout();
            _headerLayout = CreateContentLayout();
            _footerLayout = CreateContentLayout();

            var contetnerLayout = CreateContenerLayout();
            contetnerLayout.AddView(_headerLayout);
            contetnerLayout.AddView(_itemsLayout);
            contetnerLayout.AddView(_footerLayout);

            _scrollView.AddView(contetnerLayout);
        }

        protected virtual void InitHeaderView(LinearLayout headerLayout)
        {
            
        }

        protected virtual void InitFooterView(LinearLayout footerLayout)
        {

        }

        /// <summary>
        /// LayoutTransition animates views appearing and disappearing, for example items switching
        /// to Gone.
        /// </summary>
        LinearLayout CreateContenerLayout()
        {
            var layout = new LinearLayout(Context);
            layout.Orientation = Orientation.Vertical;
            layout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            layout.LayoutTransition = new LayoutTransition();
            return layout;
        }

        LinearLayout CreateItemsLayout()
        {
            // Adds 10 dip of padding around the items, converted to pixels for this device.
            int padding = DeviceUtil.Dip2Px(Context, 10);
            var layout = new LinearLayout(Context);
            layout.Orientation = Orientation.Vertical;
            layout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            layout.LayoutTransition = new LayoutTransition();
            layout.SetPadding(padding, padding, padding, padding);
            return layout;
        }

        LinearLayout CreateContentLayout()
        {
            var layout = new LinearLayout(Context);
            layout.Orientation = Orientation.Vertical;
            layout.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            layout.LayoutTransition = new LayoutTransition();
            return layout;
        }

        /// <summary>
        /// Existing views are cleared first, so calling InitItems again rebuilds the list. A null
        /// section list leaves the list empty.
        /// </summary>
        void InitItemsView(LinearLayout contentLayout, List<DetailSection> sections)
        {
            contentLayout.RemoveAllViews();
            if (sections == null)
                return;

            foreach (var section in sections)
            {
                AddSectionView(contentLayout, section);
            }

            BindItems(sections);
        }

        /// <summary>
        /// A null section is ignored. The new section goes at the end, and then all positions are
        /// renumbered.
        /// </summary>
        public void AddSection(DetailSection section)
        {
            if (section == null)
                return;
            _detailSections.Add(section);
            AddSectionView(_itemsLayout, section);
            BindItems(_detailSections);
        }

        /// <summary>
        /// Adds the section's header view and then each item's view, in the same order BindItems
        /// numbers them.
        /// </summary>
        private void AddSectionView(LinearLayout contentLayout, DetailSection section)
        {
            contentLayout.AddView(section.View);
            foreach (var item in section.DetailItems)
            {
                contentLayout.AddView(item.View);
            }
        }

        /// <summary>
        /// Only a section currently in the list is removed, together with the views of its items.
        /// </summary>
        public void RemoveSection(DetailSection section)
        {
            if (section == null || _detailSections.Contains(section) == false)
                return;
            _detailSections.Remove(section);
            _itemsLayout.RemoveView(section.View);
            foreach (var item in section.DetailItems)
            {
                _itemsLayout.RemoveView(item.View);
            }
            BindItems(_detailSections);
        }

        /// <summary>
        /// New items are inserted directly after the section's last item, and the section's own
        /// view counts as one slot. For a section at position 4 with 2 items, the first new view
        /// goes to index 7 and the next to index 8. This depends on positions matching child
        /// indexes, which BindItems maintains.
        /// </summary>
        public void AddItems(DetailSection section, BaseDetailItem[] items)
        {
            if (items == null || items.Length == 0)
                return;

            int sectionIndexCout = 1;
            int index = section.Position + sectionIndexCout + section.DetailItems.Count;
            foreach (var item in items)
            {
                section.AddItem(item);
                _itemsLayout.AddView(item.View, index);
                ++index;
            }
            BindItems(_detailSections);
        }

        public void RemoveItems(DetailSection section, BaseDetailItem[] items)
        {
            if (items == null || items.Length == 0)
                return;

            foreach (var item in items)
            {
                section.RemoveItem(item);
                _itemsLayout.RemoveView(item.View);
            }
            BindItems(_detailSections);
        }

        /// <summary>
        /// Numbers sections and their items in one running sequence. With section A holding two
        /// items and section B holding one, A=0, A's items are 1 and 2, B=3 and B's item is 4.
        /// Binding also refreshes each item.
        /// </summary>
        void BindItems(List<DetailSection> sections)
        {
            if (sections == null)
                return;

            int index = 0;
            foreach (var section in sections)
            {
                section.BindItem(index);
                ++index;
                foreach (var item in section.DetailItems)
                {
                    item.BindItem(index);
                    ++index;
                }
            }
        }

        /// <summary>
        /// Header and footer children are only redrawn, while sections and their items are
        /// refreshed from their data.
        /// </summary>
        public void RefreshAllItems()
        {
            for (int i = 0; i < _headerLayout.ChildCount; i++)
                _headerLayout.GetChildAt(i).Invalidate();
            for (int i = 0; i < _footerLayout.ChildCount; i++)
                _footerLayout.GetChildAt(i).Invalidate();

            if (_detailSections == null)
                return;

            foreach (var section in _detailSections)
            {
                section.RefreshSection();
            }
        }

        /// <summary>
        /// Only items inside sections are checked, in display order, and hidden items are skipped.
        /// The first failure shows a message dialog titled with the app name and returns false at
        /// once. Dismissing the dialog scrolls to that item.
        /// </summary>
        public virtual bool Validate()
        {
            foreach (var item in _detailSections.SelectMany(ds => ds.DetailItems))
            {
                string message;
                if (item.Visible && item.Validate(out message) == false)
                {
                    string title = GetString(Resource.String.app_name);
                    MessageDialogFragment.Create(LifecycleOwner, FragmentManager, title, message, delegate (MessageDialogFragment dlg)
                    {
                        dlg.Dismiss();
                        ScrollToItem(item);
                    }).Show(FragmentManager, string.Empty);
                    return false;
                }
            }
            return true;
        }


        [Obsolete("Use RegisterForActivityResult instead")]
        public void StartActivityForResult(Intent intent, int requestCode)
        {
            StartActivityForResultAction?.Invoke(intent, requestCode);
        }

        [Obsolete("Use RegisterForActivityResult instead")]
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            GetItemMachedRequestCode(requestCode)?.OnActivityResult(requestCode, resultCode, data);
        }

        [Obsolete("Use RegisterForActivityResult instead")]
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            RequestPermissionsAction?.Invoke(permissions, requestCode);
        }

        [Obsolete("Use RegisterForActivityResult instead")]
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            GetItemMachedRequestCode(requestCode)?.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        /// <summary>
        /// Each section is checked before its own items, and the first match is returned. With no
        /// match, null is returned and the result is dropped.
        /// </summary>
        [Obsolete("Use RegisterForActivityResult instead")]
        BaseDetailItem GetItemMachedRequestCode(int requestCode)
        {
            foreach (var section in _detailSections)
            {
                if (section.MatchRequestCode(requestCode))
                {
                    return section;
                }
                foreach (var item in section.DetailItems)
                {
                    if (item.MatchRequestCode(requestCode))
                    {
                        return item;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// View.Top is the item's offset within the items layout that holds it.
        /// </summary>
        protected void ScrollToItem(BaseDetailItem item)
        {
            _scrollView.SmoothScrollTo(0, item.View.Top);
        }

        protected string GetString(int res)
        {
            return Context.GetString(res);
        }

        /// <summary>
        /// This explicit implementation serves IBaseDetailItemHost.Context with this view's own
        /// Context.
        /// </summary>
        Context IBaseDetailItemHost.Context => Context;
    }
}
