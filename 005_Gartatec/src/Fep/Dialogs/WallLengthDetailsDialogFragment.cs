/*
 * Dialog for editing a wall's length together with keep-angle and left-side flags. Create stores
 * the three values in the argument bundle and registers the done callback. OnCreate rebuilds a
 * WallLengthDetailsInfo from those values as DataContext, and CreateEditLayout binds it to a
 * WallLengthDetailsLayout. The done button goes through only when the layout validates.
 */
using System;
using Gartatec.Droid.DetailItems;
using Gartatec.Fep.ShapeDetails;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;

namespace Gartatec.Fep.Dialogs
{
    public class WallLengthDetailsDialogFragment: DetailItemsDialogFragment<WallLengthDetailsInfo>
    {
        private const string WALL_LENGTH_KEY = "wall_length_key";
        private const string IS_KEEP_ANGLE_KEY = "is_keep_angle_key";
        private const string IS_LEFT_KEY = "is_left_key";
        private WallLengthDetailsLayout _layout;

        /// <summary>
        /// The cancel action is passed as null, so only done has a callback.
        /// </summary>
        public static WallLengthDetailsDialogFragment Create(FragmentManager fm, ILifecycleOwner owner, double wallLength, bool isKeepAngle, bool isLeft, Action<DetailItemsDialogFragment<WallLengthDetailsInfo>> doneAction)
        {
            var bundle = new Android.OS.Bundle();
            bundle.PutDouble(WALL_LENGTH_KEY, wallLength);
            bundle.PutBoolean(IS_KEEP_ANGLE_KEY, isKeepAngle);
            bundle.PutBoolean(IS_LEFT_KEY, isLeft);

            var fragment = new WallLengthDetailsDialogFragment();
            fragment.Arguments = bundle;
            fragment.SetActions(fm, owner, doneAction, null);
            return fragment;
        }

        /// <summary>
        /// The values are read from Arguments, which the framework restores when it recreates the
        /// fragment.
        /// </summary>
        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            double wallLength = Arguments.GetDouble(WALL_LENGTH_KEY);
            bool isKeepAngle = Arguments.GetBoolean(IS_KEEP_ANGLE_KEY);
            bool isLeft = Arguments.GetBoolean(IS_LEFT_KEY);
            DataContext = new WallLengthDetailsInfo
            {
                IsLeft = isLeft,
                IsKeepAngle = isKeepAngle,
                WallLength = wallLength
            };
        }

        /// <summary>
        /// When Validate returns false, the base done handling is skipped entirely.
        /// </summary>
        protected override void DoneButtonClicked(object sender, EventArgs e)
        {
            if (EditLayout.Validate())
            {
                base.DoneButtonClicked(sender, e);
            }
        }

        /// <summary>
        /// Keeps the layout in _layout as well as returning it to the base class.
        /// </summary>
        protected override DetailItemsLayout<WallLengthDetailsInfo> CreateEditLayout(WallLengthDetailsInfo info)
        {
            _layout = new WallLengthDetailsLayout(Context);
            _layout.DataContext = info;
            return _layout;
        }
    }
}
