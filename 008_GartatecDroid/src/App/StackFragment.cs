/*
 * Saves the activity title on create and restores it on destroy, and hides every menu item already
 * present when its own options menu is built.
 */
using Android.Content.PM;
using Android.Views;
using AndroidX.Fragment.App;
using Debug = System.Diagnostics.Debug;

namespace Gartatec.Droid.App
{
	public class StackFragment : Fragment
	{
		string _previousTitle;

		public bool HidePreviousMenus { private get; set; }


		public override void OnCreate(Android.OS.Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			_previousTitle = Activity.Title;
			this.HasOptionsMenu = true;

			// This resets any value set before OnCreate, so only later assignments take effect.
			HidePreviousMenus = true;
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			base.OnCreateOptionsMenu(menu, inflater);

			if (HidePreviousMenus)
			{
				for (int i = 0; i < menu.Size(); i++)
				{
					menu.GetItem(i).SetVisible(false);
				}
			}
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			Activity.Title = _previousTitle;
		}
	}
}
