/*
 * A LinearLayout for the account option rows. Each constructor inflates the view_option layout
 * into itself and, when XML attributes are given, replaces the tv_content label with the first
 * AccountOption styleable value.
 */
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Gartatec.Fep.App
{
    public class AccountOptionView : LinearLayout
    {
        public AccountOptionView(Context context) : base(context)
        {
            Init(context);
        }

        public AccountOptionView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(context, attrs);
        }

        public AccountOptionView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init(context, attrs);
        }


        public AccountOptionView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Init(context, attrs);
        }


        void Init(Context context, IAttributeSet attrs = null)
        {
            // Inflating with this as root attaches the row content directly under this
            // LinearLayout.
            LayoutInflater.From(context).Inflate(Resource.Layout.view_option, this);
            var tvContent = FindViewById<TextView>(Resource.Id.tv_content);
            if (attrs != null)
            {
                var typeArray = context.ObtainStyledAttributes(attrs, Resource.Styleable.AccountOption);
                var text = typeArray.GetString(0);
                // An empty or missing attribute keeps the text from the inflated layout, and
                // Recycle returns the TypedArray once it has been read.
                if (!string.IsNullOrEmpty(text))
                    tvContent.Text = text;
                typeArray.Recycle();
            }
        }
    }
}
