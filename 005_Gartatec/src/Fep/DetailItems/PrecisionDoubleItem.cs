/*
 * Edit items for PrecisionDouble values. The base item uses a decimal number keyboard and prints
 * the raw value. The length subclass switches to text input, length conversion and formatting, and
 * a length input dialog.
 */
using System;
using Android.Content;
using Android.Text;
using Gartatec.Fep.Converters;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Utils;
using Gartatec.Dimensions;
using Gartatec.Measurement;

namespace Gartatec.Fep.DetailItems
{
    public class PrecisionDoubleItem<TDataContextType> : EditTextItem<TDataContextType, PrecisionDouble>
    {
        public PrecisionDoubleItem(IDetailItemHost<TDataContextType> host) : base(host)
        {
            // Numeric keyboard with a decimal point, matching the plain numeric parsing of
            // PrecisionDoubleConverter.
            InputType = InputTypes.ClassNumber | InputTypes.NumberFlagDecimal;
            Converter = PrecisionDoubleConverter.Instance;
            // Shows only the inner double, with no unit.
            Formatter = v => v.Value.ToString();
        }
    }

    public class PrecisionLengthItem<TDataContextType> : PrecisionDoubleItem<TDataContextType>
    {
        public PrecisionLengthItem(IDetailItemHost<TDataContextType> host) : base(host)
        {
            // Runs after the base constructor, so these settings replace the numeric ones.
            InputType = InputTypes.ClassText;
            Converter = PrecisionDoubleLengthConverter.Instance;
            Formatter = v => v.LengthToString();
        }

        protected override void ShowEditTextDialog()
        {
            // Seeded with the current UI text, so an unsaved edit carries into the dialog.
            var d = Dialogs.InputLengthDialogFragment.Create(Title, GetUIValue(), this.Hint);

            d.DoneClicked = (d, l) =>
            {
                SetUIValue(l);
                d.Dismiss();
            };

            ShowDialogFragment(d, string.Empty);
        }
    }
}
