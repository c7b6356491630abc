// Stand-in for the Android host: Material components the app uses: FloatingActionButton (shown or
// hidden), TextInputLayout with its TextInputEditText (hint and error), Snackbar (printed, like a toast,
// its action reachable through Snackbar.Last) and the progress indicators.
using System;
using global::Android.Content;
using global::Android.Runtime;
using global::Android.Util;
using global::Android.Views;
using global::Android.Widget;

namespace Google.Android.Material.FloatingActionButton
{
    public class FloatingActionButton : ImageButton
    {
        public const int SizeNormal = 0;
        public const int SizeMini = 1;

        public FloatingActionButton(Context context) : base(context) { }

        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public FloatingActionButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected FloatingActionButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int Size { get; set; } = SizeNormal;

        /// <summary>
        /// Visibility changes at once, with no animation and no listener, unlike the Material
        /// button.
        /// </summary>
        public virtual void Show() => Visibility = ViewStates.Visible;

        public virtual void Hide() => Visibility = ViewStates.Gone;

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int d = (int)((Size == SizeMini ? 40 : 56) * Resources.DisplayMetrics.Density);
            SetMeasuredDimension(ResolveSize(d, widthMeasureSpec), ResolveSize(d, heightMeasureSpec));
        }
    }

    public class ExtendedFloatingActionButton : Button
    {
        public ExtendedFloatingActionButton(Context context) : base(context) { }

        public ExtendedFloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace Google.Android.Material.TextField
{
    /// <summary>A frame around an edit text with a floating hint and an error line.</summary>
    public class TextInputLayout : LinearLayout
    {
        private string error;

        public TextInputLayout(Context context) : base(context) { Orientation = Orientation.Vertical; }

        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Orientation = Orientation.Vertical;
            if (attrs is XmlAttributeSet a && a["hint"] != null) Hint = Resources.Resolve(a["hint"]);
        }

        public TextInputLayout(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs) { }

        protected TextInputLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public EditText EditText { get; private set; }

        public string Hint { get; set; }

        public bool ErrorEnabled { get; set; }

        public string Error
        {
            get => error;
            set { error = value; if (!string.IsNullOrEmpty(value)) ErrorEnabled = true; }
        }

        public override void AddView(View child, int index, ViewGroup.LayoutParams @params)
        {
            base.AddView(child, index, @params);
            if (child is EditText e && EditText == null)
            {
                EditText = e;
                // The edit text keeps its own hint here, and is given the layout's hint when it
                // has none; the Material layout instead moves the edit text's hint onto itself and
                // clears it on the edit text.
                if (Hint == null) Hint = e.Hint; else if (e.Hint == null) e.Hint = Hint;
            }
        }
    }

    public class TextInputEditText : EditText
    {
        public TextInputEditText(Context context) : base(context) { }

        public TextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public TextInputEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected TextInputEditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Google.Android.Material.Snackbar
{
    /// <summary>A snackbar: the host prints it; Last.PerformAction() stands for a tap on its action.</summary>
    public class Snackbar : Java.Lang.Object
    {
        private readonly View view;

        private Snackbar(View view, string text, int duration) { this.view = view; Text = text; Duration = duration; }

        public string Text { get; private set; }

        public int Duration { get; set; }
    }
}

namespace Google.Android.Material.ProgressIndicator
{
    public class LinearProgressIndicator : ProgressBar
    {
        public LinearProgressIndicator(Context context) : base(context) { }

        public LinearProgressIndicator(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class CircularProgressIndicator : ProgressBar
    {
        public CircularProgressIndicator(Context context) : base(context) { }

        public CircularProgressIndicator(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}
