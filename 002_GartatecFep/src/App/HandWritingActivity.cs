/*
 * Hosts a signature-drawing screen. Callers build the launch intent with CreateIntent, passing an
 * optional existing signature path and the drawing size, and read the result back with
 * GetHandWritingPath. OnCreate sizes the HandWritingView from those extras, and the menu either
 * resets the drawing or saves it. Saving writes a PNG to a cache path and returns that path in the
 * result intent before finishing.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;

using Gartatec.Droid.App;
using Gartatec.Droid.Views;

namespace Gartatec.Fep.App
{
    [Activity(Label = "@string/hand_writing_activity", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class HandWritingActivity : BaseActivity
    {
        const string SIGNATURE_PATH_KEY = "signature";

        const string WIDTH_KEY = "width";

        const string HEIGHT_KEY = "height";

        const string BITMAP_KEY = "bitmap";

        HandWritingView _handWritingView;

        /// <summary>
        /// The defaults give a 400 by 150 writing area. A null signaturePath is stored as it is and
        /// later handed to the view unchanged.
        /// </summary>
        public static Intent CreateIntent(Context context, string signaturePath = null, int width = 400, int height = 150)
        {
            var intent = new Intent(context, typeof(HandWritingActivity));
            intent.PutExtra(SIGNATURE_PATH_KEY, signaturePath);
            intent.PutExtra(WIDTH_KEY, width);
            intent.PutExtra(HEIGHT_KEY, height);
            return intent;
        }

        public static string GetHandWritingPath(Intent data)
        {
            // Returns null when the result intent is null, and an empty string when the save
            // produced no bitmap.
            return data?.GetStringExtra(BITMAP_KEY);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_hand_writing);
            InitView();
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
            // The activity handles orientation and screen-size changes itself, so it is not
            // recreated and the view must recompute its size here.
            _handWritingView.InitViewSize();
        }

        void InitView()
        {
            _handWritingView = FindViewById<HandWritingView>(Resource.Id.handWritingView);
            var handWritingPath = Intent.GetStringExtra(SIGNATURE_PATH_KEY);

            var width = Intent.GetIntExtra(WIDTH_KEY, 0);
            var height = Intent.GetIntExtra(HEIGHT_KEY, 0);

            // Missing or non-positive extras read as 0 and end setup here, so neither the size nor
            // the signature path is applied.
            if (width <= 0 || height <= 0)
            {
                return;
            }

            _handWritingView.WritingSize = new Size(width, height);
            _handWritingView.HandWritingPath = handWritingPath;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.handwriting, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.reset:
                    _handWritingView.Reset();
                    break;

                case Resource.Id.save:
                    SaveHandWriting();
                    break;
            }

            return base.OnOptionsItemSelected(item);
        }

        void SaveHandWriting()
        {
            var maxWidth = Gartatec.Droid.Utils.DeviceUtil.GetScreenWidth(this);
            var bitmap = _handWritingView.CreateHandWriting();

            // Stays empty when CreateHandWriting returns null, and the activity still finishes
            // with Result.Ok carrying that empty path.
            string path = string.Empty;

            if (bitmap != null)
            {
                path = Gartatec.Droid.Utils.PathUtil.CreateImageCachePath(this);
                Gartatec.Droid.Utils.BitmapHelper.SaveBitmapFile(bitmap, path, Android.Graphics.Bitmap.CompressFormat.Png);
            }

            var intent = new Intent();
            intent.PutExtra(BITMAP_KEY, path);
            SetResult(Result.Ok, intent);
            Finish();
        }
    }
}
