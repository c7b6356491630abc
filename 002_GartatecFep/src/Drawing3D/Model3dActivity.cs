using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Gartatec.Droid.App;

namespace Gartatec.Fep.Drawing3D
{
    /// <summary>
    /// The 3D view of a project's selected floor; one finger turns the model, two zoom it.
    /// </summary>
    [Activity(Label = "@string/three_d", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class Model3dActivity : BaseActivity
    {
        private const string PROJECT_ID_KEY = "project_id";

        private ModelGLView _glView;

        public static Intent CreateIntent(Context context, string projectId)
        {
            return new Intent(context, typeof(Model3dActivity)).PutExtra(PROJECT_ID_KEY, projectId);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_model3d);

            var modelContext = AppContext.Default.ProjectPool.Get(Intent.GetStringExtra(PROJECT_ID_KEY));
            _glView = FindViewById<ModelGLView>(Resource.Id.model_gl_view);
            // The renderer builds the model when its surface is created, so the floor is set
            // before the view resumes.
            _glView.LayerContext = modelContext?.SelectedLayer;
        }

        protected override void OnResume()
        {
            base.OnResume();
            _glView.OnResume();
        }

        protected override void OnPause()
        {
            base.OnPause();
            _glView.OnPause();
        }
    }
}
