/*
 * A list item for picking a Typeface from TypefaceUtil.GetTypefaces, with each entry shown by its
 * name. On every refresh the value label is redrawn in the selected typeface.
 */
using Android.Widget;
using Gartatec.Droid.Utils;
using Color = Android.Graphics.Color;

namespace Gartatec.Droid.DetailItems
{
    /// <summary>
    /// 字体类型详情项
    /// </summary>
    /// <typeparam name="TDataContextType"></typeparam>
    public class FontItem<TDataContextType> : ListItem<TDataContextType, Android.Graphics.Typeface>
    {
        /// <inheritdoc />
        public FontItem(IDetailItemHost<TDataContextType> host) : base(host)
        {
            Title = Context.Resources.GetString(Resource.String.font);
            Converter = new ValueConverter<Android.Graphics.Typeface>();
            Data = TypefaceUtil.GetTypefaces();
            Formatter = TypefaceUtil.GetTypefaceName;
        }

        /// <inheritdoc />
        public override void RefreshItem()
        {
            // The base refresh sets the label text first. The typeface is applied afterwards, with
            // the style taken from typeface.Style.
            base.RefreshItem();

            // 刷新TextView字体样式
            Android.Graphics.Typeface typeface = GetUIValue();
            ((TextView)GetWidgetView()).SetTypeface(typeface, typeface.Style);
        }
    }
}
