/*
 * An item whose widget area holds a SeekBar followed by a TextView showing the formatted value.
 * Dragging updates the text live through GetUIDescription, but the value is stored with SetUIValue
 * only when the touch ends. RefreshItem pushes MinValue, MaxValue and the current value back into
 * the bar. The item's own click listener is disabled because the bar handles touches itself.
 */
using Android.Views;
using Android.Widget;
using Gartatec.Droid.Utils;

namespace Gartatec.Droid.DetailItems
{
    /// <summary>
    /// 首行ISeekBar.
    /// </summary>
    /// <typeparam name="TDataContextType">数据上下文类型.</typeparam>
    /// <typeparam name="TValueType">详情项Value真实类型(Model).</typeparam>
    public class SeekBarItem<TDataContextType, TValueType> : CommonDetailItem<TDataContextType, TValueType, int>
    {
        /// <summary>
        /// 最小值
        /// </summary>
        public int MinValue { get; set; }

        /// <summary>
        /// 最大值
        /// </summary>
        public int MaxValue { get; set; }

        /// <summary>
        /// 右侧进度数值宽度
        /// </summary>
        public int TextWidth { get; set; } = 40;

        /// <summary>
        /// SeekBar宽度
        /// </summary>
        public int SeekBarWidth { get; set; } = 120;

        /// <inheritdoc />
        public SeekBarItem(IDetailItemHost<TDataContextType> host) : base(host)
        {
        }

        /// <inheritdoc />
        public override void RefreshItem()
        {
            base.RefreshItem();

            // Child index 0 is the SeekBar and index 1 is the TextView, matching the order they
            // are added in OnInitWidgetView.
            ProgressBar seekBar = (ProgressBar) GetWidgetView<SeekBar>(0);
            TextView textView = GetWidgetView<TextView>(1);
            
            // Max is set on both sides of Min so neither bound is clamped to the old range, and
            // Progress is clamped by ProgressBar into Min..Max.
            seekBar.Max = MaxValue;
            seekBar.Min = MinValue;
            seekBar.Max = MaxValue;
            seekBar.Progress = GetUIValue();
            // This overwrites any text the ProgressChanged handler wrote while Progress was being
            // set, so the label shows the description of the stored value.
            textView.Text = GetDescription();
        }

        /// <inheritdoc />
        protected override void SetViewClickListener(View view)
        {
            // 自定义了一个右侧UI,且处理了SeekBar的点击事件,所以这里不需要处理
        }

        /// <inheritdoc />
        protected override void OnInitWidgetView(ViewGroup widgetLayout)
        {
            // 添加seek bar和进度数值
            int textWidth = DeviceUtil.Dip2Px(Context, TextWidth);
            TextView textView = new TextView(Context)
            {
                Ellipsize = Android.Text.TextUtils.TruncateAt.End,
                Gravity = Android.Views.GravityFlags.End,
            };
            textView.SetMaxLines(1);

            int seekBarW = DeviceUtil.Dip2Px(Context, SeekBarWidth);
            SeekBar seekBar = new SeekBar(Context);
            // Committing only on StopTrackingTouch gives one value change per drag instead of one
            // per step.
            seekBar.StopTrackingTouch += (s, e) =>
            {
                SetUIValue(e.SeekBar.Progress);
            };
            seekBar.ProgressChanged += (s, e) =>
            {
                // Raw progress is formatted for display only; nothing is stored until the touch
                // ends.
                textView.Text = GetUIDescription(e.Progress);
            };

            widgetLayout.AddView(seekBar, new ViewGroup.LayoutParams(seekBarW, ViewGroup.LayoutParams.WrapContent));
            widgetLayout.AddView(textView, new ViewGroup.LayoutParams(textWidth, ViewGroup.LayoutParams.WrapContent));
        }
    }
}
