/*
 * Items whose widget is a Switch. Toggling the switch stores the checked state with SetUIValue,
 * and RefreshItem sets the switch from the current UI value. The one-parameter form uses bool
 * values with a plain ValueConverter.
 */
using Android.Views;
using Android.Widget;
using Gartatec.Droid.Utils;

namespace Gartatec.Droid.DetailItems
{
    /// <summary>
    /// 首行Switch.
    /// </summary>
    /// <typeparam name="TDataContextType">数据上下文类型.</typeparam>
    public class SwitchItem<TDataContextType> : SwitchItem<TDataContextType, bool>
    {
        /// <inheritdoc />
        public SwitchItem(IDetailItemHost<TDataContextType> host) : base(host)
        {
            Converter = new ValueConverter<bool>();
        }
    }
    
    /// <summary>
    /// 首行Switch.
    /// </summary>
    /// <typeparam name="TDataContextType">数据上下文类型.</typeparam>
    /// <typeparam name="TValueType">详情项Value真实类型(Model).</typeparam>
    public class SwitchItem<TDataContextType, TValueType> : CommonDetailItem<TDataContextType, TValueType, bool>
    {
        /// <inheritdoc />
        public SwitchItem(IDetailItemHost<TDataContextType> host) : base(host)
        {
        }

        /// <inheritdoc />
        protected override void OnInitWidgetView(ViewGroup widgetLayout)
        {
            Switch sw = new Switch(Context)
            {
                Focusable = false
            };
            sw.CheckedChange += (s, e) =>
            {
                SetUIValue(e.IsChecked);
            };
            // IsEnableFunc is evaluated only here, when the widget is created, not on each
            // refresh. A null function leaves the switch enabled.
            sw.Enabled = null == IsEnableFunc || IsEnableFunc.Invoke();
            widgetLayout.AddView(sw);
        }

        /// <inheritdoc />
        public override void RefreshItem()
        {
            base.RefreshItem();

            // Setting Checked raises CheckedChange when the state differs, which sends the same
            // value back through SetUIValue.
            GetWidgetView<Switch>().Checked = GetUIValue();
        }
    }
}
