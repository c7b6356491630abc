/*
 * Lets the user edit advanced roll-layout optimisation values in a dialog. Create puts the option
 * on a view model obtained from the activity, and puts only the stretch-rate visibility flag in
 * the fragment arguments. OnCreate gets a view model the same way and copies four layout-option
 * values and the stretch rate into an OptimizeSettingsInfo, which becomes the DataContext that the
 * layout's items read and write. On Done the edited object goes to the view model's Save, and
 * GetOption reads the option back through the view model.
 */
using System;
using System.Collections.Generic;

using Android.OS;
using Android.Content.PM;
using Android.Widget;
using Android.Util;
using Android.Content;

using AndroidX.Fragment.App;

using FepModel = Gartatec.Fep.FepModel;

using DetailItems = Gartatec.Droid.DetailItems;
using Dimensions = Gartatec.Dimensions;
using Converters = Gartatec.Droid.Converters;

using Model = Gartatec.Fep.Model;
using Gartatec.Production;
using Gartatec.Fep.DetailItems;
using Gartatec.Droid.Utils;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// The dialog edits a flat OptimizeSettingsInfo copy rather than the option itself, so edits
    /// reach the option only through the Save call in DoneButtonClicked.
    /// </summary>
    public class OptimizeAdvancedSettingsDialogFragment : Droid.DetailItems.DetailItemsDialogFragment<OptimizeSettingsInfo>
    {
        private const string SHOW_STRETCH_RATE_KEY = "show_stretch_rate_key";

        OptimizeAdvancedSettingsViewModel _viewModel;

        /// <summary>
        /// The option is not placed in the Bundle. It is set on the view model obtained for fa, and
        /// OnCreate reads it from the view model obtained for Activity, so both lookups must yield
        /// the same view model for the dialog to show this option.
        /// </summary>
        public static OptimizeAdvancedSettingsDialogFragment Create(FragmentActivity fa, Model.RollEstimateOption option, bool showStretchRate, Action<Droid.DetailItems.DetailItemsDialogFragment<OptimizeSettingsInfo>> okAction)
        {
            var vm = OptimizeAdvancedSettingsViewModel.CreateViewModel(fa);
            vm.Option = option;
            var args = new Bundle();
            args.PutBoolean(SHOW_STRETCH_RATE_KEY, showStretchRate);

            var dialog = new OptimizeAdvancedSettingsDialogFragment()
            {
                Arguments = args
            };

            dialog.SetActions(fa, okAction, null);
            return dialog;
        }

        /// <summary>
        /// Uses the same CreateViewModel lookup, so it returns whatever Option that view model
        /// holds at call time.
        /// </summary>
        public static Model.RollEstimateOption GetOption(FragmentActivity activity)
        {
            var vm = OptimizeAdvancedSettingsViewModel.CreateViewModel(activity);
            return vm.Option;
        }

        /// <summary>
        /// Each layout-option value is unwrapped with .Value into a plain double. The stretch rate
        /// comes from the carpet seam setting of FepShapeSettings.CurrentInstance rather than from
        /// the option.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _viewModel = OptimizeAdvancedSettingsViewModel.CreateViewModel(Activity);
            var showSaretchRate = Arguments.GetBoolean(SHOW_STRETCH_RATE_KEY);
            var opt = _viewModel.Option;

            var layoutOpt = opt.LayoutOptions;

            DataContext = new OptimizeSettingsInfo
            {
                PreMaxRollCutLength = layoutOpt.PreMaxRollCutLength.Value,
                PreLinearLenRoundUp = layoutOpt.PreLinearLenRoundUp.Value,
                PreMinReuseLength = layoutOpt.PreMinReuseLength.Value,
                PreRollCutRoundUp = layoutOpt.PreRollCutRoundUp.Value,
                ShowStretchRate = showSaretchRate,
                PreStretchRate = FepModel.FepShapeSettings.CurrentInstance.CarpetSeamSetting.PreStretchRate.Value
            };
        }

        /// <summary>
        /// Save runs before the base handler, so the view model already holds the edited values
        /// when the base processing happens.
        /// </summary>
        protected override void DoneButtonClicked(object sender, EventArgs e)
        {
            _viewModel.Save(DataContext);
            base.DoneButtonClicked(sender, e);
        }

        /// <summary>
        /// The layout gets the same OptimizeSettingsInfo instance, so the setters of its items
        /// write into the object that DoneButtonClicked saves.
        /// </summary>
        protected override Droid.DetailItems.DetailItemsLayout<OptimizeSettingsInfo> CreateEditLayout(OptimizeSettingsInfo dataContext)
        {
            return new OptimizeAdvancedSettingsLayout(Context)
            {
                DataContext = dataContext
            };
        }
    }

    /// <summary>
    /// Holds unwrapped values only. ShowStretchRate is not a setting; it decides whether the layout
    /// adds the stretch-rate row.
    /// </summary>
    public class OptimizeSettingsInfo
    {
        public double PreMaxRollCutLength
        {
            get;
            set;
        }

        public double PreMinReuseLength
        {
            get;
            set;
        }

        public double PreRollCutRoundUp
        {
            get;
            set;
        }

        public double PreLinearLenRoundUp
        {
            get;
            set;
        }

        public bool ShowStretchRate
        {
            get;
            set;
        }

        public double PreStretchRate
        {
            get;
            set;
        }
    }

    public class OptimizeAdvancedSettingsLayout : Droid.DetailItems.DetailItemsLayout<OptimizeSettingsInfo>
    {
        public OptimizeAdvancedSettingsLayout(Context context) : base(context)
        {

        }

        public OptimizeAdvancedSettingsLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }

        public OptimizeAdvancedSettingsLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {

        }

        public OptimizeAdvancedSettingsLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {

        }

        /// <summary>
        /// The Xamarin.Android runtime uses this constructor when it creates the managed peer of an
        /// existing Java object.
        /// </summary>
        public OptimizeAdvancedSettingsLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        /// <summary>
        /// The first section holds the maximum roll-cut length and minimum reuse length with
        /// LengthItem's default limits. The second holds the two round-up values with explicit
        /// limits of int.MaxValue and 0.
        /// </summary>
        protected override List<Droid.DetailItems.DetailSection> InitDetailSections()
        {
            var sections = new List<Droid.DetailItems.DetailSection>();

            var section = new Droid.DetailItems.DetailSection(this);
            sections.Add(section);

            {
                section.AddItem(new LengthItem<OptimizeSettingsInfo>(this)
                {
                    Title = GetString(Resource.String.optimize_advanced_pre_max_roll_cut_length),
                    Getter = reo => reo.PreMaxRollCutLength,
                    Setter = (reo, d) => reo.PreMaxRollCutLength = d
                });

                section.AddItem(new LengthItem<OptimizeSettingsInfo>(this)
                {
                    Title = GetString(Resource.String.optimize_advanced_pre_min_reuse_length),
                    Getter = reo => reo.PreMinReuseLength,
                    Setter = (reo, d) => reo.PreMinReuseLength = d
                });
            }

            section = new Droid.DetailItems.DetailSection(this);
            sections.Add(section);

            {
                section.AddItem(new LengthItem<OptimizeSettingsInfo>(this, new Dimensions.Length(int.MaxValue), new Dimensions.Length(0))
                {
                    Title = GetString(Resource.String.optimize_advanced_pre_rollcut_roundup),
                    Getter = reo => reo.PreRollCutRoundUp,
                    Setter = (reo, d) => reo.PreRollCutRoundUp = d
                });

                section.AddItem(new LengthItem<OptimizeSettingsInfo>(this, new Dimensions.Length(int.MaxValue), new Dimensions.Length(0))
                {
                    Title = GetString(Resource.String.optimize_advanced_pre_linearlen_roundup),
                    Getter = reo => reo.PreLinearLenRoundUp,
                    Setter = (reo, d) => reo.PreLinearLenRoundUp = d
                });
            }

            // Reads DataContext, so DataContext must be assigned before the sections are built.
            // When shown, the stretch-rate row goes into the second section after the round-ups.
            if (DataContext.ShowStretchRate)
            {
                // The value is stored as a fraction and displayed as a percentage; for example
                // 0.25 is formatted as "25%". Entered text goes through PercentConverter.
                section.AddItem(new Droid.DetailItems.EditTextItem<OptimizeSettingsInfo, double>(this)
                {
                    Title = GetString(Resource.String.optimize_advanced_pre_stretch_rate),
                    Getter = reo => reo.PreStretchRate,
                    Setter = (reo, d) => reo.PreStretchRate = d,
                    Converter = Droid.Converters.PercentConverter.Instance,
                    Formatter = d => $"{d * 100}%"
                });
            }

            return sections;
        }
    }

}
