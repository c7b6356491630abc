/*
 * A label item whose value is a nullable DateTime, displayed as a short date string or as empty
 * text when null. Tapping the item opens a DatePickerDialog seeded with the current value, and the
 * picked date is written back through SetValue.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using System;

namespace Gartatec.Droid.DetailItems
{
    /// <summary>
    /// 首行TextView, 二级界面使用DatePicker选择日期.
    /// Item value Type is string.
    /// </summary>
    /// <typeparam name="TDataContextType">数据上下文类型.</typeparam>
    public class DatePickerItem<TDataContextType> : LabelItem<TDataContextType, DateTime?, string>
    {
        /// <inheritdoc />
        public DatePickerItem(IDetailItemHost<TDataContextType> host) : base(host)
        {
            Clickable = true;
            
            Formatter = d => d?.ToString("d") ?? string.Empty;
        }

        /// <inheritdoc />
        public override void OnItemClicked(View? view)
        {
            base.OnItemClicked(view);

            DateTime dateTime = GetValue() ?? DateTime.UtcNow;

            DatePickerDialog dialog = new DatePickerDialog(Context, (s, e) => SetValue(e.Date),
                dateTime.Year, dateTime.Month - 1, dateTime.Day);
            dialog.Show();
        }
    }
}
