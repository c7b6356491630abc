/*
 * Hosts a ReportOptionsLayout that edits one group of PrintOption values, and ReportActivity
 * reuses a single instance for every group. SetData stores the options and purpose in fields so a
 * layout created later by CreateEditLayout picks them up, and it updates and rebuilds a layout
 * that already exists.
 */
using Android.OS;
using Android.Views;
using Gartatec.Droid.DetailItems;
using Gartatec.ValvoLio.Setting;
using Gartatec.Print;
using System.Collections.Generic;

namespace Gartatec.Fep.App
{
    public class ReportOptionsFragment : DetailItemsFragment<string>
    {
        IEnumerable<PrintOption> _printOptions;
        private string _purpose;

        public static ReportOptionsFragment NewInstance()
        {
            return new ReportOptionsFragment();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            MenuVisible = false;
            // On phones the previous menus are hidden while this fragment shows; on pads they
            // stay.
            HidePreviousMenus =  !Setting.IsPad();
        }

        protected override DetailItemsLayout<string> CreateEditLayout()
        {
            // The data context is only an empty string because the items read and write their
            // PrintOption objects directly through closures.
            return new ReportOptionsLayout(Activity)
            {
                DataContext = string.Empty,
                PrintOptions = _printOptions,
                Purpose = _purpose
            };
        }

        public void SetData(IEnumerable<PrintOption> printOptions, string purpose)
        {
            _printOptions = printOptions;
            _purpose = purpose;
            // Before the layout exists only the fields are set; CreateEditLayout then copies them
            // into the new layout.
            if (EditLayout is ReportOptionsLayout layout)
            {
                layout.PrintOptions = printOptions;
                layout.Purpose = purpose;
                layout.InitItems();
            }
        }
    }
}
