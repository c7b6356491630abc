/*
 * Base activity that shows the action bar's up arrow, calls the InitParameters hook at the end of
 * OnCreate, and sends the up arrow to OnHomeItemSelected, which finishes the activity unless a
 * subclass overrides it.
 */
using Android.Views;
using AndroidX.AppCompat.App;
using Android.Content;
using Android.OS;
using Android.Widget;

namespace Gartatec.Droid.App
{
	public class BaseActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            this.SupportActionBar?.SetDisplayHomeAsUpEnabled(true);

            InitParameters();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if(item.ItemId == Android.Resource.Id.Home)
            {
                OnHomeItemSelected();
            }
            // The base handler still runs after the home hook.
            return base.OnOptionsItemSelected(item);
        }

		protected virtual void OnHomeItemSelected()
		{
            Finish();
        }

        protected virtual void InitParameters()
        { }
    }
}
