/*
 * Runs the screen that uploads local settings to the cloud or downloads them from it. Each button
 * checks network access off the UI thread, then login, and on the UI thread shows a progress
 * dialog and starts a worker thread. The worker builds a success flag and message pair and hands
 * it to PostAction on the UI thread. The shared _thread field gates work: a new worker starts only
 * while it is null, and PostAction clears it. A download first asks for confirmation, and on
 * success reloads the settings and reapplies the length unit.
 */
using System;
using Android.App;
using M2;
using Gartatec.Droid.DetailItems;
using Android.Content;
using System.Linq;
using Com.Pelvizo.Utilcode.Util;
using Gartatec.Droid.App;
using Gartatec.Droid.Dialogs;
using Gartatec.M2CloudClient;
using Gartatec.M2CloudData;
using Gartatec.Utilities;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using System.Threading;
using System.Threading.Tasks;

namespace Gartatec.Fep.App
{
    [Activity(Label = "@string/sync_settings", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class SyncSettingsActivity : DetailItemsActivity<string>
    {
        private AlertDialog _dialog;
        private Thread _thread;
        
        public static Intent CreateIntent(Context context)
        {
            return new Intent(context, typeof(SyncSettingsActivity));
        }

        /// <summary>
        /// Setting ids are the client's M2Id with a fixed suffix, e.g. M2Id "abc" gives
        /// "abc-fepModel" and "abc-fepPrint"; DoUpload matches them against the local setting
        /// metadata.
        /// </summary>
        private string FepModelSettingId => M2Client.Instance.M2Id + "-fepModel";
        private string FepPrintSettingId => M2Client.Instance.M2Id + "-fepPrint";

        protected override DetailItemsLayout<string> CreateEditLayout()
        {
            var layout = new SyncSettingsLayout(this)
            {
                UploadSettingAction = item => UploadSettings(),
                DownloadSettingsAction = item => DownloadSettings()
            };
            return layout;
        }

        public override void OnDoneItemSelected()
        {
            SetResult(Result.Ok);
            Finish();
        }

        /// <summary>
        /// The checks run in order: network, then login, then progress dialog and worker; any
        /// failed check shows its own message and starts nothing.
        /// </summary>
        private async void UploadSettings()
        {
            var network = await CheckNetwork();
            if (!network)
            {
                ShowNetworkError();
                return;
            }
            if (!M2AccountHelper.IsLogined())
            {
                LoginHelper.ShowLoginTip(this);
                return;
            }
            PreAction();
            // If a worker is still running, the dialog is shown again but no second thread starts;
            // the running worker's PostAction later dismisses it.
            if (null == _thread)
            {
                _thread = new Thread(Upload);
                _thread.Start();
            }
        }

        private void PreAction()
        {
            // The dialog is created lazily with the uploading text and reused for every later
            // upload and download.
            if(null == _dialog)
            {
                _dialog = NotificationHelper.CreateProgressDialog(this, Resource.String.uploading, null);
            }
            _dialog.Show();
        }

        private void Upload()
        {
            var result = DoUpload();
            // The worker thread must not touch views, so the result is passed back through
            // RunOnUiThread.
            RunOnUiThread(() => PostAction(result));
        }

        /// <summary>
        /// Only settings whose ids exist in the local metadata are uploaded; if neither exists the
        /// result stays (true, empty) and is reported as OK. E.g. model fails with "E" and print
        /// succeeds: (false, "E").
        /// </summary>
        private Tuple<bool, string> DoUpload()
        {
            var uploadResult = true;
            var uploadErrorMessage = string.Empty;
            var settingsMetaData = M2Client.Instance.ProfileMgr.LoadSettingMeta();
            ICloudSyncMeta uploadMeta;
            if(settingsMetaData.Any(m=>m.Id.Equals(FepModelSettingId)))
            {
                uploadResult = M2Client.Instance.CloudSettingUpload(FepModelSettingId, out uploadMeta, out uploadErrorMessage);
            }
            if (settingsMetaData.Any(m => m.Id.Equals(FepPrintSettingId)))
            {
                // A failed model upload keeps its result and message even if the print upload
                // succeeds.
                var printResult = M2Client.Instance.CloudSettingUpload(FepPrintSettingId, out uploadMeta, out var printErrorMessage);
                if (uploadResult)
                {
                    uploadResult = printResult;
                    uploadErrorMessage = printErrorMessage;
                }
            }
            return new Tuple<bool, string>(uploadResult, uploadErrorMessage);
        }
        /// <summary>
        /// isReSetting is true only when called from Download, which marks the result as a settings
        /// download.
        /// </summary>
        private void PostAction(Tuple<bool, string> result, bool isReSetting = false)
        {
            if (_dialog.IsShowing)
            {
                _dialog.Dismiss();
            }
            // PostAction runs on the UI thread after the worker has produced its result; clearing
            // _thread is what lets the next upload or download start. The worker has handed its
            // result on; .NET cannot abort a thread, so it is only let go.
            _thread = null;
            string message;
            if(result.Item1)
            {
                message = GetString(Resource.String.ok);
            }
            else
            {
                // An empty failure message falls back to the generic upload-failed text, for
                // downloads as well.
                message = string.IsNullOrEmpty(result.Item2) ? GetString(Resource.String.rs_uploadFailed) : result.Item2;
            }
            // The single & is a non-short-circuit boolean AND. The test compares the message text
            // with the OK string, not Item1, and reloads only after a download.
            if (message.Equals(GetString(Resource.String.ok))&isReSetting)
            {
                M2Client.Instance.ProfileMgr.LoadSettings();
                AppContext.Default.SetLengthUnit();
            }
            var title = GetString(Resource.String.tip);
            MessageDialogFragment.Create(this, title, message, d => d.Dismiss()).Show(SupportFragmentManager, string.Empty);
        }

        private void ShowNetworkError()
        {
            var title = GetString(Resource.String.network_disabled);
            var message = GetString(Resource.String.network_error_settings);
            MessageDialogFragment.Create(this, title, message, d => d.Dismiss()).Show(SupportFragmentManager, string.Empty);
        }

        private async void DownloadSettings()
        {
            var ready = await CheckNetwork();
            if(!ready)
            {
                ShowNetworkError();
                return;
            }
            if(!M2AccountHelper.IsLogined())
            {
                LoginHelper.ShowLoginTip(this);
                return;
            }
            var title = GetString(Resource.String.download_settings);
            var message = GetString(Resource.String.download_settings_overwrite_local_settings);
            // PreDownload runs only from this confirmation callback, so nothing is overwritten
            // until the user accepts.
            MessageDialogFragment.Create(this, title, message, d=>
            {
                d.Dismiss();
                PreDownload();
                return;
            }, true).Show(SupportFragmentManager, string.Empty);
        }

        private void PreDownload()
        {
            PreAction();
            if (null == _thread)
            {
                _thread = new Thread(Download);
                _thread.Start();
            }
        }

        private void Download()
        {
            var result = DoDownload();
            RunOnUiThread(() => PostAction(result, true));
        }

        private Tuple<bool, string> DoDownload()
        {
            // The client fills errorMessage through the out parameter, and PostAction shows it
            // when the download fails.
            var downloaded = M2Client.Instance.CloudDownloadSettings(out var errorMessage);
            return new Tuple<bool, string>(downloaded, errorMessage);
        }

        private Task<bool> CheckNetwork()
        {
            // IsAvailable is read on the thread pool; callers await the task, so the UI thread is
            // not held during the check.
            return Task.Run(() => NetworkUtils.IsAvailable);
        }
    }
}
