/*
 * Shows an editable length for setting a scale. Create puts the length in the fragment's arguments
 * bundle, OnCreate rebuilds a SetScaleInfo from that bundle, and CreateEditLayout binds the info
 * to a SetScaleLayout.
 */
using System;
using System.Linq.Expressions;
using AndroidX.Fragment.App;
using Android.OS;
using Gartatec.Droid.DetailItems;

namespace Gartatec.Fep.App
{
	public class SetScaleDialogFragment : DetailItemsDialogFragment<SetScaleInfo>
	{
		private const string LENGTH_KEY = "length_key";

		public static SetScaleDialogFragment Create(FragmentActivity activity,
			double length,
			Action<DetailItemsDialogFragment<SetScaleInfo>> okAction)
		{
			var arguments = new Bundle();
			// Keeping the length in Arguments rather than a field means OnCreate can read it again
			// when the fragment is recreated.
			arguments.PutDouble(LENGTH_KEY, length);

			var setScaleDialogFragment = new SetScaleDialogFragment {Arguments = arguments};
			setScaleDialogFragment.SetActions(activity, okAction);
			return setScaleDialogFragment;
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			var length = Arguments.GetDouble(LENGTH_KEY);
			DataContext = new SetScaleInfo()
			{
				Length = length
			};
		}

		protected override DetailItemsLayout<SetScaleInfo> CreateEditLayout(
			SetScaleInfo dataContext)
		{
			return new SetScaleLayout(Context)
			{
				DataContext = dataContext
			};
		}
	}
}
