/*
 * A screen for editing one project's info. It is started through CreateIntent with a project id,
 * looks up that project's info, and shows it in a ManagementLayout. Any item edit sets a modified
 * flag. On home or back the activity returns Ok with that flag, which the caller reads through
 * GetModelModifyResult.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Views;

using Gartatec.Droid.DetailItems;
using Gartatec.Fep;
using Gartatec.Fep.App;
using Gartatec.Fep.Model;
using Gartatec.M2CloudClient;

namespace Gartatec.Fep.App
{
	[Obsolete("Use ProjectManageFragment instead")]
	[Activity(Label = "@string/management",
		ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class ManagementActivity
		: DetailItemsActivity<IProjectInfo>
	{
		#region Extra Keys
		private const string MODIFY_RESULT_KEY = "modify_result_key";
		private const string PROJECT_INFO_KEY = "project_info_key";
		private const string PROJECT_ID_KEY = "project_id";
		#endregion

		#region Field
		private IProjectInfo _projectInfo;
		private bool _fepModelModified;
		#endregion

		#region Static Methods
		public static Intent CreateIntent(Context context, string projectId)
		{
			return new Intent(context, typeof(ManagementActivity))
				.PutExtra(PROJECT_ID_KEY, projectId);
		}

		/// <summary>
		/// Returns false for a null intent or when the extra is absent.
		/// </summary>
		public static bool GetModelModifyResult(Intent intent)
		{
			return intent != null && intent.GetBooleanExtra(MODIFY_RESULT_KEY, false);
		}
		#endregion

		#region UI Properties
		/// <summary>
		/// Hides the options menu on this screen.
		/// </summary>
		public override bool MenuVisible
		{
			get
			{
				return false;
			}
		}
		#endregion

		#region Methods
		protected override void InitParameters()
		{
			// The base setup runs first, then the project is resolved from the id extra.
			base.InitParameters();
			string projectId = Intent.GetStringExtra(PROJECT_ID_KEY);
			_projectInfo = M2Client.Instance.ProjectMgr.GetProject(projectId).ProjectInfo;

			// The flag is only ever set to true, so a single edit marks the result as modified
			// even if it is later undone.
			ValueChanged = (i) =>
			{
				_fepModelModified = true;
			};
		}

		protected override DetailItemsLayout<IProjectInfo> CreateEditLayout()
		{
			return new ManagementLayout(this) { DataContext = _projectInfo };
		}

		protected override void OnHomeItemSelected()
		{
			SetResultIntent();
			Finish();
		}

		public override void OnBackPressed()
		{
			SetResultIntent();
			Finish();
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Called before Finish so the caller receives the result.
		/// </summary>
		private void SetResultIntent()
		{
			var resultIntent = new Intent()
				.PutExtra(MODIFY_RESULT_KEY, _fepModelModified);

			SetResult(Result.Ok, resultIntent);
		}
		#endregion
	}
}
