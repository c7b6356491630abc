/*
 * Edit item for a double length shown and parsed in the system length unit from
 * FepShapeSettings.DefaultMeasureSetting. It validates with SystemLengthValidator against
 * inclusive bounds and edits through a length input dialog.
 */
using System;
using Android.Content;
using Gartatec.Fep.Converters;
using Gartatec.Fep.Dialogs;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Validators;
using Gartatec.Dimensions;
using AndroidX.Fragment.App;
using Gartatec.Fep.FepModel;
using Gartatec.Measurement;

namespace Gartatec.Fep.DetailItems
{
    /// <summary>
    /// 长度DetailItem， 适用以系统长度单位显示的数值
    /// </summary>
    /// <typeparam name="TDataContextType"></typeparam>
    public class SystemLengthItem<TDataContextType> : EditTextItem<TDataContextType, double>
    {
        /// <summary>
        /// Defaults allow 0 to 100 feet.
        /// </summary>
        public SystemLengthItem(IDetailItemHost<TDataContextType> host) : this(host, Length.FromFeet(100),
            new Length(0))
        {
        }

        public SystemLengthItem(IDetailItemHost<TDataContextType> host, Length maxLength, Length minLength) : base(host)
        {
            // Validator takes (min, max), the reverse of this constructor's parameter order.
            this.AddValidator(new SystemLengthValidator(Context, minLength, maxLength));
            base.Converter = SystemLengthConverter.Instance;
            // Uses the same unit source as SystemLengthConverter, so displayed and parsed text
            // agree.
            base.Formatter = LengthToString_SystemUnit;
        }

        private string LengthToString_SystemUnit(double obj)
        {
            // The unit is read at format time, so a changed setting shows on the next refresh.
            var unit = FepShapeSettings.DefaultMeasureSetting.LengthUnitSetting;
            return Measure.LengthToString(obj, unit);
        }

        protected override void ShowEditTextDialog()
        {
            // Seeded with the current UI text, so unsaved edits carry over.
            var d = InputLengthDialogFragment.Create(Title, GetUIValue(), this.Hint);

            d.DoneClicked = (d, l) =>
            {
                // The dialog's string goes back in as UI text and is parsed by
                // SystemLengthConverter.
                SetUIValue(l);
                d.Dismiss();
            };

            ShowDialogFragment(d, string.Empty);
        }
    }
}
