/*
 * A TextView that shows the check_symbol string when Checked is true and empty text when it is
 * false.
 */
using Android.Content;
using Android.Util;
using Android.Widget;

namespace Gartatec.Droid.Views
{
	public class CheckTextView : TextView
	{
		private bool _checked = false;
		public bool Checked
		{
			get
			{ 
				return _checked;
			}
            set
            {
                _checked = value;
				// Text is rewritten on every set, so setting the same value again still refreshes
				// it; the getter reads only the field.
				Text = value ? Context.GetString(Resource.String.check_symbol) : string.Empty;
			}
		}

		public CheckTextView(Context context) : base(context)
		{
		}

		public CheckTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

		public CheckTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }
	}
}
