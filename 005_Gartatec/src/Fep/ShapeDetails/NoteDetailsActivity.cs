/*
 * Hosts the note detail form and turns its edits into either a result for the caller or a change
 * to an existing note. CreateIntent stashes the model context and the note in ParameterPool rather
 * than in the intent, and CreateEditLayout pulls the note back out to bind a NoteDetailsLayout.
 * When Done is chosen with no bound note, the edited values go back as intent extras, which the
 * static Get helpers read. When a note is bound, the values are written straight onto it through
 * its command manager.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Utils;
using Gartatec.Fep;
using Gartatec.Fep.Drawing;
using Gartatec.Fep.Model;
using Gartatec.Fep.ViewModels;
using Gartatec.Revertible;

namespace Gartatec.Fep.ShapeDetails
{
    [Activity(Label = "@string/note_details", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class NoteDetailsActivity : DetailItemsActivity<INote>
    {
        /// <summary>
        /// The first two keys are for ParameterPool and the rest name result extras.
        /// OnDoneItemSelected and the static readers must use the same constants for the values to
        /// round-trip.
        /// </summary>
        private const string MODEL_CONTEXT_KEY = "note_details_layout_model_context_key";
        private const string NOTE_KEY = "note_details_layout_note_key";
        private const string NOTE_COMMENT_KEY = "note_comment_key";
        private const string IS_ARROWVISIBLE_KEY = "is_arrow_visiable_key";
        private const string NOTE_FONT_NAME_KEY = "note_font_name_key";
        private const string NOTE_FONT_SIZE_KEY = "note_font_size_key";
        private const string NOTE_FONT_COLOR_KEY = "note_font_color_key";

        public static Intent CreateIntent(Activity activity, ModelContext modelContext = null, IShape shape = null)
        {
            if (modelContext != null)
            {
                ParameterPool.Instance.PutParameter(MODEL_CONTEXT_KEY, modelContext);
            }

            if (shape != null)
            {
                // A shape that is not an INote stores null under NOTE_KEY.
                ParameterPool.Instance.PutParameter(NOTE_KEY, (shape as INote));
            }

            return new Intent(activity, typeof(NoteDetailsActivity));
        }

        public static string GetNoteComment(Intent data)
        {
            return data.GetStringExtra(NOTE_COMMENT_KEY);
        }
        
        /// <summary>
        /// When the extra is absent, these readers fall back to a visible arrow here, and to Medium
        /// size and color 0 below.
        /// </summary>
        public static bool IsArrowVisible(Intent data)
        {
            return data.GetBooleanExtra(IS_ARROWVISIBLE_KEY, true);
        }

        public static string GetNoteFontName(Intent data)
        {
            return data.GetStringExtra(NOTE_FONT_NAME_KEY);
        }

        public static int GetNoteFontSize(Intent data) 
        {
            return data.GetIntExtra(NOTE_FONT_SIZE_KEY, (int)FontSizeOption.Medium);
        }

        public static uint GetNoteFontColor(Intent data)
        {
            // The color goes out as a signed int because Intent has no uint extra. The unchecked
            // casts keep the bits, so opaque black 0xFF000000 is sent as -16777216 and read back
            // as 0xFF000000.
            return (uint)data.GetIntExtra(NOTE_FONT_COLOR_KEY, 0);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
        }

        protected override DetailItemsLayout<INote> CreateEditLayout()
        {
            return new NoteDetailsLayout(this)
            {
                DataContext = ParameterPool.Instance.GetParameter<INote>(NOTE_KEY),
            };
        }

        public override void OnDoneItemSelected()
        {
            KeyboardHelper.HideSoftKeyboard(this);

            var note = EditLayout.DataContext;
            var layout = EditLayout as NoteDetailsLayout;
            // No bound note means a new note is being created, so nothing is edited here and the
            // caller receives the values instead.
            if (note == null)
            {
                //Back to DrawingView with result data.
                var resultData = new Intent();
                resultData.PutExtra(NOTE_COMMENT_KEY, layout.Comment);
                resultData.PutExtra(IS_ARROWVISIBLE_KEY, layout.IsArrowVisible);
                resultData.PutExtra(NOTE_FONT_NAME_KEY, layout.NoteFontName);
                resultData.PutExtra(NOTE_FONT_SIZE_KEY, layout.FontSizeValue);
                resultData.PutExtra(NOTE_FONT_COLOR_KEY, (int)layout.FontColor);

                SetResult(Result.Ok, resultData);
            }
            else 
            {
                var modelContext = ParameterPool.Instance.GetParameter<ModelContext>(MODEL_CONTEXT_KEY);

                // The five property writes happen inside one started command, and Commit(false)
                // runs before the using block disposes it.
                using (note.Model.CommandMgr.Start(showEffect: false))
                {
                    note.Label = layout.Comment;
                    note.IsArrowVisible = layout.IsArrowVisible;
                    note.NoteFont.Name = layout.NoteFontName;
                    note.NoteFont.Size = layout.FontSizeValue;
                    note.NoteFont.Color = layout.FontColor;

                    note.Model.CommandMgr.Commit(false);
                }
            }

            // This runs on both paths, so a comment marked for saving is added to the predefined
            // list whether or not a note existed.
            if (layout.IsSaveToList)
            {
                Gartatec.ValvoLio.App.CommentListActivity.AddPredefineText(layout.Comment);
            }
            
            Finish();
        }
    }
}
