/*
 * An Android screen for editing the settings of one work sheet in a project that is already
 * loaded. CreateIntent puts a project id and a work sheet index into the launch intent.
 * InitParameters reads them back, looks the project up in the app's project pool and picks the
 * sheet. CreateEditLayout binds that sheet to a nested layout of editable rows, so it relies on
 * _workSheet having been set. Each row reads through a Getter and writes through a Setter or a
 * property name, and the done action hides the keyboard, reports Ok and closes.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

using Gartatec.Fep.FepModel;
using Gartatec.Droid.DetailItems;
using Gartatec.ValvoLio.Setting;
using Gartatec.Fep;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Converters;
using Gartatec.Droid.Converters;
using Gartatec.Measurement;

namespace Gartatec.Fep.App.WorkSheet {
    /// <summary>
    /// Listing orientation, keyboard and screen-size changes means Android does not recreate the
    /// activity on rotation, so the loaded work sheet and layout stay in place.
    /// </summary>
    [Activity(
        Label = "@string/work_sheet_setting_activity_title",
        ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation |
                                Android.Content.PM.ConfigChanges.KeyboardHidden |
                                Android.Content.PM.ConfigChanges.ScreenSize
    )]
    public class WorkSheetSettingActivity : DetailItemsActivity<IFepWorkSheet> {
        #region SharedData

        private  const string PROJECT_ID_KEY = "project_id";
        private  const string WORK_SHEET_INDEX_KEY = "work_sheet_index";

        /// <summary>
        /// InitParameters reads these extras back and throws if the id is null or empty or the
        /// index is negative.
        /// </summary>
        public static Intent CreateIntent(Context context, string projectId, int workSheetIndex) {
            Intent intent = new Intent(context, typeof(WorkSheetSettingActivity));
            intent.PutExtra(PROJECT_ID_KEY, projectId);
            intent.PutExtra(WORK_SHEET_INDEX_KEY, workSheetIndex);
            return intent;
        }

        #endregion

        private IFepModel _model;
        private IFepWorkSheet _workSheet;

        protected override void InitParameters() {
            base.InitParameters();

            string projectId = Intent.GetStringExtra(PROJECT_ID_KEY);
            // The default of -1 means a missing index fails the same check as a negative one.
            int workSheetIndex = Intent.GetIntExtra(WORK_SHEET_INDEX_KEY, -1);
            if (string.IsNullOrEmpty(projectId) || workSheetIndex < 0) {
                // Thrown for either a bad project id or a bad index.
                throw new ArgumentException("project id is empty!");
            }

            var modelContext = AppContext.Default.ProjectPool.Get(projectId);
            _model = modelContext.Model as IFepModel;
            _workSheet = _model.WorkSheets[workSheetIndex];
        }

        protected override DetailItemsLayout<IFepWorkSheet> CreateEditLayout() {
            return new WorkSheetSettingLayout(this) {
                DataContext = _workSheet
            };
        }

        /// <summary>
        /// Nothing is saved here; each item's Setter has already written its value into the work
        /// sheet.
        /// </summary>
        public override void OnDoneItemSelected() {
            KeyboardHelper.HideSoftKeyboard(this);
            SetResult(Result.Ok);
            Finish();
        }

        private class WorkSheetSettingLayout : DetailItemsLayout<IFepWorkSheet> {
            public WorkSheetSettingLayout(Context context) : base(context) { }

            /// <summary>
            /// Builds one section with four rows, in this order: tax rate, discount, freight and
            /// note.
            /// </summary>
            protected override List<DetailSection> InitDetailSections() {
                var ret = new List<DetailSection>();
                DetailSection section;

                // 基本属性
                section = new DetailSection(this);
                ret.Add(section);

                // "P3" shows the rate as a percentage with three decimals, so 0.08 appears as
                // about 8.000 %, depending on culture. A null rate is shown as
                // PrecisionDouble.Empty.
                var taxRate = new EditTextItem<IFepWorkSheet, PrecisionDouble>(this) {
                    Title = GetString(Resource.String.sidebar_tax_rate_setting),
                    Converter = PrecisionDoublePercentConverter.Instance,
                    Formatter = (v) => v.Value.ToString("P3"),
                    Getter = (w) => w.TaxRate ?? PrecisionDouble.Empty,
                    Setter = (ws, v) => {
                        // The assignment is placed between Start and Commit on the command
                        // manager, and the using block disposes the handle once the commit is
                        // done.
                        using( var mgr = ws.CommandMgr.Start() ) {
                            ws.TaxRate = v;
                            ws.CommandMgr.Commit();
                        }

                        // Also stores the rate, narrowed to float, in Setting.TaxRate.
                        Setting.TaxRate = (float)v.Value;
                    }
                };
                section.AddItem(taxRate);

                // Reads DiscountAmount but writes Discount.ConstantValue, with no command
                // transaction around the write.
                var discountAmount = new EditTextItem<IFepWorkSheet, PrecisionDouble>(this) {
                    Title = GetString(Resource.String.data_measurement_discount),
                    Converter = PrecisionDoubleConverter.Instance,
                    Formatter = (v) => v.Value.ToString(),
                    Getter = (w) => w.DiscountAmount ?? PrecisionDouble.Empty,
                    Setter = (w, v) => { w.Discount.ConstantValue = v; }
                };
                section.AddItem(discountAmount);

                // Reads and writes FreightAmount directly.
                var freightAmount = new EditTextItem<IFepWorkSheet, PrecisionDouble>(this) {
                    Title = GetString(Resource.String.edit_freight_title),
                    Converter = PrecisionDoubleConverter.Instance,
                    Formatter = (v) => v.Value.ToString(),
                    Getter = (w) => w.FreightAmount ?? PrecisionDouble.Empty,
                    Setter = (w, v) => { w.FreightAmount = v; }
                };
                section.AddItem(freightAmount);

                // Bound by the property name "Note" rather than by a Getter and Setter pair.
                var note = new LongEditTextItem<IFepWorkSheet>(this) {
                    Title = GetString(Resource.String.work_sheet_setting_note),
                    Property = "Note"
                };
                section.AddItem(note);

                return ret;
            }
        }

    }
}
