/*
 * Shows a project's installation and measurement dates and people under a tappable header that
 * raises OnManageClicked. RefreshItem reads the project info from M2Client's project manager by
 * DataContext id, not from DataContext itself. It then fills the four text views. The content
 * block and its separator are hidden together when none of the four values is set.
 */
using Android.Widget;
using Android.Views;
using Gartatec.Droid.DetailItems;
using Gartatec.Fep.Model;
using Gartatec.M2CloudClient;
using Gartatec.Fep.Projects;
using System;
using Gartatec.Fep.FepModel;
using Gartatec.Fep.ViewModels;
using Gartatec.Droid.Firebase;
using static Android.Resource;
using System.Runtime;
using AndroidX.Lifecycle;

namespace Gartatec.Fep.App.DetailItems
{
    public class DiagramManageItem : DetailItem<Projects.ProjectInfo, Projects.ProjectInfo, ProjectInfo>
    {
        public Action<DiagramManageItem> OnManageClicked;

        private LinearLayout _contentLayout;
        private View _seperatorView;
        private TextView _installationDateTextView;
        private TextView _installationByTextView;
        private TextView _measurementDateTextView;
        private TextView _measurementByTextView;

        public DiagramManageItem(IDetailItemHost<Projects.ProjectInfo> host) : base(host)
        {

        }

        public override View CreateView()
        {
            var view = InflateView(Resource.Layout.diagram_manage_item);
            var headerView = view.FindViewById(Resource.Id.header_root);
            _contentLayout = view.FindViewById<LinearLayout>(Resource.Id.content_layout);
            _seperatorView = view.FindViewById(Resource.Id.seperator);
            _installationDateTextView = view.FindViewById<TextView>(Resource.Id.installation_date_text);
            _installationByTextView = view.FindViewById<TextView>(Resource.Id.installation_by_text);
            _measurementDateTextView = view.FindViewById<TextView>(Resource.Id.measurement_date_text);
            _measurementByTextView = view.FindViewById<TextView>(Resource.Id.measurement_by_text);

            // Only the header is tappable; the content area raises nothing.
            headerView.Click += (s, e) => OnManageClicked?.Invoke(this);

            return view;
        }

        public override void RefreshItem()
        {
            base.RefreshItem();

            // The project returned by GetProject is dereferenced directly, so a project must exist
            // for DataContext.Id.
            var projectInfo = M2Client.Instance.ProjectMgr.GetProject(DataContext.Id).ProjectInfo;
            _installationDateTextView.Text = FormatDateTime(projectInfo.InstallationDate);
            _installationByTextView.Text = projectInfo.InstallationBy;
            _measurementDateTextView.Text = FormatDateTime(projectInfo.MeasurementDate);
            _measurementByTextView.Text = projectInfo.MeasurementBy;

            var visibility = GetContentLayoutVisibility(projectInfo);
            _contentLayout.Visibility = visibility;
            // The separator shares the content's visibility, so it never shows alone.
            _seperatorView.Visibility = visibility;
        }

        /// <summary>
        /// Null yields an empty string. Otherwise the date is formatted with the current culture's
        /// short-date pattern "d", with no time part.
        /// </summary>
        private string FormatDateTime(DateTime? datetime)
        {
            if(datetime.HasValue)
            {
                var dateTime = datetime.Value;
                // ToLocalTime treats a DateTime whose Kind is Unspecified as UTC and leaves a
                // Local one unchanged.
                return dateTime.ToLocalTime().ToString("d");
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gone only when all four fields are empty. For example, with only MeasurementBy set the
        /// block is Visible.
        /// </summary>
        private ViewStates GetContentLayoutVisibility(IProjectInfo projectInfo)
        {
            if(!projectInfo.InstallationDate.HasValue && 
                !projectInfo.MeasurementDate.HasValue &&
                string.IsNullOrEmpty(projectInfo.InstallationBy) && 
                string.IsNullOrEmpty(projectInfo.MeasurementBy))
            {
                return ViewStates.Gone;
            }
            else
            {
                return ViewStates.Visible;
            }
        }
    }
}
