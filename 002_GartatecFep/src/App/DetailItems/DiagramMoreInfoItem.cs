/*
 * Displays read-only project metadata: owner, last modifier, last sync, creation and modification
 * times, and file size. Names and times come straight from DataContext. The size is looked up
 * through M2Client's project manager in the project's cloud sync metadata, and a not-synced string
 * is shown when it cannot be found.
 */
using Android.Widget;
using Android.Views;
using Gartatec.Droid.DetailItems;
using System;
using System.Collections.Generic;
using System.Text;

using Java.Lang;
using System.Text.Json;
using Gartatec.M2CloudData;
using Gartatec.M2CloudClient;
using Gartatec.Fep.Model;
using Gartatec.Fep.Projects;

namespace Gartatec.Fep.App.DetailItems
{
    public class DiagramMoreInfoItem : DetailItem<Projects.ProjectInfo, Projects.ProjectInfo, Projects.ProjectInfo>
    {
        private TextView _ownerTextView;
        private TextView _modifierTextView;
        private TextView _lastSyncedTextView;
        private TextView _createdTextView;
        private TextView _modifiedTextView;
        private TextView _sizeTextView;

        public DiagramMoreInfoItem(IDetailItemHost<Projects.ProjectInfo> host) : base(host)
        {
        }

        public override View CreateView()
        {
            var view = InflateView(Resource.Layout.diagram_more_info_item);
            _ownerTextView = view.FindViewById<TextView>(Resource.Id.owner_textview);
            _modifierTextView = view.FindViewById<TextView>(Resource.Id.modifier_textview);
            _lastSyncedTextView = view.FindViewById<TextView>(Resource.Id.last_synced_textview);
            _createdTextView = view.FindViewById<TextView>(Resource.Id.create_textview);
            _modifiedTextView = view.FindViewById<TextView>(Resource.Id.modified_textview);
            _sizeTextView = view.FindViewById<TextView>(Resource.Id.size_textview);

            return view;
        }

        public override void RefreshItem()
        {
            base.RefreshItem();

            var projectInfo = DataContext;
            _ownerTextView.Text = projectInfo.Owner;
            _modifierTextView.Text = projectInfo.Modifier;
            _lastSyncedTextView.Text = FormatDateTime(projectInfo.LastSynced);
            _createdTextView.Text = FormatDateTime(projectInfo.CreateDate);
            _modifiedTextView.Text = FormatDateTime(projectInfo.LastModified);
            _sizeTextView.Text = GetFileSize(projectInfo);
        }

        private string FormatDateTime(DateTime? datetime)
        {
            if (datetime.HasValue)
            {
                var dateTime = datetime.Value;
                // "g" gives the current culture's short date plus short time, after converting to
                // local time.
                return dateTime.ToLocalTime().ToString("g");
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// An empty Id, a missing project, missing sync metadata or a null FileLength all produce
        /// the not-synced text.
        /// </summary>
        private string GetFileSize(Projects.ProjectInfo projectInfo)
        {
            if (string.IsNullOrEmpty(projectInfo.Id))
            {
                return Context.GetString(Resource.String.not_synced);
            }

            long? bytes = M2Client.Instance.ProjectMgr.GetProject(projectInfo.Id)?.CloudSyncMeta?.FileLength;
            long length;
            if (bytes.HasValue)
            {
                length = bytes.GetValueOrDefault();
            }
            else
            {
                return Context.GetString(Resource.String.not_synced);
            }

            // Units are decimal (1000), and integer division picks the unit. 2,500,000 bytes gives
            // 2 and prints "2.50 MB". 999,999 bytes gives 0 and prints "1000.00 K", since 999.999
            // rounds up.
            if ((length) / 1000 / 1000 != 0)
            {
                return string.Format("{0:F2} MB", length / 1000000.0);
            }
            else
            {
                return string.Format("{0:F2} K", length / 1000.0);
            }
        }
    }
}
