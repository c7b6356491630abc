/*
 * Lets the user draw markups over an image file and returns the flattened result. CreateIntent
 * passes the file path. OnCreate loads the image into ImageView and hooks command-manager events
 * that refresh the undo/redo menu. On Done, GetImage draws the sketch shapes onto a copy of the
 * image scaled to the view size. The result is stored in ParameterPool under a fixed key, which
 * callers read through the static GetBitmap.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Graphics;
using Gartatec.Droid.Utils;
using Gartatec.Commands;
using Gartatec.Sketchs;
using Gartatec.Sketchs.Skia;
using Gartatec.Sketchs.Tools;
using SkiaSharp.Views.Android;
using Gartatec.Fep.Views;
using Gartatec.ValvoLio;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// Declaring orientation and screen-size changes keeps the activity and its sketch alive on
    /// rotation instead of recreating them.
    /// </summary>
    [Activity(Label = "", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class MarkupActivity : SketchActivity
    {
        const string FILE_PATH_KEY = "file_path_key";
        const string RESULT_KEY = "result_key";

		public static Intent CreateIntent(Context context, string filePath) {
            var intent = new Intent(context, typeof(MarkupActivity));
			intent.PutExtra(FILE_PATH_KEY, filePath);
			return intent;
		}

        private void RegisterCommandManagerEvents() {
            // Whenever undo or redo availability changes, the menu is invalidated so
            // OnPrepareOptionsMenu runs again and updates the buttons.
            CommandManager.CanUndoChanged += (a, b) => InvalidateOptionsMenu();
            CommandManager.CanRedoChanged += (a, b) => InvalidateOptionsMenu();
			CommandManager.Committed += (a, b) => {
				Refresh();
				InvalidateOptionsMenu();
			};
        }

		public override bool OnOptionsItemSelected(IMenuItem item) {
			if (item.ItemId == Android.Resource.Id.Home) {
				HomeItemClicked();
			} else if (item.ItemId == Resource.Id.action_done) {
                DoneItemClicked();
			}
			// Returns true for every item, so clicks on unhandled ids are consumed too.
			return true;
		}

        public override bool OnPrepareOptionsMenu(IMenu menu) {
            // The undo and redo buttons are custom action views, so their state is set on the
            // inner views rather than on the menu items.
            var undoButton = (View)menu.FindItem(Resource.Id.action_undo).ActionView.FindViewById<MenuView>(Resource.Id.undo_button);
            var redoButton = (View)menu.FindItem(Resource.Id.action_redo).ActionView.FindViewById<MenuView>(Resource.Id.redo_button);

            undoButton.Enabled = CommandManager.CanUndo;
            // A disabled button is dimmed to half opacity.
            undoButton.Alpha = CommandManager.CanUndo ? 1f : 0.5f;

            redoButton.Enabled = CommandManager.CanRedo;
            redoButton.Alpha = CommandManager.CanRedo ? 1f :0.5f;

            return base.OnPrepareOptionsMenu(menu);
        }

        public override bool OnCreateOptionsMenu(IMenu menu) {
			MenuInflater.Inflate(Resource.Menu.markup_menu, menu);
            menu.FindItem(Resource.Id.action_undo).ActionView.Click += (s, e) => {
                if(CommandManager.CanUndo) {
                    CommandManager.Undo();
                }
            };

            menu.FindItem(Resource.Id.action_redo).ActionView.Click += (s, e) => {
                if(CommandManager.CanRedo) {
                    CommandManager.Redo();
                }
            };  
			return true;
		}

		/// <summary>
		/// Returns what DoneItemClicked stored under RESULT_KEY. When Done finds no shapes, nothing
		/// new is stored.
		/// </summary>
		public static Bitmap GetBitmap() {
            return ParameterPool.Instance.GetParameter<Bitmap>(RESULT_KEY);
		}

		string _path;
		protected override void OnCreate(Bundle savedInstanceState) {
			base.OnCreate(savedInstanceState);
			Intent intent = Intent;
			_path = intent.GetStringExtra(FILE_PATH_KEY);
			Bitmap bitmap = BitmapHelper.FromFile(_path);
			ImageView.SetImageBitmap(bitmap);
			RegisterCommandManagerEvents();
		}


		protected override void ConfigureTools() {
			base.ConfigureTools();
			// Uses the dialog-based dimension editor on this screen.
			AddDimensionTool.EditDimensionTool = typeof(M2EditDimensionMarkupTool);
		}

		Bitmap GetImage() {
			// With no shapes there is nothing to draw on the image, so null makes DoneItemClicked
			// finish without a result.
			if (!Sketch.Shapes.Any())
				return null;
			//画布大小和分辨率与图像大小和分辨率可能不一致
			Bitmap bitmap = BitmapFactory.DecodeFile(_path);
			// Scaling to the view's size lines up image pixels with the sketch's coordinates;
			// passing false turns off filtering.
			Bitmap scale = Bitmap.CreateScaledBitmap(bitmap, ImageView.Width, ImageView.Height, false);
			// The render size is in dp. For example, a 1080x720 px view at density 3 gives
			// 360x240.
			Bitmap result = Sketch.RenderImage(scale.ToSKImage(), new SkiaSharp.SKSize(scale.Width / Resources.DisplayMetrics.Density, scale.Height / Resources.DisplayMetrics.Density)).ToBitmap();
            bitmap.Recycle();
			return result;
		}

		protected override void HomeItemClicked() {
			base.HomeItemClicked(); 
		}

		protected override void DoneItemClicked() {
			Bitmap bitmap = GetImage();
			if (bitmap != null) {
				// The result is set to Ok only when an image was produced. Otherwise the activity
				// finishes with Android's default canceled result.
				SetResult(Result.Ok);
                ParameterPool.Instance.PutParameter(RESULT_KEY, bitmap);
			}
			Finish();
		}
    }
}
