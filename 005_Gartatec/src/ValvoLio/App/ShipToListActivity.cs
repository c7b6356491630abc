/*
 * Opens the shared predefined-text list screen on the "ShipTo" settings key, and lets other code
 * add a ship-to text under that key without opening the screen.
 */
using Android.App;
using Android.Content.PM;

namespace Gartatec.ValvoLio.App
{
    [Activity(Label = "@string/ship_to_list_activity_title", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation)]
    public class ShipToListActivity : PredefineTextsActivity
    {
        private const string PREDEFINE_TEXT_KEY = "ShipTo";
        protected override string PredefineTextKey => PREDEFINE_TEXT_KEY;


        public static void AddPredefineText(string text)
        {
            AddPredefineText(PREDEFINE_TEXT_KEY, text);
        }
    }
}
