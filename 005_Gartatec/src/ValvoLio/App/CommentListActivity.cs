/*
 * Opens the shared predefined-text list screen on the "Note" settings key, and lets other code add
 * a comment text under that key without opening the screen.
 */
using Android.App;
using Android.Content.PM;

namespace Gartatec.ValvoLio.App
{
    [Activity(Label = "@string/comment_list_activity_title", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation)]
    public class CommentListActivity : PredefineTextsActivity
    {
        private const string PREDEFINE_TEXT_KEY = "Note";
        protected override string PredefineTextKey => PREDEFINE_TEXT_KEY;


        public static void AddPredefineText(string text)
        {
            AddPredefineText(PREDEFINE_TEXT_KEY, text);
        }
    }
}
