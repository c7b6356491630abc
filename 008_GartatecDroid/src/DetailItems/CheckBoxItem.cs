/*
 * Shows a row with a checkbox that mirrors a bool UI value. A tap on the row flips that value
 * through SetUIValue, and RefreshItem copies the current value into the checkbox. The variant with
 * one type parameter stores bool directly with a plain converter.
 */
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Gartatec.Droid.Utils;
using System;

namespace Gartatec.Droid.DetailItems {
    public class CheckBoxItem<TDataContextType> : CheckBoxItem<TDataContextType, bool> {
        public CheckBoxItem(IDetailItemHost<TDataContextType> host) : base(host) {
            Converter = new ValueConverter<bool>();
        }
    }

    public class CheckBoxItem<TDataContextType, TValueType> : CommonDetailItem<TDataContextType, TValueType, bool> {
        public CheckBoxItem(IDetailItemHost<TDataContextType> host) : base(host) {
        }

        protected override void OnInitWidgetView(ViewGroup widgetLayout) {
            // The checkbox is neither focusable nor clickable, so taps reach the row and go
            // through OnItemClicked instead of toggling the box on their own.
            var checkBox = new CheckBox(Context) {
                Focusable = false,
                Clickable = false,
                Background = null
            };
            widgetLayout.AddView(checkBox);
        }

        public override void RefreshItem() {
            base.RefreshItem();

            var value = GetUIValue();

            UpdateCheckState(value);
        }

        public override void OnItemClicked(View view) {
            base.OnItemClicked(view);

            var value = GetUIValue();

            SetUIValue(!value);
        }

        private void UpdateCheckState(bool isChecked) {
            var checkBox = GetWidgetView<CheckBox>();
            if (checkBox != null) {
                checkBox.Checked = isChecked;
            }
        }
    }
}
