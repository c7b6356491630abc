// Stand-in for the Android host: TextView keeps its text (editable, with watchers and the C# text events),
// hint, colours, size, typeface, gravity, input type, filters and compound drawables; it measures its
// text with its paint and draws it line by line.
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public class TextView : View
    {
        private readonly SpannableStringBuilder text = new SpannableStringBuilder();
        private Java.Lang.ICharSequence formatted;
        private readonly List<ITextWatcher> watchers = new List<ITextWatcher>();
        private IOnEditorActionListener editorListener;
        private TextPaint paint;
        private int maxLines = int.MaxValue;
        private bool allCaps;

        public TextView(Context context) : base(context) { Hook(); }

        public TextView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Hook();
            if (!(attrs is XmlAttributeSet a)) return;
            var res = Resources;
            string v;
            if ((v = a["textSize"]) != null) Paint.TextSize = res.Dimension(v);
            if ((v = a["textColor"]) != null && res.Resolve(v) is string c && c.StartsWith("#")) Paint.Color = new Color(res.Color(c));
            // The lines attribute and SetLines only cap the line count here; in Android they also
            // set the minimum, fixing the height at that many lines.
            if ((v = a["textAllCaps"]) != null) allCaps = v == "true";
            // All caps upper-cases the stored text itself, so Text returns the capitals; in
            // Android it is a display transformation and getText keeps the original.
            if ((v = a["text"]) != null) text.SetText(Caps(res.Resolve(v)));
            if ((v = a["hint"]) != null) Hint = res.Resolve(v);
            if ((v = a["gravity"]) != null) Gravity = Gravities.Parse(v);
            if ((v = a["maxLines"]) != null) maxLines = int.Parse(v, CultureInfo.InvariantCulture);
            if ((v = a["lines"]) != null) maxLines = int.Parse(v, CultureInfo.InvariantCulture);
            if (a["singleLine"] == "true") maxLines = 1;
            // Only the listed input type and IME action names are read, and others such as
            // textVisiblePassword or actionGo are dropped, while Android maps them all.
            if ((v = a["inputType"]) != null) InputType = InputTypeOf(v);
            if ((v = a["imeOptions"]) != null) ImeOptions = v.Contains("actionDone") ? ImeAction.Done : v.Contains("actionNext") ? ImeAction.Next : v.Contains("actionSearch") ? ImeAction.Search : ImeAction.ImeNull;
            if ((v = a["maxLength"]) != null) SetFilters(new IInputFilter[] { new InputFilterLengthFilter(int.Parse(v, CultureInfo.InvariantCulture)) });
            if ((v = a["textStyle"]) != null) SetTypeface(Typeface.Create((string)null, v.Contains("bold") && v.Contains("italic") ? TypefaceStyle.BoldItalic : v.Contains("bold") ? TypefaceStyle.Bold : v.Contains("italic") ? TypefaceStyle.Italic : TypefaceStyle.Normal));
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Hook(); }

        private void Hook()
        {
            text.Changing = (old, start, before, count) =>
            {
                var s = new Java.Lang.String(old);
                foreach (var w in watchers.ToArray()) w.BeforeTextChanged(s, start, before, count);
                BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(old, start, before, count));
            };
            text.Changed = (start, before, count) => { formatted = null; Notify(start, before, count); };
        }

        private static InputTypes InputTypeOf(string v)
        {
            InputTypes t = 0;
            foreach (var part in v.Split('|'))
            {
                switch (part.Trim())
                {
                    case "text": t |= InputTypes.ClassText; break;
                    case "number": t |= InputTypes.ClassNumber; break;
                    case "numberDecimal": t |= InputTypes.ClassNumber | InputTypes.NumberFlagDecimal; break;
                    case "numberSigned": t |= InputTypes.ClassNumber | InputTypes.NumberFlagSigned; break;
                    case "phone": t |= InputTypes.ClassPhone; break;
                    case "textEmailAddress": t |= InputTypes.ClassText | InputTypes.TextVariationEmailAddress; break;
                    case "textPassword": t |= InputTypes.ClassText | InputTypes.TextVariationPassword; break;
                    case "textMultiLine": t |= InputTypes.ClassText | InputTypes.TextFlagMultiLine; break;
                    case "textCapSentences": t |= InputTypes.ClassText | InputTypes.TextFlagCapSentences; break;
                    case "textCapWords": t |= InputTypes.ClassText | InputTypes.TextFlagCapWords; break;
                    case "textNoSuggestions": t |= InputTypes.ClassText | InputTypes.TextFlagNoSuggestions; break;
                    case "textUri": t |= InputTypes.ClassText | InputTypes.TextVariationUri; break;
                    case "textPersonName": t |= InputTypes.ClassText | InputTypes.TextVariationPersonName; break;
                    case "textPostalAddress": t |= InputTypes.ClassText | InputTypes.TextVariationPostalAddress; break;
                    case "date": t |= InputTypes.ClassDatetime | InputTypes.DatetimeVariationDate; break;
                }
            }
            return t;
        }

        private string Caps(string s) => allCaps && s != null ? s.ToUpper(CultureInfo.CurrentCulture) : s;

        private void Notify(int start, int before, int count)
        {
            var s = new Java.Lang.String(text.ToString());
            foreach (var w in watchers.ToArray()) w.OnTextChanged(s, start, before, count);
            TextChanged?.Invoke(this, new TextChangedEventArgs(text.ToString(), start, before, count));
            foreach (var w in watchers.ToArray()) w.AfterTextChanged(text);
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(text));
            RequestLayout();
            Invalidate();
        }

        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public event EventHandler<EditorActionEventArgs> EditorAction;

        public virtual string Text
        {
            get => text.ToString();
            set => SetText(value == null ? null : new Java.Lang.String(value), BufferType.Normal);
        }

        public IEditable EditableText => this is EditText ? text : null;

        /// <summary>
        /// The buffer type is ignored here; in Android it decides whether the text is kept plain,
        /// spannable or editable.
        /// </summary>
        public virtual void SetText(Java.Lang.ICharSequence value, BufferType type)
        {
            string old = text.ToString();
            string s = Caps(value?.ToString() ?? "");
            text.Changing(old, 0, old.Length, s.Length);
            text.SetText(s);
            formatted = value is ISpanned ? value : null;
            Notify(0, old.Length, s.Length);
        }

        public void SetText(int resid) => Text = Resources.GetString(resid);

        public string Hint { get; set; }

        public string Error { get; set; }

        public void SetOnEditorActionListener(IOnEditorActionListener l) => editorListener = l;

        /// <summary>The keyboard's action key (Done, Next, Search ...) as the user would press it.</summary>
        public bool OnEditorAction(ImeAction actionCode)
        {
            // When no listener or handler takes the action, Android acts on it itself (Next moves
            // focus, Done hides the keyboard); here it only returns false.
            if (editorListener != null && editorListener.OnEditorAction(this, actionCode, null)) return true;
            if (EditorAction != null)
            {
                var args = new EditorActionEventArgs(true, actionCode, null);
                EditorAction(this, args);
                if (args.Handled) return true;
            }
            return false;
        }

        public TextPaint Paint => paint ??= new TextPaint { AntiAlias = true, TextSize = 14 * Resources.DisplayMetrics.ScaledDensity, Color = new Color(unchecked((int)0xDE000000)) };

        public float TextSize
        {
            get => Paint.TextSize;
            set => SetTextSize(ComplexUnitType.Sp, value);
        }

        public void SetTextSize(ComplexUnitType unit, float size) { Paint.TextSize = TypedValue.ApplyDimension(unit, size, Resources.DisplayMetrics); RequestLayout(); }

        public void SetTextColor(Color color) { Paint.Color = color; Invalidate(); }

        public int CurrentHintTextColor { get; private set; } = 0x61000000;

        public void SetHintTextColor(Color color) => CurrentHintTextColor = color.ToArgb();

        private Typeface typeface;

        public void SetTypeface(Typeface tf) { typeface = tf; Paint.SetTypeface(tf); RequestLayout(); }

        /// <summary>
        /// The given typeface is ignored and the style goes on the default family, while Android
        /// keeps the family of tf.
        /// </summary>
        public void SetTypeface(Typeface tf, TypefaceStyle style) => SetTypeface(Typeface.Create((string)null, style));

        public GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Start;

        public InputTypes InputType { get; set; } = InputTypes.Null;

        public ImeAction ImeOptions { get; set; }

        public Android.Text.Method.IMovementMethod MovementMethod { get; set; }

        public TextUtils.TruncateAt Ellipsize { get; set; }

        public bool ShowSoftInputOnFocus { get; set; } = true;

        public void SetAllCaps(bool value) { allCaps = value; if (value) text.SetText(Caps(text.ToString())); }

        public void SetMaxLines(int maxLines) { this.maxLines = maxLines; RequestLayout(); }

        public void SetLines(int lines) { maxLines = lines; RequestLayout(); }

        public int MaxWidth { get; private set; } = int.MaxValue;

        public int MinWidth { get; private set; }

        public void SetMaxWidth(int maxPixels) { MaxWidth = maxPixels; RequestLayout(); }

        public void SetMinWidth(int minPixels) { MinWidth = minPixels; RequestLayout(); }

        public void SetFilters(IInputFilter[] filters) => text.SetFilters(filters);

        public int SelectionStart { get; private set; }

        public int SelectionEnd { get; private set; }

        internal void Select(int start, int end) { SelectionStart = start; SelectionEnd = end; }

        /// <summary>
        /// A fixed 1.17 times the text size, where Android takes the line height from the font
        /// metrics and line spacing.
        /// </summary>
        public int LineHeight => (int)(Paint.TextSize * 1.17f);

        // Compound drawables: left, top, right, bottom.
        private readonly Drawable[] compound = new Drawable[4];

        public int CompoundDrawablePadding { get; set; }

        public void SetCompoundDrawables(Drawable left, Drawable top, Drawable right, Drawable bottom) { compound[0] = left; compound[1] = top; compound[2] = right; compound[3] = bottom; RequestLayout(); }

        /// <summary>
        /// The drawables pass on without their bounds set to their intrinsic size or start and end
        /// mapped by layout direction, as Android does.
        /// </summary>
        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(Drawable start, Drawable top, Drawable end, Drawable bottom) => SetCompoundDrawables(start, top, end, bottom);

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // Compound drawables and their padding take no space in this measure, unlike Android.
            string shown = text.Length() > 0 ? text.ToString() : Hint ?? "";
            int padW = PaddingLeft + PaddingRight, padH = PaddingTop + PaddingBottom;
            float textWidth = StaticLayout.GetDesiredWidth(shown, Paint);
            int w = (int)Math.Ceiling(textWidth) + padW;
            w = Math.Max(Math.Min(w, MaxWidth), Math.Max(MinWidth, SuggestedMinimumWidth));
            int width = ResolveSize(w, widthMeasureSpec);
            var layout = new StaticLayout(shown, Paint, Math.Max(1, width - padW), Android.Text.Layout.Alignment.AlignNormal, 1, 0, false);
            int lines = Math.Max(1, Math.Min(layout.LineCount, maxLines));
            int h = Math.Max(lines * LineHeight + padH, SuggestedMinimumHeight);
            SetMeasuredDimension(width, ResolveSize(h, heightMeasureSpec));
        }

        /// <summary>
        /// Drawing ignores gravity, maxLines, ellipsizing and the compound drawables, laying the
        /// text out from the top-left padding corner; Android applies all of these.
        /// </summary>
        protected override void OnDraw(Canvas canvas)
        {
            bool hint = text.Length() == 0;
            string shown = hint ? Hint ?? "" : text.ToString();
            if (shown.Length == 0) return;
            var p = new TextPaint(Paint);
            if (hint) p.Color = new Color(CurrentHintTextColor);
            var layout = new StaticLayout(shown, p, Math.Max(1, Width - PaddingLeft - PaddingRight), Android.Text.Layout.Alignment.AlignNormal, 1, 0, false);
            canvas.Save();
            canvas.Translate(PaddingLeft, PaddingTop);
            layout.Draw(canvas);
            canvas.Restore();
        }

        public interface IOnEditorActionListener
        {
            bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e);
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }

            public bool Handled { get; set; }

            public ImeAction ActionId { get; }

            public KeyEvent Event { get; }
        }

        public sealed class BufferType : Java.Lang.Object
        {
            private BufferType() { }

            public static readonly BufferType Normal = new BufferType();
            public static readonly BufferType Spannable = new BufferType();
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { Init(); }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Init(); }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Init(); }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { Init(); }

        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Init(); }

        private void Init()
        {
            Focusable = true;
            FocusableInTouchMode = true;
            Clickable = true;
            if (InputType == InputTypes.Null) InputType = InputTypes.ClassText;
            TextChanged += (s, e) => Select(Text.Length, Text.Length);
        }

        public void SelectAll() => Select(0, Text.Length);
    }

    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context) { }

        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; }

        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }

        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; }

        public Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { Clickable = true; }

        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { Clickable = true; }
    }
}
