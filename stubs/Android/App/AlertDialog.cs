// Stand-in for the Android host: the platform's AlertDialog and its Builder, ProgressDialog, DatePickerDialog
// and TimePickerDialog (AlertController holds what they show and do).
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class AlertDialog : Dialog
    {
        internal readonly AlertController Alert;

        protected internal AlertDialog(Context context) : this(context, 0) { }

        protected internal AlertDialog(Context context, int themeResId) : base(context, themeResId) { Alert = new AlertController(this); }

        protected AlertDialog(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : base(context, cancelable, cancelListener) { Alert = new AlertController(this); }

        protected AlertDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override void OnCreate(Bundle savedInstanceState) => Alert.Install();

        public Button GetButton(int whichButton) => Alert.GetButton(whichButton);

        public void SetButton(int whichButton, string text, IDialogInterfaceOnClickListener listener) => Alert.SetButton(whichButton, text, w => listener?.OnClick(this, w));

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) => Alert.SetButton(whichButton, text, w => handler?.Invoke(this, new DialogClickEventArgs(w)));

        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton((int)DialogButtonType.Positive, text, handler);

        public override void SetTitle(string value) { base.SetTitle(value); Alert.SetTitle(value); }

        public void SetView(View view) => Alert.View = view;

        public class Builder : Java.Lang.Object
        {
            private readonly Context context;
            private readonly int theme;
            private readonly AlertParams p = new AlertParams();

            public Builder(Context context) : this(context, 0) { }

            public Builder(Context context, int themeResId) { this.context = context; theme = themeResId; }

            public Context Context => context;

            public Builder SetTitle(string title) { p.Title = title; return this; }
            public Builder SetTitle(int titleId) => SetTitle(context.GetString(titleId));
            public Builder SetMessage(string message) { p.Message = message; return this; }
            public Builder SetMessage(int messageId) => SetMessage(context.GetString(messageId));
            public Builder SetView(View view) { p.View = view; return this; }
            public Builder SetCancelable(bool cancelable) { p.Cancelable = cancelable; return this; }
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Positive, context.GetString(textId), handler);
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Negative, context.GetString(textId), handler);

            private Builder Button(DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler) { p.Buttons[which] = (text, handler, null); return this; }

            public AlertDialog Create()
            {
                var d = new AlertDialog(context, theme);
                p.Apply(d, d.Alert);
                return d;
            }

            public AlertDialog Show()
            {
                var d = Create();
                d.Show();
                return d;
            }
        }
    }

    /// <summary>What a builder was given, handed to the dialog it creates.</summary>
    internal sealed class AlertParams
    {
        public string Title, Message;
        public View CustomTitle, View;
        public int ViewLayout;
        public bool Cancelable = true;
        public string[] Items;
        public IListAdapter Adapter;
        public int CheckedItem = -1;
        public bool[] CheckedItems;
        public bool SingleChoice, MultiChoice;
        public EventHandler<DialogClickEventArgs> OnItem;
        public IDialogInterfaceOnClickListener OnItemListener;
        public EventHandler<DialogMultiChoiceClickEventArgs> OnMulti;
        public IDialogInterfaceOnCancelListener OnCancel;
        public IDialogInterfaceOnDismissListener OnDismiss;
        public readonly System.Collections.Generic.Dictionary<DialogButtonType, (string Text, EventHandler<DialogClickEventArgs> Handler, IDialogInterfaceOnClickListener Listener)> Buttons =
            new System.Collections.Generic.Dictionary<DialogButtonType, (string, EventHandler<DialogClickEventArgs>, IDialogInterfaceOnClickListener)>();

        public void Apply(Dialog d, AlertController a)
        {
            a.Title = Title;
            a.Message = Message;
            a.CustomTitle = CustomTitle;
            a.View = View;
            a.ViewLayout = ViewLayout;
            a.Items = Items;
            a.Adapter = Adapter;
            a.CheckedItem = CheckedItem;
            a.CheckedItems = CheckedItems;
            a.SingleChoice = SingleChoice;
            a.MultiChoice = MultiChoice;
            a.OnItem = w => { OnItem?.Invoke(d, new DialogClickEventArgs(w)); OnItemListener?.OnClick(d, w); };
            a.OnMultiItem = (w, on) => OnMulti?.Invoke(d, new DialogMultiChoiceClickEventArgs(w, on));
            foreach (var pair in Buttons)
            {
                var b = pair.Value;
                a.SetButton((int)pair.Key, b.Text, w => { b.Handler?.Invoke(d, new DialogClickEventArgs(w)); b.Listener?.OnClick(d, w); });
            }
            d.SetTitle(Title);
            d.SetCancelable(Cancelable);
            if (OnCancel != null) d.SetOnCancelListener(OnCancel);
            if (OnDismiss != null) d.SetOnDismissListener(OnDismiss);
        }
    }

    /// <summary>
    /// Only Horizontal is declared here. Android's ProgressDialog also has Spinner, value 0, which
    /// is the default style.
    /// </summary>
    public enum ProgressDialogStyle
    {
        Horizontal = 1,
    }

    public class ProgressDialog : AlertDialog
    {
        private ProgressBar bar;
        private int max = 100, progress;

        public ProgressDialog(Context context) : base(context) { }

        public ProgressDialog(Context context, int theme) : base(context, theme) { }

        protected ProgressDialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public ProgressDialogStyle Style { get; private set; }

        /// <summary>
        /// The bar reads this only when OnCreate builds it, so a later change does not reach the
        /// bar. Android's ProgressDialog passes the change to an existing bar.
        /// </summary>
        public bool Indeterminate { get; set; }

        public int Max { get => max; set { max = value; if (bar != null) bar.Max = value; } }

        public int Progress { get => progress; set { progress = value; if (bar != null) bar.Progress = value; } }

        /// <summary>
        /// The style is only recorded, and OnCreate builds the same ProgressBar whatever the style.
        /// Android lays out either a spinner or a horizontal bar with percent and number text.
        /// </summary>
        public void SetProgressStyle(ProgressDialogStyle style) => Style = style;

        /// <summary>
        /// The format is ignored here. In Android it sets how the progress number text is shown.
        /// </summary>
        public void SetProgressNumberFormat(string format) { }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            bar = new ProgressBar(Context) { Max = max, Indeterminate = Indeterminate };
            bar.Progress = progress;
            SetView(bar);
            base.OnCreate(savedInstanceState);
        }
    }

    public class DatePickerDialog : AlertDialog
    {
        private readonly EventHandler<DateSetEventArgs> callback;
        private readonly IOnDateSetListener listener;

        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            callback = callBack;
            Init(year, monthOfYear, dayOfMonth);
        }

        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth) : base(context)
        {
            this.listener = listener;
            Init(year, month, dayOfMonth);
        }

        private void Init(int year, int month, int day)
        {
            DatePicker = new DatePicker(Context);
            DatePicker.UpdateDate(year, month, day);
            SetView(DatePicker);
            SetButton((int)DialogButtonType.Positive, Context.GetString(Android.Resource.String.Ok), (EventHandler<DialogClickEventArgs>)((s, e) => DateSet()));
            // The negative button only closes the dialog, through the controller's dismiss after
            // each click. Android's DatePickerDialog calls Cancel, so its cancel listener also
            // runs.
            SetButton((int)DialogButtonType.Negative, Context.GetString(Android.Resource.String.Cancel), (EventHandler<DialogClickEventArgs>)((s, e) => { }));
        }

        public DatePicker DatePicker { get; private set; }

        private void DateSet()
        {
            var p = DatePicker;
            listener?.OnDateSet(p, p.Year, p.Month, p.DayOfMonth);
            callback?.Invoke(this, new DateSetEventArgs(p, p.Year, p.Month, p.DayOfMonth));
        }

        public interface IOnDateSetListener
        {
            void OnDateSet(DatePicker view, int year, int month, int dayOfMonth);
        }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DatePicker view, int year, int monthOfYear, int dayOfMonth)
            {
                View = view; Year = year; MonthOfYear = monthOfYear; DayOfMonth = dayOfMonth;
            }

            public DatePicker View { get; }
            public int Year { get; }
            public int MonthOfYear { get; }
            public int DayOfMonth { get; }
            public DateTime Date => new DateTime(Year, MonthOfYear + 1, DayOfMonth);
        }
    }

    public class TimePickerDialog : AlertDialog
    {
        private int hour, minute;
        private readonly EventHandler<TimeSetEventArgs> callback;

        /// <summary>
        /// is24HourView is ignored and no time picker view is shown, and there is no Cancel button.
        /// The positive button reports the hour and minute passed in, while Android reports what
        /// the user set in its TimePicker.
        /// </summary>
        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            callback = callBack;
            hour = hourOfDay;
            this.minute = minute;
            SetButton((int)DialogButtonType.Positive, Context.GetString(Android.Resource.String.Ok), (EventHandler<DialogClickEventArgs>)((s, e) => callback?.Invoke(this, new TimeSetEventArgs(hour, this.minute))));
        }

        public class TimeSetEventArgs : EventArgs
        {
            public TimeSetEventArgs(int hourOfDay, int minute) { HourOfDay = hourOfDay; Minute = minute; }
            public int HourOfDay { get; }
            public int Minute { get; }
        }
    }
}

namespace Android.Widget
{
    /// <summary>A date picker: year, month (0-based) and day, set by UpdateDate or the host's `type ID yyyy-mm-dd`.</summary>
    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context) { var now = DateTime.Today; UpdateDate(now.Year, now.Month - 1, now.Day); }

        public DatePicker(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { var now = DateTime.Today; UpdateDate(now.Year, now.Month - 1, now.Day); }

        public int Year { get; private set; }

        public int Month { get; private set; }

        public int DayOfMonth { get; private set; }

        public event EventHandler<DateChangedEventArgs> DateChanged;

        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            Year = year; Month = month; DayOfMonth = dayOfMonth;
            // DateChanged is raised on every call, even when the date is unchanged. Android's
            // DatePicker returns early when the date is the same.
            DateChanged?.Invoke(this, new DateChangedEventArgs(year, month, dayOfMonth));
        }

        public class DateChangedEventArgs : EventArgs
        {
            public DateChangedEventArgs(int year, int monthOfYear, int dayOfMonth) { Year = year; MonthOfYear = monthOfYear; DayOfMonth = dayOfMonth; }
            public int Year { get; }
            public int MonthOfYear { get; }
            public int DayOfMonth { get; }
        }
    }
}
