/*
 * Color picker screen: shows the colors of the default_colors resource array in a grid. When one
 * is tapped, the activity finishes with Result.Ok and the color's ARGB int in the result intent.
 * The span count is computed before base.OnCreate because the base class builds the layout manager
 * and item decoration from it during that call. CreateAdapter opens the typed array that LoadData
 * then reads, and OnDestroy recycles it.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.Content;
using Android.OS;
using Android.Graphics;
using AndroidX.RecyclerView.Widget;
using System;
using Gartatec.Droid.Widget;
using Gartatec.Droid.Utils;

namespace Gartatec.Droid.App
{
	[Activity(
		Label = "@string/pick_color",
		ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	class PickColorActivity : RecyclerViewActivity<Color>
    {
        const string ARGB_KEY = "argb_key";

        int _spanCount;
        Android.Content.Res.TypedArray _colorArray;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            var screenWidth = DeviceUtil.GetScreenWidth(this);
            var itemWidth = DeviceUtil.Dip2Px(this, 100);
            // Columns are the screen width divided by a 100 dp item, rounded to the nearest whole
            // number: for example, 1080 px over 300 px gives 3.6, so 4 columns.
            _spanCount = (int)Math.Round((double)screenWidth / itemWidth);

            base.OnCreate(savedInstanceState);

            var padding = DeviceUtil.Dip2Px(this, 5);
            RecyclerView.SetPadding(padding, padding, padding, padding);
            RecyclerView.SetItemAnimator(new DefaultItemAnimator());
        }

        /// <summary>
        /// Reads the picked color back from a result intent, returning -1 when the intent is null
        /// or carries no color.
        /// </summary>
        public static int GetColorArgbFromData(Intent data)
        {
            if (data == null)
                return -1;

            return data.GetIntExtra(ARGB_KEY, -1);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            _colorArray.Recycle();
        }

        public override RecyclerViewAdapter<Color> CreateAdapter()
        {
            // Opened here rather than in LoadData because the click handler below also reads from
            // it by position.
            _colorArray = Resources.ObtainTypedArray(Resource.Array.default_colors);
            var adapter = new PickColorAdapter();
            adapter.ItemClicked += (s, e) =>
            {
                var i = new Intent();
                i.PutExtra(ARGB_KEY, _colorArray.GetColor(e.Position, 0).ToArgb());
                SetResult(Result.Ok, i);
                Finish();
            };
            return adapter;
        }

        protected override List<Color> LoadData()
        {
            var data = new List<Color>();
            for(int i = 0; i < _colorArray.Length(); i ++)
            {
                data.Add(_colorArray.GetColor(i, 0));
            }
            return data;
        }

        protected override RecyclerView.LayoutManager CreateLayoutManager()
        {
            return new GridLayoutManager(this, _spanCount);
        }

        protected override RecyclerView.ItemDecoration CreateItemDecoration()
        {
            // Spacing is 5 dp, and each column's width is the screen width divided by the span
            // count.
            return new SpaceGridItemDecoration(DeviceUtil.Dip2Px(this, 5), DeviceUtil.GetScreenWidth(this) / _spanCount);
        }
    }
}
