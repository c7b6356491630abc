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
        public const int SizeAuto = -1;

        public FloatingActionButton(Context context) : base(context) { }

        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public FloatingActionButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        protected FloatingActionButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int Size { get; set; } = SizeNormal;

        public int CustomSize { get; set; }

        public bool UseCompatPadding { get; set; }

        public bool IsOrWillBeShown => Visibility == ViewStates.Visible;

        public bool IsOrWillBeHidden => Visibility != ViewStates.Visible;

        public global::Android.Content.Res.ColorStateList BackgroundTintList { get; set; }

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

        public bool Extended { get; private set; } = true;

        public void Show() => Visibility = ViewStates.Visible;

        public void Hide() => Visibility = ViewStates.Gone;

        public void Extend() => Extended = true;

        public void Shrink() => Extended = false;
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

        public bool HintEnabled { get; set; } = true;

        public bool ErrorEnabled { get; set; }

        public string Error
        {
            get => error;
            set { error = value; if (!string.IsNullOrEmpty(value)) ErrorEnabled = true; }
        }

        public Java.Lang.ICharSequence ErrorFormatted { get => error == null ? null : new Java.Lang.String(error); set => Error = value?.ToString(); }

        public string HelperText { get; set; }

        public bool HelperTextEnabled { get; set; }

        public bool CounterEnabled { get; set; }

        public int CounterMaxLength { get; set; }

        public int EndIconMode { get; set; }

        public bool PasswordVisibilityToggleEnabled { get; set; }

        public void SetErrorTextAppearance(int resId) { }

        public override void AddView(View child, int index, ViewGroup.LayoutParams @params)
        {
            base.AddView(child, index, @params);
            if (child is EditText e && EditText == null)
            {
                EditText = e;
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
        public const int LengthIndefinite = -2;
        public const int LengthShort = -1;
        public const int LengthLong = 0;

        private Action<View> action;
        private readonly View view;

        private Snackbar(View view, string text, int duration) { this.view = view; Text = text; Duration = duration; }

        public string Text { get; private set; }

        public string ActionText { get; private set; }

        public int Duration { get; set; }

        public bool IsShown { get; private set; }

        public View View => view;

        public static Snackbar Last { get; private set; }

        public static Snackbar Make(View view, string text, int duration) => new Snackbar(view, text, duration);

        public static Snackbar Make(View view, Java.Lang.ICharSequence text, int duration) => new Snackbar(view, text?.ToString(), duration);

        public static Snackbar Make(View view, int resId, int duration) => new Snackbar(view, view.Context.GetString(resId), duration);

        public Snackbar SetText(string text) { Text = text; return this; }

        public Snackbar SetAction(string text, Action<View> clickHandler) { ActionText = text; action = clickHandler; return this; }

        public Snackbar SetAction(int resId, Action<View> clickHandler) => SetAction(view.Context.GetString(resId), clickHandler);

        public Snackbar SetAction(string text, View.IOnClickListener listener) => SetAction(text, v => listener?.OnClick(v));

        public Snackbar SetActionTextColor(global::Android.Graphics.Color color) => this;

        public void Show()
        {
            IsShown = true;
            Last = this;
            global::Android.App.ActivityThread.Out.WriteLine("snackbar: " + Text + (ActionText != null ? " [" + ActionText + "]" : ""));
        }

        public void Dismiss() => IsShown = false;

        /// <summary>The snackbar's action, as a tap on it.</summary>
        public void PerformAction()
        {
            action?.Invoke(view);
            Dismiss();
        }
    }
}

namespace Google.Android.Material.ProgressIndicator
{
    public class LinearProgressIndicator : ProgressBar
    {
        public LinearProgressIndicator(Context context) : base(context) { }

        public LinearProgressIndicator(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public void SetProgressCompat(int progress, bool animated) => Progress = progress;

        public void Show() => Visibility = ViewStates.Visible;

        public void Hide() => Visibility = ViewStates.Gone;
    }

    public class CircularProgressIndicator : ProgressBar
    {
        public CircularProgressIndicator(Context context) : base(context) { }

        public CircularProgressIndicator(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public void SetProgressCompat(int progress, bool animated) => Progress = progress;

        public void Show() => Visibility = ViewStates.Visible;

        public void Hide() => Visibility = ViewStates.Gone;
    }
}
