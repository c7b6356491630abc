/*
 * Shows subclass-supplied fragments as ViewPager pages. Their tab strip is placed in the
 * activity's support action bar as a custom view rather than in the layout, and the tabs follow
 * the pager through SetupWithViewPager.
 */
using Android.Graphics;
using AndroidX.AppCompat.App;
using AndroidX.ViewPager.Widget;
using Google.Android.Material.Tabs;
using Gartatec.Droid.Widget;
using AndroidX.Fragment.App;

namespace Gartatec.Droid.App
{
	public abstract class PagerFragment : StackFragment
	{
		protected abstract Fragment[] GetFragments();
		protected abstract string[] GetTabTitle();

		/// <summary>
		/// Null if the host is not an AppCompatActivity, and OnCreateView dereferences it, so the
		/// host has to be one.
		/// </summary>
		AppCompatActivity AppCompatActivity => Activity as AppCompatActivity;

		public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.fragment_viewpager, container, false);

			var tabLayout = new TabLayout(AppCompatActivity);
			var layoutParams = new ActionBar.LayoutParams(ActionBar.LayoutParams.WrapContent, ActionBar.LayoutParams.WrapContent) { Gravity = (int)Android.Views.GravityFlags.Center };
			tabLayout.SetTabTextColors((int)Color.LightGray, (int)Color.White);
			AppCompatActivity.SupportActionBar.SetCustomView(tabLayout, layoutParams);
			AppCompatActivity.SupportActionBar.SetDisplayShowCustomEnabled(true);
			var vp = view.FindViewById<ViewPager>(Resource.Id.view_pager);
			// The child manager is used because the pages live inside this fragment.
			vp.Adapter = new BaseFragmentPagerAdapter(ChildFragmentManager, GetFragments(), GetTabTitle());
			tabLayout.SetupWithViewPager(vp);
			return view;
		}
	}
}
