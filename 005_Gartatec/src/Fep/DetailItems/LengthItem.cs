/*
 * Edit item for a double length shown as text, checked by LengthValidator and converted with
 * LengthConverter. Tapping it opens a length input dialog seeded with the current text.
 */
using System;
using Android.Content;
using Gartatec.Fep.Converters;
using Gartatec.Fep.Dialogs;
using Gartatec.Droid.DetailItems;
using Gartatec.Droid.Utils;
using Gartatec.Fep.Validators;
using Gartatec.Droid.Validators;
using Gartatec.Measurement;
using Gartatec.Dimensions;
using AndroidX.Fragment.App;

namespace Gartatec.Fep.DetailItems
{
    /// <summary>
    /// 长度DetailItem， 适用以String String显示的数值
    /// </summary>
    /// <typeparam name="TDataContextType"></typeparam>
    public class LengthItem<TDataContextType> : EditTextItem<TDataContextType, double>
    {
        /// <summary>
        /// Defaults allow 0 to 100 feet.
        /// </summary>
        public LengthItem(IDetailItemHost<TDataContextType> host) : this(host, Length.FromFeet(100), new Length(0))
        {
        }

        public LengthItem(IDetailItemHost<TDataContextType> host, Length maxLength, Length minLength) : base(host)
        {
            // The parameters arrive as (max, min) but the validator takes (min, max), hence the
            // swapped order here.
            this.AddValidator(new LengthValidator(Context, minLength, maxLength));
            Converter = LengthConverter.Instance;
            Formatter = d => Measure.LengthToString(d);
        }

        protected override void ShowEditTextDialog()
        {
            // The dialog starts from the current UI text, so an edited but unsaved value is what
            // the user sees.
            var d = InputLengthDialogFragment.Create(Title, GetUIValue(), this.Hint);

            d.DoneClicked = (d, l) =>
            {
                // The returned string is written as the UI value, so it goes through the item's
                // conversion and validation like typed text.
                SetUIValue(l);
                d.Dismiss();
            };

            ShowDialogFragment(d, string.Empty);
        }
    }
}
