/*
 * Hosts a three-tab pager of assignment fragments for one project: by product, by room and by
 * pattern. CreateIntent puts the project id straight into the intent. It parks the ToolManager in
 * ParameterPool under a fresh GUID, so only the key travels as an extra. InitParameters reads both
 * back from the Intent before the fragments are built.
 */
using Android.Content;
using Android.Content.PM;
using Gartatec.Droid.App;
using Gartatec.Fep.Tools;

namespace Gartatec.Fep.App
{
    [Android.App.ActivityAttribute(
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class AssignmentActivity : FragmentPagerActivity
    {
        const string PROJECT_ID_KEY = "project_id_key";
        const string TOOL_MANAGER_KEY = "tool_manager_key";

        string _projectId;
        ToolManager _toolManager;

        public static Intent CreateIntent(Context context, string projectId, ToolManager toolManager)
        {
            var intent = new Intent(context, typeof(AssignmentActivity));
            intent.PutExtra(PROJECT_ID_KEY, projectId);

            // A new GUID per call gives each launched intent its own pool entry.
            var id = System.Guid.NewGuid().ToString();
            ParameterPool.Instance.PutParameter(id, toolManager);
            intent.PutExtra(TOOL_MANAGER_KEY, id);
            return intent;
        }

        protected override void InitParameters()
        {
            base.InitParameters();
            _projectId = Intent.GetStringExtra(PROJECT_ID_KEY);

            var id = Intent.GetStringExtra(TOOL_MANAGER_KEY);
            _toolManager = (ToolManager)ParameterPool.Instance.GetParameter(id);
        }

        protected override AndroidX.Fragment.App.Fragment[] GetFragments()
        {
            // Kept in the same order as the titles in GetTabTitle. Only the by-product tab
            // receives the ToolManager.
            return new AndroidX.Fragment.App.Fragment[] { ByProductFragment.NewInstance(_projectId, _toolManager), ByRoomFragment.NewInstance(_projectId), ByPatternFragment.NewInstance(_projectId) };
        }

        protected override string[] GetTabTitle()
        {
            return new string[]
            {
                GetString(Resource.String.by_product),
                GetString(Resource.String.by_room),
                GetString(Resource.String.by_pattern),
            };
        }
    }
}
