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

        public ListView ListView => Alert.ListView;

        protected override void OnCreate(Bundle savedInstanceState) => Alert.Install();

        public Button GetButton(int whichButton) => Alert.GetButton(whichButton);

        public void SetButton(int whichButton, string text, IDialogInterfaceOnClickListener listener) => Alert.SetButton(whichButton, text, w => listener?.OnClick(this, w));

        public void SetButton(int whichButton, Java.Lang.ICharSequence text, IDialogInterfaceOnClickListener listener) => SetButton(whichButton, text?.ToString(), listener);

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) => Alert.SetButton(whichButton, text, w => handler?.Invoke(this, new DialogClickEventArgs(w)));

        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton((int)DialogButtonType.Positive, text, handler);

        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler) => SetButton((int)DialogButtonType.Negative, text, handler);

        public void SetButton3(string text, EventHandler<DialogClickEventArgs> handler) => SetButton((int)DialogButtonType.Neutral, text, handler);

        public override void SetTitle(string value) { base.SetTitle(value); Alert.SetTitle(value); }

        public void SetMessage(string message) => Alert.SetMessage(message);

        public void SetMessage(Java.Lang.ICharSequence message) => Alert.SetMessage(message?.ToString());

        public void SetView(View view) => Alert.View = view;

        public void SetCustomTitle(View customTitleView) => Alert.CustomTitle = customTitleView;

        public void SetIcon(int resId) { }

        public void SetIcon(Drawable icon) { }

        public class Builder : Java.Lang.Object
        {
            private readonly Context context;
            private readonly int theme;
            private readonly AlertParams p = new AlertParams();

            public Builder(Context context) : this(context, 0) { }

            public Builder(Context context, int themeResId) { this.context = context; theme = themeResId; }

            public Context Context => context;

            public Builder SetTitle(string title) { p.Title = title; return this; }
            public Builder SetTitle(Java.Lang.ICharSequence title) => SetTitle(title?.ToString());
            public Builder SetTitle(int titleId) => SetTitle(context.GetString(titleId));
            public Builder SetCustomTitle(View customTitleView) { p.CustomTitle = customTitleView; return this; }
            public Builder SetMessage(string message) { p.Message = message; return this; }
            public Builder SetMessage(Java.Lang.ICharSequence message) => SetMessage(message?.ToString());
            public Builder SetMessage(int messageId) => SetMessage(context.GetString(messageId));
            public Builder SetIcon(int iconId) => this;
            public Builder SetIcon(Drawable icon) => this;
            public Builder SetView(View view) { p.View = view; return this; }
            public Builder SetView(int layoutResId) { p.ViewLayout = layoutResId; return this; }
            public Builder SetCancelable(bool cancelable) { p.Cancelable = cancelable; return this; }
            public Builder SetOnCancelListener(IDialogInterfaceOnCancelListener l) { p.OnCancel = l; return this; }
            public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener l) { p.OnDismiss = l; return this; }
            public Builder SetOnKeyListener(IDialogInterfaceOnKeyListener l) => this;

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Positive, text, handler);
            public Builder SetPositiveButton(Java.Lang.ICharSequence text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Positive, text?.ToString(), handler);
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Positive, context.GetString(textId), handler);
            public Builder SetPositiveButton(string text, IDialogInterfaceOnClickListener listener) => Button(DialogButtonType.Positive, text, listener);
            public Builder SetPositiveButton(Java.Lang.ICharSequence text, IDialogInterfaceOnClickListener listener) => Button(DialogButtonType.Positive, text?.ToString(), listener);
            public Builder SetPositiveButton(int textId, IDialogInterfaceOnClickListener listener) => Button(DialogButtonType.Positive, context.GetString(textId), listener);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Negative, text, handler);
            public Builder SetNegativeButton(Java.Lang.ICharSequence text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Negative, text?.ToString(), handler);
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Negative, context.GetString(textId), handler);
            public Builder SetNegativeButton(string text, IDialogInterfaceOnClickListener listener) => Button(DialogButtonType.Negative, text, listener);
            public Builder SetNegativeButton(Java.Lang.ICharSequence text, IDialogInterfaceOnClickListener listener) => Button(DialogButtonType.Negative, text?.ToString(), listener);
            public Builder SetNegativeButton(int textId, IDialogInterfaceOnClickListener listener) => Button(DialogButtonType.Negative, context.GetString(textId), listener);
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Neutral, text, handler);
            public Builder SetNeutralButton(Java.Lang.ICharSequence text, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Neutral, text?.ToString(), handler);
            public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler) => Button(DialogButtonType.Neutral, context.GetString(textId), handler);
            public Builder SetNeutralButton(string text, IDialogInterfaceOnClickListener listener) => Button(DialogButtonType.Neutral, text, listener);
            public Builder SetNeutralButton(int textId, IDialogInterfaceOnClickListener listener) => Button(DialogButtonType.Neutral, context.GetString(textId), listener);

            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) { p.Items = items; p.OnItem = handler; return this; }
            public Builder SetItems(Java.Lang.ICharSequence[] items, EventHandler<DialogClickEventArgs> handler) => SetItems(Array.ConvertAll(items, i => i?.ToString()), handler);
            public Builder SetItems(int itemsId, EventHandler<DialogClickEventArgs> handler) => SetItems(context.Resources.GetStringArray(itemsId), handler);
            public Builder SetItems(string[] items, IDialogInterfaceOnClickListener listener) { p.Items = items; p.OnItemListener = listener; return this; }
            public Builder SetAdapter(IListAdapter adapter, EventHandler<DialogClickEventArgs> handler) { p.Adapter = adapter; p.OnItem = handler; return this; }
            public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler) { p.Items = items; p.CheckedItem = checkedItem; p.SingleChoice = true; p.OnItem = handler; return this; }
            public Builder SetSingleChoiceItems(Java.Lang.ICharSequence[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler) => SetSingleChoiceItems(Array.ConvertAll(items, i => i?.ToString()), checkedItem, handler);
            public Builder SetSingleChoiceItems(int itemsId, int checkedItem, EventHandler<DialogClickEventArgs> handler) => SetSingleChoiceItems(context.Resources.GetStringArray(itemsId), checkedItem, handler);
            public Builder SetSingleChoiceItems(IListAdapter adapter, int checkedItem, EventHandler<DialogClickEventArgs> handler) { p.Adapter = adapter; p.CheckedItem = checkedItem; p.SingleChoice = true; p.OnItem = handler; return this; }
            public Builder SetMultiChoiceItems(string[] items, bool[] checkedItems, EventHandler<DialogMultiChoiceClickEventArgs> handler) { p.Items = items; p.CheckedItems = checkedItems; p.MultiChoice = true; p.OnMulti = handler; return this; }

            private Builder Button(DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler) { p.Buttons[which] = (text, handler, null); return this; }

            private Builder Button(DialogButtonType which, string text, IDialogInterfaceOnClickListener listener) { p.Buttons[which] = (text, null, listener); return this; }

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

    public enum ProgressDialogStyle
    {
        Spinner = 0,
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

        public bool Indeterminate { get; set; }

        public int Max { get => max; set { max = value; if (bar != null) bar.Max = value; } }

        public int Progress { get => progress; set { progress = value; if (bar != null) bar.Progress = value; } }

        public void SetProgressStyle(ProgressDialogStyle style) => Style = style;

        public void SetProgressNumberFormat(string format) { }

        public void IncrementProgressBy(int diff) => Progress += diff;

        public static ProgressDialog Show(Context context, string title, string message) => Show(context, title, message, false);

        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate)
        {
            var d = new ProgressDialog(context) { Indeterminate = indeterminate };
            d.SetTitle(title);
            d.SetMessage(message);
            d.Show();
            return d;
        }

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
            SetButton((int)DialogButtonType.Negative, Context.GetString(Android.Resource.String.Cancel), (EventHandler<DialogClickEventArgs>)((s, e) => { }));
        }

        public DatePicker DatePicker { get; private set; }

        public void UpdateDate(int year, int month, int dayOfMonth) => DatePicker.UpdateDate(year, month, dayOfMonth);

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

        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            callback = callBack;
            hour = hourOfDay;
            this.minute = minute;
            SetButton((int)DialogButtonType.Positive, Context.GetString(Android.Resource.String.Ok), (EventHandler<DialogClickEventArgs>)((s, e) => callback?.Invoke(this, new TimeSetEventArgs(hour, this.minute))));
        }

        public void UpdateTime(int hourOfDay, int minuteOfHour) { hour = hourOfDay; minute = minuteOfHour; }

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

        public DateTime DateTime => new DateTime(Year, Month + 1, DayOfMonth);

        public long MinDate { get; set; }

        public long MaxDate { get; set; }

        public event EventHandler<DateChangedEventArgs> DateChanged;

        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            Year = year; Month = month; DayOfMonth = dayOfMonth;
            DateChanged?.Invoke(this, new DateChangedEventArgs(year, month, dayOfMonth));
        }

        public void Init(int year, int monthOfYear, int dayOfMonth, IOnDateChangedListener onDateChangedListener) => UpdateDate(year, monthOfYear, dayOfMonth);

        public interface IOnDateChangedListener
        {
            void OnDateChanged(DatePicker view, int year, int monthOfYear, int dayOfMonth);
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
