/*
 * A TextView that scrolls its own overflowing text by dragging and keeps a scrolling parent from
 * taking those drags; hints are light gray.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;

namespace Gartatec.Droid.Views
{
    public class ScrollTextView : TextView
    {
        public ScrollTextView(Context context) : base(context)
        {
            Initialize();
        }

        public ScrollTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public ScrollTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize();
        }

        public ScrollTextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize();
        }

        /// <summary>
        /// Used by the runtime to wrap an existing Java instance; it also runs Initialize.
        /// </summary>
        protected ScrollTextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Initialize();
        }

        private void Initialize()
        {
            MovementMethod = ScrollingMovementMethod.Instance;
            SetHintTextColor(Color.LightGray);
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // Asked on every touch the view handles, so a parent such as a scroll view doesn't
            // intercept the drag meant for the text.
            Parent.RequestDisallowInterceptTouchEvent(true);
            return base.OnTouchEvent(e);
        }
    }
}
