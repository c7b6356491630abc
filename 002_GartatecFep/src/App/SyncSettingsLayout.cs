/*
 * Builds the sync screen's single section with two tappable rows, upload and download. Each row
 * forwards its tap to a public delegate that the owning activity assigns. The null-conditional
 * invoke makes a tap do nothing when no delegate has been set.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Gartatec.Droid.DetailItems;

namespace Gartatec.Fep.App
{
    public class SyncSettingsLayout : DetailItemsLayout<string>
    {
        /// <summary>
        /// These are public fields assigned by the activity after construction, before any tap can
        /// occur.
        /// </summary>
        public Action<BaseDetailItem> UploadSettingAction;
        public Action<BaseDetailItem> DownloadSettingsAction;
        
        public SyncSettingsLayout(Context context) : base(context)
        {
        }

        protected override List<DetailSection> InitDetailSections()
        {
            var sections = new List<DetailSection>();
            var settings = new DetailSection(this);
            sections.Add(settings);
            settings.AddItem(new ActionItem<string, string>(this)
            {
                Title = GetString(Resource.String.upload_settings),
                Action = ai =>
                {
                    // The tapped item is passed through, though the activity's handlers ignore it.
                    UploadSettingAction?.Invoke(ai);
                }
            });
            settings.AddItem(new ActionItem<string, string>(this)
            {
                Title = GetString(Resource.String.download_settings),
                Action = ai =>
                {
                    DownloadSettingsAction?.Invoke(ai);
                }
            });
            return sections;
        }
    }
}
