/*
 * Detail items that display their value in a single-line TextView in the widget area, ellipsized
 * at the end and capped at 150 dp wide. RefreshItem writes Hint, the formatted description, and a
 * colour: TextColor while Clickable, light grey otherwise. The two- and three-parameter forms let
 * the value and converter types differ. The one-parameter form uses strings throughout with a
 * plain ValueConverter.
 */
using AndroidX.Core.Content;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Widget;
using Gartatec.Droid.Utils;
using System.Runtime.CompilerServices;

namespace Gartatec.Droid.DetailItems
{
    /// <summary>
    /// 首行TextView，用于展示文本
    /// </summary>
    /// <typeparam name="TDataContextType">数据上下文类型.</typeparam>
    public class LabelItem<TDataContextType> : LabelItem<TDataContextType, string, string>
    {
        /// <inheritdoc />
        public LabelItem(IDetailItemHost<TDataContextType> host) : base(host)
        {
            Converter = new ValueConverter<string>();
        }
    }

    /// <summary>
    /// 首行TextView，用于展示文本
    /// </summary>
    /// <typeparam name="TDataContextType">数据上下文类型.</typeparam>
    /// <typeparam name="TValueType">详情项Value类型(UIModel).</typeparam>
    public class LabelItem<TDataContextType, TValueType> : LabelItem<TDataContextType, TValueType, string>
    {
        /// <inheritdoc />
        public LabelItem(IDetailItemHost<TDataContextType> host) : base(host)
        {
        }
    }

    /// <summary>
    /// 首行TextView，用于展示文本
    /// </summary>
    /// <typeparam name="TDataContextType">数据上下文类型.</typeparam>
    /// <typeparam name="TValueType">详情项Value类型(UIModel).</typeparam>
    /// <typeparam name="TUIValueType">详情项Converter的ValueType类型.</typeparam>
    public class LabelItem<TDataContextType, TValueType, TUIValueType> : CommonDetailItem<TDataContextType, TValueType, TUIValueType>
    {
        /// <inheritdoc />
        public LabelItem(IDetailItemHost<TDataContextType> host) : base(host)
        {
            // The default text colour is read from resources at construction, and callers can
            // replace it afterwards.
            TextColor = new Color(ContextCompat.GetColor(Context, Resource.Color.colorDefalutText));
        }
        
        /// <summary>
        /// EditText hint.
        /// </summary>
        public string Hint { get; set; }

        /// <summary>
        /// EditText文本颜色，默认为共享中定义的colorDefaultText
        /// </summary>
        public Color TextColor { get; set; }

        private bool _clickable;

        /// <summary>
        /// 详情项是否可点击.
        /// </summary>
        public bool Clickable
        {
            get => _clickable;
            // Every write to Clickable also sets ShowArrow, so the arrow follows clickability
            // unless ShowArrow is assigned again later.
            set
            {
                _clickable = value;
                ShowArrow = _clickable;
            }
        }

        /// <inheritdoc />
        protected override void OnInitWidgetView(ViewGroup widgetLayout)
        {
            TextView label = new TextView(Context)
            {
                Ellipsize = TextUtils.TruncateAt.End
            };
            label.SetMaxLines(1);
            // The 150 dp limit is converted to pixels; longer text is cut with an ellipsis.
            label.SetMaxWidth(DeviceUtil.Dip2Px(Context, 150));
            widgetLayout.AddView(label);
        }

        /// <inheritdoc />
        public override void RefreshItem()
        {
            base.RefreshItem();

            TextView label = GetWidgetView<TextView>();
            label.Hint = Hint;
            label.Text = GetDescription();
            // Non-clickable items are greyed out regardless of TextColor, which marks them as
            // read-only.
            Color color = Clickable ? TextColor : Color.LightGray;
            label.SetTextColor(color);
        }
    }
}
