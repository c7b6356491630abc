/*
 * An activity result contract that launches SelectFindUsOtherActivity, ignoring its input, and
 * turns the reply into a Java string.
 */
using Android.Content;
using AndroidX.Activity.Result.Contract;
using Java.Lang;

namespace Gartatec.Fep.App
{
    public class SelectFindUsOtherContract : ActivityResultContract
    {
        public override Intent CreateIntent(Context context, Object input)
        {
            return new Intent(context, typeof(SelectFindUsOtherActivity));
        }

        public override Object ParseResult(int resultCode, Intent intent)
        {
            // A cancelled or empty reply yields an empty string rather than null, so callers can
            // test for empty to detect that nothing was chosen.
            if (resultCode != (int)Android.App.Result.Ok || intent == null)
                return new Java.Lang.String(string.Empty);

            return new Java.Lang.String(SelectFindUsOtherActivity.GetResult(intent));
        }
    }
}
