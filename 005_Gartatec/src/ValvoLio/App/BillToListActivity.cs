/*
 * Opens the shared predefined-text list screen on the "BillTo" settings key, and lets other code
 * add a bill-to text under that key without opening the screen.
 */
using Android.App;
using Android.Content.PM;

namespace Gartatec.ValvoLio.App
{
    [Activity(Label = "@string/bill_to_list_activity_title", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation)]
    public class BillToListActivity : PredefineTextsActivity
    {
        private const string PREDEFINE_TEXT_KEY = "BillTo";
        protected override string PredefineTextKey => PREDEFINE_TEXT_KEY;

        public static void AddPredefineText(string text)
        {
            AddPredefineText(PREDEFINE_TEXT_KEY, text);
        }
    }
}
