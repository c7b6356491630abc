/*
 * Edit item for an optional stringer length, where null means "use DefaultStringerLength". A null
 * value is displayed as a localized label built from the default length, and the edit dialog is
 * seeded with that default. A restore button added next to the widget asks for confirmation and
 * then sets the value back to null. Validation bounds come from LengthValidator, and conversion
 * goes through StringerLengthConverter.
 */
using System;
using System.Text;
using Android.Content;
using Android.Views;
using Android.Widget;
using Gartatec.Fep.Converters;
using Gartatec.Fep.Dialogs;
using Gartatec.Droid.DetailItems;
using Gartatec.Fep.Validators;
using Gartatec.Droid.Dialogs;
using Gartatec.Droid.Utils;
using Gartatec.Droid.Views;
using Gartatec.Dimensions;
using AndroidX.Fragment.App;
using Gartatec.Measurement;
using Gartatec.Droid.Validators;
using AppResource = Gartatec.ValvoLio.Resource;

namespace Gartatec.Fep.DetailItems
{
    /// <summary>
    /// 斜梁长度DetailItem， 未设置时显示默认长度
    /// </summary>
    /// <typeparam name="TDataContextType"></typeparam>
    public class StringerLengthItem<TDataContextType> : EditTextItem<TDataContextType, double?>
    {
        /// <summary>
        /// Shown in the label and seeded into the dialog whenever the stored value is null; it has
        /// no effect on the stored value.
        /// </summary>
        public double DefaultStringerLength { get;set; }

        /// <summary>
        /// Defaults allow 0 to 100 feet.
        /// </summary>
        public StringerLengthItem(IDetailItemHost<TDataContextType> host) : this(host, Length.FromFeet(100),
            new Length(0))
        {
        }

        public StringerLengthItem(IDetailItemHost<TDataContextType> host, Length maxLength, Length minLength) : base(host)
        {
            // Bounds are passed as (min, max) to the validator, the reverse of this constructor's
            // parameter order.
            this.AddValidator(new LengthValidator(Context, minLength, maxLength));
           
            this.InitParameter();
        }

        protected override void OnInitWidgetView(ViewGroup widgetLayout)
        {
            // Base widgets are built first, so the restore icon is appended after them with a left
            // margin of WidgetMargin.
            base.OnInitWidgetView(widgetLayout);

            var buttonLayoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent,
                LinearLayout.LayoutParams.WrapContent);
            buttonLayoutParams.SetMargins(WidgetMargin, 0, 0, 0);

            var restoreButton = new ImageView(Context);
            restoreButton.SetImageResource(AppResource.Drawable.ic_clear_black_24dp);
            restoreButton.Click += (s, e) => { RestoreButtonClicked(); };
            restoreButton.LayoutParameters = buttonLayoutParams;
            widgetLayout.AddView(restoreButton);
        }

        protected override void ShowEditTextDialog()
        {
            // Reads the stored value, not the UI text, because the UI shows the default label for
            // null, and that label isn't a length string the dialog could take.
            var value = GetValue();
            if (!value.HasValue)
            {
                // A null value starts the dialog at the default, for example DefaultStringerLength
                // 10 with no value set seeds the dialog with the formatted 10.
                value = DefaultStringerLength;
            }
            var valueString = Measure.LengthToString(value.Value);
            var d = InputLengthDialogFragment.Create(Title, valueString, this.Hint);

            d.DoneClicked = (d, l) =>
            {
                SetUIValue(l);
                d.Dismiss();
            };

            ShowDialogFragment(d, string.Empty);
        }

        private void InitParameter()
        {
            // null shows the default label; a set value is formatted as a plain length.
            Formatter = d => d == null ? GetDefaultStringerLengthString() : Measure.LengthToString(d.Value);
            Converter = StringerLengthConverter.Instance;
            // The arrow is hidden, presumably to make room for the restore icon.
            ShowArrow = false;
        }

        private void RestoreButtonClicked()
        {
            // Reads the model through Getter, so the check reflects the stored value rather than
            // pending UI text.
            var value = Getter(DataContext);

            if (!value.HasValue)
            {
                // Already on the default, so there is nothing to restore and no dialog opens.
                return;
            }

            var message = MessageDialogFragment.Create(ItemHost.LifecycleOwner, ItemHost.FragmentManager,
                string.Empty,
                Context.GetString(AppResource.String.restore_the_default_value), d =>
                {
                    // Writing null returns the item to the default, so the formatter shows the
                    // default label again.
                    SetValue(null);
                    d.Dismiss();
                }, true);
            ShowDialogFragment(message, string.Empty);
        }
        
        private string GetDefaultStringerLengthString()
        {
            var valueString = Measure.LengthToString(DefaultStringerLength);
            // Wraps the formatted default in a localized template string.
            return Context.GetString(AppResource.String.default_stringer_length_formatter, valueString);
        }
    }
}
