/*
 * Text view styled as a compact menu entry. Every constructor chains to the four-argument one,
 * which sets 10 dp horizontal and 5 dp vertical padding, the theme's selectable-item background,
 * and centred white 11 sp text on a single line that ends in an ellipsis when it is too long.
 */
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Gartatec.Droid.Utils;

namespace Gartatec.Fep.Views
{
    public class MenuView : TextView
    {
        public MenuView(Context context) : this(context, null) { }
        public MenuView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public MenuView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }
        public MenuView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize();
        }

        private void Initialize()
        {
            int hPadding = DeviceUtil.Dip2Px(Context, 10);
            int vPadding = DeviceUtil.Dip2Px(Context, 5);
            SetPadding(hPadding, vPadding, hPadding, vPadding);

            TypedValue outValue = new TypedValue();
            // The attribute is resolved against the current theme to a resource id, so the touch
            // feedback background follows the theme.
            Context.Theme.ResolveAttribute(Android.Resource.Attribute.SelectableItemBackground, outValue, true);
            SetBackgroundResource(outValue.ResourceId);

            Gravity = GravityFlags.Center;
            SetTextColor(Color.White);
            SetTextSize(ComplexUnitType.Sp, 11);
            SetMaxLines(1);
            Ellipsize = TextUtils.TruncateAt.End;
        }
    }
}
