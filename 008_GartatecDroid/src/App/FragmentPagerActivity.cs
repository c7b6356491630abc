/*
 * Tabbed pager activity: subclasses supply the fragments and tab titles. Init places a scrollable
 * TabLayout as the action bar's custom view, binds it to the ViewPager from activity_viewpager,
 * and registers the activity as the page-change listener. The window title is set empty so that
 * only the tabs show in the bar. Subclasses react to page changes by overriding OnPageSelected,
 * and the ViewPager property is set only once Init finishes.
 */
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Google.Android.Material.Tabs;
using Gartatec.Droid.Widget;
using Android.OS;
using Android.Views;
using Android.Graphics;
using Android.Runtime;
using Android.Widget;

namespace Gartatec.Droid.App
{
	public abstract class FragmentPagerActivity : BaseActivity, ViewPager.IOnPageChangeListener
    {
        /// <summary>
        /// Called once, in Init, when the pager adapter is built; its result goes to
        /// BaseFragmentPagerAdapter together with GetTabTitle's.
        /// </summary>
        abstract protected Fragment[] GetFragments();

        abstract protected string[] GetTabTitle();

        protected ViewPager ViewPager { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.SetContentView(Resource.Layout.activity_viewpager);
            this.SetTitle(Resource.String.empty);

            Init();
        }

        void Init()
        {
            var tabLayout = new TabLayout(this);
            var param = new ActionBar.LayoutParams(
                    ViewGroup.LayoutParams.WrapContent,
                    ViewGroup.LayoutParams.WrapContent)
            {
                Gravity = (int)GravityFlags.Center
            };
            tabLayout.SetTabTextColors((int)Color.LightGray, (int)Color.White);

            tabLayout.TabMode = TabLayout.ModeScrollable;
            SupportActionBar.SetCustomView(tabLayout, param);
            SupportActionBar.SetDisplayShowCustomEnabled(true);

            var viewpager = FindViewById<ViewPager>(Resource.Id.view_pager);
            // Keeps up to two pages on each side of the current one alive as the user swipes.
            viewpager.OffscreenPageLimit = 2;
            viewpager.Adapter = new BaseFragmentPagerAdapter(SupportFragmentManager, GetFragments(), GetTabTitle());
            tabLayout.SetupWithViewPager(viewpager);
            viewpager.AddOnPageChangeListener(this);

            // Runs after SetupWithViewPager because the tab views, and the TextViews inside them,
            // exist only once the tabs have been created from the adapter.
            ResetTextViewAllCaps(tabLayout);

            ViewPager = viewpager;
        }

        /// <summary>
        /// Walks the view tree depth first and turns off all-caps on every TextView it finds, so
        /// tab titles keep their own casing.
        /// </summary>
        void ResetTextViewAllCaps(View parentView)
        {
            if(parentView is ViewGroup vg)
            {
                for (int i = 0; i < vg.ChildCount; i++)
                {
                    ResetTextViewAllCaps(vg.GetChildAt(i));
                }
            }
            else if(parentView is TextView tv)
            {
                tv.SetAllCaps(false);
            }
        }

        public void OnPageScrollStateChanged(int state)
        {
        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
        }

        public virtual void OnPageSelected(int position)
        {
        }
    }
}
