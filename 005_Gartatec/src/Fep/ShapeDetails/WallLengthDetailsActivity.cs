/*
 * Runs the wall length editor as its own activity. The launch Intent carries length, keep-angle
 * and direction as extras, and CreateEditLayout turns them into a WallLengthDetailsInfo shown by
 * WallLengthDetailsLayout. On Done, the activity validates and returns the edited values in a
 * result Intent under the same keys. The static getters therefore read both launch and result
 * Intents, which is how the result contract parses the reply. The layout limits length to 2
 * through 100 feet and offers left or right as the direction.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Widget;
using Android.OS;
using Android.Util;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;

using Gartatec.Droid;
using Gartatec.Droid.DetailItems;
using Gartatec.Dimensions;
using Gartatec.Fep.DetailItems;
using Gartatec.ValvoLio;

namespace Gartatec.Fep.ShapeDetails
{
	/// <summary>
	/// Handling orientation and screen size changes itself keeps the activity from being recreated
	/// on rotation.
	/// </summary>
	[Activity(Label = "@string/wall_length_details", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class WallLengthDetailsActivity : DetailItemsActivity<WallLengthDetailsInfo>
	{
		const string WALL_LENGTH_KEY = "wall_length_key";
		const string IS_KEEP_ANGLE_KEY = "is_keep_angle_key";
		const string IS_LEFT_KEY = "is_left_key";

		/// <summary>
		/// Missing extras fall back to length 0, keep angle true and direction left.
		/// </summary>
		public static double GetWallLength(Intent data) { return data.GetDoubleExtra(WALL_LENGTH_KEY, 0); }
		public static bool IsKeepAngle(Intent data) { return data.GetBooleanExtra(IS_KEEP_ANGLE_KEY, true); }
		public static bool IsLeft(Intent data) { return data.GetBooleanExtra(IS_LEFT_KEY, true); }

		public static Intent CreateIntent(Context context, double wallLength, bool isKeepAngle, bool isLeft)
		{
			var intent = new Intent(context, typeof(WallLengthDetailsActivity));
			intent.PutExtra(WALL_LENGTH_KEY, wallLength)
				.PutExtra(IS_KEEP_ANGLE_KEY, isKeepAngle)
				.PutExtra(IS_LEFT_KEY, isLeft);

			return intent;
		}

		/// <summary>
		/// Writes the same three extras onto an existing Intent, using the keys CreateIntent uses.
		/// </summary>
		public static void SetData(Intent intent, double wallLength, bool isKeepAngle, bool isLeft)
		{
			intent.PutExtra(WALL_LENGTH_KEY, wallLength)
				.PutExtra(IS_KEEP_ANGLE_KEY, isKeepAngle)
				.PutExtra(IS_LEFT_KEY, isLeft);
		}

		protected override DetailItemsLayout<WallLengthDetailsInfo> CreateEditLayout()
		{
			var info = new WallLengthDetailsInfo
			{
				WallLength = GetWallLength(Intent),
				IsKeepAngle = IsKeepAngle(Intent),
				IsLeft = IsLeft(Intent)
			};

			return new WallLengthDetailsLayout(this) { DataContext = info };
		}

		public override void OnDoneItemSelected()
		{
			// Base handling runs first. The result is set and the activity finished only when
			// validation passes; otherwise the activity stays open.
			base.OnDoneItemSelected();

			var layout = EditLayout as WallLengthDetailsLayout;

			// validate missing data
			if(layout.Validate())
			{
				var resultIntent = new Intent();
				resultIntent.PutExtra(WALL_LENGTH_KEY, layout.DataContext.WallLength);
				resultIntent.PutExtra(IS_KEEP_ANGLE_KEY, layout.DataContext.IsKeepAngle);
				resultIntent.PutExtra(IS_LEFT_KEY, layout.DataContext.IsLeft);

				SetResult(Android.App.Result.Ok, resultIntent);
				Finish();
			}
		}
	}

	public class WallLengthDetailsLayout : DetailItemsLayout<WallLengthDetailsInfo>
	{
		readonly Length MinWallLength = Length.FromFeet(2);
		readonly Length MaxWallLength = Length.FromFeet(100);

		/// <summary>
		/// Two options for the direction picker: the current direction first, then its opposite.
		/// For example, IsLeft false gives [false, true], so right is listed first.
		/// InitDetailSections reads this list, so InitData must have filled it beforehand.
		/// </summary>
		List<bool> _directions;

		public WallLengthDetailsLayout(Context context) : base(context) { }
		public WallLengthDetailsLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
		public WallLengthDetailsLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
		public WallLengthDetailsLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
		public WallLengthDetailsLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		protected override void InitData(WallLengthDetailsInfo info)
		{
			_directions = new List<bool> { info.IsLeft, !info.IsLeft };
		}

		protected override List<DetailSection> InitDetailSections()
		{
			var sections = new List<DetailSection>();

			var mainSection = new DetailSection(this);
			sections.Add(mainSection);

			var wallLengthItem = new LengthItem<WallLengthDetailsInfo>(this, MaxWallLength, MinWallLength) {
				Title = GetString(Resource.String.length),
				Getter = w => w.WallLength,
				Setter = (w, d) => w.WallLength = d
			};
			mainSection.AddItem(wallLengthItem);

			var keepAngle = new SwitchItem<WallLengthDetailsInfo>(this) {
				Title = GetString(Resource.String.keep_angle),
				Getter = w => w.IsKeepAngle,
				Setter = (w, b) => w.IsKeepAngle = b
			};
			mainSection.AddItem(keepAngle);

			var listItem = new ListItem<WallLengthDetailsInfo, bool>(this) {
				Title = GetString(Resource.String.direction),
				Data = _directions,
				Getter = w => w.IsLeft,
				Setter = (w, b) => w.IsLeft = b,
				Formatter = DirectionFormatter
			};
			mainSection.AddItem(listItem);

			return sections;
		}

		/// <summary>
		/// Turns a direction value into its label: true means left and false means right.
		/// </summary>
		string DirectionFormatter(bool b)
		{
			if(b)
			{
				return GetString(Resource.String.left);
			}

			return GetString(Resource.String.right);
		}
	}
}
