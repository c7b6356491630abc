/*
 * Settings screen that shows SystemMeasurementLayout as its edit layout; pressing Done runs the
 * base handling, then returns Result.Ok to the caller and closes.
 */
using Android.App;
using Android.Content;
using Gartatec.Droid.DetailItems;

namespace Gartatec.Fep.App
{
    [Activity(Label = "SystemMeasurementActivity")]
    public class SystemMeasurementActivity : DetailItemsActivity<string>
    {

        public static Intent CreateIntent(Context context)
        {
            return new Intent(context, typeof(SystemMeasurementActivity));
        }

        protected override DetailItemsLayout<string> CreateEditLayout()
        {
            return new SystemMeasurementLayout(this);
        }

        public override void OnDoneItemSelected()
        {
            base.OnDoneItemSelected();

            SetResult(Result.Ok);
            Finish();
        }
    }
}
