using Android.App;
using Android.Content;
using Android.Content.PM;
using Gartatec.Droid.DetailItems;
using Gartatec.Fep.FepModel;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// The project's measurement settings, edited in place on the project's model; Done tells the
    /// editor to refresh.
    /// </summary>
    [Activity(Label = "@string/diagram_project_settings", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class ProjectSettingsActivity : DetailItemsActivity<IFepModel>
    {
        private const string PROJECT_ID_KEY = "project_id";

        private IFepModel _fepModel;

        public static Intent CreateIntent(Context context, string projectId)
        {
            return new Intent(context, typeof(ProjectSettingsActivity)).PutExtra(PROJECT_ID_KEY, projectId);
        }

        protected override void InitParameters()
        {
            base.InitParameters();
            _fepModel = AppContext.Default.ProjectPool.Get(Intent.GetStringExtra(PROJECT_ID_KEY)).Model as IFepModel;
        }

        protected override DetailItemsLayout<IFepModel> CreateEditLayout()
        {
            return new ProjectMeasurementLayout(this)
            {
                DataContext = _fepModel
            };
        }

        public override void OnDoneItemSelected()
        {
            base.OnDoneItemSelected();
            // The settings were edited on the model itself; the editor saves a modified model.
            _fepModel.Modified = true;
            SetResult(Result.Ok);
            Finish();
        }
    }
}
