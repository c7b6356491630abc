/*
 * Extends the image detail item with a clear icon placed after the thumbnail in the same widget
 * row. Tapping the icon sets the item's value to null, which removes the selected image.
 */
using Android.Views;
using Android.Widget;
using Gartatec.Droid.Utils;

namespace Gartatec.Droid.DetailItems
{
    /// <summary>
    /// 首行ImageView.
    /// </summary>
    /// <typeparam name="TDataContextType">数据上下文类型.</typeparam>
    public class ClearableImageItem<TDataContextType> : ImageItem<TDataContextType>
    {
        /// <inheritdoc />
        public ClearableImageItem(IDetailItemHost<TDataContextType> host) : base(host)
        {
        }

        /// <inheritdoc />
        protected override void OnInitWidgetView(ViewGroup widgetLayout)
        {
            base.OnInitWidgetView(widgetLayout);

            var layoutParams = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent,
                LinearLayout.LayoutParams.WrapContent);
            // A left margin of WidgetMargin separates the clear icon from the thumbnail that the
            // base call has already added.
            layoutParams.SetMargins(WidgetMargin, 0, 0, 0);
            
            ImageView clear = new ImageView(Context);
            clear.SetImageResource(Resource.Drawable.ic_clear_black_24dp);
            clear.Click += (s, e) =>
            {
                SetValue(null);
            };
            clear.LayoutParameters = layoutParams;
            
            widgetLayout.AddView(clear);
        }
    }
}
