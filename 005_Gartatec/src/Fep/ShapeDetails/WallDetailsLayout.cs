/*
 * Builds the wall details editor, with rows for thickness, length, height and a missing-wall
 * switch bound to a WallDetailsInfo. Length is not edited inline. Tapping it opens a dialog
 * fragment when IsPad is set, or otherwise WallLengthDetailsActivity through an activity result
 * launcher. Both paths copy length, keep-angle and direction back into DataContext and refresh the
 * length row. The non-pad path needs RegisterForActivityResult to have run first, because the
 * launcher is created there. WallLengthDetailsResultContract carries the three values in and out
 * of the activity's Intent extras.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Util;
using Android.Runtime;

using AndroidX.Activity.Result;

using Gartatec.Droid;
using Gartatec.Droid.App;
using Gartatec.Droid.DetailItems;
using Gartatec.Dimensions;
using Gartatec.Fep.DetailItems;
using Gartatec.Fep.Model;
using Gartatec.Fep.Dialogs;
using Gartatec.ValvoLio;
using Gartatec.Measurement;

namespace Gartatec.Fep.ShapeDetails
{
	public class WallDetailsLayout : DetailItemsLayout<WallDetailsInfo>
	{
		/// <summary>
		/// Set in InitDetailSections and used by both result paths to refresh the length row after
		/// DataContext changes.
		/// </summary>
		private BaseDetailItem _wallLengthItem;

		private ActivityResultLauncher _wallLengthDetailLauncher;
		
		/// <summary>
		/// Ranges are passed to the LengthItem rows with the maximum first: thickness runs from 0
		/// to 4 feet, height from 1 inch to 99 feet.
		/// </summary>
		readonly Length MinThickness = Length.FromFeet(0);
		readonly Length MaxThickness = Length.FromFeet(4);

		static readonly Length MinWallHeight = Length.FromFeetInches(0, 1);
		static readonly Length MaxWallHeight = Length.FromFeetInches(99, 0);

		public WallDetailsLayout(Context context) : base(context) { }
		public WallDetailsLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public WallDetailsLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		public WallDetailsLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
		public WallDetailsLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public override void RegisterForActivityResult(IActivityResultLauncherRegister creator)
		{
			// ParseResult yields null when the activity did not return Ok or returned no data, and
			// the callback then leaves DataContext unchanged.
			_wallLengthDetailLauncher = creator.RegisterForActivityResult(new WallLengthDetailsResultContract(), new ActivityResultCallback<WallLengthDetailsResultContract.Input>(c =>
			{
				if(c == null)
				{
					return;
				}

				DataContext.WallLength = c.WallLength;
				DataContext.IsKeepAngle = c.IsKeepAngle;
				DataContext.IsLeft = c.IsLeft;

				_wallLengthItem.RefreshItem();
			}));
		}

		protected override List<DetailSection> InitDetailSections()
		{
			var sections = new List<DetailSection>();

            // thickness, length, height section
            var section1 = new DetailSection(this);
			sections.Add(section1);

            // Thickness and height are hidden for a missing wall. Visible is read from DataContext
            // once here and afterwards updated by the switch below.
            var thicknessItem = new LengthItem<WallDetailsInfo>(this, MaxThickness, MinThickness) {
				Title = GetString(Resource.String.thickness),
				Getter = w => w.WallThickness,
				Setter = (w, d) => w.WallThickness = d,
				Visible = !DataContext.MissingWall
			};
            section1.AddItem(thicknessItem);

			// Displays WallLength formatted as a length, with no setter. The action chooses the
			// editor according to IsPad.
			var wallLengthItem = new ActionItem<WallDetailsInfo, double>(this) {
				Title = GetString(Resource.String.length),
				Getter = w => w.WallLength,
				Action = (i) => {
					if (DataContext.IsPad)
					{
						// Dialog path: the confirm callback copies the dialog's three values back,
						// refreshes the row and dismisses the dialog itself.
						WallLengthDetailsDialogFragment.Create(
							FragmentManager,
							LifecycleOwner,
							DataContext.WallLength, DataContext.IsKeepAngle, DataContext.IsLeft,
							d =>
							{
								var info = d.DataContext;
								DataContext.IsLeft = info.IsLeft;
								DataContext.IsKeepAngle = info.IsKeepAngle;
								DataContext.WallLength = info.WallLength;

								_wallLengthItem.RefreshItem();
								d.Dismiss();
							}
							).Show(FragmentManager, string.Empty);
					}
					else
					{
						// Activity path: the edited values return through the callback registered
						// in RegisterForActivityResult.
						_wallLengthDetailLauncher.Launch(new WallLengthDetailsResultContract.Input
						{
							WallLength = DataContext.WallLength,
							IsKeepAngle = DataContext.IsKeepAngle,
							IsLeft = DataContext.IsLeft
						});
					}
				},
				Formatter = d => Measurement.Measure.LengthToString(d)
			};
			// The assignment inside the call keeps the row for the refresh calls in both result
			// paths.
			section1.AddItem(_wallLengthItem = wallLengthItem);

			var heightItem = new LengthItem<WallDetailsInfo>(this, MaxWallHeight, MinWallHeight)
			{
				Title = GetString(Resource.String.height),
				Getter = w => w.WallHeight,
				Setter = (w, d) => w.WallHeight = d,
				Visible = !DataContext.MissingWall
			};
			section1.AddItem(heightItem);

			// Missing Wall
			var missingWallItem = new SwitchItem<WallDetailsInfo>(this) {
				Title = GetString(Resource.String.missing_wall),
				Getter = w => w.MissingWall,
				Setter = (w, b) => w.MissingWall = b,
				DidChangeAction = (a, b) => {
					// Both rows follow !MissingWall, matching the initial Visible values they were
					// given above.
					heightItem.Visible = thicknessItem.Visible = !DataContext.MissingWall;
				}
			};
			section1.AddItem(missingWallItem);

			return sections;
		}
	}

	public class WallLengthDetailsResultContract : AndroidX.Activity.Result.Contract.ActivityResultContract
	{
		public class Input : Java.Lang.Object
		{
			public double WallLength { get; set; }
			public bool IsKeepAngle { get; set; }
			public bool IsLeft { get; set; }
		}

		public override Intent CreateIntent(Context p0, Java.Lang.Object p1)
		{
			// Input serves both as the launch payload and as the parsed result.
			var input = p1 as Input;
			return WallLengthDetailsActivity.CreateIntent(p0, input.WallLength, input.IsKeepAngle, input.IsLeft);
		}

		public override Java.Lang.Object ParseResult(int p0, Intent p1)
		{
			// Any result other than Ok, or a missing Intent, becomes null, which the registered
			// callback ignores.
			if((int)Android.App.Result.Ok != p0 || p1 == null)
			{
				return null;
			}

			return new Input
			{
				WallLength = WallLengthDetailsActivity.GetWallLength(p1),
				IsKeepAngle = WallLengthDetailsActivity.IsKeepAngle(p1),
				IsLeft = WallLengthDetailsActivity.IsLeft(p1)
			};
		}
	}

}
